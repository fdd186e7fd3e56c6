/*
 * Chest screen. RefreshCost replays the purchase effect and sound, then either hides the buy
 * button once chestCount reaches the formula's maximum or shows the price for the next chest. The
 * ShowChestPrize overloads hide all reward slots and lay out one or two item or character icons:
 * centred when there is one, mirrored either side otherwise. Each overload names its first reward
 * in infoText.
 */
using UnityEngine;
using g.save;
using UnityEngine.UI;
using g.formula;
using Libra.Unity.UI;
using System.Collections.Generic;
using com.tellaren.legend.net.protocol;

public class UIDungeonChest : BaseUGUI
{
	/// <summary>
	/// Static, so it is shared by both overloads and by all instances: the item overload records
	/// rewardObj1's starting y, and the character overload reuses it, so it stays 0 until the item
	/// overload has run once.
	/// </summary>
	private static float propYOffset;
	private static int propXOffset = 87;

	[SerializeField] private Button m_BtnEsc;
	[SerializeField] private Text scoreText;
	[SerializeField] private Text dungeonCoinText;
	[SerializeField] private Text gameCoinText;
	[SerializeField] private Text floorsText;
	[SerializeField] private GameObject rewardObj1;
	[SerializeField] private GameObject rewardObj2;
	[SerializeField] private GameObject charObj1;
	[SerializeField] private GameObject charObj2;
	[SerializeField] private Button buyChestBtn;
	[SerializeField] private Text tipsText;
	[SerializeField] private Text costText;
	[SerializeField] private Text infoText;
	[SerializeField] private Text surplusText;
	public GameObject uiEffectObj;
	
	public UnityEngine.Events.UnityAction onExitUI
	{
		set
		{
			m_BtnEsc.onClick.AddListener( value );
		}
	}

	public UnityEngine.Events.UnityAction onBuyChestUI
	{
		set
		{
			buyChestBtn.onClick.AddListener( value );
		}
	}

	private void Awake()
	{
	}

	public void RefreshCost(int chestCount )
	{

		// Switching the effect off and then on restarts it, so it replays on each call.
		uiEffectObj.SetActive(false);
		uiEffectObj.SetActive(true);
		AudioManager.GetInstance().PlaySound("Audio/UISFX/ME26");

		if (chestCount >= (int)GFormula.runFormula( ConstantData.Frm_DungeonChestMaxCount ))
		{

			HideBuyChest();
		}
		else
		{

			// The price formula is given the next chest's ordinal, chestCount + 1; for example,
			// after 2 chests it prices the third.
			costText.text = string.Empty + (int)GFormula.runFormula(ConstantData.Frm_DungeonChestPrice, new double[] { chestCount + 1 });

		    surplusText.text = string.Empty;
		}
	}

	//ShowChestPrize
	public void ShowChestPrize(List<PItem> itemList)
	{

		propYOffset = rewardObj1.transform.GetComponent<RectTransform>().anchoredPosition.y;

		HideReward();

		// Any count other than one takes the two-icon branch; beyond two, only the first two
		// rewards are shown.
		if(itemList.Count == 1)
		{
			rewardObj1.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,propYOffset);

			rewardObj1.GetComponent<ComIcon>().SetupIcon(LegendItemIcon.Create(BaseTxtItemData.Create(itemList[0]), false));
			
			// The count badge is added only when num is positive.
			if (itemList[0].num > 0)
			{
				rewardObj1.GetComponent<ComIcon>().AddSubView("Num", new LegendSubNumIcon( itemList[0].num, "FFFFFFFF" ));
			}
			
			
			rewardObj1.SetActive(true);
		}
		else
		{
			// With propXOffset 87, the two icons sit at x = −87 and x = +87.
			rewardObj1.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-propXOffset,propYOffset);

			rewardObj1.GetComponent<ComIcon>().SetupIcon(LegendItemIcon.Create(BaseTxtItemData.Create(itemList[0]), false));
			
			if (itemList[0].num > 0)
			{
				rewardObj1.GetComponent<ComIcon>().AddSubView("Num", new LegendSubNumIcon( itemList[0].num, "FFFFFFFF" ));
			}
			
			
			rewardObj1.SetActive(true);

			rewardObj2.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(propXOffset,propYOffset);
			
			rewardObj2.GetComponent<ComIcon>().SetupIcon(LegendItemIcon.Create(BaseTxtItemData.Create(itemList[1]), false));
			
			if (itemList[1].num > 0)
			{
				rewardObj2.GetComponent<ComIcon>().AddSubView("Num", new LegendSubNumIcon( itemList[1].num, "FFFFFFFF" ));
			}
			
			
			rewardObj2.SetActive(true);
		}

		// infoText names only the first reward, even when two are shown.
		infoText.text = BaseTxtItemData.Create(itemList[0]).name;
	}

	public void ShowChestPrize(List<PCharacter> charList)
	{
		HideReward();
		
		if(charList.Count == 1)
		{
			charObj1.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,propYOffset);

			charObj1.GetComponent<ComIcon>().SetupIcon(LegendCharIcon.Create(new CharacterData(charList[0], legend.battle.logic.CharacterOwnership.Self)));
			
			charObj1.SetActive(true);
		}
		else
		{
			charObj1.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-propXOffset,propYOffset);

			charObj1.GetComponent<ComIcon>().SetupIcon(LegendCharIcon.Create(new CharacterData(charList[0], legend.battle.logic.CharacterOwnership.Self)));
			
			charObj1.SetActive(true);
			
			
			charObj2.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(propXOffset,propYOffset);
			
			charObj2.GetComponent<ComIcon>().SetupIcon(LegendCharIcon.Create(new CharacterData(charList[1], legend.battle.logic.CharacterOwnership.Self)));
			
			charObj2.SetActive(true);
		}

		infoText.text =new CharacterData(charList[0],legend.battle.logic.CharacterOwnership.Self).name;
	}

	public void ShowTipsTxt()
	{
		tipsText.gameObject.SetActive(true);
	}

	/// <summary>
	/// Runs before each layout so that slots and the tip from an earlier call don't linger.
	/// </summary>
	private void HideReward()
	{
		rewardObj1.SetActive(false);
		rewardObj2.SetActive(false);
		charObj1.SetActive(false);
		charObj2.SetActive(false);
		tipsText.gameObject.SetActive(false);
	}

	public void HideBuyChest()
	{
		buyChestBtn.gameObject.SetActive(false);
	}
}
