/*
 * Shows a character's active and passive skills, plus a level-up panel for one active skill.
 * m_SelectIndex holds which of the four active skills the panel shows, with 0 meaning closed.
 * Tapping a skill's level-up sets that index, opens the panel through the Animator's Open flag and
 * loads the skill. Refresh reloads the same slot from the new character data, so an open panel
 * stays in step with the shown character.
 */
using UnityEngine;
using Libra;
using Libra.Unity.UI;
using UnityEngine.UI;

public class UICharacterEDUSkill : BaseUGUI
{
    [SerializeField] private ComSkillLayout m_ComActiveSkillLayout;
    [SerializeField] private ComSkillLayout m_ComPassiveSkillLayout;
    [SerializeField] private Toggle m_TglActiveSkill;
    [SerializeField] private Toggle m_TglPassiveSkill;
    
    // ui active skill lv up
    [SerializeField] private Button m_BtnClosePanelLvUp;
    [SerializeField] private Animator m_AnimPanelLvUp;
    [SerializeField] private ComActiveSkillLevelUp m_PanelLvUp;
	
    
    /// <summary>
    /// Refresh stores this for RefreshActiveSkillPanel to read; it is null until the first Refresh.
    /// </summary>
    private CharacterData m_CharacterData;
    private int m_SelectIndex;

    /// <summary>
    /// Passes the handler straight through to the level-up panel.
    /// </summary>
    public ComActiveSkillLevelUp.LevelUpSkill onLevelUpSkill
	{
		set
		{
			this.m_PanelLvUp.onLevelUpSkill = value;
		}
	}

    public void Refresh(CharacterData charData)
    {   
        m_CharacterData = charData;
        
		this.m_ComActiveSkillLayout.SetActiveSkill(charData);
        this.m_ComPassiveSkillLayout.SetPassiveSkill(charData);
        
        RefreshActiveSkillPanel();
    }
    
    private void RefreshActiveSkillPanel()
    {
        // Index 0, or any other value outside 1 to 4, matches no case and leaves the panel
        // unchanged. For example, after tapping skill 3 and then calling Refresh, activeSkill3 of
        // the new data is loaded.
        switch(m_SelectIndex)
        {
            case 1:
                m_PanelLvUp.SetSkill(m_CharacterData.activeSkill1);
            break;
            case 2:
                m_PanelLvUp.SetSkill(m_CharacterData.activeSkill2);
            break;
            case 3:
                m_PanelLvUp.SetSkill(m_CharacterData.activeSkill3);
            break;
            case 4:
                m_PanelLvUp.SetSkill(m_CharacterData.activeSkill4);
            break;
        }
    }

    private void Awake()
    {
        this.m_TglActiveSkill.onValueChanged.AddListener(delegate (bool isOn)
		{
			m_ComActiveSkillLayout.gameObject.SetActive(isOn);
		});
		this.m_TglPassiveSkill.onValueChanged.AddListener(delegate (bool isOn)
		{
			m_ComPassiveSkillLayout.gameObject.SetActive(isOn);
		});
		
		// This is set after the listeners are added, so the change can show the active layout.
		this.m_TglActiveSkill.isOn = true;
		
		this.m_BtnClosePanelLvUp.onClick.AddListener(() =>
        {
            // Resetting to 0 stops later Refresh calls from loading a skill into the closed panel.
            m_SelectIndex = 0;
            m_AnimPanelLvUp.SetBool("Open", false);
        });
        
        // Each tap handler sets the slot before calling RefreshActiveSkillPanel, which reads it.
        this.m_ComActiveSkillLayout.comSkill1.onTapLvUp = delegate()
        {
            m_SelectIndex = 1;
            m_AnimPanelLvUp.SetBool("Open", true);
            RefreshActiveSkillPanel();
        };
        
        this.m_ComActiveSkillLayout.comSkill2.onTapLvUp = delegate()
        {
            m_SelectIndex = 2;
            m_AnimPanelLvUp.SetBool("Open", true);
            RefreshActiveSkillPanel();
        };
        
        this.m_ComActiveSkillLayout.comSkill3.onTapLvUp = delegate()
        {
            m_SelectIndex = 3;
            m_AnimPanelLvUp.SetBool("Open", true);
            RefreshActiveSkillPanel();
        };
        
        this.m_ComActiveSkillLayout.comSkill4.onTapLvUp = delegate()
        {
            m_SelectIndex = 4;
            m_AnimPanelLvUp.SetBool("Open", true);
            RefreshActiveSkillPanel();
        };
        
    }
}
