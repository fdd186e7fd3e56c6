#pragma warning disable 109
using UnityEngine;
using System;
using Libra.Unity.UI;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
#if UNITY_WP8
#endif

public class CharacterCollectionsSceneScript : BaseUGUI
{
	public GameObject charObj;
	protected int charType = 1;
	protected string name;
	protected int id;
	private GUIStyle labelStyle;
	protected float startTime;
	protected bool rotating;
	protected Vector3 pos = new Vector3(0.7f,0.8f,1f);
	protected Vector3 rotationAngle = new Vector3(0,10,0);
	protected Dropdown dropdown;
	Dictionary<string,int> dic;
	public GameObject leftBtn;
	public GameObject rightBtn;
	public GameObject[] skillBtn;
	public GameObject backBtn;
	public GameObject rotateBtn;
	public Text info;

	public void OnLeftBtn(GameObject obj)
	{
		GameObject.DestroyImmediate(charObj);
        while (charObj == null)
		{
			charType--;
			if (charType < 1) charType = 1;
			if (charType < 5002 && charType > 5000)
			{
				charType = 158;
			}
            CreateCharacterObject(charType);
        }
    }

	public void OnRightBtn(GameObject obj)
	{
		GameObject.DestroyImmediate(charObj);
		while (charObj == null)
		{
			charType++;
			if (charType > 158 && charType < 200) charType = 158;
			if (charType > 5006) charType = 5006;
			CreateCharacterObject(charType);
        }
    }

	public void OnBackBtn(GameObject obj)
	{
		LegendRoot.GetInstance ().GotoEnterGame ();
	}

	public void OnSkillBtn(GameObject obj)
	{
		for (int i = 0; i < 4; ++i)
		{
			if (obj == skillBtn[i])
			{
				int skillID = 0;
				switch (i)
				{
					case 0:
						skillID = legend.battle.logic.CharacterReader.GetInstance().GetTable(charType).skill_1;
						break;
					case 1:
						skillID = legend.battle.logic.CharacterReader.GetInstance().GetTable(charType).skill_2;
						break;
					case 2:
						skillID = legend.battle.logic.CharacterReader.GetInstance().GetTable(charType).skill_3;
						break;
					case 3:
						skillID = legend.battle.logic.CharacterReader.GetInstance().GetTable(charType).skill_4;
						break;
				}

				if (skillID != 0)
				{
					try
					{
						g.txt.TXTFactory.TXTskilleffect skillEffectTable = legend.battle.logic.SkillEffectReader.GetInstance().GetTable(charType, skillID);
						Debug.Log("skillBtn" + skillEffectTable.animation_id);
						string animationName = "attack0" + skillEffectTable.animation_id;
						try
						{
                            Debug.Log(animationName);
							charObj.GetComponent<Animator>().Play(animationName, 0, 0);
						}
						catch (Exception e)
						{
                            Debug.Log(e.Message);
						}
						
						CreateSelftEffect(skillID,charType, 1);
						CreateSelftEffect(skillID, charType, 2);
					}
					catch (Exception)
					{
					}
				}
				break;
			}
		}
	}

    protected void CreateSelftEffect(int sType, int attackerID, int index)
    {
        g.txt.TXTFactory.TXTskilleffect skillEffectTable = legend.battle.logic.SkillEffectReader.GetInstance().GetTable(charType, sType);
        string effectName;
        string bone;
        if (index == 1)
        {
            effectName = skillEffectTable.self_effect_1;
            bone = skillEffectTable.bone_1;
        }
        else if (index == 2)
        {
            effectName = skillEffectTable.self_effect_2;
            bone = skillEffectTable.bone_2;
        }
        else
        {
            effectName = skillEffectTable.self_effect_3;
            bone = skillEffectTable.bone_3;
        }

        if (effectName != string.Empty && charObj.transform != null)
        {
            if (bone == string.Empty)
            {

                Vector3 pos = GetVFXPos(effectName, charObj);
                GameObject gobj = SpecialSkillEffectScript.GetInstance().CreatVfxEffect(
                    (legend.battle.logic.SkillID)sType, effectName, pos, Quaternion.identity);
                if (gobj != null)
                {
                    gobj.transform.parent = charObj.transform;
                    gobj.transform.localRotation = Quaternion.identity;
                }
            }
            else
            {
                Transform boneTrans = charObj.transform.Find(bone);
                GameObject gobj = SpecialSkillEffectScript.GetInstance().CreatVfxEffect(
                    (legend.battle.logic.SkillID)sType, effectName, boneTrans.position, Quaternion.identity);
                if (gobj != null)
                {
                    gobj.transform.parent = boneTrans;
                    gobj.transform.localRotation = Quaternion.identity;
                }
            }
        }
    }

    private Vector3 GetVFXPos(string effectname, GameObject actor)
    {
        Transform shadowRoot = actor.transform.FindChild("Shadow");
        GameObject shadow = shadowRoot.GetComponent<ShadowPosScript>().targetTrans.gameObject;
        Vector3 pos;
        if (effectname.Contains("body"))
        {
            pos = shadow.transform.position;
        }
        else if (effectname.Contains("head"))
        {
            pos = shadow.transform.position + Vector3.up * 3;
        }
        else
        {
            pos = actor.transform.position;
        }
        return pos;
    }

    /** 旋转按钮 */
    public void OnRotateBtn(GameObject obj)
    {
		rotating = !rotating;
	}

	// Use this for initialization
	void Start ()
	{
		#if UNITY_EDITOR
		string bundlePath = Application.streamingAssetsPath;
		#else
		string bundlePath = Application.persistentDataPath;
		#endif

		GameApp.GetInstance().CopyConfig();

		try
		{
            g.txt.TXTFactory.Load(bundlePath + "/Config/character.xtxt", legend.battle.logic.CharacterReader.GetInstance(), new g.txt.TXTFactory.TXTcharacter());
		}
		catch (Exception e)
		{
            Debug.LogError(e.Message);
		}

        try
        {
            g.txt.TXTFactory.Load(bundlePath + "/Config/skill.xtxt", legend.battle.logic.SkillReader.GetInstance(), new g.txt.TXTFactory.TXTskill());

        }
        catch (Exception)
        {
        }
        try
        {
            g.txt.TXTFactory.Load(bundlePath + "/Config/skilleffect.xtxt", legend.battle.logic.SkillEffectReader.GetInstance(), new g.txt.TXTFactory.TXTskilleffect());
        }
        catch (Exception)
        {
        }
        try
        {
            g.txt.TXTFactory.Load(bundlePath + "/Config/language_cn.xtxt", legend.battle.logic.LanguageReader.GetInstance(), new g.txt.TXTFactory.TXTlanguage_cn());
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
		
		charObj = CharacterFactory3D.GetInstance().CreateCharacterBattleObject((legend.battle.logic.CharacterType)charType);
		charObj.transform.position = pos;
		charObj.transform.rotation = Quaternion.Euler(rotationAngle);
		startTime = Time.time;
		
		g.txt.TXTFactory.TXTcharacter cType = legend.battle.logic.CharacterReader.GetInstance().GetTable(charType);
		name =  cType.name;
		id = cType.id;
		
		labelStyle = new GUIStyle();
		labelStyle.normal.background = null; //这是设置背景填充的
		labelStyle.normal.textColor= new Color(1.0f,1.0f,1.0f);   //设置字体颜色的
		labelStyle.fontSize = 40;       //当然，这是字体大小
		
		dropdown = transform.Find("Dropdown").GetComponent<Dropdown>();
		dropdown.options.Clear();
		dic = new Dictionary<string, int>();
		foreach (string str in System.Enum.GetNames(typeof(legend.battle.logic.CharacterType)))
		{
			legend.battle.logic.CharacterType ct = (legend.battle.logic.CharacterType)(int)Enum.Parse(typeof(legend.battle.logic.CharacterType), str);
			
			try{
			g.txt.TXTFactory.TXTcharacter charTable = legend.battle.logic.CharacterReader.GetInstance().GetTable((int)ct);
			dropdown.options.Add(new Dropdown.OptionData(charTable.id+LocalizationManager.GetInstance().GetString(charTable.name)));
			dic.Add(charTable.id+LocalizationManager.GetInstance().GetString(charTable.name),charTable.id);
			}
			catch(Exception){}
		}
		dropdown.onValueChanged.AddListener(SelectSort);
		AddBtnDelegateEvent (leftBtn, OnLeftBtn);
		AddBtnDelegateEvent (rightBtn, OnRightBtn);
		AddBtnDelegateEvent (backBtn, OnBackBtn);
		for (int i = 0; i < 4; ++i)
		{
			AddBtnDelegateEvent (skillBtn[i], OnSkillBtn);
		}
		AddBtnDelegateEvent (rotateBtn, OnRotateBtn);
		
		LoadSkill();
	}

	protected void LoadSkill()
	{
		for (int i = 0; i < 4; ++i)
		{
			int skillID = 0;

			switch (i)
			{
			case 0:
				skillID = legend.battle.logic.CharacterReader.GetInstance().GetTable(charType).skill_1;
				break;
			case 1:
				skillID = legend.battle.logic.CharacterReader.GetInstance().GetTable(charType).skill_2;
				break;
			case 2:
				skillID = legend.battle.logic.CharacterReader.GetInstance().GetTable(charType).skill_3;
				break;
			case 3:
				skillID = legend.battle.logic.CharacterReader.GetInstance().GetTable(charType).skill_4;
				break;
			}

			if (skillID != 0)
			{
				bool hasSEffectTable = false;
				g.txt.TXTFactory.TXTskilleffect skillEffectTable ;
				try
				{
					skillEffectTable = legend.battle.logic.SkillEffectReader.GetInstance().GetTable(charType, skillID);
				}
				catch (Exception)
				{
					hasSEffectTable = true;
				}
				
				g.txt.TXTFactory.TXTskill skill = legend.battle.logic.SkillReader.GetInstance().GetTable(skillID, 1);

				if (!hasSEffectTable)
				{
					skillBtn[i].GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString(skill.name);
				}
				else
				{
					skillBtn[i].GetComponentInChildren<Text>().text = LocalizationManager.GetInstance().GetString(skill.name) + "(特效表未填)";
				}
			}
			else
			{
				skillBtn[i].GetComponentInChildren<Text>().text = "空";
			}
		}
	}

	protected void SelectSort(int value)
	{
		int i = dic[dropdown.options[value].text];
		Debug.Log ("value:" + i);
		GameObject.DestroyImmediate(charObj);
		charType = i;
		CreateCharacterObject (i);
	}

	// Update is called once per frame
	void Update ()
	{
		int tcount = Input.touchCount;
		if (tcount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.position.x < Screen.width * 75f / 100f)
			{
				charObj.transform.Rotate(Vector3.up, -touch.deltaPosition.x * 0.8f);
			}
		}

		charObj.transform.Rotate(Vector3.up,Input.mouseScrollDelta.y*20);

		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			GameObject.DestroyImmediate(charObj);
			while (charObj == null)
			{
				charType++;
				if (charType > 158 && charType < 200) charType = 158;
				if (charType > 5006) charType = 5006;
				CreateCharacterObject (charType);
			}
		}
		else if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			GameObject.DestroyImmediate(charObj);
			while (charObj == null)
			{
				charType--;
				if (charType < 1) charType = 1;
				if (charType < 5002 && charType > 5000) 
				{
					charType = 158;
				}
				CreateCharacterObject (charType);
			}
		}

		if (rotating)
		{
			charObj.transform.Rotate(Vector3.up, Time.deltaTime * 50);
		}
		string message = name + "\r\n" + id + "\r\n";
		foreach(var item in charObj.GetComponent<Animator>().runtimeAnimatorController.animationClips)
		{
			message += item.name + " : " + item.length + "\r\n";
		}
		info.text=message;
	}
	
	private void CreateCharacterObject(int cType)
    {
		charObj = CharacterFactory3D.GetInstance().CreateCharacterBattleObject((legend.battle.logic.CharacterType)cType);
		if (charObj != null)
		{
			if (charType > 5000)
			{
				charObj.transform.localScale = Vector3.one * 0.3f;
			}
			charObj.transform.position = pos;
			charObj.transform.rotation = Quaternion.Euler(rotationAngle);
			startTime = Time.time;
			
			g.txt.TXTFactory.TXTcharacter cT = legend.battle.logic.CharacterReader.GetInstance().GetTable(cType);
            if (cT != null)
            {
                name = cT.name;
                id = cT.id;
            }
            LoadSkill();
        }
    }
}
