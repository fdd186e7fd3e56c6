/*
 * Item data for soul stones, built directly from a PItem through the base class, with an ability
 * list and a skill property.
 */
using UnityEngine;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;
using static g.txt.TXTFactory;
using legend.battle.logic;

public class SoulStoneData : BaseTxtItemData
{
    #region variable
    private List<AbilityData> m_AbilityList = new List<AbilityData>();
    #endregion

    #region property
    /// <summary>
    /// Returns the internal list itself, so callers that modify it change this item's abilities.
    /// </summary>
    public List<AbilityData> ability
    {
        get { return m_AbilityList; }
    }

    public PassiveSkillData skill
    {
        get { return null; }
    }
    #endregion

    #region class
    public class AbilityData : IAbilityData
    {
        private byte m_Id;
        internal AbilityData() { }

        public byte id
        {
            get { return m_Id; }
        }

        public ConstantSubAbility abilityType
        {
            // The id byte is cast straight to ConstantSubAbility.
            get { return (ConstantSubAbility)m_Id; }
        }

        public string GetIconSpriteName()
        {
            return string.Empty;
        }

        public string GetName()
        {
            return string.Empty;
        }

        public int GetValue()
        {
            return 0;
        }

        public string GetTxtValue()
        {
            // Produces the text form of GetValue by concatenating it onto an empty string.
            return string.Empty+GetValue();
        }
    }
    #endregion

    #region function
    public SoulStoneData(PItem pItem) : base(pItem)
    {
    }
    #endregion
}
