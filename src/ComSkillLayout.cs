/*
 * Fills up to four skill slots from a character's active or passive skills, or shows a single
 * no-skill marker instead. Each slot reference and the marker is null-checked before use, so any
 * of them may be left unassigned in the inspector.
 */
using UnityEngine;
using Libra.Unity.UI;

public class ComSkillLayout : BaseUGUI {

    [SerializeField]
    private ComSkill  m_ComSkill1;

    [SerializeField]
    private ComSkill m_ComSkill2;

    [SerializeField]
    private ComSkill m_ComSkill3;

    [SerializeField]
    private ComSkill m_ComSkill4;

    [SerializeField]
    private GameObject m_GoNoSkill;

    /// <summary>
    /// Read-only accessors to the four slots for callers that configure them further.
    /// </summary>
    public ComSkill comSkill1
    {
        get{
            return m_ComSkill1;
        }
    }

    public ComSkill comSkill2
    {
        get{
            return m_ComSkill2;
        }
    }

    public ComSkill comSkill3
    {
        get{
            return m_ComSkill3;
        }
    }

    public ComSkill comSkill4
    {
        get{
            return m_ComSkill4;
        }
    }

    /// <summary>
    /// Shows the marker only when it exists and all four active skills are null; otherwise every
    /// present slot is set, even with a null skill, and shown.
    /// </summary>
    public void SetActiveSkill(CharacterData charData)
    {
        // Without a marker, a character with no skills still goes to the else branch and shows
        // four slots.
        if(m_GoNoSkill != null && charData.activeSkill1 == null && charData.activeSkill2 == null && charData.activeSkill3 == null && charData.activeSkill4 == null)
        {
            m_GoNoSkill.SetActive(true);
            if(m_ComSkill1 != null)
            {
                m_ComSkill1.gameObject.SetActive(false);
            }
            if (m_ComSkill2 != null)
            {
                m_ComSkill2.gameObject.SetActive(false);
            }
            if (m_ComSkill3 != null)
            {
                m_ComSkill3.gameObject.SetActive(false);
            }
            if (m_ComSkill4 != null)
            {
                m_ComSkill4.gameObject.SetActive(false);
            }
            
        }
        else
        {
            // Set receives null for any missing skill; how that is drawn depends on ComSkill.
            if (m_ComSkill1 != null)
            {
                m_ComSkill1.Set(charData.activeSkill1);
                m_ComSkill1.gameObject.SetActive(true);
            }
            if (m_ComSkill2 != null)
            {
                m_ComSkill2.Set(charData.activeSkill2);
                m_ComSkill2.gameObject.SetActive(true);
            }
            if (m_ComSkill3 != null)
            {
                m_ComSkill3.Set(charData.activeSkill3);
                m_ComSkill3.gameObject.SetActive(true);
            }
            if (m_ComSkill4 != null)
            {
                m_ComSkill4.Set(charData.activeSkill4);
                m_ComSkill4.gameObject.SetActive(true);
            }
            if (m_GoNoSkill != null)
            {
                m_GoNoSkill.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same rule as SetActiveSkill, applied to the three passive skills.
    /// </summary>
    public void SetPassiveSkill(CharacterData charData)
    {
        if(m_GoNoSkill != null && charData.passiveSkill1 == null && charData.passiveSkill2 == null && charData.passiveSkill3 == null)
        {
            // Example: all passive skills null with a marker assigned hides all four slots and
            // shows only the marker.
            m_GoNoSkill.SetActive(true);
            if (m_ComSkill1 != null)
            {
                m_ComSkill1.gameObject.SetActive(false);
            }
            if (m_ComSkill2 != null)
            {
                m_ComSkill2.gameObject.SetActive(false);
            }
            if (m_ComSkill3 != null)
            {
                m_ComSkill3.gameObject.SetActive(false);
            }
            if (m_ComSkill4 != null)
            {
                m_ComSkill4.gameObject.SetActive(false);
            }
        }
        else
        {
            if (m_ComSkill1 != null)
            {
                m_ComSkill1.Set(charData.passiveSkill1);
                m_ComSkill1.gameObject.SetActive(true);
            }
            if (m_ComSkill2 != null)
            {
                m_ComSkill2.Set(charData.passiveSkill2);
                m_ComSkill2.gameObject.SetActive(true);
            }
            if (m_ComSkill3 != null)
            {
                m_ComSkill3.Set(charData.passiveSkill3);
                m_ComSkill3.gameObject.SetActive(true);
            }
            if (m_ComSkill4 != null)
            {
                // There is no fourth passive skill, so slot 4 is cleared and hidden whenever the
                // slots are shown.
                m_ComSkill4.Set(null);
                m_ComSkill4.gameObject.SetActive(false);
            }
            if (m_GoNoSkill != null)
            {
                m_GoNoSkill.SetActive(false);
            }
        }
    }
}
