/*
 * Copies the font, and optionally the material, from a Text prefab loaded from FontAtlas onto the
 * given Text.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity;

namespace Drarador.Unity.UI
{
	public class Fonts
    {
        public static void SetText(Text txt, string fontName, bool changeMaterial = true)
        {
            var fontText = Resources.Load<Text>("FontAtlas/" + fontName);
            txt.font = fontText.font;
            if (changeMaterial)
            {
                txt.material = fontText.material;
            }
        }

        public static void SetText(Text txt, string fontName, string shaderPath)
        {
            var fontText = ResourcesLoad.LoadAssetWithoutInstance<Text>("FontAtlas/" + fontName);
            txt.font = fontText.font;
            // Creates a new material from the shader found at shaderPath on each call.
            txt.material = new Material(Shader.Find(shaderPath));
        }
    }
}
