/*
 * Active-skill tip view. It shows the skill level as text and hands the skill to the ComSkill
 * widget, with long touch turned off on that widget in Awake. onTapEsc attaches close handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UITipsActiveSkill : MonoBehaviour
{
    [SerializeField] private Button m_BtnEsc;
    [SerializeField] private Text m_TxtLv;
    [SerializeField] private ComSkill m_ComActiveSkill;

    public UnityAction onTapEsc{
        set{
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    public void Refresh(ISkillData skillData) {
        m_TxtLv.text = string.Empty + skillData.GetSkillLevel();
        m_ComActiveSkill.Set(skillData);
    }
    
    private void Awake() {
        m_ComActiveSkill.enableLongTouch = false;
    }
}
