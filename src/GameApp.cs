/*
 * Holds process-wide game state behind one static instance: the current BattleManager, a lazily
 * created DungeonInstance, and a table of integer heights per key. At start-up InitConfig loads
 * the formula file and may first copy bundled formula and config text assets from Resources into
 * persistentDataPath. It then parses each config table from there into its reader singleton and
 * loads the height table, and only the localization table is reloaded on later calls. Heights are
 * read and defaulted through GetKV and written back by SaveCharacterHeightData as tab-separated
 * lines, the format LoadCharacterHeightData parses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using g.txt;
using legend.battle.logic;
using UnityEngine;

public class GameApp
{
	/// <summary>
	/// Default height that GetKV returns and stores for a key with no entry.
	/// </summary>
	public const int OriginalHeight = 30;

	/// <summary>
	/// Set by StartNewLevel; being public, other code may also assign it directly.
	/// </summary>
	public BattleManager battleManager;

	protected DungeonInstance dungeonInstance;

	/// <summary>
	/// True until InitConfig has loaded the tables once; cleared at the end of that first pass, so
	/// later calls skip straight to localization.
	/// </summary>
	protected bool start = true;

	/// <summary>
	/// Height per integer key, filled from the heightDic resource and by SetKV; GetKV adds the
	/// default for unknown keys, so lookups grow it.
	/// </summary>
	public Dictionary<int, int> heightDic = new Dictionary<int, int>();

	/// <summary>
	/// Shared object handed out by GetInstance, created when the class is first initialized.
	/// </summary>
	protected static GameApp instance = new GameApp();

	public static GameApp GetInstance()
	{
		return GameApp.instance;
	}

	/// <summary>
	/// Returns null until StartNewLevel has run at least once.
	/// </summary>
	public BattleManager GetBattleManager()
	{
		return this.battleManager;
	}

	/// <summary>
	/// The formula file is read from persistentDataPath, so when IsAssetNeedLoad is false and
	/// IsCopyConfigAndFormulaFilesFromResourcesDir is true the bundled copies are written there
	/// first; otherwise whatever fml.txt is already there is read.
	/// </summary>
	public void InitFormula()
	{
		if (!ConstantData.IsAssetNeedLoad && ConstantData.IsCopyConfigAndFormulaFilesFromResourcesDir)
		{
			this.CopyFormula();
		}
		g.formula.GFormula.initialize(Application.persistentDataPath + "/Formula/fml.txt");
	}

	public void CopyFormula()
	{
		// The folder is created first because File.Open with FileMode.Create makes the file but
		// not its directory.
		if (!Directory.Exists(Application.persistentDataPath + "/Formula/"))
		{
			Directory.CreateDirectory(Application.persistentDataPath + "/Formula/");
		}
		// Loads every TextAsset under Resources/Formula; the logged count is how many files will
		// be written.
		UnityEngine.Object[] array = Resources.LoadAll("Formula/", typeof(TextAsset));
		Debug.Log("ta:" + array.Length);
		for (int i = 0; i < array.Length; i++)
		{
			// Each asset is written as <name>.txt, truncating any existing file of that name, and
			// its bytes are copied raw so the file matches the asset exactly.
			Stream stream = File.Open(Application.persistentDataPath + "/Formula/" + array[i].name + ".txt", FileMode.Create);
			TextAsset textAsset = (TextAsset)array[i];
			stream.Write(textAsset.bytes, 0, textAsset.bytes.Length);
			stream.Flush();
			stream.Close();
		}
	}

	/// <summary>
	/// Creates the dungeon instance on the first call and returns that same object later;
	/// GetDungeonInstance returns null until this has run.
	/// </summary>
	public DungeonInstance CreateDungeonInstance()
	{
		if (this.dungeonInstance == null)
		{
			this.dungeonInstance = new DungeonInstance();
		}
		return this.dungeonInstance;
	}

	public DungeonInstance GetDungeonInstance()
	{
		return this.dungeonInstance;
	}

	public void LoadTargetFrameRate()
	{
		// Only the exact content "1" caps the frame rate at 30; anything else leaves the target
		// frame rate as it was.
		string content = BattleAutoTestUI.LoadLocalTxtOneLine(Application.persistentDataPath, "/savepower.txt");
		if (content == "1")
		{
			Application.targetFrameRate = 30;
		}
	}

	public void InitConfig()
	{
		string persistentDataPath = Application.persistentDataPath;
		// The full table load runs only once per process; LocalizationManager.LoadTable below runs
		// on every call.
		if (this.start)
		{
			// Formulas are set up before the config copy and the table loads, and both copies
			// depend on the same pair of ConstantData flags.
			this.InitFormula();
			if (!ConstantData.IsAssetNeedLoad && ConstantData.IsCopyConfigAndFormulaFilesFromResourcesDir)
			{
				// Copying has to come before the loads below, which read only from
				// persistentDataPath/Config.
				this.CopyConfig();
			}
			Debug.Log(persistentDataPath);
			// Each call pairs one .xtxt file with the reader singleton that keeps its rows and a
			// TXTFactory parser for that file's layout.
			TXTFactory.Load(persistentDataPath + "/Config/story.xtxt", StoryReader.GetInstance(), new TXTFactory.TXTstory());
			TXTFactory.Load(persistentDataPath + "/Config/skill_camera.xtxt", SkillCameraReader.GetInstance(), new TXTFactory.TXTskill_camera());
			TXTFactory.Load(persistentDataPath + "/Config/skill_list.xtxt", SkillSoundReader.GetInstance(), new TXTFactory.TXTskill_list());
			TXTFactory.Load(persistentDataPath + "/Config/skilleffect.xtxt", SkillEffectReader.GetInstance(), new TXTFactory.TXTskilleffect());
			TXTFactory.Load(persistentDataPath + "/Config/skill.xtxt", SkillReader.GetInstance(), new TXTFactory.TXTskill());
			TXTFactory.Load(persistentDataPath + "/Config/passivity.xtxt", PassivityReader.GetInstance(), new TXTFactory.TXTpassivity());
			TXTFactory.Load(persistentDataPath + "/Config/character.xtxt", CharacterReader.GetInstance(), new TXTFactory.TXTcharacter());
			TXTFactory.Load(persistentDataPath + "/Config/buff.xtxt", BuffReader.GetInstance(), new TXTFactory.TXTbuff());
			TXTFactory.Load(persistentDataPath + "/Config/buff_type.xtxt", BuffTypeReader.GetInstance(), new TXTFactory.TXTbuff_type());
			TXTFactory.Load(persistentDataPath + "/Config/enemy.xtxt", EnemyReader.GetInstance(), new TXTFactory.TXTenemy());
			TXTFactory.Load(persistentDataPath + "/Config/stage.xtxt", StageReader.GetInstance(), new TXTFactory.TXTstage());
			TXTFactory.Load(persistentDataPath + "/Config/chapter.xtxt", ChapterReader.GetInstance(), new TXTFactory.TXTchapter());
			TXTFactory.Load(persistentDataPath + "/Config/level.xtxt", LevelReader.GetInstance(), new TXTFactory.TXTlevel());
			TXTFactory.Load(persistentDataPath + "/Config/enemywave.xtxt", EnemyWaveReader.GetInstance(), new TXTFactory.TXTenemywave());
			// item.xtxt and eventitem.xtxt share ItemReader and the TXTitem parser, and
			// equipment.xtxt feeds the same reader through TXTequipment, so all three land in one
			// reader.
			TXTFactory.Load(persistentDataPath + "/Config/item.xtxt", ItemReader.GetInstance(), new TXTFactory.TXTitem());
			TXTFactory.Load(persistentDataPath + "/Config/eventitem.xtxt", ItemReader.GetInstance(), new TXTFactory.TXTitem());
			TXTFactory.Load(persistentDataPath + "/Config/equipment.xtxt", ItemReader.GetInstance(), new TXTFactory.TXTequipment());
			TXTFactory.Load(persistentDataPath + "/Config/levelprop.xtxt", LevelPropReader.GetInstance(), new TXTFactory.TXTlevelprop());
			TXTFactory.Load(persistentDataPath + "/Config/leveldaily.xtxt", LevelDailyReader.GetInstance(), new TXTFactory.TXTleveldaily());
			TXTFactory.Load(persistentDataPath + "/Config/levelactivity.xtxt", LevelActivityReader.GetInstance(), new TXTFactory.TXTlevelactivity());
			TXTFactory.Load(persistentDataPath + "/Config/playerexp.xtxt", PlayerExpReader.GetInstance(), new TXTFactory.TXTplayerexp());
			TXTFactory.Load(persistentDataPath + "/Config/lvup.xtxt", LVUPReader.GetInstance(), new TXTFactory.TXTlvup());
			TXTFactory.Load(persistentDataPath + "/Config/makeup.xtxt", MakeUpReader.GetInstance(), new TXTFactory.TXTmakeup());
			TXTFactory.Load(persistentDataPath + "/Config/evolve.xtxt", EvolveReader.GetInstance(), new TXTFactory.TXTevolve());
			TXTFactory.Load(persistentDataPath + "/Config/arena.xtxt", ArenaNPCReader.GetInstance(), new TXTFactory.TXTarena());
			TXTFactory.Load(persistentDataPath + "/Config/arenamarket.xtxt", ArenaMarketReader.GetInstance(), new TXTFactory.TXTarenamarket());
			TXTFactory.Load(persistentDataPath + "/Config/levelinfinity.xtxt", LevelInfinityReader.GetInstance(), new TXTFactory.TXTlevelinfinity());
			TXTFactory.Load(persistentDataPath + "/Config/sign.xtxt", SignReader.GetInstance(), new TXTFactory.TXTsign());
			TXTFactory.Load(persistentDataPath + "/Config/gift.xtxt", GiftReader.GetInstance(), new TXTFactory.TXTgift());
			TXTFactory.Load(persistentDataPath + "/Config/achievement.xtxt", AchievementReader.GetInstance(), new TXTFactory.TXTachievement());
			TXTFactory.Load(persistentDataPath + "/Config/daily_task.xtxt", DailyTaskReader.GetInstance(), new TXTFactory.TXTdaily_task());
			TXTFactory.Load(persistentDataPath + "/Config/enchantmoney.xtxt", EnchantMoneyReader.GetInstance(), new TXTFactory.TXTenchantmoney());
			TXTFactory.Load(persistentDataPath + "/Config/dungeonlevel.xtxt", DungeonLevelReader.GetInstance(), new TXTFactory.TXTdungeonlevel());
			TXTFactory.Load(persistentDataPath + "/Config/dungeonleaderpriority.xtxt", DungeonLeaderPriorityReader.GetInstance(), new TXTFactory.TXTdungeonleaderpriority());
			TXTFactory.Load(persistentDataPath + "/Config/dungeonequiplibraries.xtxt", DungeonequiplibrariesReader.GetInstance(), new TXTFactory.TXTdungeonequiplibraries());
			TXTFactory.Load(persistentDataPath + "/Config/dungeoncharalibraries.xtxt", DungeonCharaLibrariesReader.GetInstance(), new TXTFactory.TXTdungeoncharalibraries());
			TXTFactory.Load(persistentDataPath + "/Config/dungeoncharaequip.xtxt", DungeonCharaEquipReader.GetInstance(), new TXTFactory.TXTdungeoncharaequip());
			TXTFactory.Load(persistentDataPath + "/Config/dungeonpointsrate.xtxt", DungeonPointsRateReader.GetInstance(), new TXTFactory.TXTdungeonpointsrate());
			TXTFactory.Load(persistentDataPath + "/Config/dungeonpointsbattle.xtxt", DungeonPointsBattleReader.GetInstance(), new TXTFactory.TXTdungeonpointsbattle());
			TXTFactory.Load(persistentDataPath + "/Config/dungeontrevi.xtxt", DungeonTreviReader.GetInstance(), new TXTFactory.TXTdungeontrevi());
			TXTFactory.Load(persistentDataPath + "/Config/equipment_upgrade_exp.xtxt", EquipmentUpgradeExpReader.GetInstance(), new TXTFactory.TXTequipment_upgrade_exp());
			TXTFactory.Load(persistentDataPath + "/Config/equipment_upgrade.xtxt", EquipmentUpgradeReader.GetInstance(), new TXTFactory.TXTequipment_upgrade());
			TXTFactory.Load(persistentDataPath + "/Config/secondary_attribute.xtxt", SecondaryAttributeReader.GetInstance(), new TXTFactory.TXTsecondary_attribute());
			TXTFactory.Load(persistentDataPath + "/Config/skill_lvup.xtxt", SkillLvUpReader.GetInstance(), new TXTFactory.TXTskill_lvup());
			TXTFactory.Load(persistentDataPath + "/Config/condition.xtxt", ConditionReader.GetInstance(), new TXTFactory.TXTcondition());
			TXTFactory.Load(persistentDataPath + "/Config/arena_rank_rewards.xtxt", ArenaRankRewardsReader.GetInstance(), new TXTFactory.TXTarena_rank_rewards());
			TXTFactory.Load(persistentDataPath + "/Config/itemmarket.xtxt", ItemMarketReader.GetInstance(), new TXTFactory.TXTitemmarket());
			TXTFactory.Load(persistentDataPath + "/Config/dungeonshop.xtxt", DungeonShopReader.GetInstance(), new TXTFactory.TXTdungeonshop());
			TXTFactory.Load(persistentDataPath + "/Config/tutorial.xtxt", TutorialReader.GetInstance(), new TXTFactory.TXTtutorial());
			TXTFactory.Load(persistentDataPath + "/Config/chara_rank.xtxt", CharaRankReader.GetInstance(), new TXTFactory.TXTchara_rank());
			TXTFactory.Load(persistentDataPath + "/Config/angle.xtxt", AngleReader.GetInstance(), new TXTFactory.TXTangle());
			// arenamarket.xtxt is parsed a second time here, into ArenaShopReader, with the same
			// parser used for ArenaMarketReader above.
			TXTFactory.Load(persistentDataPath + "/Config/arenamarket.xtxt", ArenaShopReader.GetInstance(), new TXTFactory.TXTarenamarket());
			TXTFactory.Load(persistentDataPath + "/Config/iap.xtxt", IapReader.GetInstance(), new TXTFactory.TXTiap());
			TXTFactory.Load(persistentDataPath + "/Config/iap_event.xtxt", IapEventReader.GetInstance(), new TXTFactory.TXTiap_event());
			TXTFactory.Load(persistentDataPath + "/Config/gold_finger.xtxt", GoldFingerReader.GetInstance(), new TXTFactory.TXTgold_finger());
			TXTFactory.Load(persistentDataPath + "/Config/supply.xtxt", SupplyReader.GetInstance(), new TXTFactory.TXTsupply());
			TXTFactory.Load(persistentDataPath + "/Config/name_dictionary.xtxt", NameDictionaryReader.GetInstance(), new TXTFactory.TXTname_dictionary());
			TXTFactory.Load(persistentDataPath + "/Config/arena_daily_rewards.xtxt", ArenaDailyReader.GetInstance(), new TXTFactory.TXTarena_daily_rewards());
			TXTFactory.Load(persistentDataPath + "/Config/levelsp.xtxt", LevelSpReader.GetInstance(), new TXTFactory.TXTlevelsp());
			TXTFactory.Load(persistentDataPath + "/Config/ai.xtxt", AIReader.GetInstance(), new TXTFactory.TXTai());
			TXTFactory.Load(persistentDataPath + "/Config/challenge_config.xtxt", ChallengeConfigReader.GetInstance(), new TXTFactory.TXTchallenge_config());
			TXTFactory.Load(persistentDataPath + "/Config/challenge_charalib.xtxt", ChallengeCharaLibReader.GetInstance(), new TXTFactory.TXTchallenge_charalib());
			TXTFactory.Load(persistentDataPath + "/Config/fiendmarket.xtxt", FiendShopReader.GetInstance(), new TXTFactory.TXTfiendmarket());
			TXTFactory.Load(persistentDataPath + "/Config/levelfiend.xtxt", LevelFiendReader.GetInstance(), new TXTFactory.TXTlevelfiend());
			TXTFactory.Load(persistentDataPath + "/Config/7days.xtxt", SevenDaysReader.GetInstance(), new TXTFactory.TXT7days());
			TXTFactory.Load(persistentDataPath + "/Config/start_task.xtxt", StartTaskReader.GetInstance(), new TXTFactory.TXTstart_task());
			TXTFactory.Load(persistentDataPath + "/Config/screening.xtxt", ScreeningReader.GetInstance(), new TXTFactory.TXTscreening());
			TXTFactory.Load(persistentDataPath + "/Config/tournament.xtxt", TournamentReader.GetInstance(), new TXTFactory.TXTtournament());
			TXTFactory.Load(persistentDataPath + "/Config/tournament_robot.xtxt", TournamentNPCReader.GetInstance(), new TXTFactory.TXTtournament_robot());
			TXTFactory.Load(persistentDataPath + "/Config/customized_equip_sec_attr_lib.xtxt", CustomizedEquipSecAttrLibReader.GetInstance(), new TXTFactory.TXTcustomized_equip_sec_attr_lib());
			TXTFactory.Load(persistentDataPath + "/Config/help_category.xtxt", CategoryReader.GetInstance(), new TXTFactory.TXThelp_category());
			TXTFactory.Load(persistentDataPath + "/Config/help_content.xtxt", ContentReader.GetInstance(), new TXTFactory.TXThelp_content());
			TXTFactory.Load(persistentDataPath + "/Config/faq_category.xtxt", FaqCategoryReader.GetInstance(), new TXTFactory.TXTfaq_category());
			TXTFactory.Load(persistentDataPath + "/Config/faq_content.xtxt", FaqContentReader.GetInstance(), new TXTFactory.TXTfaq_content());
			TXTFactory.Load(persistentDataPath + "/Config/agreement.xtxt", AgreementReader.GetInstance(), new TXTFactory.TXTagreement());
			TXTFactory.Load(persistentDataPath + "/Config/weekly_task.xtxt", WeeklyTaskReader.GetInstance(), new TXTFactory.TXTweekly_task());
			TXTFactory.Load(persistentDataPath + "/Config/voice.xtxt", SkillVoiceReader.GetInstance(), new TXTFactory.TXTvoice());
			TXTFactory.Load(persistentDataPath + "/Config/collectionpersonal.xtxt", CollectionPersonalReader.GetInstance(), new TXTFactory.TXTcollectionpersonal());
			TXTFactory.Load(persistentDataPath + "/Config/collectionall.xtxt", CollectionAllReader.GetInstance(), new TXTFactory.TXTcollectionall());
			TXTFactory.Load(persistentDataPath + "/Config/collectionmarket.xtxt", CollectionMarketReader.GetInstance(), new TXTFactory.TXTcollectionmarket());
			TXTFactory.Load(persistentDataPath + "/Config/collectionrank.xtxt", CollectionRankReader.GetInstance(), new TXTFactory.TXTcollectionrank());
			TXTFactory.Load(persistentDataPath + "/Config/character_awaken.xtxt", CharacterAwakenReader.GetInstance(), new TXTFactory.TXTcharacter_awaken());
			TXTFactory.Load(persistentDataPath + "/Config/drop_lib.xtxt", DropLibReader.GetInstance(), new TXTFactory.TXTdrop_lib());
			TXTFactory.Load(persistentDataPath + "/Config/marketmanager.xtxt", MarketManagerReader.GetInstance(), new TXTFactory.TXTmarketmanager());
			TXTFactory.Load(persistentDataPath + "/Config/eventmarket.xtxt", EventMarketReader.GetInstance(), new TXTFactory.TXTeventmarket());
			TXTFactory.Load(persistentDataPath + "/Config/energymarket.xtxt", EnergyMarketReader.GetInstance(), new TXTFactory.TXTenergymarket());
			TXTFactory.Load(persistentDataPath + "/Config/dungeonlevel_event.xtxt", DungeonEventLevelReader.GetInstance(), new TXTFactory.TXTdungeonlevel_event());
			TXTFactory.Load(persistentDataPath + "/Config/dungeonshop_event.xtxt", DungeonShopEventReader.GetInstance(), new TXTFactory.TXTdungeonshop_event());
			TXTFactory.Load(persistentDataPath + "/Config/cumulativepurchase.xtxt", CumulativePurchaseReader.GetInstance(), new TXTFactory.TXTcumulativepurchase());
			TXTFactory.Load(persistentDataPath + "/Config/cumulativecost.xtxt", CumulativeCostReader.GetInstance(), new TXTFactory.TXTcumulativecost());
			TXTFactory.Load(persistentDataPath + "/Config/growth.xtxt", GrowthReader.GetInstance(), new TXTFactory.TXTgrowth());
			TXTFactory.Load(persistentDataPath + "/Config/tips.xtxt", TipsReader.GetInstance(), new TXTFactory.TXTtips());
			TXTFactory.Load(persistentDataPath + "/Config/eventmanager.xtxt", EventManagerReader.GetInstance(), new TXTFactory.TXTeventmanager());
			TXTFactory.Load(persistentDataPath + "/Config/help_button.xtxt", HelpButtonReader.GetInstance(), new TXTFactory.TXThelp_button());
			// The height table comes from a Resources asset, not from persistentDataPath, so the
			// copy step does not affect it.
			this.LoadCharacterHeightData();
			this.start = false;
		}
		// Runs on every call, including those after the first, reloading the localization table
		// from persistentDataPath.
		LocalizationManager.GetInstance().LoadTable(persistentDataPath);
	}

	public void StartNewLevel()
	{
		// Replaces any previous BattleManager with a fresh one; callers still holding the old one
		// keep a separate object.
		this.battleManager = new BattleManager();
	}

	public void CopyConfig()
	{
		// Same steps as CopyFormula but for Resources/Config, with each asset written as
		// <name>.xtxt, the extension InitConfig reads.
		if (!Directory.Exists(Application.persistentDataPath + "/Config/"))
		{
			Directory.CreateDirectory(Application.persistentDataPath + "/Config/");
		}
		UnityEngine.Object[] array = Resources.LoadAll("Config/", typeof(TextAsset));
		Debug.Log("ta:" + array.Length);
		for (int i = 0; i < array.Length; i++)
		{
			Stream stream = File.Open(Application.persistentDataPath + "/Config/" + array[i].name + ".xtxt", FileMode.Create);
			TextAsset textAsset = (TextAsset)array[i];
			stream.Write(textAsset.bytes, 0, textAsset.bytes.Length);
			stream.Flush();
			stream.Close();
		}
	}

	/// <summary>
	/// Inserts or overwrites, so setting an existing key replaces its height instead of throwing as
	/// Dictionary.Add would.
	/// </summary>
	public void SetKV(int k, int v)
	{
		if (this.heightDic.ContainsKey(k))
		{
			this.heightDic[k] = v;
		}
		else
		{
			this.heightDic.Add(k, v);
		}
	}

	/// <summary>
	/// An unknown key is stored with OriginalHeight's value of 30 and 30 is returned, so GetKV(7)
	/// on an empty table leaves {7: 30} behind and a later save includes it.
	/// </summary>
	public int GetKV(int k)
	{
		if (this.heightDic.ContainsKey(k))
		{
			return this.heightDic[k];
		}
		this.SetKV(k, 30);
		return 30;
	}

	/// <summary>
	/// Writes one line per entry in dictionary order: key 12 with height 35 becomes "12", a tab,
	/// "35" and a newline, matching the split LoadCharacterHeightData performs.
	/// </summary>
	public void SaveCharacterHeightData()
	{
		string text = string.Empty;
		foreach (KeyValuePair<int, int> current in this.heightDic)
		{
			text = text + current.Key + "\t" + current.Value + Environment.NewLine;
		}
		// The folder and file name passed are Application.dataPath/Resources and heightDic.txt,
		// matching the asset name LoadCharacterHeightData loads.
		BattleAutoTestUI.SaveToLocalTxtOverride(Application.dataPath + "/Resources", "/heightDic.txt", text);
	}

	public void LoadCharacterHeightData()
	{
		// Reads the bundled heightDic text asset; empty text returns early and keeps whatever
		// entries the table already has.
		TextAsset textAsset = Resources.Load("heightDic") as TextAsset;
		string text = textAsset.text;
		if (text == string.Empty)
		{
			return;
		}
		string[] array = text.Split(new string[]
		{
			Environment.NewLine
		}, StringSplitOptions.RemoveEmptyEntries);
		// The table is cleared only once a non-empty file is found, so its lines fully replace
		// earlier entries, including defaults added by GetKV.
		this.heightDic.Clear();
		foreach (string text2 in array)
		{
			try
			{
				// Each line is split on tabs, and a field that fails to parse becomes 0, so a line
				// whose key is not a number stores key 0. A line without a tab throws on array3[1]
				// and a repeated key throws in Add; both are caught and logged, that line is
				// skipped, the first value for a key is kept, and the remaining lines still load.
				string[] array3 = text2.Split("\t".ToCharArray());
				int value;
				int.TryParse(array3[0], out value);
				int value2;
				int.TryParse(array3[1], out value2);
				this.heightDic.Add(value, value2);
			}
			catch (Exception ex)
			{
				Debug.LogError(ex);
			}
		}
	}
}
