/*
 * Wraps one gacha detail entry as an icon. OnView fills the ComGachaDetailIcon from the stored
 * data and forwards its detail tap to onTapDetail with the entry's character.
 */
using Libra.Unity.UI;
using UnityEngine.Events;

public class LegendGachaDetailIcon : LegendBaseIcon 
{
    GachaDetailData m_Data = null;

    /// <summary>
    /// Starts as a no-op, so the tap can invoke it even when no listener is assigned.
    /// </summary>
    public UnityAction<CharacterData> onTapDetail = (CharacterData a) => { };

    public LegendGachaDetailIcon(GachaDetailData data) 
    {
        m_Data = data;
        this.obj = data;
    }

    public override void OnView()
    {
        base.OnView();

        var comIcon = (ComGachaDetailIcon)this.comIcon;

        comIcon.Refresh(m_Data);
        comIcon.onTapDetail = () =>
        {
            // Entries without a character ignore the tap, so the callback never receives null.
            if (m_Data.character != null)
            {
                onTapDetail.Invoke(m_Data.character);
            }
        };
    }
}
