/*
 * Renders one gacha play button from a GachaPlayData. Refresh stores the data and hides the whole
 * object when the data is null or unavailable. Otherwise it fills the name, price, tips and
 * enabled state, then shows either the step counter or the guarantee badge and total-limit
 * counter. Awake saves the button's original material, and Refresh restores it whenever plays
 * remain, so Awake must run before the first Refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra;
using Libra.Unity.UI;
using UnityEngine.Events;
using Drarador.Unity.UI;

public class ComGachaPlay : MonoBehaviour {

	[SerializeField]
	private Button m_Btn;
	[SerializeField]
	private  RichText m_ViewTips;
	[SerializeField]
	private  RichText m_ViewPrice;
	
	[SerializeField]
	private Text m_Name;
	
	[SerializeField]
	private Text m_StepName;
	
	[SerializeField]
	private Text m_StepCount;
	[SerializeField]
	private Text m_Limit;

	[SerializeField]
	private GameObject m_StepCountBg;
	[SerializeField]
	private GameObject m_EnsureObj;

	private Material m_ColorfulMaterial;

	private GachaPlayData m_PlayData;

	public GachaPlayData GetPlayData()
	{
		return m_PlayData;
	}

	public void Refresh(GachaPlayData playData)
	{
		// The data is stored before the null check, so GetPlayData returns null after a null
		// refresh.
		m_PlayData = playData;
		
		if (playData == null)
		{
			this.gameObject.SetActive(false);
			return;
		}
		if (playData.available)
		{
			this.gameObject.SetActive(true);
			
			if (m_EnsureObj != null) {
				m_EnsureObj.SetActive(false);
			}

			if (m_Limit != null) {
				m_Limit.gameObject.SetActive(false);
			}

			if (m_Name != null)
			{
				// Play1 and Play10 fill the same string with 1 or 10; every other type uses
				// playData.Limit.
				if (playData.playType == GachaPlayData.PlayType.Play1)
				{
					m_Name.text = LocalizationManager.GetInstance().GetString("${UI_SUM_13}",1);
				}
				else if (playData.playType == GachaPlayData.PlayType.Play10)
				{
					m_Name.text = LocalizationManager.GetInstance().GetString("${UI_SUM_13}",10);
				}
				else
				{
					m_Name.text = LocalizationManager.GetInstance().GetString("${UI_SUM_16}",playData.Limit);
				}
			}
			if (playData.onlyGemPay) {
				m_ViewPrice.SetRichText(LocalizationManager.GetInstance().GetString("${UI_SUM_18}",playData.price));
				this.m_ViewTips.gameObject.SetActive(true);
				m_ViewTips.SetRichText(LocalizationManager.GetInstance().GetString("${UI_SUM_17}",GameData.GetInstance().gempay));
			} else {
				m_ViewPrice.SetRichText( "<img src = \"icon_diamond\"></img>" + playData.price);
				this.m_ViewTips.gameObject.SetActive(false);
			}
			
			// Each such refresh builds a new grey material. Disabling the Button component stops
			// clicks but leaves the button visible.
			if (!playData.hasTimesToPlayToday) {

				Material grayMaterial = new Material (Shader.Find ("UI/Default Grey"));
				m_Btn.image.material = grayMaterial;
				m_Btn.enabled = false;
			} else {

				m_Btn.image.material = m_ColorfulMaterial;
				m_Btn.enabled = true;
			}
			
			if (playData.playType == GachaPlayData.PlayType.PlayStep) {
				if (m_StepName != null)
				{
					m_StepName.gameObject.SetActive(true);
				}
				if (m_StepCountBg != null)
				{
					m_StepCountBg.gameObject.SetActive(true);
				}
				if (m_StepCount != null)
				{
					m_StepCount.gameObject.SetActive(true);
				}
				
				// A non-cycling step gacha is locked once all its steps are used. While the
				// DrawCard tutorial runs, the button is still disabled but keeps its coloured
				// material.
				int times = playData.GetPlayTimes();
				if (!playData.isCycle) {
					if (times >= playData.totalTimes) {
						if (!TutorialManagerHelper.IsTutorialRunning(TutorialType.DrawCard)) {
							Material grayMaterial = new Material (Shader.Find ("UI/Default Grey"));
							m_Btn.image.material = grayMaterial;						
						}
						m_Btn.enabled = false;
					}
				}
				
				// Wraps the count into the current cycle and shows it one-based: with totalTimes 5
				// and 7 plays, 7 % 5 = 2, which shows "3/5". totalTimes must be above zero,
				// because the modulo throws on zero.
				times %= playData.totalTimes;
				m_StepCount.text = (times+1) + "/" + playData.totalTimes;
				
				this.m_Name.text = LocalizationManager.GetInstance().GetString("${UI_SUM_13}", playData.stepLength);
			} else {
				if (m_EnsureObj != null) {
					if (playData.ensure4Star) {
						this.m_EnsureObj.SetActive(true);
						this.m_EnsureObj.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${UI_SUM_37}","4");
						this.m_ViewTips.gameObject.SetActive(false);


						// The badge changes from 4 to 5 only when the summed rate truncates to
						// exactly 100; a sum of 99.9 keeps 4.
						float rate5Up = Calculate5StarUpRate();
						if ((int)rate5Up == 100) {
							this.m_EnsureObj.GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString("${UI_SUM_37}","5");
						}
					} else {
						this.m_EnsureObj.SetActive(false);
					}
				}
				// A TotalLimit of zero hides every counter widget and never hides the button.
				if (playData.TotalLimit == 0) {
					if (m_StepName != null)
					{
						m_StepName.gameObject.SetActive(false);
					}
					if (m_StepCountBg != null)
					{
						m_StepCountBg.SetActive(false);
					}
					if (m_StepCount != null)
					{
						m_StepCount.gameObject.SetActive(false);
					}
					if (m_Limit != null)
					{
						m_Limit.gameObject.SetActive(false);
					}
				} else {
					
					if (m_StepName != null)
					{
						m_StepName.gameObject.SetActive(false);
					}
					if (m_StepCountBg != null)
					{
						m_StepCountBg.SetActive(true);
					}
					if (m_StepCount != null)
					{
						m_StepCount.gameObject.SetActive(false);
					}
					if (m_Limit != null)
					{
						m_Limit.gameObject.SetActive(true);
					}
					// The label shows TotalLimit minus plays: with TotalLimit 3 and 1 play it
					// shows 2. Once plays reach the limit, the whole button is hidden.
					int times = playData.GetPlayTimeForTotalLimit();
					if (times >= playData.TotalLimit) {
						this.gameObject.SetActive(false);
					}
					if (m_Limit != null) {
						m_Limit.text = LocalizationManager.GetInstance().GetString("${LOC_CONFIRM_2}", playData.TotalLimit - times);
					}
					
					this.m_ViewTips.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Sums rate4Up over entries whose character is UltraRare, or whose item is Legend when the
	/// entry has no character; an entry with a character never falls through to its item. Returns 0
	/// for a null list, and needs a prior Refresh with non-null data.
	/// </summary>
	public float Calculate5StarUpRate()
	{
		float rate5Up = 0f;
		var rate = m_PlayData.gachaRateList;
		if (rate == null) {
			return 0f;
		}
		foreach (GachaRateData rateData in rate) {
			if (rateData.character != null) {
				if (rateData.character.rare == ConstantCharacterRare.UltraRare) {
					rate5Up += rateData.rate4Up;
				}
			} else if (rateData.item != null) {
				if (rateData.item.rare == ConstantItemRare.Legend) {
					rate5Up += rateData.rate4Up;
				}
			}
		}
		return rate5Up;
	}
	
	void Awake()
	{
		// Captured once so that Refresh can restore the original look after a grey material was
		// applied.
		m_ColorfulMaterial = m_Btn.image.material;
	}
}
