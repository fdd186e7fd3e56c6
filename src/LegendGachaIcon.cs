/*
 * Wraps one gacha as a selectable banner icon. OnView refreshes the ComGachaIcon from the stored
 * GachaData and routes its select event to onSelectGacha. It also selects the icon if
 * InitSelectBeforeInit was called first.
 */
using Libra.Unity.UI;
using UnityEngine.Events;

public class LegendGachaIcon : LegendBaseIcon {

    GachaData m_Data = null;
    bool m_InitSelect = false;

    public UnityAction<GachaData> onSelectGacha = (GachaData a) => { };

    public LegendGachaIcon(GachaData data) 
    {
        m_Data = data;
        this.obj = data;
    }

    /// <summary>
    /// Has to be called before the icon is viewed, because the flag is read only in OnView.
    /// </summary>
    public void InitSelectBeforeInit()
    {
        m_InitSelect = true;
    }

    public override void OnView()
    {
        base.OnView();

        var comIcon = (ComGachaIcon)this.comIcon;

        comIcon.Refresh(m_Data);
        comIcon.onSelectGacha = () =>
        {
            onSelectGacha.Invoke(m_Data);
        };

        if(m_InitSelect)
        {
            comIcon.Select();
        }
    }
}
