/*
 * Drives the evolve screen. Refresh shows the current and evolved character side by side with max
 * level, ability change, 3D models and the evolve material list. The layout calls UpdateIconView
 * for the material icons, which labels each with owned against needed count and clears
 * m_MaterialEnough when any is short. Confirm checks materials, then money, then level, and warns
 * on the first failure; it invokes onCharacterEvolve only when all three pass. PlayEvolve then
 * runs the timed animation and calls its action at the end, while ResetEvolve restores the panel
 * and effects.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Libra.Unity.UI;

public class UICharacterEvolve : BaseUGUI, ComIconLayoutGroup.IUpdateHandler
{
    [SerializeField]
    UnityEngine.UI.Button m_BtnCloseAll;
    [SerializeField]
    UnityEngine.UI.Button m_BtnEsc;
    [SerializeField]
    UnityEngine.UI.Button m_BtnConfirm;

    [SerializeField]
    ComName m_ComNickName;
    [SerializeField]
    ComLabel m_ComPlus;
    [SerializeField]
    ComLabel m_TxtCost;

	[SerializeField]
	ComCharacterAbilityChange m_ComCharacterAbilityChange;

	[SerializeField]
	ComLabel m_ComPrevLv;
	[SerializeField]
	ComLabel m_ComNextLv;

	[SerializeField]
	ComIconLayoutGroup m_ComIconLayout;

	[SerializeField]
	ComCharacter3D m_ComPrevModel;
	[SerializeField]
	ComCharacter3D m_ComNextModel;

    [SerializeField]
    Animator m_AnimCamera;
    [SerializeField]
    GameObject m_EffectEvolving;
    [SerializeField]
    GameObject m_EffectEvolved;
    [SerializeField]
    GameObject m_UIPanel;
    [SerializeField]
    Camera m_AvatarCam;

	/// <summary>
	/// Tint on the evolved model until StartToPlayEvolve turns it white.
	/// </summary>
	Color m_MaskColor = new Color (0.3372549f,0.3372549f,0.3372549f);
	CharacterData m_CharData;

	/// <summary>
	/// Reset on each Refresh and set to false in UpdateIconView when any material is short.
	/// </summary>
	bool m_MaterialEnough = true;	// 判断是否材料足够

    /// <summary>
    /// Empty delegate by default, so Invoke needs no null check.
    /// </summary>
    public UnityEngine.Events.UnityAction onCharacterEvolve = delegate() {};
    public UnityEngine.Events.UnityAction onTapEsc { set { m_BtnEsc.onClick.AddListener (value); } }
    public UnityEngine.Events.UnityAction onTapCloseAll { set { m_BtnCloseAll.onClick.AddListener (value); } }

    /// <summary>
    /// The given action runs only at the end of the animation, about 3 seconds later.
    /// </summary>
    public void PlayEvolve(UnityEngine.Events.UnityAction action)
    {
        StartCoroutine(StartToPlayEvolve(action));
    }

    /// <summary>
    /// Undoes what StartToPlayEvolve changed: panel back on, camera flag off and both effects
    /// hidden.
    /// </summary>
    public void ResetEvolve()
    {
        m_UIPanel.SetActive(true);
        m_AnimCamera.SetBool("Evolving", false);
        m_EffectEvolved.SetActive(false);
        m_EffectEvolving.SetActive(false);
    }

	void Awake()
	{
		// When several checks fail, this order decides which warning shows: materials first, then
		// money, then the level requirement.
		m_BtnConfirm.onClick.AddListener (()=> 
		{
			if (!m_MaterialEnough)
			{
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_22}"));
			} else if (GameData.GetInstance().money < m_CharData.evolveCost)			
			{
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_6}"));
			} else if (!m_CharData.isReachLvToPlus)
			{
				LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${UI_WARNING_55}"));
			} else
			{
				onCharacterEvolve.Invoke ();
			}
		});
	}

	/// <summary>
	/// Both 3D models are torn down together with the screen.
	/// </summary>
	void OnDestroy()
	{
		m_ComPrevModel.Destroy3D ();
		m_ComNextModel.Destroy3D ();
	}

	public void Refresh(CharacterData charData)
	{
		m_CharData = charData;

		m_TxtCost.SetLabelCompare (charData.evolveCost, GameData.GetInstance().money);

		m_ComNickName.Set (charData);
		m_ComPlus.SetLabel ("(+" + charData.plus + ")");

		m_ComPrevLv.SetLabel (LocalizationManager.GetInstance ().GetString ("${UI_CHA_27}") + charData.maxlv);
		// Destroys any earlier model before building one for this character.
		m_ComPrevModel.Destroy3D ();
        m_ComPrevModel.Set3D(charData, false, string.Empty, true, m_AvatarCam);

		var nextChar = charData.evolvedCharacter;
		m_ComNextLv.SetLabel (LocalizationManager.GetInstance ().GetString ("${UI_CHA_27}") + nextChar.maxlv);
		m_ComCharacterAbilityChange.Set (charData, nextChar);
		m_ComNextModel.Destroy3D ();
		// The evolved model stays masked with m_MaskColor until the animation sets it to white.
		m_ComNextModel.SetColor (m_MaskColor);
        m_ComNextModel.Set3D(nextChar, false, string.Empty, true, m_AvatarCam);

		// Reset on each Refresh; UpdateIconView can only turn it false again.
		m_MaterialEnough = true;
		m_ComIconLayout.SetIconData (LegendItemIcon.Create (charData.evolveMaterialList));
		m_ComIconLayout.SetUpdateHandler (this);
		m_ComIconLayout.Build (true);
	}

	IEnumerator StartToPlayEvolve(UnityEngine.Events.UnityAction action)
	{
        m_UIPanel.SetActive(false);
        m_EffectEvolving.SetActive(true);
        m_AnimCamera.SetBool("Evolving", true);
        // Timing: after 1 s the evolved model turns white; after 2 s more the evolving effect
        // swaps for the evolved one and the model plays attack01.
        yield return new WaitForSeconds(1f);
        m_ComNextModel.SetColor(Color.white);
        yield return new WaitForSeconds(2f);
        m_EffectEvolving.SetActive(false);
        m_EffectEvolved.SetActive(true);
        // Needs an Animator on the evolved model's 3D object.
        m_ComNextModel.Get3D().GetComponent<Animator>().Play("attack01");
        action.Invoke();
	}

	public void UpdateIconView (Dictionary<IconView,ComIcon> dic)
	{
		foreach(var pair in dic)
		{
			BaseTxtItemData itemData = pair.Key.obj as BaseTxtItemData;
			int cur = GameData.GetInstance().GetItemTotalByTemplateId(itemData.itemid);
			// E.g. owning 2 of 5 gives the label cur 2 and max 5 in the short color and clears
			// m_MaterialEnough; owning 5 or more uses the other color.
			int max = itemData.GetCount();
            bool enableColor = cur >= max;
            string color = enableColor ? "ACF68FFF" : "FF3B31FF";
			pair.Value.AddSubView("num", new LegendSubNumIncludeIcon(cur,max,color));

			if (max > cur)
				m_MaterialEnough = false;
		}
	}

	public void Init()
	{

	}
}
