/*
 * Picks a stage tile's background sprite from its stage id, with a locked variant and an override
 * for the opening entry.
 */
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

public class ComStage : ComIcon
{
    [SerializeField]
    private Image m_ImgBG;

    public void Refresh(LegendStageIconView.MemoryStageData data)
    {
        if (data.isLock && m_ImgBG != null)
        {
            // Sprite names are 1-based: stageid 0 gives huixiang_main_1, or huixiang_main_1s when
            // locked.
            PNGs.SetImage(m_ImgBG, "huixiang_main_" + (data.stageid + 1) + "s");
        }
        else
        {
            PNGs.SetImage(m_ImgBG, "huixiang_main_" + (data.stageid + 1));
        }
        // isOpening overrides both lock states.
        if (data.isOpening)
        {
            PNGs.SetImage(m_ImgBG, "main_memory");
        }
    }
}
