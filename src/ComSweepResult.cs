/*
 * Summarizes a sweep: level and energy changes when the player leveled up, plus one icon per
 * character animating its experience bar from old to new data. Awake hides every summary group,
 * and Refresh reveals only the level and energy groups.
 */
using UnityEngine;
using System.Collections.Generic;
using Libra.Unity.UI;

public class ComSweepResult : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Text m_TxtPrevLv;

    [SerializeField]
    private UnityEngine.UI.Text m_TxtNextLv;

    [SerializeField]
    private UnityEngine.UI.Text m_TxtPrevEnergy;

    [SerializeField]
    private UnityEngine.UI.Text m_TxtNextEnergy;

    [SerializeField]
    private UnityEngine.UI.Text m_TxtPrevMaxEnergy;

    [SerializeField]
    private UnityEngine.UI.Text m_TxtNextMaxEnergy;

    [SerializeField]
    private UnityEngine.UI.Text m_TxtFunctionUnlock;

    [SerializeField]
    private ComIconLayoutGroup m_CharLayoutGroup;

    [SerializeField]
    private GameObject m_GoLv;

    [SerializeField]
    private GameObject m_GoEnergy;

    [SerializeField]
    private GameObject m_GoMaxEnergy;

    [SerializeField]
    private GameObject m_GoFunctionUnlock;

    public void Refresh(int prevLv, int nextLv, int prevEnergy, int nextEnergy, List<CharacterData> prevCharList, List<CharacterData> nextCharList)
    {
        // Example: prevLv 5 and nextLv 6 show both groups; equal levels leave them hidden.
        if(nextLv > prevLv)
        {
            m_GoLv.SetActive(true);
            m_GoEnergy.SetActive(true);

            m_TxtPrevLv.text = string.Empty + prevLv;
            m_TxtNextLv.text = string.Empty + nextLv;

            m_TxtPrevEnergy.text = string.Empty + prevEnergy;
            m_TxtNextEnergy.text = string.Empty + nextEnergy;
        }

        Refresh(prevCharList, nextCharList);
    }

    public void Refresh(List<CharacterData> prevCharList, List<CharacterData> nextCharList)
    {
        int max = prevCharList.Count;
        // nextCharList is read at the same indices, so it must hold at least as many entries as
        // prevCharList.
        for (int index = 0; index < max; index++)
        {
            CharacterData localCharDataPrev = prevCharList[index];
            CharacterData localCharDataNext = nextCharList[index];

            var go = m_CharLayoutGroup.CreateItem();
            var ic = go.GetComponentInChildren<ComIcon>();
            // The level subview starts from the old character data.
            var subLevel = new LegendSubLevelIcon(localCharDataPrev.lv, localCharDataPrev.isMaxlv);

            ic.SetupIcon(LegendCharIcon.Create(localCharDataPrev, false));
            ic.AddSubView("lv", subLevel);

            var com = go.GetComponentInChildren<ComCharWithExpBar>();
            com.noLvTxt = true;
            // The exp bar writes its level into the icon's subview text instead of its own label.
            com.txtLevel = subLevel.txtLv;

            com.SetCharacter(localCharDataPrev, localCharDataNext);
            com.PlayExpAnimation();
        }
    }

    private void Awake()
    {
        m_GoLv.SetActive(false);
        m_GoEnergy.SetActive(false);
        m_GoMaxEnergy.SetActive(false);
        m_GoFunctionUnlock.SetActive(false);
    }
}
