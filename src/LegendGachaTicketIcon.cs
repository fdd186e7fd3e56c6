/*
 * Shows a gacha ticket item. Its use button passes the stored NormalItemData to onUseTicket, which
 * starts as a no-op until a listener is assigned.
 */
using Libra.Unity.UI;
using UnityEngine.Events;

public class LegendGachaTicketIcon : LegendBaseIcon
{
    NormalItemData m_Data = null;

    public UnityAction<NormalItemData> onUseTicket = (NormalItemData a) => { };

    public LegendGachaTicketIcon(NormalItemData data) 
    {
        m_Data = data;
    }

    public override void OnView()
    {
        base.OnView();

        var comIcon = (ComGachaTicketIcon)this.comIcon;

        comIcon.Refresh(m_Data);
        comIcon.onUseTicket = () =>
        {
            onUseTicket.Invoke(m_Data);
        };
        
    }
}
