/*
 * Shows one skill in one of three panels. A null skill gets the no-skill panel, a locked skill
 * gets the locked panel with its unlock condition, and a skill that is unlocked, or any skill when
 * ignoreCharPlus is set, gets the normal panel with name, description and icon. Only the normal
 * panel gets a long-press handler, which opens a tips view for active or passive skills; the other
 * two branches remove it. The level-up button and the max-level panel follow
 * ActiveSkillData.isMaxLv. Awake prepares the object so long presses land on it when no separate
 * icon is assigned.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Libra.Unity.UI;

public class ComSkill : MonoBehaviour
{
    [SerializeField]
    private ComIcon m_SkilIcon;

    [SerializeField]
    private Text m_TxtName;

    [SerializeField]
    private Text m_TxtDesc;

    [SerializeField]
    private ComIcon m_LockSkilIcon;

    [SerializeField]
    private Text m_TxtLockName;

    [SerializeField]
    private Text m_TxtLockDesc;

    [SerializeField]
    private Text m_TxtLockLvDesc;

    [SerializeField]
    private Text m_TxtNoSkillName;

    [SerializeField]
    private Text m_TxtNoSkillDesc;

    [SerializeField]
    private GameObject m_PnlSkill;

    [SerializeField]
    private GameObject m_PnlLockSkill;

    [SerializeField]
    private GameObject m_PnlNoSkill;

    [SerializeField]
    private GameObject m_PnlMaxLv;

    [SerializeField]
    private Button m_BtnLvUp;

    [SerializeField]
    private bool hideLv;

    [SerializeField]
    private bool ignoreCharPlus;

    public bool enableLongTouch = true;

    /// <summary>
    /// Each assignment adds another listener to the button and earlier ones stay, so setting it
    /// twice calls both.
    /// </summary>
    public UnityAction onTapLvUp{
        set{
            m_BtnLvUp.onClick.AddListener(value);
        }
    }
    /// <summary>
    /// Long presses attach to the icon's GameObject when there is an icon, else to this one; Set
    /// and Awake depend on the same choice.
    /// </summary>
    private GameObject touchTarget { get { return m_SkilIcon == null ? gameObject : m_SkilIcon.gameObject; } }

    public void Set(ISkillData skillData)
	{
		if (skillData == null)
		{
            if (m_BtnLvUp != null){
                m_BtnLvUp.gameObject.SetActive(false);
            }

            if (m_PnlMaxLv != null){
                m_PnlMaxLv.gameObject.SetActive(false);
            }

            if(m_PnlSkill != null){
                m_PnlSkill.gameObject.SetActive(false);
            }

            if (m_PnlLockSkill != null){
                m_PnlLockSkill.gameObject.SetActive(false);
            }

            if (m_PnlNoSkill != null){
                m_PnlNoSkill.gameObject.SetActive(true);
            }

            ComLongTouchScript.Unsetup(touchTarget);

		}
        else if (skillData.isUnlock() || ignoreCharPlus)
        {
            if (m_PnlLockSkill != null){
                m_PnlLockSkill.gameObject.SetActive(false);
            }

            if (m_PnlNoSkill != null){
                m_PnlNoSkill.gameObject.SetActive(false);
            }

            if (m_PnlSkill != null)
			{
				m_PnlSkill.gameObject.SetActive(true);
			}

			if (m_TxtName != null)
			{
				m_TxtName.text = skillData.GetSkillName();
			}

			if (m_TxtDesc != null)
			{
				m_TxtDesc.text = skillData.GetSkillDesc();
			}

		    if (m_SkilIcon != null){
                m_SkilIcon.SetupIcon(LegendSkillIcon.Create(skillData, hideLv, false, 20));
		    }

            // For other skill types, the button and the max-level panel keep whatever state they
            // had before.
            if(skillData is ActiveSkillData){
                var isMax = ((ActiveSkillData)skillData).isMaxLv;

                if (m_BtnLvUp != null){
                    m_BtnLvUp.gameObject.SetActive(!isMax);
                }

                if (m_PnlMaxLv != null){
                    m_PnlMaxLv.gameObject.SetActive(isMax);
                }
            }

		    if (enableLongTouch){
		        // The lambda captures this skillData, and Setup replaces any handler from an
		        // earlier Set, so a long press opens tips for the latest skill. Skill types that
		        // are neither active nor passive open nothing.
		        ComLongTouchScript.Setup(touchTarget, (go) => {
                    if (skillData is ActiveSkillData)
                    {
                        LegendRoot.GetInstance().ActiveObj(new LogicTipsActiveSkill(skillData));
                    }
                    else if (skillData is PassiveSkillData)
                    {
                        LegendRoot.GetInstance().ActiveObj(new LogicTipsPassiveSkill(skillData));
                    }
                });
		    }
		    else
		    {
		        // This removal is needed when enableLongTouch is turned off after a handler was
		        // added; otherwise the old handler would still fire.
		        ComLongTouchScript.Unsetup(touchTarget);
		    }
		}
		else
		{
            if (m_BtnLvUp != null){
                m_BtnLvUp.gameObject.SetActive(false);
            }

            if (m_PnlMaxLv != null){
                m_PnlMaxLv.gameObject.SetActive(false);
            }

            if (m_PnlNoSkill != null){
                m_PnlNoSkill.gameObject.SetActive(false);
            }

            if(m_PnlSkill != null){
                m_PnlSkill.gameObject.SetActive(false);
            }

            if (m_PnlLockSkill !=null )
			{
				m_PnlLockSkill.gameObject.SetActive(true);
			}

			if (m_TxtLockName != null)
			{
				m_TxtLockName.text = skillData.GetSkillName();
			}

			if (m_TxtLockDesc != null)
			{
                m_TxtLockDesc.text = skillData.GetSkillDesc();
			}

			if (m_TxtLockLvDesc != null)
			{
                m_TxtLockLvDesc.text = skillData.GetUnlockDesc();
			}

		    if (m_LockSkilIcon != null){
                m_LockSkilIcon.SetupIcon(LegendSkillIcon.Create(skillData, hideLv, true, 20));
			}

            ComLongTouchScript.Unsetup(touchTarget);
		}
	}

    /// <summary>
    /// Acts only when no icon is assigned. touchTarget is then this object, and ComLongTouchScript
    /// fires only if the frontmost raycast hit is exactly that object, so a ComIcon is added here
    /// when missing.
    /// </summary>
    void Awake()
    {
        if (enableLongTouch && m_SkilIcon == null)
        {
            var com = gameObject.GetComponent<ComIcon>();
            if (com == null)
            {
                com = gameObject.AddComponent<ComIcon>();
            }
            var gs = GetComponentsInChildren<Graphic>(true);
            foreach(var g in gs){
                // Children stop catching raycasts so the pointer reaches this object instead of a
                // child image or text, while this object's own Graphic keeps its setting.
                if (!g.gameObject.Equals(gameObject))
                {
                    g.raycastTarget = false;
                }
            }
        }
    }
}
