/*
 * A test-battle setup screen with twelve formation slots, each edited by a BattleTestConfigItem.
 * Slots 0–5 are saved as the self side and slots 6–11 as the enemy side. Start builds the position
 * buttons and the slot editors first, then restores the map, the seed and both formations from
 * persistent binary files, because those reader callbacks write straight into the editors'
 * dropdowns. From here a battle can start in three ways: the chosen map scene, a level picked from
 * the main-line, daily, infinity or fiend lists (the scene is then chosen by battle type), or a
 * batch of logic-only battles run by coroutines. The `items` array, `currentPos` and the
 * LocalTestApp singleton's `testChars` are the state that every path shares.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using legend.battle.logic;

/// <summary>
/// Inspector references come first, followed by runtime arrays and flags. Every slot-indexed array
/// (`posBtn`, `items`, `vList`, and `testChars` in LocalTestApp) uses the same position index 0–11,
/// so a swap has to move the entries in all of them.
/// </summary>
public class BattleTestConfigUIScript : Libra.Unity.UI.BaseUGUI
{
    public GameObject startBtn;
    public GameObject saveBtn;
    public UnityEngine.UI.Image logicProgressBar;
    public UnityEngine.UI.Text logicProgressBarText;
    /// <summary>
    /// Progress overlay for batch logic runs. LogicBattleRun shows it, brings it to the front, and
    /// hides it again one second after the loop ends.
    /// </summary>
    public GameObject logicBattleProgressBarLayer;

    /// <summary>
    /// Each save/load button shows or hides its list, and brings the matching layer to the front
    /// when showing it.
    /// </summary>
    public GameObject formationSaveAndLoadLayer;
    public GameObject formationSaveAndLoadBtn;
    public GameObject equipmentSaveAndLoadLayer;
    public GameObject equipmentSaveAndLoadBtn;

    public GameObject formationSaveLoadList;
    public GameObject equipmentSaveLoadList;

    /// <summary>
    /// Each level category has a toggle button, a list container and a template. The template is
    /// cloned once per level when the list is first opened.
    /// </summary>
    public GameObject mainLineLayer;
    public GameObject mainLineBtn;
    public GameObject mainLineLevelList;
    public GameObject mainLineLevelTempelate;
    public GameObject dailyLayer;
    public GameObject dailyBtn;
    public GameObject dailyLevelList;
    public GameObject dailyLevelTempelate;
    public GameObject infinityLayer;
    public GameObject infinityBtn;
    public GameObject infinityLevelList;
    public GameObject infinityLevelTempelate;
    /// <summary>
    /// These button arrays run parallel to the id arrays below: the button at index i starts the
    /// level whose id is at index i. Handlers recover i by comparing object references.
    /// </summary>
    GameObject[] mainLineLevelBtnArray;
    GameObject[] dailyLevelBtnArray;
    GameObject[] infinityLevelBtnArray;
    int[] levelIdList;
    int[] dailyLevelIdList;
    int[] infinityLevelIdList;

    /// <summary>
    /// Selects which save slot the name reader and writer callbacks touch. Those callbacks receive
    /// only a BinaryReader or BinaryWriter, so the caller sets this index before each LIBFile call.
    /// </summary>
    int formationItemIndex;
    int equipmentItemIndex;
    /// <summary>
    /// Lazy-build flags: a level list is created on the first press of its button and only toggled
    /// after that.
    /// </summary>
    bool isInitMainLine;
    bool isInitDaily;
    bool isInitInfinity;


    public GameObject fiendLayer;
    public GameObject fiendBtn;
    /// <summary>
    /// Each fiend group button maps, by its index in this array, to one block of 100 fiend level
    /// ids.
    /// </summary>
    public GameObject[] fiendBtnList;
    public GameObject fiendBtnListPanel;
    public GameObject fiendLevelList;
    public GameObject fiendLevelTempelate;
    /// <summary>
    /// Fixed pool of 100 fiend level buttons. It is created on the first group press and relabelled
    /// for every later group.
    /// </summary>
    GameObject[] fiendLevelBtnArray = new GameObject[100];
    /// <summary>
    /// One position button and one editor per formation slot, indexed 0–11.
    /// </summary>
    GameObject[] posBtn = new GameObject[12];
    BattleTestConfigItem[] items = new BattleTestConfigItem[12];

    /// <summary>
    /// Home positions for the twelve position buttons. Slots 0–2 and 3–5 sit at y -80 and -160 with
    /// x running -450 to -310. Slots 6–8 and 9–11 sit at y 80 and 160 with x running the other way,
    /// -310 to -450. Buttons are placed here when created and snap back here after a drag.
    /// </summary>
    Vector3[] vList = new[] { new Vector3(-450, -80, 0), new Vector3(-380, -80, 0), new Vector3(-310, -80, 0),
                        new Vector3(-450, -160, 0), new Vector3(-380, -160, 0), new Vector3(-310, -160, 0),
                        new Vector3(-310, 80, 0), new Vector3(-380, 80, 0), new Vector3(-450, 80, 0),
                        new Vector3(-310, 160, 0), new Vector3(-380, 160, 0), new Vector3(-450, 160, 0) };

    /// <summary>
    /// Replaces the label of slot i's button. ExchangePos uses it to show the index, followed by
    /// the character name when the slot is filled.
    /// </summary>
    public void SetPosBtnText(int i, string text)
    {
        posBtn[i].GetComponentInChildren<UnityEngine.UI.Text>().text = text;
    }

    /// <summary>
    /// Save slots for whole formations. Each slot is wired to FormationItemSave and
    /// FormationItemLoad in FormationItemSaveLoadScriptInit.
    /// </summary>
    public FormationItemSaveLoadScript[] formationSaveLoadScript;

    /// <summary>
    /// Save slots for one editor's equipment only. They are wired to EquipmentItemSave and
    /// EquipmentItemLoad.
    /// </summary>
    public FormationItemSaveLoadScript[] equipmentSaveLoadScript;

    public UnityEngine.UI.Dropdown mapDropdown;

    /// <summary>
    /// Shows and edits the seed held in LocalTestApp.random.
    /// </summary>
    public UnityEngine.UI.InputField randomInput;
    public GameObject randomBtn;
    public UnityEngine.UI.InputField charTypeInput;

    public GameObject startLogicBtn;
    /// <summary>
    /// Number of battles in a logic batch. LogicBattleRun reads it with int.Parse, so it must hold
    /// an integer.
    /// </summary>
    public UnityEngine.UI.InputField battleTimesInputField;
    public UnityEngine.UI.Toggle isRandomCharacterToggle;

    /// <summary>
    /// The order of the steps matters. LocalTestApp and the config are initialised before any
    /// reader tables are used, and the slot editors exist before the persisted files are read into
    /// them.
    /// </summary>
    void Start()
    {

        isInitInfinity = false;
        isInitDaily = false;
        isInitMainLine = false;

        LocalTestApp.GetInstance().Init();

        battleTimesInputField.text = "1";

        AddBtnDelegateEvent(startLogicBtn,OnStartLogicBtn);

        AddBtnDelegateEvent(startBtn, OnStartBtn);

        AddBtnDelegateEvent(formationSaveAndLoadBtn, OnFormationSaveAndLoadBtn);
        AddBtnDelegateEvent(equipmentSaveAndLoadBtn, OnEquipmentSaveAndLoadBtn);
        AddBtnDelegateEvent(saveBtn, OnSaveBtn);
        AddBtnDelegateEvent(randomBtn, OnRandomBtn);
        // Assigned before InitConfig runs, so that call sees the flag already false.
        ConstantData.IsCopyConfigAndFormulaFilesFromResourcesDir = false;



        GameApp.GetInstance().InitConfig();



        AddBtnDelegateEvent(mainLineBtn, OnMainLineBtn);
        AddBtnDelegateEvent(dailyBtn, OnDailyBtn);
        AddBtnDelegateEvent(infinityBtn, OnInfinityBtn);
        AddBtnDelegateEvent(fiendBtn, OnFiendBtn);
        // Every fiend group button shares one handler, which finds its group by comparing the
        // sender against this array.
        for (int i = 0; i < fiendBtnList.Length; i++)
        {
            Debug.LogError(i);
            AddBtnDelegateEvent(fiendBtnList[i], OnFiendBtnList);
        }





        FormationItemSaveLoadScriptInit();
        // One option per levelName entry, labelled from levelNameDisp. The dropdown index
        // therefore equals the levelName index that OnStartBtn loads, and levelNameDisp must be at
        // least as long as levelName.
        mapDropdown.options.Clear();
        for (int i = 0; i < LocalTestApp.GetInstance().levelName.Length; i++)
        {
            mapDropdown.options.Add(
                new UnityEngine.UI.Dropdown.OptionData(LocalTestApp.GetInstance().levelNameDisp[i]));
        }
        // The caption is set by hand because the option list was changed in place.
        mapDropdown.captionText.text = mapDropdown.options[mapDropdown.value].text;

        GameObject temp = Resources.Load("UI/BattleTestItem") as GameObject;
        GameObject posTemp = Resources.Load("UI/TestPosBtn") as GameObject;
        // Creates the twelve position buttons under the Canvas at their vList spots, labelled with
        // their index. Each gets click and drag handlers.
        for (int i = 0; i < 12; i++)
        {
            GameObject posObj = GameObject.Instantiate(posTemp);
            posObj.name = "Pos" + i;
            posObj.transform.parent = GameObject.Find("Canvas").transform;
            posObj.transform.GetComponent<RectTransform>().localPosition = vList[i];
            posObj.GetComponentInChildren<UnityEngine.UI.Text>().text = i + "";
            posBtn[i] = posObj;
            AddBtnDelegateEvent(posBtn[i], OnPosBtn);
            AddBtnBeginDragDelegateEvent(posBtn[i], BeginDragPosBtn);
            AddBtnDragDelegateEvent(posBtn[i], DragPosBtn);
            AddBtnEndDragDelegateEvent(posBtn[i], EndDragPosBtn);
        }
        // Creates the twelve slot editors at one shared position and gives each its index. Only
        // editor 0 stays visible, which matches the starting `currentPos` of 0.
        for (int i = 0; i < 12; i++)
        {
            GameObject obj = GameObject.Instantiate(temp);
            obj.name = "Char" + i;
            obj.transform.parent = GameObject.Find("Canvas").transform;
            obj.transform.GetComponent<RectTransform>().localPosition = new Vector3(-100, 100, 0);
            BattleTestConfigItem item = obj.GetComponent<BattleTestConfigItem>();
            items[i] = item;
            item.uiscript = this;
            item.Init(i);
            if (i != 0)
            {
                obj.SetActive(false);
            }
        }

        // Restores the map index and seed, then slots 0–5 and 6–11. This has to run after the
        // loops above because the readers write into `items`.
        Libra.Unity.LIBFile.LoadPersistentFile("BattleTest", ReadData);
        Libra.Unity.LIBFile.LoadPersistentFile("FormationSelf", ReadDataSelf);
        Libra.Unity.LIBFile.LoadPersistentFile("FormationEnemy", ReadDataEnemy);

        // Each editor refreshes itself from the values just loaded.
        for (int i = 0; i < 12; i++)
        {
            items[i].ReadDataAndShow();
        }
        // Refreshed again because ReadData may have changed the dropdown value.
        mapDropdown.captionText.text = mapDropdown.options[mapDropdown.value].text;


        // Empty or non-numeric input resets the box to "0". TryParse leaves `temper` at 0 on
        // failure, so the seed becomes 0 too. For example, "abc" gives a box of "0" and a seed of
        // 0, while "123" gives a seed of 123.
        randomInput.onEndEdit.AddListener(delegate (string s)
        {
            if (s == string.Empty)
            {
                randomInput.text = "0";
            }
            int temper = 0;
            if (int.TryParse(s,out temper))
            {
                
            }
            else
            { 
                    randomInput.text = "0";                
            }
            LocalTestApp.GetInstance().random = temper;
        }
        );


        // Finds the typed character type among the first 200 entries of the current editor's
        // charTypes and selects the first match. If charTypes[5] is 37, typing "37" sets the
        // dropdown to 5. A failed parse sets `characterType` to 0, replacing the starting 1.
        charTypeInput.onEndEdit.AddListener(delegate (string id)
        {
            int characterType = 1;
            int.TryParse(id,out characterType);
            for (int i = 0; i < 200; i++)
            {
                if (items[currentPos].charTypes[i] == characterType)
                {
                    items[currentPos].charDropDown.value = i;
                    break;
                }
            }
        }
        );

        // Shows the seed that ReadData restored.
        randomInput.text = LocalTestApp.GetInstance().random.ToString();
    }

    /// <summary>
    /// Builds one button per LevelReader entry in dictionary enumeration order, labelled with the
    /// localized name. Each button's id is stored at the same index in `levelIdList`.
    /// </summary>
    void InitMainLineLevelList()
    {
        var dic = legend.battle.logic.LevelReader.GetInstance().GetTableDic();
        mainLineLevelBtnArray = new GameObject[dic.Count];
        levelIdList = new int[dic.Count];
        int i = 0;
        foreach (var data in dic.Values)
        {
            levelIdList[i] = data.id;
            mainLineLevelBtnArray[i] = GameObject.Instantiate(mainLineLevelTempelate);
            mainLineLevelBtnArray[i].GetComponentInChildren<UnityEngine.UI.Text>().text = LocalizationManager.GetInstance().GetString(data.name);
            mainLineLevelBtnArray[i].transform.SetParent(mainLineLevelList.transform);

            AddBtnDelegateEvent(mainLineLevelBtnArray[i], OnMainLineLevel);
            i++;
        }

    }


    /// <summary>
    /// Daily levels are first reduced to one entry per localized name plus group. The first entry
    /// met in enumeration keeps the key, so two rows named alike in group 3 yield one button.
    /// Labels read "id-name".
    /// </summary>
    void InitDailyLevelList()
    {
        var dic = legend.battle.logic.LevelDailyReader.GetInstance().GetTableDic();
        Dictionary<string, g.txt.TXTFactory.TXTleveldaily> newDic = new Dictionary<string, g.txt.TXTFactory.TXTleveldaily>();



        foreach (var data in dic.Values)
        {
            if (!newDic.ContainsKey(LocalizationManager.GetInstance().GetString(data.name) + data.group))
            {

                newDic.Add(LocalizationManager.GetInstance().GetString(data.name) + data.group, data);
            }
        }

        dailyLevelBtnArray = new GameObject[newDic.Count];
        dailyLevelIdList = new int[newDic.Count];
        int i = 0;
        foreach (var data in newDic.Values)
        {
            dailyLevelIdList[i] = data.id;
            dailyLevelBtnArray[i] = GameObject.Instantiate(dailyLevelTempelate);
            dailyLevelBtnArray[i].GetComponentInChildren<UnityEngine.UI.Text>().text = (data.id) + "-" + LocalizationManager.GetInstance().GetString(data.name);
            dailyLevelBtnArray[i].transform.SetParent(dailyLevelList.transform);

            AddBtnDelegateEvent(dailyLevelBtnArray[i], OnDailyLevel);
            i++;
        }

    }

    /// <summary>
    /// Works like the main-line list, but the labels read "id name".
    /// </summary>
    void InitInfinityLevelList()
    {
        var dic = legend.battle.logic.LevelInfinityReader.GetInstance().GetTableDic();
        infinityLevelBtnArray = new GameObject[dic.Count];
        infinityLevelIdList = new int[dic.Count];
        int i = 0;
        foreach (var data in dic.Values)
        {
            infinityLevelIdList[i] = data.id;
            infinityLevelBtnArray[i] = GameObject.Instantiate(infinityLevelTempelate);
            infinityLevelBtnArray[i].GetComponentInChildren<UnityEngine.UI.Text>().text = (data.id) + " " + LocalizationManager.GetInstance().GetString(data.name);
            infinityLevelBtnArray[i].transform.SetParent(infinityLevelList.transform);

            AddBtnDelegateEvent(infinityLevelBtnArray[i], OnInfinityLevel);
            i++;
        }

    }


    /// <summary>
    /// Random.Range's integer form excludes the maximum, so seeds run from 0 to int.MaxValue - 1.
    /// </summary>
    int GetRandomSeed()
    {
        return Random.Range(0, int.MaxValue);
    }

    /// <summary>
    /// Builds a random test character. The type comes from 1–158, because the integer Range
    /// excludes 159. Plus is fixed at 4, so the level is maxlv + 20: a maxlv of 60 gives 80.
    /// </summary>
    TestCharacter GetRandomChar()
    {
        TestCharacter tempChar = new TestCharacter();
        tempChar.Init();
        tempChar.charType = UnityEngine.Random.Range(1, 159);

        g.txt.TXTFactory.TXTcharacter characterData = legend.battle.logic.CharacterReader.GetInstance().GetTable(tempChar.charType);
        tempChar.pChar.plus = 4;
        tempChar.pChar.lv = (short)(characterData.maxlv + tempChar.pChar.plus * 5);

        // A non-zero skill id gets the skill_max of its level-1 table row. An id of 0 gets level
        // 1. The other three skill slots follow the same rule.
        if (characterData.skill_1 != 0)
        {
            tempChar.pChar.skill1Lv = (sbyte)legend.battle.logic.SkillReader.GetInstance().GetTable(characterData.skill_1, 1).skill_max;
        }
        else
        {
            tempChar.pChar.skill1Lv = 1;
        }
        if (characterData.skill_2 != 0)
        {
            tempChar.pChar.skill2Lv = (sbyte)legend.battle.logic.SkillReader.GetInstance().GetTable(characterData.skill_2, 1).skill_max;
        }
        else
        {
            tempChar.pChar.skill2Lv = 1;
        }
        if (characterData.skill_3 != 0)
        {
            tempChar.pChar.skill3Lv = (sbyte)legend.battle.logic.SkillReader.GetInstance().GetTable(characterData.skill_3, 1).skill_max;
        }
        else
        {
            tempChar.pChar.skill3Lv = 1;
        }
        if (characterData.skill_4 != 0)
        {
            tempChar.pChar.skill4Lv = (sbyte)legend.battle.logic.SkillReader.GetInstance().GetTable(characterData.skill_4, 1).skill_max;
        }
        else
        {
            tempChar.pChar.skill4Lv = 1;
        }
        return tempChar;
    }

    /// <summary>
    /// Stores the visible editor's slider values, then deletes today's startInfo and BattleInfo
    /// files so the batch starts them anew. The names carry the date, so each day has its own pair
    /// of files.
    /// </summary>
    void OnStartLogicBtn(GameObject obj)
    {
        LocalTestApp.GetInstance().isLoadLevelTxt = false;
        items[currentPos].SaveSliderDatas();
        BattleAutoTestUI.DeleteLocalTxt(Application.persistentDataPath + "/autoBattle/", "startInfo" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".txt");
        BattleAutoTestUI.DeleteLocalTxt(Application.persistentDataPath + "/autoBattle/", "BattleInfo" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".txt");

        StartCoroutine(LogicBattleRun());
    }

    /// <summary>
    /// Set by StartAutoBattle when one battle finishes. LogicBattleRun polls it each frame.
    /// </summary>
    bool isOnceLogicOver = false;
    private bool isAutoCalculatorError;

    /// <summary>
    /// Runs the requested number of logic battles one after another. Each battle gets a fresh seed,
    /// optionally random characters, and a log of its starting setup before the calculator runs. An
    /// error stops the batch. Otherwise the bar advances: with 4 battles, finishing the second
    /// shows "2/4" and a fill of 0.5.
    /// </summary>
    IEnumerator LogicBattleRun()
    {
        isAutoCalculatorError = false;
        int battleTimes = 1;
        battleTimes = int.Parse(battleTimesInputField.text);

        logicBattleProgressBarLayer.SetActive(true);
        logicBattleProgressBarLayer.transform.SetAsLastSibling();
        logicProgressBar.fillAmount = 0;
        logicProgressBarText.text = "0/" + battleTimes;
        // Waits one frame so the overlay is drawn before the first battle starts.
        yield return 0;
        for (int i = 0; i < battleTimes; i++)
        {
            isOnceLogicOver = false;

            string tempStr = string.Empty;

            tempStr += System.DateTime.Now.ToString();

            int randomSeed = GetRandomSeed();
            // The fresh seed goes into LocalTestApp before the battle starts, and into the log
            // line.
            LocalTestApp.GetInstance().random = randomSeed;

            tempStr += "第" + (i+1) + "战";
            tempStr += "randomSeed:"+ randomSeed+ "\n\n";
            for (int j = 0; j < LocalTestApp.GetInstance().testChars.Length; j++)
            {
                // With the toggle on, this replaces every slot's configured character in
                // testChars.
                if (isRandomCharacterToggle.isOn)
                {
                    LocalTestApp.GetInstance().testChars[j] = GetRandomChar();
                }

                TestCharacter tempChar = LocalTestApp.GetInstance().testChars[j];

                // Slots with a type of 0 or below are left out of the log.
                if (tempChar.charType <= 0)
                {
                    continue;
                }
                g.txt.TXTFactory.TXTcharacter characterData = legend.battle.logic.CharacterReader.GetInstance().GetTable(tempChar.charType);

                tempStr += "postion:" + j + "\n";
                tempStr += "characterType:" + tempChar.charType+" "+LocalizationManager.GetInstance().GetString(characterData.name)+" "+characterData.rare+"星\n";
                tempStr += "lv:" + tempChar.pChar.lv + "\n";
                tempStr += "plus:" + tempChar.pChar.plus + "\n";
                tempStr += "skill lv:" + tempChar.pChar.skill1Lv + " " + tempChar.pChar.skill2Lv + " " + tempChar.pChar.skill3Lv + " " + tempChar.pChar.skill4Lv + "\n";

                // One log line per equipment item, giving its name and level.
                List<EquipmentData> equipList = tempChar.CreateEquipmentList();
                for (int e = 0; e < equipList.Count; e++)
                {
                    tempStr += "装备:"+equipList[e].name + " Lv:" + equipList[e].lv+"\n";
                }
                tempStr += "\n";
            }

            tempStr += "\n";

            // Writes this battle's setup to startInfo and a header line to BattleInfo before the
            // calculator runs.
            BattleAutoTestUI.SaveToLocalTxt(Application.persistentDataPath + "/autoBattle/", "startInfo" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".txt", tempStr);

            BattleAutoTestUI.SaveToLocalTxt(Application.persistentDataPath + "/autoBattle/", "BattleInfo" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".txt", "第"+(i+1)+"战"+"\n");

            // The battle runs in its own coroutine. The loop below yields once per frame until
            // that coroutine raises the finish flag.
            StartCoroutine(StartAutoBattle());
            while (!isOnceLogicOver)
            {

                yield return 0;

            }
            // StartAutoBattle sets both flags without yielding in between, so the error flag is
            // already valid once the wait ends. On error, the remaining battles are skipped.
            if (isAutoCalculatorError)
            {
                logicProgressBarText.text = "第"+(i+1)+"战出现错误";
                
                break;
            }
            else
            {
                logicProgressBarText.text = (i + 1) + "/" + battleTimes;
                logicProgressBar.fillAmount = (float)(i + 1) / (float)battleTimes;
            }
            Debug.LogError("第"+(i+1)+"战结束");
        }
            // Reached on completion or after an error. The overlay is hidden after one second
            // either way.
            Debug.LogError("Over!!!");
            yield return new WaitForSeconds(1);
            logicBattleProgressBarLayer.SetActive(false);
    }


    /// <summary>
    /// Needs an AutoBattleCalculator on this same GameObject. It initialises the battle manager,
    /// starts AutoRun, polls isOver each frame, and then reports completion and any error to
    /// LogicBattleRun through the two shared flags.
    /// </summary>
    IEnumerator StartAutoBattle()
    {
        AutoBattleCalculator autoBattle = gameObject.GetComponent<AutoBattleCalculator>();
        autoBattle.BattleManagerInit();
        StartCoroutine(autoBattle.AutoRun());
        while (!autoBattle.isOver)
        {
            yield return 0;
        }
        isOnceLogicOver = true;
        if (autoBattle.isError)
        {
            isAutoCalculatorError = true;
        }
    }

    /// <summary>
    /// Saves the visible editor, the settings and both formations, then loads the scene chosen in
    /// the map dropdown. Here isLoadLevelTxt is false, while the level-list path through
    /// SelectSecne sets it to true.
    /// </summary>
    public void OnStartBtn(GameObject obj)
    {
        LocalTestApp.GetInstance().isLoadLevelTxt = false;
        items[currentPos].SaveSliderDatas();
        Libra.Unity.LIBFile.SavePersistentFile("BattleTest", WriteData);
        Libra.Unity.LIBFile.SavePersistentFile("FormationSelf", WriteDataSelf);
        Libra.Unity.LIBFile.SavePersistentFile("FormationEnemy", WriteDataEnemy);
        BattleOriginalInfo.GetInstance().isNeedBattleReconnect = false;
        Application.LoadLevel(LocalTestApp.GetInstance().levelName[mapDropdown.value]);
    }

    /// <summary>
    /// Set when a position-button drag begins. EndDragPosBtn uses dragIndex to know which slot was
    /// dragged.
    /// </summary>
    protected Vector2 beginDelta;
    protected int dragIndex;

    /// <summary>
    /// Performs the same saves as OnStartBtn but loads no scene.
    /// </summary>
    public void OnSaveBtn(GameObject obj)
    {
        items[currentPos].SaveSliderDatas();
        Libra.Unity.LIBFile.SavePersistentFile("BattleTest", WriteData);
        Libra.Unity.LIBFile.SavePersistentFile("FormationSelf", WriteDataSelf);
        Libra.Unity.LIBFile.SavePersistentFile("FormationEnemy", WriteDataEnemy);
    }

    /// <summary>
    /// Toggles the equipment slot list. SetAsLastSibling draws its layer above the other children
    /// of the same parent.
    /// </summary>
    public void OnEquipmentSaveAndLoadBtn(GameObject obj)
    {
        if (!equipmentSaveLoadList.activeSelf)
        {
            equipmentSaveLoadList.SetActive(true);
            equipmentSaveAndLoadLayer.transform.SetAsLastSibling();
        }
        else
        {
            equipmentSaveLoadList.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles the formation slot list in the same way.
    /// </summary>
    public void OnFormationSaveAndLoadBtn(GameObject obj)
    {
        if (!formationSaveLoadList.activeSelf)
        {
            formationSaveLoadList.SetActive(true);
            formationSaveAndLoadLayer.transform.SetAsLastSibling();
        }
        else
        {
            formationSaveLoadList.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the list on the first press, then toggles it on each press. The main-line, daily and
    /// infinity handlers all follow this pattern.
    /// </summary>
    void OnMainLineBtn(GameObject obj)
    {
        if (!isInitMainLine)
        {
            InitMainLineLevelList();
            isInitMainLine = true;
        }
        if (!mainLineLevelList.activeSelf)
        {
            mainLineLevelList.SetActive(true);
            mainLineLayer.transform.SetAsLastSibling();
        }
        else
        {
            mainLineLevelList.SetActive(false);
        }
    }


    void OnDailyBtn(GameObject obj)
    {
        if (!isInitDaily)
        {
            InitDailyLevelList();
            isInitDaily = true;
        }
        if (!dailyLevelList.activeSelf)
        {
            dailyLevelList.SetActive(true);
            dailyLayer.transform.SetAsLastSibling();
        }
        else
        {
            dailyLevelList.SetActive(false);
        }
    }



    void OnInfinityBtn(GameObject obj)
    {
        if (!isInitInfinity)
        {
            InitInfinityLevelList();
            isInitInfinity = true;
        }
        if (!infinityLevelList.activeSelf)
        {
            infinityLevelList.SetActive(true);
            infinityLayer.transform.SetAsLastSibling();
        }
        else
        {
            infinityLevelList.SetActive(false);
        }
    }




    /// <summary>
    /// Finds the pressed group by reference, rebuilds the 100 fiend buttons for that group, and
    /// shows the list.
    /// </summary>
    private void OnFiendBtnList(GameObject obj)
    {
        for (int i = 0; i < fiendBtnList.Length; i++)
        {
            if (fiendBtnList[i] == obj)
            {
                InitFiendList(i);
                fiendLevelList.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Run parallel to `fiendLevelBtnArray`. `isFiendFirst` marks that the button pool has not been
    /// created yet.
    /// </summary>
    int[] fiendLevelIdList = new int[100];
    bool isFiendFirst = true;
    /// <summary>
    /// Looks up ids index * 1000 + 71001 + j for j from 0 to 99, so group 2 covers 73001–73100. The
    /// first call creates the pool. Later calls only replace the ids and labels on the same
    /// buttons.
    /// </summary>
    private void InitFiendList(int index)
    {
        fiendLevelIdList = new int[100];
        int i = 71001;
        for (int j = 0; j < 100; j++)
        {
            var data = legend.battle.logic.LevelFiendReader.GetInstance().GetTable(index * 1000 + i + j);
            fiendLevelIdList[j] = data.id;
            if (isFiendFirst)
            {
                fiendLevelBtnArray[j] = GameObject.Instantiate(fiendLevelTempelate);
                fiendLevelBtnArray[j].transform.SetParent(fiendLevelList.transform);

                AddBtnDelegateEvent(fiendLevelBtnArray[j], OnFiendLevel);
            }
            fiendLevelBtnArray[j].GetComponentInChildren<UnityEngine.UI.Text>().text = (data.id) + " " + LocalizationManager.GetInstance().GetString(data.name);
        }
        isFiendFirst = false;
    }

    /// <summary>
    /// Hiding the group panel also hides the level list, so it does not stay open by itself.
    /// </summary>
    private void OnFiendBtn(GameObject obj)
    {
        if (!fiendBtnListPanel.activeSelf)
        {
            fiendBtnListPanel.SetActive(true);
            fiendLayer.transform.SetAsLastSibling();
        }
        else
        {
            fiendBtnListPanel.SetActive(false);
            fiendLevelList.SetActive(false);
        }
    }





    /// <summary>
    /// Finds the pressed button's index; it stays 0 if no reference matches. The handler sets
    /// battle type 1 and the level id, then enters SelectSecne. The infinity, daily and fiend
    /// handlers use types 21, 2 and 70, which decide the scene in SelectSecne's switch.
    /// </summary>
    void OnMainLineLevel(GameObject obj)
    {
        int index = 0;
        for (int i = 0; i < mainLineLevelBtnArray.Length; i++)
        {
            if (obj == mainLineLevelBtnArray[i])
            {
                index = i;
                break;
            }
        }

        BattleOriginalInfo.GetInstance().BattleType = 1;
        BattleOriginalInfo.GetInstance().LevelID = levelIdList[index];
        BattleOriginalInfo.GetInstance().SetBattleMangerData();
        SelectSecne();
    }

    void OnInfinityLevel(GameObject obj)
    {
        int index = 0;
        for (int i = 0; i < infinityLevelBtnArray.Length; i++)
        {
            if (obj == infinityLevelBtnArray[i])
            {
                index = i;
                break;
            }
        }

        BattleOriginalInfo.GetInstance().BattleType = 21;
        BattleOriginalInfo.GetInstance().LevelID = infinityLevelIdList[index];
        BattleOriginalInfo.GetInstance().SetBattleMangerData();
        SelectSecne();
    }

    void OnDailyLevel(GameObject obj)
    {
        int index = 0;
        for (int i = 0; i < dailyLevelBtnArray.Length; i++)
        {
            if (obj == dailyLevelBtnArray[i])
            {
                index = i;
                break;
            }
        }
        BattleOriginalInfo.GetInstance().BattleType = 2;
        BattleOriginalInfo.GetInstance().LevelID = dailyLevelIdList[index];
        BattleOriginalInfo.GetInstance().SetBattleMangerData();
        SelectSecne();
    }

    void OnFiendLevel(GameObject obj)
    {
        int index = 0;
        for (int i = 0; i < fiendLevelBtnArray.Length; i++)
        {
            if (obj == fiendLevelBtnArray[i])
            {
                index = i;
                break;
            }
        }
        BattleOriginalInfo.GetInstance().BattleType = 70;
        BattleOriginalInfo.GetInstance().LevelID = fiendLevelIdList[index];
        // For fiend battles, both values are set to -1 before SetBattleMangerData runs.
        BattleOriginalInfo.GetInstance().fiendHp = -1;
        BattleOriginalInfo.GetInstance().fiendMp = -1;
        BattleOriginalInfo.GetInstance().SetBattleMangerData();
        SelectSecne();
    }





    /// <summary>
    /// Saves the visible editor, the settings and the self formation (not FormationEnemy), then
    /// picks a scene index from the battle type. Types not listed below keep the default of 17.
    /// </summary>
    private void SelectSecne()
    {
        LocalTestApp.GetInstance().isLoadLevelTxt = true;
        items[currentPos].SaveSliderDatas();
        Libra.Unity.LIBFile.SavePersistentFile("BattleTest", WriteData);
        Libra.Unity.LIBFile.SavePersistentFile("FormationSelf", WriteDataSelf);
        BattleOriginalInfo.GetInstance().isNeedBattleReconnect = false;
        int levelIndex = 17;

        switch (BattleOriginalInfo.GetInstance().BattleType)
        {
            case 1:
            case 41:
            case 52:
            case 53:
                // Every seven level ids share one scene: ids 1–7 give 0, id 8 gives 1, and id 15
                // gives 2.
                levelIndex = (BattleOriginalInfo.GetInstance().LevelID - 1) / 7;
                break;
            case 51:
                levelIndex = 14;
                break;
            case 70:
                levelIndex = GetFiendLevelId(BattleOriginalInfo.GetInstance().LevelID);
                break;
            case 2:
                levelIndex = GetDailyLevelNameID(BattleOriginalInfo.GetInstance().LevelID);
                break;
            case 11:
            case 12:
            case 71:
            case 72:
                levelIndex = 15;
                break;
            case 21:
                levelIndex = 16;
                break;
            case 30:
            case 31:
                // The dungeon scene type chooses between two scenes: 0 gives 21, and any other
                // value gives 22.
                if (BattleOriginalInfo.GetInstance().dungeonBattleSceneType == 0)
                {
                    levelIndex = 21;
                }
                else
                {
                    levelIndex = 22;
                }
                break;
        }

        // The index selects a name from ConstantData.levelName, not from the dropdown's
        // LocalTestApp list.
        Application.LoadLevel(ConstantData.levelName[levelIndex]);
    }

    /// <summary>
    /// 获得魔物关卡场景索引
    /// </summary>
    int GetFiendLevelId(int levelId)
    {
        // Takes the thousands digit of the id and adds 22. For example, 73005 % 10000 = 3005, and
        // 3005 / 1000 = 3, giving 25.
        int index = levelId % 10000 / 1000;
        return index + 22;
    }

    /// <summary>
    /// 获得日常副本场景索引
    /// </summary>
    int GetDailyLevelNameID(int levelId)
    {
        // Maps the daily level's table type to a scene index. Types 9 and 10 give 18, 12 gives 19
        // and 13 gives 17. Type 1, type 11 and all other types give 20.
        int index = 0;
        int type = legend.battle.logic.LevelDailyReader.GetInstance().GetTable(levelId).type;

        switch (type)
        {
            case 9:
            case 10:
                index = 18;
                break;
            case 11:
                index = 20;
                break;
            case 12:
                index = 19;
                break;
            case 13:
                index = 17;
                break;
            case 1:
                index = 20;
                break;
            default:
                index = 20;
                break;
        }
        return index;
    }


    /// <summary>
    /// Draws a new seed in the range 0 to int.MaxValue - 1 and shows it in the box.
    /// </summary>
    public void OnRandomBtn(GameObject obj)
    {
        LocalTestApp.GetInstance().random = UnityEngine.Random.Range(0, int.MaxValue);
        randomInput.text = LocalTestApp.GetInstance().random.ToString();
    }

    /// <summary>
    /// Saves the current editor's sliders before switching, so its edits carry over. It then shows
    /// the clicked slot's editor, hides the rest and moves `currentPos`. If no button matches, all
    /// editors are hidden and `currentPos` is unchanged.
    /// </summary>
    public void OnPosBtn(GameObject obj)
    {
        items[currentPos].SaveSliderDatas();
        for (int i = 0; i < 12; i++)
        {
            if (obj == posBtn[i])
            {
                items[i].gameObject.SetActive(true);
                currentPos = i;
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Records which slot is being dragged by matching the sender against `posBtn`.
    /// </summary>
    void BeginDragPosBtn(GameObject obj, Vector2 delta)
    {
        for (int i = 0; i < 12; i++)
        {
            if (obj == posBtn[i])
            {
                dragIndex = i;
                break;
            }
        }
        beginDelta = delta;
    }

    /// <summary>
    /// Treats delta as a screen pointer position and moves the button to that point measured from
    /// the screen centre. On a 1920x1080 screen, (960, 540) maps to (0, 0).
    /// </summary>
    void DragPosBtn(GameObject obj, Vector2 delta)
    {
        if (obj != null)
            (obj.transform as RectTransform).anchoredPosition =
            new Vector2((delta.x - Screen.width / 2) / 1f, (delta.y - Screen.height / 2) / 1f);
    }

    /// <summary>
    /// Index of the editor being shown. ExchangePos updates it so it keeps pointing at the same
    /// editor after a swap.
    /// </summary>
    protected int currentPos = 0;

    /// <summary>
    /// Swaps two slots. The editor objects change places, and `currentPos` follows the shown
    /// editor: swapping 1 and 7 while 1 is shown makes it 7. Each editor gets its new pos and
    /// layout, the testChars entries are swapped, and both button labels are rewritten.
    /// </summary>
    protected void ExchangePos(int p1, int p2)
    {
        BattleTestConfigItem item = items[p1];
        items[p1] = items[p2];
        items[p2] = item;
        if (currentPos == p1)
        {
            currentPos = p2;
        }
        else if (currentPos == p2)
        {
            currentPos = p1;
        }
        items[p1].pos = p1;
        items[p2].pos = p2;
        items[p1].ResetPositions();
        items[p2].ResetPositions();

        TestCharacter temp = LocalTestApp.GetInstance().testChars[p1];
        LocalTestApp.GetInstance().testChars[p1] = LocalTestApp.GetInstance().testChars[p2];
        LocalTestApp.GetInstance().testChars[p2] = temp;

        // A type of -1 marks an empty slot, whose label is just the index.
        if (LocalTestApp.GetInstance().testChars[p1].charType != -1)
        {
            SetPosBtnText(p1, p1 + "\r\n" + LocalizationManager.GetInstance().GetString(legend.battle.logic.CharacterReader.GetInstance().GetTable(LocalTestApp.GetInstance().testChars[p1].charType).name));
        }
        else
        {
            SetPosBtnText(p1, p1 + "");
        }
        if (LocalTestApp.GetInstance().testChars[p2].charType != -1)
        {
            SetPosBtnText(p2, p2 + "\r\n" + LocalizationManager.GetInstance().GetString(legend.battle.logic.CharacterReader.GetInstance().GetTable(LocalTestApp.GetInstance().testChars[p2].charType).name));
        }
        else
        {
            SetPosBtnText(p2, p2 + "");
        }
    }

    /// <summary>
    /// Checks the other buttons in index order, and the lowest-indexed one close enough to the
    /// dropped button becomes the swap target. The dragged button then snaps back to its home spot
    /// whether or not it hit anything. The check must come before the snap because it measures the
    /// dropped position.
    /// </summary>
    void EndDragPosBtn(GameObject obj, Vector2 delta)
    {
        bool b = false;
        int c = -1;
        for (int i = 0; i < 12; i++)
        {
            if (i != dragIndex)
            {
                b = IsBtnObjCollider(posBtn[i], posBtn[dragIndex]);
                if (b)
                {
                    c = i;
                    break;
                }
            }
        }

        (obj.transform.GetComponent<RectTransform>()).localPosition = vList[dragIndex];
        if (!b)
        {
            return;
        }
        else
        {
            ExchangePos(dragIndex, c);
        }
    }

    /// <summary>
    /// Counts as overlapping when the centres are no more than 0.8 times obj2's width apart. For a
    /// width of 60, that is 48 units.
    /// </summary>
    bool IsBtnObjCollider(GameObject obj1, GameObject obj2)
    {
        RectTransform btn1 = obj1.transform as RectTransform;
        RectTransform btn2 = obj2.transform as RectTransform;
        if (Vector2.Distance(btn1.anchoredPosition, btn2.anchoredPosition) <= btn2.sizeDelta.x / 2f * 1.6f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes the map index and then the seed. ReadData reads them back in this order.
    /// </summary>
    void WriteData(BinaryWriter bw)
    {
        bw.Write(mapDropdown.value);
        bw.Write(LocalTestApp.GetInstance().random);
    }

    /// <summary>
    /// Writes slots 0–5 in a fixed layout: character, level and plus values, four skill levels,
    /// then four equipment items. Each equipment item holds its dropdown, its level, four pairs of
    /// secondary attribute and number, and specialData. The number texts are read with int.Parse,
    /// so they must hold integers.
    /// </summary>
    void WriteDataSelf(BinaryWriter bw)
    {
        for (int i = 0; i < 6; i++)
        {
            bw.Write(items[i].charDropDown.value);
            bw.Write(items[i].lvDropDown.value);
            bw.Write(items[i].plusDropDown.value);
            for (int j = 0; j < 4; j++)
            {
                bw.Write(items[i].skillLvDropDown[j].value);
            }
            for (int j = 0; j < 4; j++)
            {
                bw.Write(items[i].equips[j].equipmentDropDown.value);
                bw.Write(items[i].equips[j].equipLvDropDown.value);
                for (int k = 0; k < 4; k++)
                {
                    bw.Write(items[i].equips[j].secondAttr[k].value);
                    bw.Write(int.Parse(items[i].equips[j].secondAttrData[k].text));
                }
                bw.Write(items[i].equips[j].specialData);
            }
        }
    }

    /// <summary>
    /// Writes slots 6–11 in the same layout as WriteDataSelf, so both formation files share one
    /// format.
    /// </summary>
    void WriteDataEnemy(BinaryWriter bw)
    {
        for (int i = 6; i < 12; i++)
        {
            bw.Write(items[i].charDropDown.value);
            bw.Write(items[i].lvDropDown.value);
            bw.Write(items[i].plusDropDown.value);
            for (int j = 0; j < 4; j++)
            {
                bw.Write(items[i].skillLvDropDown[j].value);
            }
            for (int j = 0; j < 4; j++)
            {
                bw.Write(items[i].equips[j].equipmentDropDown.value);
                bw.Write(items[i].equips[j].equipLvDropDown.value);
                for (int k = 0; k < 4; k++)
                {
                    bw.Write(items[i].equips[j].secondAttr[k].value);
                    bw.Write(int.Parse(items[i].equips[j].secondAttrData[k].text));
                }
                bw.Write(items[i].equips[j].specialData);
            }
        }
    }

    /// <summary>
    /// Writes only the shown editor's four equipment items, using the per-item layout of the
    /// formation files.
    /// </summary>
    void WriteEquipmemtData(BinaryWriter bw)
    {
        for (int j = 0; j < 4; j++)
        {
            bw.Write(items[currentPos].equips[j].equipmentDropDown.value);
            bw.Write(items[currentPos].equips[j].equipLvDropDown.value);
            for (int k = 0; k < 4; k++)
            {
                bw.Write(items[currentPos].equips[j].secondAttr[k].value);
                bw.Write(int.Parse(items[currentPos].equips[j].secondAttrData[k].text));
            }
            bw.Write(items[currentPos].equips[j].specialData);
        }
    }

    /// <summary>
    /// Writes the name of the slot chosen by `formationItemIndex`, which the caller sets first.
    /// </summary>
    void WriteFormationName(BinaryWriter bw)
    {
        bw.Write(formationSaveLoadScript[formationItemIndex].name.text);
    }

    /// <summary>
    /// Writes the name of the slot chosen by `equipmentItemIndex`.
    /// </summary>
    void WriteEquipmentName(BinaryWriter bw)
    {
        bw.Write(equipmentSaveLoadScript[equipmentItemIndex].name.text);
    }

    /// <summary>
    /// Must read in the order WriteData wrote.
    /// </summary>
    void ReadData(BinaryReader br)
    {
        mapDropdown.value = br.ReadInt32();
        LocalTestApp.GetInstance().random = br.ReadInt32();
    }

    /// <summary>
    /// Reads slots 0–5 in exactly the order WriteDataSelf wrote them. The level also goes into
    /// tempLv before the dropdown is set. For the fourth secondary attribute, the stored number
    /// text is kept but its dropdown is forced to 0.
    /// </summary>
    void ReadDataSelf(BinaryReader br)
    {
        for (int i = 0; i < 6; i++)
        {
            items[i].charDropDown.value = br.ReadInt32();
            LocalTestApp.GetInstance().tempLv[i] = br.ReadInt32();
            items[i].lvDropDown.value = LocalTestApp.GetInstance().tempLv[i];
            items[i].plusDropDown.value = br.ReadInt32();
            for (int j = 0; j < 4; j++)
            {
                items[i].skillLvDropDown[j].value = br.ReadInt32();
            }
            for (int j = 0; j < 4; j++)
            {
                items[i].equips[j].equipmentDropDown.value = br.ReadInt32();
                items[i].equips[j].equipLvDropDown.value = br.ReadInt32();
                for (int k = 0; k < 4; k++)
                {
                    items[i].equips[j].secondAttr[k].value = br.ReadInt32();
                    items[i].equips[j].secondAttrData[k].text = br.ReadInt32().ToString();

                    if (k == 3)
                    {
                        items[i].equips[j].secondAttr[k].value = 0;
                    }
                }
                items[i].equips[j].specialData = br.ReadInt32();
            }
        }
    }

    /// <summary>
    /// Works like ReadDataSelf for slots 6–11, and also resets the fourth attribute dropdown to 0.
    /// </summary>
    void ReadDataEnemy(BinaryReader br)
    {
        for (int i = 6; i < 12; i++)
        {
            items[i].charDropDown.value = br.ReadInt32();
            LocalTestApp.GetInstance().tempLv[i] = br.ReadInt32();
            items[i].lvDropDown.value = LocalTestApp.GetInstance().tempLv[i];

            items[i].plusDropDown.value = br.ReadInt32();
            for (int j = 0; j < 4; j++)
            {
                items[i].skillLvDropDown[j].value = br.ReadInt32();
            }
            for (int j = 0; j < 4; j++)
            {
                items[i].equips[j].equipmentDropDown.value = br.ReadInt32();
                items[i].equips[j].equipLvDropDown.value = br.ReadInt32();
                for (int k = 0; k < 4; k++)
                {
                    items[i].equips[j].secondAttr[k].value = br.ReadInt32();
                    items[i].equips[j].secondAttrData[k].text = br.ReadInt32().ToString();

                    if (k == 3)
                    {
                        items[i].equips[j].secondAttr[k].value = 0;
                    }
                }
                items[i].equips[j].specialData = br.ReadInt32();
            }
        }
    }

    /// <summary>
    /// Fills the label of the slot chosen by `formationItemIndex`.
    /// </summary>
    void ReadFormationName(BinaryReader br)
    {
        formationSaveLoadScript[formationItemIndex].name.text = br.ReadString();
    }

    void ReadEquipmentName(BinaryReader br)
    {
        equipmentSaveLoadScript[equipmentItemIndex].name.text = br.ReadString();
    }

    /// <summary>
    /// Loads four equipment items into the shown editor. As in the formation readers, the fourth
    /// attribute dropdown is reset to 0.
    /// </summary>
    void ReadEquipmentData(BinaryReader br)
    {
        for (int j = 0; j < 4; j++)
        {
            items[currentPos].equips[j].equipmentDropDown.value = br.ReadInt32();
            items[currentPos].equips[j].equipLvDropDown.value = br.ReadInt32();
            for (int k = 0; k < 4; k++)
            {
                items[currentPos].equips[j].secondAttr[k].value = br.ReadInt32();
                items[currentPos].equips[j].secondAttrData[k].text = br.ReadInt32().ToString();

                if (k == 3)
                {
                    items[currentPos].equips[j].secondAttr[k].value = 0;
                }
            }
            items[currentPos].equips[j].specialData = br.ReadInt32();
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Gives each save slot its index and callbacks. It then loads the slot's saved name from
    /// Documents/i/FormationName, or from Documents/Equipments/i/EquipmentName for equipment. The
    /// index field is set before each load because the name reader depends on it.
    /// </summary>
    void FormationItemSaveLoadScriptInit()
    {
        for (int i = 0; i < formationSaveLoadScript.Length; i++)
        {
            formationSaveLoadScript[i].Init(i);
            formationSaveLoadScript[i].SaveBtnEvent = FormationItemSave;
            formationSaveLoadScript[i].LoadBtnEvent = FormationItemLoad;
            formationItemIndex = i;
            Libra.Unity.LIBFile.LoadLocalFile(Application.persistentDataPath + "/Documents/" + i + "/FormationName", ReadFormationName);
        }
        for (int i = 0; i < equipmentSaveLoadScript.Length; i++)
        {
            equipmentSaveLoadScript[i].Init(i);
            equipmentSaveLoadScript[i].SaveBtnEvent = EquipmentItemSave;
            equipmentSaveLoadScript[i].LoadBtnEvent = EquipmentItemLoad;
            equipmentItemIndex = i;
            Libra.Unity.LIBFile.LoadLocalFile(Application.persistentDataPath + "/Documents/Equipments/" + i + "/EquipmentName", ReadEquipmentName);
        }
    }

    /// <summary>
    /// Sets the slot index so that WriteFormationName picks this slot's name. It creates the slot
    /// folder if needed, writes the name, the settings and both formations, then closes the list.
    /// </summary>
    void FormationItemSave(int index)
    {
        formationItemIndex = index;
        string path = Application.persistentDataPath + "/Documents/" + index + "/";
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        Libra.Unity.LIBFile.SaveLocalFile(path, "FormationName", WriteFormationName);
        Libra.Unity.LIBFile.SaveLocalFile(path, "BattleTest", WriteData);
        Libra.Unity.LIBFile.SaveLocalFile(path, "FormationSelf", WriteDataSelf);
        Libra.Unity.LIBFile.SaveLocalFile(path, "FormationEnemy", WriteDataEnemy);
        formationSaveLoadList.SetActive(false);
    }

    /// <summary>
    /// Returns after logging if the slot folder does not exist. Otherwise it loads the settings and
    /// both formations, leaves the name as it is, and refreshes all twelve editors.
    /// </summary>
    void FormationItemLoad(int index)
    {
        string path = Application.persistentDataPath + "/Documents/" + index + "/";
        if (!Directory.Exists(path))
        {
            Debug.LogError("无路径！");
            return;
        }
        Debug.LogError("载入路径：" + path);
        Libra.Unity.LIBFile.LoadLocalFile(path + "BattleTest", ReadData);
        Libra.Unity.LIBFile.LoadLocalFile(path + "FormationSelf", ReadDataSelf);
        Libra.Unity.LIBFile.LoadLocalFile(path + "FormationEnemy", ReadDataEnemy);
        for (int i = 0; i < 12; i++)
        {
            items[i].ReadDataAndShow();
        }
        formationSaveLoadList.SetActive(false);
    }

    /// <summary>
    /// Saves the slot name and the shown editor's equipment under the slot's Equipments folder,
    /// then closes the list.
    /// </summary>
    void EquipmentItemSave(int index)
    {
        equipmentItemIndex = index;
        string path = Application.persistentDataPath + "/Documents/Equipments/" + index + "/";
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        Libra.Unity.LIBFile.SaveLocalFile(path, "EquipmentName", WriteEquipmentName);
        Libra.Unity.LIBFile.SaveLocalFile(path, "EquipmentData", WriteEquipmemtData);
        equipmentSaveLoadList.SetActive(false);
    }

    /// <summary>
    /// Loads the slot's equipment into the shown editor and refreshes only that editor. Unlike
    /// FormationItemLoad, it does not check for the folder first.
    /// </summary>
    void EquipmentItemLoad(int index)
    {
        string path = Application.persistentDataPath + "/Documents/Equipments/" + index + "/";
        Libra.Unity.LIBFile.LoadLocalFile(path + "EquipmentData", ReadEquipmentData);
        equipmentSaveLoadList.SetActive(false);
        items[currentPos].ReadDataAndShow();
    }
}
