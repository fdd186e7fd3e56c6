/*
 * Gives icon views helpers that find or create a named child under the host ComIcon's transform
 * and return it as an Image or a Text. A child can switch between the two: the component of the
 * other kind is removed before the requested one is fetched or added.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Libra.Unity.UI
{
    public abstract class BaseIconView : IconView
    {
        /// <summary>
        /// The child keeps its world position when parented, so local position, scale and rotation
        /// are reset to put it at the parent's origin at unit scale.
        /// </summary>
        private RectTransform CreateChildGameObject(string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(comIcon.transform);
            RectTransform rt = child.AddComponent<RectTransform>();
            rt.localPosition = Vector3.zero;
            rt.anchoredPosition = Vector2.zero;

            rt.localScale = Vector3.one;
            rt.localEulerAngles = Vector3.zero;
            return rt;
        }

        protected Image GetImage(string name, bool createIfNotExist = true)
        {
            Transform child = comIcon.transform.FindChild(name);
            // With createIfNotExist false, a missing child yields null and nothing is created.
            if (child == null)
            {
                if (createIfNotExist)
                {
                    Image img = CreateChildGameObject(name).gameObject.AddComponent<Image>();
                    // Raycasts are turned off so decorative children never take pointer input from
                    // the icon.
                    img.raycastTarget = false;
                    return img;
                }
                else
                    return null;
            }
            else
            {
                Text text = child.GetComponent<Text>();
                // Unity allows only one Graphic per GameObject, so the Text must be gone at once,
                // not at frame end, before an Image can be added.
                UnityEngine.Object.DestroyImmediate(text);

                Image img = child.GetComponent<Image>();
                if (img == null)
                    img = child.gameObject.AddComponent<Image>();
                img.raycastTarget = false;
                // Moving the child last makes it draw above its earlier siblings.
                img.rectTransform.SetAsLastSibling();
                return img;
            }
        }

        protected Text GetText(string name)
        {
            Transform child = comIcon.transform.FindChild(name);
            if (child == null)
            {
                Text text = CreateChildGameObject(name).gameObject.AddComponent<Text>();
                text.raycastTarget = false;
                return text;
            }
            else
            {
                Image img = child.GetComponent<Image>();
                // This mirrors GetImage: the Image is removed at once so a Text can be added to
                // the same object.
                UnityEngine.Object.DestroyImmediate(img);

                Text text = child.GetComponent<Text>();
                if (text == null)
                    text = child.gameObject.AddComponent<Text>();
                text.raycastTarget = false;
                text.rectTransform.SetAsLastSibling();
                return text;
            }
        }
    }
}
