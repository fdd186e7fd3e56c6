/*
 * Manages a list of items cloned from a hidden template under a layout group. CreateItem adds one
 * item, the clear methods pass children to ResourcesLoad.UnloadAsset, and Reposition makes the
 * group lay them out again. The component also runs in the editor.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Libra.Unity.UI
{
    [ExecuteInEditMode]
    public class LayoutGroupUGUI : BaseUGUI
    {
        [SerializeField] GameObject templeteItem;
        [SerializeField] LayoutGroup itemParent;

        protected virtual void Awake() {

            // Hides the template so that only clones appear.
            templeteItem.SetActive(false);
        }

        public GameObject CreateItem() {

            GameObject item = ResourcesLoad.CloneAsset(templeteItem);
            item.transform.SetParent(itemParent.transform);

            // A zero-scale template would make invisible clones, so the scale falls back to one.
            item.transform.localScale = templeteItem.transform.localScale == Vector3.zero ? Vector3.one : templeteItem.transform.localScale;
            item.SetActive(true);
            // Named after the child count once parented, so the third child becomes T_3.
            item.name = "T_" + itemParent.transform.childCount;
            return item;
        }

        /// <summary>
        /// Every child not listed in without is passed to UnloadAsset; matches are found with
        /// Equals on the GameObject.
        /// </summary>
        public void ClearAllItems(params GameObject[] without) {
            int count = itemParent.transform.childCount;

            for (int i = 0; i < count; i++)
            {
                bool result = false;
                foreach (var item in without)
                {
                    if (item.Equals(itemParent.transform.GetChild(i).gameObject))
                    {
                        result = true;
                        break;
                    }
                }
                if (result)
                {
                    continue;
                }
                ResourcesLoad.UnloadAsset(itemParent.transform.GetChild(i).gameObject);
            }
        }

        protected void ClearItems(int count) {

            int childCount = itemParent.transform.childCount;

            // The count is capped at the number of children, and children are taken from the end
            // of the list.
            count = Mathf.Min(childCount, count);

            for (int i = 0; i < count; i++)
            {
                ResourcesLoad.UnloadAsset(itemParent.transform.GetChild(itemParent.transform.childCount - 1 - i).gameObject);
            }
        }

        protected int GetItemCount() {
            return itemParent.transform.childCount;
        }

        protected List<GameObject> GetAllItems() {

            List<GameObject> list = new List<GameObject>();

            int count = itemParent.transform.childCount;

            for (int i = 0; i < count; i++)
            {
                list.Add(itemParent.transform.GetChild(i).gameObject);
            }

            return list;
        }

        protected void Reposition(){

            // Toggling enabled makes the LayoutGroup mark its layout for a rebuild.
            itemParent.enabled = false;
            itemParent.enabled = true;
            
        }

        /// <summary>
        /// Uses integer division, so a width of 301 puts x at 150; y is kept.
        /// </summary>
        public void SetLayoutGroupSize(int width, int height) {
            (itemParent.transform as RectTransform).sizeDelta = new Vector2(width, height);
            (itemParent.transform as RectTransform).anchoredPosition = new Vector2(width/2, (itemParent.transform as RectTransform).anchoredPosition.y);
        }
    }
}
