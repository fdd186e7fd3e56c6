/*
 * Displays one gacha rate entry by passing the stored GachaRateData to the ComGachaRateIcon each
 * time the icon is viewed.
 */
using Libra.Unity.UI;

public class LegendGachaRateIcon : LegendBaseIcon
{
    GachaRateData m_RateData = null;

    public LegendGachaRateIcon(GachaRateData data) 
    {
        m_RateData = data;
    }

    public override void OnView()
    {
        base.OnView();

        var comIcon = (ComGachaRateIcon)this.comIcon;
        comIcon.Refresh(m_RateData);
    }
}
