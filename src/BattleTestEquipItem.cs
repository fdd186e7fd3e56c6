/*
 * Builds and drives one equipment-slot editor row in a battle test screen, writing its choices
 * into the PItem at LocalTestApp's testChars[pos].items[itemPos]. Init fills the equipment, level
 * and four extra-stat dropdowns and registers the listeners; it reads itemPos and eType, so both
 * must be set before it runs. Choosing equipment creates a new PItem and shows its level-scaled
 * main stats and its special attribute. The extra-stat dropdowns, input fields and sliders then
 * edit the packed secondaryId and secondaryValue arrays through UpdateSecondAttr. ReadDataAndShow
 * and SaveSliderDatas let outside code rebuild the PItem from the current widgets or copy field
 * values into it.
 */
using legend.battle.logic;
using UnityEngine;
using UnityEngine.UI;
using static g.txt.TXTFactory;

public class BattleTestEquipItem : MonoBehaviour
{
	/// <summary>
	/// Set by Init from its argument and used as the index into testChars by every listener.
	/// </summary>
	public int pos;//第几个角色 0~5
	/// <summary>
	/// Index into the character's items array; Init maps 0–3 to the slot label, and any other value
	/// leaves the label unchanged.
	/// </summary>
	public int itemPos;
	/// <summary>
	/// Compared with each table row's type in Init; only rows with an equal type are offered in
	/// equipmentDropDown.
	/// </summary>
	public int eType;//如果是饰品1~4、武器1、护具1~4
	public Dropdown equipmentDropDown;//每个装备的具体饰品或武器
	public Dropdown equipLvDropDown;
	public Dropdown[] secondAttr;
	public InputField[] secondAttrData;
	public Slider[] sliders;
	public Slider specialSlider;
	public Text[] secondEffectTexts;


	/// <summary>
	/// Indexed by equipmentDropDown option index: entry k holds the item id shown as option k, and
	/// entry 0 is unused because option 0 is "无".
	/// </summary>
	private int[] itemIds = new int[200];//这件装备能穿能佩戴的所有装备
	/// <summary>
	/// Indexed by the option index of any of the four secondAttr dropdowns; all four are filled by
	/// the same loop, so the same index means the same attribute in each.
	/// </summary>
	private int[] secondAttrIds = new int[50];
	
	/// <summary>
	/// Bounds for the four extra-stat values, taken from the chosen equipment's table row; inputs
	/// and sliders clamp to them.
	/// </summary>
	protected int secondAttrMin;
	protected int secondAttrMax;
	/// <summary>
	/// Bounds for the special-attribute value, also taken from the chosen equipment row.
	/// </summary>
	protected int specialAttrMin;
	protected int specialAttrMax;
	
	public Text name;
	public Text mainAttrText;
	public Text specialAttrText;
	public InputField specialAttrDataInput;
	public Text specialAttrRealDataText;
	/// <summary>
	/// Raw special-attribute value before scaling; the stored value is this times the attribute's
	/// scale divided by 100, truncated.
	/// </summary>
	public int specialData;
	
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
	
	/// <summary>
	/// Every listener added here captures pos and itemPos and writes to that one PItem slot.
	/// </summary>
	public void Init(int index)
	{
		pos = index;
		equipmentDropDown.options.Clear();
		equipmentDropDown.options.Add(new Dropdown.OptionData("无"));
		switch(itemPos)
		{
			case 0:
				name.text = "头";
				break;
			case 1:
				name.text = "武";
				break;
			case 2:
				name.text = "体";
				break;
			case 3:
				name.text = "饰";
				break;
		}
		
		specialData = 0;
		mainAttrText.text = string.Empty;	
		specialAttrText.text = string.Empty;		
		specialAttrRealDataText.text = string.Empty;
		specialAttrDataInput.text = ((int)specialData).ToString();
		specialAttrDataInput.gameObject.SetActive(false);
		specialSlider.gameObject.SetActive(false);		
		// Shared by the equipment and level listeners: it holds the row picked last in the
		// equipment dropdown, so level changes reuse it.
		TXTequipment equipTable = null;
		
		// The fourth extra-stat row is hidden, leaving three rows on screen, although the loops
		// below still process all four.
		secondAttr[3].gameObject.SetActive(false);
		secondAttrData[3].gameObject.SetActive(false);		
		sliders[3].gameObject.SetActive(false);	
		secondEffectTexts[3].gameObject.SetActive(false);
		// Two id ranges are scanned; a match appends an option and records its id at the new
		// option's index, e.g. the first match goes to option 1 and itemIds[1].
		for(int i = 3001; i <= 3156; ++i)
		{
			if(legend.battle.logic.ItemReader.GetInstance().GetTable(i).type == eType)
			{
				equipmentDropDown.options.Add(new Dropdown.OptionData(LocalizationManager.GetInstance().GetString(legend.battle.logic.ItemReader.GetInstance().GetTable(i).name)));
				itemIds[equipmentDropDown.options.Count-1] = i;
			}	
		}
		for(int i = 3901; i <= 3904; ++i)
		{
			if(legend.battle.logic.ItemReader.GetInstance().GetTable(i).type == eType)
			{
				equipmentDropDown.options.Add(new Dropdown.OptionData(LocalizationManager.GetInstance().GetString(legend.battle.logic.ItemReader.GetInstance().GetTable(i).name)));
				itemIds[equipmentDropDown.options.Count-1] = i;
			}	
		}
		equipmentDropDown.captionText.text = equipmentDropDown.options[0].text;
		equipmentDropDown.onValueChanged.AddListener(delegate(int pIndex)
		{
			// Option 0 sets the slot to null, so later listeners that check for null skip this
			// slot.
			if(pIndex == 0)
			{
				LocalTestApp.GetInstance().testChars[pos].items[itemPos] = null;
				mainAttrText.text = string.Empty;	
				specialAttrText.text = string.Empty;
				specialAttrRealDataText.text = string.Empty;
				specialAttrDataInput.gameObject.SetActive(false);
				specialSlider.gameObject.SetActive(false);			
			}
			else
			{
				// A fresh PItem drops any extra stats stored before; the currently chosen extra
				// stats are written into it right away.
				LocalTestApp.GetInstance().testChars[pos].items[itemPos] = new com.tellaren.legend.net.protocol.PItem();
				LocalTestApp.GetInstance().testChars[pos].items[itemPos].itemId = itemIds[pIndex];
				LocalTestApp.GetInstance().testChars[pos].items[itemPos].lv = (sbyte)(equipLvDropDown.value+1);
				// Called after itemId and lv are set so the current extra-stat rows are packed
				// into the new item.
				UpdateSecondAttr();

				equipTable = legend.battle.logic.ItemReader.GetInstance().GetTable(itemIds[pIndex]) as TXTequipment;
				secondAttrMin = equipTable.secondary_attribute_base_value_min;
				secondAttrMax = equipTable.secondary_attribute_base_value_max;				
				for(int i = 0; i < 4; ++i)
				{
					sliders[i].minValue = secondAttrMin;
					sliders[i].maxValue = secondAttrMax;				
				}
				mainAttrText.text = string.Empty;
				// The scale depends on level (dropdown value plus one) and rarity; each positive
				// base stat is shown after MathHelper.Percentage applies that scale.
				int scale = EquipmentUpgradeReader.GetInstance().GetEquipmentScale(equipLvDropDown.value+1, equipTable.rare);

				if(equipTable.hp > 0)
				{
					mainAttrText.text += "血量:" + MathHelper.Percentage(equipTable.hp, scale)+"\r\n";	
				}
				if(equipTable.str > 0)
				{
					mainAttrText.text += "力量:" + MathHelper.Percentage(equipTable.str, scale)+"\r\n";	
				}
				if(equipTable.def > 0)
				{
					mainAttrText.text += "防御:" + MathHelper.Percentage(equipTable.def, scale)+"\r\n";	
				}
				if(equipTable.inte > 0)
				{
					mainAttrText.text += "智力:" + MathHelper.Percentage(equipTable.inte, scale)+"\r\n";	
				}
				if(equipTable.res > 0)
				{
					mainAttrText.text += "魔防:" + MathHelper.Percentage(equipTable.res, scale)+"\r\n";	
				}
				if(equipTable.spd > 0)
				{
					mainAttrText.text += "速度:" + MathHelper.Percentage(equipTable.spd, scale)+"\r\n";	
				}
				if(equipTable.specific_secondary_attribute_id != 0)
				{
					specialAttrDataInput.gameObject.SetActive(true);
					specialSlider.gameObject.SetActive(true);
					specialAttrText.text = LocalizationManager.GetInstance().GetString(legend.battle.logic.SecondaryAttributeReader.GetInstance().GetTable(equipTable.specific_secondary_attribute_id).secondary_attribute_name);
					int secondScale = legend.battle.logic.SecondaryAttributeReader.GetInstance().GetTable(equipTable.specific_secondary_attribute_id).scale;
					specialAttrMin = equipTable.specific_secondary_attribute_value_min;
					specialAttrMax = equipTable.specific_secondary_attribute_value_max;
					// The special value starts at its maximum; e.g. a max of 50 with an attribute
					// scale of 200 stores (int)(50*200/100) = 100 as
					// specificSecondaryAttributeValue.
					specialData = specialAttrMax;
					specialAttrDataInput.text = ((int)specialData).ToString();
					int monsterValue = (int)((equipTable.specific_secondary_attribute_value_max * secondScale) * 1.0f/100);
					LocalTestApp.GetInstance().testChars[pos].items[itemPos].specificSecondaryAttributeValue = (short)monsterValue;
					specialAttrRealDataText.text = monsterValue.ToString();
					specialSlider.minValue = specialAttrMin;
					specialSlider.maxValue = specialAttrMax;				
				}
				else
				{
					specialAttrText.text = "没有特殊属性";
					specialAttrRealDataText.text = string.Empty;
					specialData = 0;
					specialAttrDataInput.gameObject.SetActive(false);
					specialSlider.gameObject.SetActive(false);	
				}
			}			
		});
        equipLvDropDown.options.Clear();
        // Options 1 through 25, so a dropdown value v means level v+1.
        for (int i = 0; i < 25; ++i)
        {
            equipLvDropDown.options.Add(new Dropdown.OptionData((i + 1).ToString()));
        }
        equipLvDropDown.captionText.text = equipLvDropDown.options[0].text;
        equipLvDropDown.onValueChanged.AddListener(delegate(int pIndex)
        {
            // Acts only when an item is equipped; it recomputes the main stats from the saved row
            // and relabels each extra stat, whose lock mark depends on the level.
            if(LocalTestApp.GetInstance().testChars[pos].items[itemPos] != null)
            {
                LocalTestApp.GetInstance().testChars[pos].items[itemPos].lv = (sbyte)(equipLvDropDown.value + 1);
                mainAttrText.text = string.Empty;
                int scale = EquipmentUpgradeReader.GetInstance().GetEquipmentScale(equipLvDropDown.value + 1, equipTable.rare);

                if (equipTable.hp > 0)
                {
                    mainAttrText.text += "血量:" + MathHelper.Percentage(equipTable.hp, scale) + "\r\n";
                }
                if (equipTable.str > 0)
                {
                    mainAttrText.text += "力量:" + MathHelper.Percentage(equipTable.str, scale) + "\r\n";
                }
                if (equipTable.def > 0)
                {
                    mainAttrText.text += "防御:" + MathHelper.Percentage(equipTable.def, scale) + "\r\n";
                }
                if (equipTable.inte > 0)
                {
                    mainAttrText.text += "智力:" + MathHelper.Percentage(equipTable.inte, scale) + "\r\n";
                }
                if (equipTable.res > 0)
                {
                    mainAttrText.text += "魔防:" + MathHelper.Percentage(equipTable.res, scale) + "\r\n";
                }
                if (equipTable.spd > 0)
                {
                    mainAttrText.text += "速度:" + MathHelper.Percentage(equipTable.spd, scale) + "\r\n";
                }
                UpdateSecondAttr();
                for (int i = 0; i < 4; ++i)
                {
                    UpdateSecondAttrEffectText(i);
                }
            }
        });
		// Each row lists "无" plus every attribute id 1–38 that LocalTestApp allows for this slot,
		// then gets its type-change listener.
		for(int i = 0; i < 4; ++i)
		{
            secondAttr[i].options.Clear();
			secondAttr[i].options.Add(new Dropdown.OptionData("无"));
			for(int j = 1; j <= 38; ++j)
			{
				if(LocalTestApp.GetInstance().SecondAttrInThisItemPos(itemPos, j))
				{
					secondAttr[i].options.Add(new Dropdown.OptionData(LocalizationManager.GetInstance().GetString(legend.battle.logic.SecondaryAttributeReader.GetInstance().GetTable(j).secondary_attribute_name)));
					secondAttrIds[secondAttr[i].options.Count-1] = legend.battle.logic.SecondaryAttributeReader.GetInstance().GetTable(j).secondary_attribute_id;
				}
			}			
			secondAttr[i].captionText.text = secondAttr[i].options[0].text;
			DoSecondAttrTypeChange(i);
		}
		for(int i = 0; i < 4; ++i)
		{
			DoInputChange(secondAttrData[i], i);
		}
        specialAttrDataInput.onEndEdit.AddListener(delegate (string s)
        {
            // An empty entry is treated as 0 before parsing, then the value is clamped to the
            // special bounds.
            if (s == string.Empty)
            {
                specialAttrDataInput.text = "0";
                specialData = 0;
            }
            int vData = int.Parse(specialAttrDataInput.text);
            vData = Mathf.Clamp(vData, specialAttrMin, specialAttrMax);
            specialData = vData;
            specialAttrDataInput.text = specialData.ToString();
            // Setting the slider to a different value also fires specialSlider's listeners, which
            // write the scaled value again.
            specialSlider.value = specialData;
            int specialScale = SecondaryAttributeReader.GetInstance().GetTable(equipTable.specific_secondary_attribute_id).scale;
            int monsterValue = (int)((vData * specialScale) * 1.0f / 100);
            LocalTestApp.GetInstance().testChars[pos].items[itemPos].specificSecondaryAttributeValue = (short)monsterValue;
            specialAttrRealDataText.text = monsterValue.ToString();
        });
		for(int i = 0; i < 4; ++i)
		{
			DoSliderChange(sliders[i], i);
		}
	}
	
	/// <summary>
	/// Registers a listener for row i; any type change rebuilds the item's packed arrays and that
	/// row's effect label.
	/// </summary>
	protected void DoSecondAttrTypeChange(int i)
	{
		secondAttr[i].onValueChanged.AddListener(delegate(int pIndex){
			// 并修改存储的装备数据;
			// 并更新属性值显示;
			UpdateSecondAttr();
			UpdateSecondAttrEffectText(i);
			
		});	
	}
	
	/// <summary>
	/// Shows the row's effective value as value times attribute scale divided by 100, truncated;
	/// e.g. 30 with scale 150 gives 45. Appends "(锁)" when the item level is below the unlock level
	/// for slot i+1, e.g. level 5 against an unlock level of 10.
	/// </summary>
	protected void UpdateSecondAttrEffectText(int i)
    {
		if(secondAttr[i].value != 0)
		{
			// int.Parse throws on text that is not an integer; the input and slider listeners
			// write only numbers here.
			int vData = int.Parse(secondAttrData[i].text);
			int secondScale = SecondaryAttributeReader.GetInstance().GetTable(secondAttrIds[secondAttr[i].value]).scale;
			secondEffectTexts[i].text = ((int)((vData * secondScale) * 1.0f/100)).ToString();
            int levelOpen = EquipmentUpgradeExpReader.GetInstance().GetUnlockSecondaryAttributeLevel(i + 1);
            if (equipLvDropDown.value + 1 < levelOpen)
            {
                secondEffectTexts[i].text += "(锁)";
            }            
        }
		else
		{
			secondEffectTexts[i].text = "0";
		}
    }

	/// <summary>
	/// Starts the field at "0" and, at the end of each edit, clamps the number into the extra-stat
	/// bounds.
	/// </summary>
	protected void DoInputChange(InputField input, int i)
	{
		// 修改滑动条；
		input.text = "0";
		input.onEndEdit.AddListener(delegate (string s) {
			if(s == string.Empty)
			{
				input.text = "0";
			}
			int vData = int.Parse(input.text);
			vData = Mathf.Clamp(vData, secondAttrMin, secondAttrMax);
			// The clamped text is written back before UpdateSecondAttr because that method parses
			// the field texts.
			input.text = vData.ToString();
			UpdateSecondAttr();
			// A changed slider value fires its listener, which rewrites the text from the slider
			// value and refreshes the effect label.
			sliders[i].value = vData;
			UpdateSecondAttrEffectText(i);
		});
	}
	
	/// <summary>
	/// Pushes each field's clamped value into its slider; the field text itself changes only
	/// through the slider listener when the value differs.
	/// </summary>
	public void ReadSliderData()
	{
		for(int i = 0; i < 4; ++i)
		{
			int vData = int.Parse(secondAttrData[i].text);
			vData = Mathf.Clamp(vData, secondAttrMin, secondAttrMax);
            sliders[i].value = vData;
		}
	}
	
	/// <summary>
	/// Slider moves update only the field text and effect label of row i; the item's secondaryValue
	/// array is refreshed by SaveSliderDatas or UpdateSecondAttr.
	/// </summary>
	protected void DoSliderChange(Slider slider, int i)
	{
		slider.onValueChanged.AddListener(delegate(float data){
            secondAttrData[i].text = data.ToString();
			UpdateSecondAttrEffectText(i);
		});
		specialSlider.onValueChanged.AddListener(delegate(float data){
			specialData = (int)data;
			specialAttrDataInput.text = data.ToString();
            // Looks up the row again from the equipment dropdown's current option instead of using
            // the Init local.
            TXTequipment equipTable = legend.battle.logic.ItemReader.GetInstance().GetTable(itemIds[equipmentDropDown.value]) as TXTequipment;
            int secondScale = SecondaryAttributeReader.GetInstance().GetTable(equipTable.specific_secondary_attribute_id).scale;
            int monsterValue = (int)((data * secondScale) * 1.0f / 100);
			LocalTestApp.GetInstance().testChars[pos].items[itemPos].specificSecondaryAttributeValue = (short)monsterValue;
			specialAttrRealDataText.text = monsterValue.ToString();
		});		
	}
	
	/// <summary>
	/// Only overwrites the first secondaryValue.Length entries, packed in row order like
	/// UpdateSecondAttr, skipping rows left at "无".
	/// </summary>
	public void SaveSliderDatas()
	{
		// Does nothing when the slot is empty or the item has no extra stats.
		if(LocalTestApp.GetInstance().testChars[pos].items[itemPos] != null && LocalTestApp.GetInstance().testChars[pos].items[itemPos].secondaryValue != null)
		{
			int attrNum = 0;
			for(int i = 0; i < 4; ++i)
			{
				if(secondAttr[i].value == 0)
				{
					continue;
				}
				if(LocalTestApp.GetInstance().testChars[pos].items[itemPos].secondaryValue.Length > attrNum)
				{
					LocalTestApp.GetInstance().testChars[pos].items[itemPos].secondaryValue[attrNum] = short.Parse(secondAttrData[i].text);
				}
				attrNum++;
			}	
		}
	}
	
	/// <summary>
	/// Replaces secondaryId and secondaryValue with new arrays holding only rows whose type is not
	/// "无", in row order; e.g. rows 0 and 2 chosen give length-2 arrays with row 2 at index 1. With
	/// none chosen, both become null.
	/// </summary>
	public void UpdateSecondAttr()
	{
				
		if(LocalTestApp.GetInstance().testChars[pos].items[itemPos] != null)
		{
			int attrNum = 0;
			for(int i = 0; i < 4; ++i)
			{
				if(secondAttr[i].value != 0)
				{
					attrNum ++;
				}
			}
			if(attrNum > 0)
			{
				LocalTestApp.GetInstance().testChars[pos].items[itemPos].secondaryId = new sbyte[attrNum];
				LocalTestApp.GetInstance().testChars[pos].items[itemPos].secondaryValue = new short[attrNum];
				attrNum = 0;
				for(int i = 0; i < 4; ++i)
				{
					if(secondAttr[i].value != 0)
					{
						// Ids are narrowed to sbyte, and values are parsed with short.Parse, which
						// throws on text outside the short range.
						LocalTestApp.GetInstance().testChars[pos].items[itemPos].secondaryId[attrNum] = (sbyte)secondAttrIds[secondAttr[i].value];
						LocalTestApp.GetInstance().testChars[pos].items[itemPos].secondaryValue[attrNum] = short.Parse(secondAttrData[i].text);
						attrNum++;
					}
				}
			}
			else
			{
				LocalTestApp.GetInstance().testChars[pos].items[itemPos].secondaryId = null;
				LocalTestApp.GetInstance().testChars[pos].items[itemPos].secondaryValue = null;				
			}	
		}
	}
	
	/// <summary>
	/// Rebuilds the slot's PItem from the current dropdown, level and field state; specialData
	/// keeps its value instead of resetting to the maximum.
	/// </summary>
	public void ReadDataAndShow()
	{
		if(equipmentDropDown.value == 0)
		{
			LocalTestApp.GetInstance().testChars[pos].items[itemPos] = null;
		}
		else
		{
			LocalTestApp.GetInstance().testChars[pos].items[itemPos] = new com.tellaren.legend.net.protocol.PItem();
			LocalTestApp.GetInstance().testChars[pos].items[itemPos].itemId = itemIds[equipmentDropDown.value];
			LocalTestApp.GetInstance().testChars[pos].items[itemPos].lv = (sbyte)(equipLvDropDown.value+1);
            UpdateSecondAttr();
            for (int i = 0; i < 4; ++i)
            {
                UpdateSecondAttrEffectText(i);
            }
			TXTequipment equipTable = legend.battle.logic.ItemReader.GetInstance().GetTable(itemIds[equipmentDropDown.value]) as TXTequipment;
			// Bounds and the special value are reapplied only for equipment with a special
			// attribute.
			if(equipTable.specific_secondary_attribute_id != 0)
			{
                secondAttrMin = equipTable.secondary_attribute_base_value_min;
                secondAttrMax = equipTable.secondary_attribute_base_value_max;
                for (int i = 0; i < 4; ++i)
                {
                    sliders[i].minValue = secondAttrMin;
                    sliders[i].maxValue = secondAttrMax;
                }
				specialAttrDataInput.text = specialData.ToString();
                int specialScale = SecondaryAttributeReader.GetInstance().GetTable(equipTable.specific_secondary_attribute_id).scale;
                int monsterValue = (int)((specialData * specialScale) * 1.0f / 100);
                LocalTestApp.GetInstance().testChars[pos].items[itemPos].specificSecondaryAttributeValue = (short)monsterValue;
                specialAttrRealDataText.text = monsterValue.ToString();
            }
		}
		// Runs in every case, including an empty slot, to resync the sliders with the field texts.
		ReadSliderData();
        specialSlider.value = specialData;
    }
}
