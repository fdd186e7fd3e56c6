using UnityEngine.UI;

namespace Libra.Unity.UI
{
    /// <summary>
    /// Image.SetImage(name): sets the sprite the same way as PNGs.SetImage.
    /// </summary>
    public static class ImageExtensions
    {
        public static void SetImage(this Image img, string name)
        {
            PNGs.SetImage(img, name);
        }
    }
}
