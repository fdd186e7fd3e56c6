/*
 * Shows a chain of up to m_Icons.Length items with arrows between them and reports which icon was
 * tapped by its slot index. Awake runs once: it hides every icon and arrow and attaches tap
 * handlers. Refresh then shows one icon per list entry and one arrow fewer than the entry count.
 */
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine;

namespace com.tellaren.legend
{
    public class ComSmithyItemRelationship : MonoBehaviour
    {
        [SerializeField]
        private ComIcon[] m_Icons;
        [SerializeField]
        private GameObject[] m_GoArrows;
        public delegate void TapRelationship(int index);
        public TapRelationship onTapRelationship = delegate (int a) { };
        /// <summary>
        /// Example: three items with five icon slots and four arrows show icons 0 to 2 and arrows 0
        /// and 1. List entries beyond m_Icons.Length are ignored, and an empty list gives
        /// arrowCount -1, so every arrow is hidden.
        /// </summary>
        public void Refresh(List<BaseTxtItemData> list)
        {
            int count = list.Count;
            int arrowCount = list.Count - 1;
            for (int i = 0; i < m_Icons.Length; i++)
            {
                if (i < count)
                {
                    m_Icons[i].gameObject.SetActive(true);
                    m_Icons[i].SetupIcon(LegendItemIcon.Create(list[i]));
                }
                else
                {
                    m_Icons[i].gameObject.SetActive(false);
                }
            }
            for (int i = 0; i < m_GoArrows.Length; i++)
            {
                m_GoArrows[i].gameObject.SetActive(i < arrowCount);
            }


        }

        private void Awake()
        {
            foreach (ComIcon icon in m_Icons)
            {
                icon.gameObject.SetActive(false);
                ComTapObject tapObhect = ComTapObject.SetupTouch(icon.gameObject);
                // Finds the slot by comparing the tapped GameObject with each icon in order, so
                // the index passed to onTapRelationship matches the position in the list given to
                // Refresh.
                tapObhect.onTap = delegate (GameObject go)
                {
                    int length = m_Icons.Length;
                    for (int i = 0; i < length; i++)
                    {
                        if (m_Icons[i].gameObject.Equals(go))
                        {
                            onTapRelationship(i);
                            break;
                        }
                    }
                };
            }

            foreach (GameObject goArrow in m_GoArrows)
            {
                goArrow.SetActive(false);
            }
        }
    }
}
