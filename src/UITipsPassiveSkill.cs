/*
 * Passive-skill tip view: Refresh shows the skill's name and description, and onTapEsc attaches
 * close handlers to the Esc button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UITipsPassiveSkill : MonoBehaviour
{
    [SerializeField] private Button m_BtnEsc;
    [SerializeField] private Text m_TxtName;
    [SerializeField] private Text m_TxtDesc;

    public UnityAction onTapEsc{
        set{
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    public void Refresh(ISkillData skillData) {
        m_TxtName.text = skillData.GetSkillName();
        m_TxtDesc.text = skillData.GetSkillDesc();
    }
}
