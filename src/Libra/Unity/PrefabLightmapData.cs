/*
 * Records, for each child MeshRenderer, its baked lightmap texture and scale-offset so the prefab
 * keeps its lighting in another scene. SaveLightmap captures this from the current
 * LightmapSettings. Awake calls LoadLightmap, which appends each missing texture to the scene's
 * lightmap array and then points every stored renderer at the slot holding its texture.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Libra.Unity
{
    public class PrefabLightmapData : MonoBehaviour
    {
        [System.Serializable]
        public struct RendererInfo
        {
            public Texture2D lightMap;
            public Renderer renderer;
            public Vector4 lightmapOffsetScale;
        }

        public List<RendererInfo> m_RendererInfoList;

        public void SaveLightmap()
        {
            // Replaces any earlier list, so saving twice does not duplicate entries.
            this.m_RendererInfoList = new List<RendererInfo>();
            var meshRenderers = this.GetComponentsInChildren<MeshRenderer>();

            foreach (var renderer in meshRenderers)
            {
                // A lightmapIndex of -1 marks a renderer with no baked lightmap, so it is not
                // recorded.
                if (renderer.lightmapIndex != -1)
                {
                    RendererInfo info = new RendererInfo();
                    info.renderer = renderer;
                    info.lightmapOffsetScale = renderer.lightmapScaleOffset;
                    // Only the lightmapFar texture is stored; no other texture of the LightmapData
                    // is saved.
                    info.lightMap = LightmapSettings.lightmaps[renderer.lightmapIndex].lightmapFar;
                    this.m_RendererInfoList.Add(info);
                }
            }
        }

        public void LoadLightmap()
        {
            // Nothing was saved, so the scene's lightmap array is left untouched.
            if (m_RendererInfoList == null || m_RendererInfoList.Count == 0)
                return;

            foreach (var info in this.m_RendererInfoList)
            {
                var exist = false;
                var lightmapCount = LightmapSettings.lightmaps.Length;
                for (int j = 0; j < lightmapCount; ++j)
                {
                    Texture2D tex = LightmapSettings.lightmaps[j].lightmapFar;
                    // A texture already in the array, including one appended for an earlier entry
                    // in this loop, is matched here and not added again, so renderers that share a
                    // texture share a slot.
                    if (tex != null && tex.Equals(info.lightMap))
                    {
                        exist = true;
                        break;
                    }
                }

                if (exist == false)
                {
                    // The array is rebuilt one slot larger with existing entries copied in order,
                    // so renderers already in the scene keep their indices; with 3 lightmaps the
                    // new texture lands at index 3.
                    LightmapData[] lightmapDatasTmp = new LightmapData[lightmapCount + 1];
                    int i = 0;
                    for (i = 0; i < lightmapCount; ++i)
                    {
                        lightmapDatasTmp[i] = LightmapSettings.lightmaps[i];
                    }
                    LightmapData data = new LightmapData();
                    data.lightmapFar = info.lightMap;
                    lightmapDatasTmp[lightmapCount] = data;
                    LightmapSettings.lightmaps = lightmapDatasTmp;
                }

                // Searches again after the possible append; the loop does not stop at a match, so
                // if the texture occupies several slots the renderer ends up with the last
                // matching index.
                lightmapCount = LightmapSettings.lightmaps.Length;
                for (int j = 0; j < lightmapCount; ++j)
                {
                    Texture2D tex = LightmapSettings.lightmaps[j].lightmapFar;
                    if (tex != null && tex.Equals(info.lightMap))
                    {
                        info.renderer.lightmapIndex = j;
                        info.renderer.lightmapScaleOffset = info.lightmapOffsetScale;
                    }
                }
            }
        }

        void Awake()
        {
            LoadLightmap();
        }
    }
}
