/*
 * Draws one memory entry: its title and name, where those labels are assigned, and a small banner
 * that uses the grey sprite while the entry is locked.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

public class ComMemory : ComIcon
{
    [SerializeField]
    private Text m_TxtTitle;

    [SerializeField]
    private Text m_TxtName;

    [SerializeField]
    private Image m_ImgBG;

    [SerializeField]
    private Image m_ImgLock;

    public void Refresh(LegendMemoryIconView.SystemMemoryData data)
    {
        // Either label may be unassigned on the prefab; it is then skipped.
        if (m_TxtTitle != null)
        {
            m_TxtTitle.text = data.title;
        }
        if (m_TxtName != null)
        {
            m_TxtName.text = data.name;
        }
        if (data.isLock)
        {
            PNGs.SetImage(m_ImgBG, "huixiang_banner_small_grey");
        }
        else
        {
            PNGs.SetImage(m_ImgBG, "huixiang_banner_small");
        }
    }
}
