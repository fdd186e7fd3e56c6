/*
 * Opens the UIGachaDetail prefab for the character passed to the constructor. OnCreate fills the
 * view from that character and finishes this object when the escape button is tapped.
 */
using Libra.Unity;
using UnityEngine;
using Libra.Unity.UI;
using Libra.Series;

public class LogicGachaDetail : LIBUnityUIObj<UIGachaDetail> 
{
    CharacterData m_CharacterData = null;

    public LogicGachaDetail(CharacterData characterData)
    {
        m_CharacterData = characterData;
    }

    protected override void OnCreate()
	{
        base.OnCreate();

        SetPrefab("UI/Gacha/UIGachaDetail", string.Empty);
        UIScript.onTapEsc = () =>
        {
            this.Finish();
        };

        UIScript.Refresh(m_CharacterData);
	}

    protected override bool GetPop()
    {
        return true;
    }
}
