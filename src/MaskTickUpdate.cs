/*
 * Update handler that goes through every icon in the layout group's dictionary. It adds Mask and
 * Tick sub-views when built with true, and removes both by those keys when built with false.
 */
using System.Collections.Generic;
using Libra.Unity.UI;

public class MaskTickUpdate : ComIconLayoutGroup.IUpdateHandler
{
	private bool m_Mask;

    public MaskTickUpdate(bool mask)
    {
        m_Mask = mask;
    }

    public void UpdateIconView(Dictionary<IconView, ComIcon> dic)
    {
        foreach (KeyValuePair<IconView,ComIcon> pair in dic)
        {
            ComIcon icon = pair.Value;
            if (m_Mask)
            {
                icon.AddSubView("Mask", new LegendSubMaskIcon());
                icon.AddSubView("Tick", new LegendSubTickIcon());
            }
            else
            {
                icon.RemoveSubView("Mask");
                icon.RemoveSubView("Tick");
            }
        }
    }

    public void Init()
    {
    }
}
