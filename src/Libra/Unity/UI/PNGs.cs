/*
 * Assigns sprites and, optionally, materials to Images and SpriteRenderers from SpriteRenderer
 * assets under the atlas path. Each setter skips the load when the target's current texture name
 * already equals the requested name. A static cache serves repeat lookups; it is filled one name
 * at a time by a PNGCacheLoader built from the constant container's name list.
 */
using Drarador.Unity.UI;
namespace Libra.Unity.UI
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class PNGs
    {
        /// <summary>
        /// Only PNGCacheLoader.LoadNext adds entries; the lookups here only read the cache.
        /// </summary>
        private static Dictionary<string, SpriteRenderer> k_CacheDic = new Dictionary<string, SpriteRenderer>();

        public const string AtlasPath = "PNGAtlas/PNGs/";
        public const string ConstantPNGContainerPath = "PNGAtlas/";
        public const string ConstantPNGContainer = "ConstantPNGContainer";

        public static PNGCacheLoader CreateConstantPNGCache()
        {
            return new PNGCacheLoader();
        }

        public static Sprite LoadSprite(string name)
        {
            SpriteRenderer spriteRenderer = LoadSpriteRenderer(name);
            return spriteRenderer != null ? spriteRenderer.sprite : null;
        }

        public static void SetSprite(SpriteRenderer spriteRenderer, string name, bool materialChange = false)
        {
            if (spriteRenderer.sprite == null || !spriteRenderer.sprite.texture.name.Equals(name))
            {
                SpriteRenderer sr = LoadSpriteRenderer(name);
                if (sr != null)
                {
                    spriteRenderer.sprite = sr.sprite;
                    if (materialChange)
                    {
                        // The loaded material is used only when the renderer has none.
                        if (spriteRenderer.sharedMaterial == null)
                        {
                            spriteRenderer.sharedMaterial = sr.sharedMaterial;
                        }
                    }
                }
            }
        }

        public static void SetImage(Image img, string name, bool changeMaterial = true)
        {
            if (img.sprite == null || !img.sprite.texture.name.Equals(name))
            {
                SpriteRenderer sr = LoadSpriteRenderer(name);
                if (sr != null )
                {
                    img.sprite = sr.sprite;
                    if (changeMaterial)
                    {
                        // A custom material is kept; only a null material or one named "Default UI
                        // Material" is replaced.
                        if(img.material == null || img.material.name.Equals("Default UI Material"))
                            img.material = sr.sharedMaterial;
                    }
                }
            }
        }

        public static void SetImageByResourceLoad(Image img, string name, bool changeMaterial = true)
        {
            if (img.sprite == null || !img.sprite.texture.name.Equals(name))
            {
                // The name is used as a full Resources path, without AtlasPath and without the
                // cache.
                var sr = Resources.Load<SpriteRenderer>(name);
                if (sr != null)
                {
                    img.sprite = sr.sprite;
                    if (changeMaterial)
                    {
                        if (img.material == null || img.material.name.Equals("Default UI Material"))
                            img.material = sr.sharedMaterial;
                    }
                }
            }
        }

        public static void SetImage(Image img, string name, string shaderPath)
        {
            // Each call builds a new Material from the named shader.
            SetImage(img, name, new Material(Shader.Find(shaderPath)));
        }

        public static void SetImage(Image img, string name, Material newMaterial)
        {
            // The material is assigned even when the sprite already matches; if the load fails,
            // neither sprite nor material changes.
            if (img.sprite == null || !img.sprite.texture.name.Equals(name))
            {
                SpriteRenderer sr = LoadSpriteRenderer(name);
                if (sr != null)
                {
                    img.sprite = sr.sprite;
                    img.material = newMaterial;
                }
            }
            else
                img.material = newMaterial;
        }

        private static SpriteRenderer LoadSpriteRenderer(string name)
        {
            SpriteRenderer sr = null;
            if (k_CacheDic.ContainsKey(name))
            {
                sr = k_CacheDic[name];
            }
            else
            {
                // A cache miss loads the asset directly and does not store it.
                sr = ResourcesLoad.LoadAssetWithoutInstance<SpriteRenderer>(AtlasPath + name);
            }
            return sr;
        }

        public class PNGCacheLoader
        {
            private Stack<string> m_NameStack;
            private int m_NameTotal;

            internal PNGCacheLoader()
            {
                m_NameStack = new Stack<string>();
                var cons = ResourcesLoad.LoadAssetWithoutInstance<ConstantPNG>(ConstantPNGContainerPath + ConstantPNGContainer);
                // Names are pushed onto a stack, so LoadNext takes them in reverse list order.
                foreach (string s in cons.imageNameList)
                {
                    m_NameStack.Push(s);
                }
                m_NameTotal = m_NameStack.Count;

                Debug.Log("PNG Cache count " + m_NameTotal);
            }

            /// <summary>
            /// Fraction of names already popped: with 4 names and 1 left, (4-1)/4 = 0.75. An empty
            /// list reports 1.
            /// </summary>
            public float percent { get { return m_NameTotal <= 0 ? 1 : (float)(m_NameTotal - m_NameStack.Count) / m_NameTotal; } }

            public bool HasNext()
            {
                return m_NameStack.Count > 0;
            }

            public void LoadNext()
            {
                // Each call handles at most one name. Names already cached, or whose asset fails
                // to load, add nothing.
                if (HasNext())
                {
                    var str = m_NameStack.Pop();
                    if (!k_CacheDic.ContainsKey(str))
                    {
                        SpriteRenderer sr = ResourcesLoad.LoadAssetWithoutInstance<SpriteRenderer>(AtlasPath + str);
                        if (sr != null)
                        {
                            k_CacheDic.Add(str, sr);
                        }
                    }
                }
            }
        }
    }
}
