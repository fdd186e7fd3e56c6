using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using legend.battle.logic;
using Servers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Legend.Tests
{
	[Collection("Engine")]
	public class BattleTests : IDisposable
	{
		readonly string m_Root = Path.Combine(Path.GetTempPath(), "battle-" + Guid.NewGuid().ToString("N"));

		/// <summary>Starts the engine and lays the shipped tables and formulas out as the patch download leaves them.</summary>
		public BattleTests()
		{
			LayOut(m_Root);
		}

		/// <summary>Starts the engine on the folder root and lays the shipped tables and formulas out there.</summary>
		internal static void LayOut(string root)
		{
			string persistent = Path.Combine(root, "persistent");
			Engine.Init(Path.Combine(root, "data"), persistent);
			string data = Path.Combine(DataTests.Root(), "src", "Data");
			Directory.CreateDirectory(Path.Combine(persistent, "Config"));
			Directory.CreateDirectory(Path.Combine(persistent, "Formula"));
			foreach (string f in Directory.GetFiles(Path.Combine(data, "Config")))
				File.WriteAllBytes(Path.Combine(persistent, "Config", Path.GetFileNameWithoutExtension(f) + ".xtxt"), PatchPacker.Xtxt(File.ReadAllBytes(f)));
			File.WriteAllBytes(Path.Combine(persistent, "Formula", "fml.txt"), PatchPacker.Fml(File.ReadAllBytes(Path.Combine(data, "Formula", "fml.lua"))));
		}

		public void Dispose()
		{
			LocalTestApp.GetInstance().localTest = false;
			Directory.Delete(m_Root, true);
		}

		// The bench's prefabs as the project holds them: each UI field a child, each row array four rows.
		static void Prefab<T>(string path) where T : Component
		{
			GameObject asset = (GameObject)Resources.Load(path);
			T c = asset.AddComponent<T>();
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				if (t.Namespace != typeof(Text).Namespace)
					continue;
				Func<string, Component> row = name => asset.transform.Find(name).gameObject.GetComponent(t);
				if (!f.FieldType.IsArray)
					f.SetValue(c, row(f.Name));
				else
				{
					Array a = Array.CreateInstance(t, 4);
					for (int i = 0; i < 4; i++)
						a.SetValue(row(f.Name + i), i);
					f.SetValue(c, a);
				}
			}
		}

		static void Click(GameObject go)
		{
			ExecuteEvents.Execute(go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
		}

		// The test scene: its root object holds the bench.
		static BattleTestConfigUIScript OpenBench()
		{
			Prefab<BattleTestConfigItem>("UI/BattleTestItem");
			Prefab<BattleTestEquipItem>("UI/BattleTestEquip");
			Application.LoadLevel("BattleTest");
			Engine.Frame();
			BattleTestConfigUIScript bench = GameObject.Find("BattleTestConfig").GetComponent<BattleTestConfigUIScript>();
			Engine.Frame();
			return bench;
		}

		// The bench: slots 0 and 6 get a character each, then Start runs three battles.
		[Fact]
		public void BenchWritesTheWinnerOfEachBattle()
		{
			BattleTestConfigUIScript bench = OpenBench();
			BattleTestConfigItem[] items = Enumerable.Range(0, 12).Select(i => GameObject.Find("Canvas").transform.Find("Char" + i).GetComponent<BattleTestConfigItem>()).ToArray();
			items[0].charDropDown.value = items[0].charDropDown.options.FindIndex(o => o.text.StartsWith("Knight "));
			items[6].charDropDown.value = items[6].charDropDown.options.FindIndex(o => o.text.StartsWith("Slime "));
			bench.battleTimesInputField.text = "3";
			Click(bench.startLogicBtn);
			Engine.Frames(200);
			string log = File.ReadAllText(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "autoBattle"), "BattleInfo*").Single());
			Assert.Equal(new[] { "True", "True", "True" }, Regex.Matches(log, "是否胜利：(\\w+)").Select(m => m.Groups[1].Value));
			Assert.Contains("角色名字:Slime", log);
			Assert.Equal("3/3", bench.logicProgressBarText.text);
		}

		// The slot shown (0, a Knight) is dragged onto slot 1: the bench swaps the two, its panel now slot 1's; a character
		// id typed then goes to the slot the panel shows.
		[Fact]
		public void BenchTypedIdGoesToTheShownSlotAfterASwap()
		{
			BattleTestConfigUIScript bench = OpenBench();
			BattleTestConfigItem shown = GameObject.Find("Canvas").transform.Find("Char0").GetComponent<BattleTestConfigItem>();
			shown.charDropDown.value = shown.charDropDown.options.FindIndex(o => o.text.StartsWith("Knight "));
			GameObject from = GameObject.Find("Canvas").transform.Find("Pos0").gameObject, to = GameObject.Find("Canvas").transform.Find("Pos1").gameObject;
			PointerEventData drag = new PointerEventData(EventSystem.current) { position = (to.transform as RectTransform).anchoredPosition + new Vector2(Screen.width / 2, Screen.height / 2) };
			ExecuteEvents.Execute(from, drag, ExecuteEvents.beginDragHandler);
			ExecuteEvents.Execute(from, drag, ExecuteEvents.dragHandler);
			ExecuteEvents.Execute(from, drag, ExecuteEvents.endDragHandler);
			Assert.Equal(1, shown.pos);
			bench.charTypeInput.text = "2";
			bench.charTypeInput.onEndEdit.Invoke("2");
			Assert.Equal(2, LocalTestApp.GetInstance().testChars[1].charType);
			Assert.Equal(-1, LocalTestApp.GetInstance().testChars[0].charType);
		}

		// A headless battle as the bench runs it (LocalTestApp slots, AutoBattleCalculator), one turn per frame; returns each turn's actions.
		static List<List<ActionResult>> Run(AutoBattleCalculator calc, int turns = 200, bool limit = false, Action<Turn> each = null)
		{
			var log = new List<List<ActionResult>>();
			calc.StartCoroutine(calc.AutoRun());
			for (int t = 0; t < turns && !calc.isOver; t++)
			{
				Turn turn = calc.battleManager.GPlayer.GetCurrentTurn();
				if (log.Count == 0 || turn.resultList != log[log.Count - 1])
				{
					log.Add(turn.resultList);
					each?.Invoke(turn);
				}
				if (limit && !calc.battleManager.GPlayer.isEnd)
					calc.battleManager.GPlayer.CheckBattleIsOverLimit();
				Engine.Frame();
			}
			return log;
		}

		static AutoBattleCalculator Local(int seed, params (int pos, int type, short lv)[] chars)
		{
			LocalTestApp app = LocalTestApp.GetInstance();
			app.Init();
			app.random = seed;
			foreach (var c in chars)
			{
				app.testChars[c.pos].charType = c.type;
				app.testChars[c.pos].pChar.lv = c.lv;
				app.testChars[c.pos].pChar.skill1Lv = app.testChars[c.pos].pChar.skill2Lv = 1;
			}
			GameApp.GetInstance().InitConfig();
			BattleOriginalInfo.GetInstance().battleManagerData = new BattleManagerData();
			AutoBattleCalculator calc = new GameObject("calc").AddComponent<AutoBattleCalculator>();
			calc.BattleManagerInit();
			return calc;
		}

		// Knight, Mage, Priest, Archer (lv 30) against a Goblin, a Slime (lv 40) and a lv-1 Dragon.
		static AutoBattleCalculator Mixed(int seed)
		{
			return Local(seed, (0, 1, 30), (1, 2, 30), (2, 3, 30), (3, 4, 30), (6, 35, 40), (7, 21, 40), (8, 113, 1));
		}

		[Fact]
		public void WholeBattleHasItsWinnerAndRepeatsWithItsSeed()
		{
			AutoBattleCalculator first = Mixed(7);
			int turns = Run(first).Count;
			Assert.True(first.isOver);
			Assert.True(first.GetIsVictor());
			Assert.Equal(0, first.battleManager.GPlayer.winTeam);
			Assert.True(Enumerable.Range(6, 6).All(i => first.battleManager.GetCharacter(i).IsDead));
			Assert.False(first.battleManager.GetCharacter(2).IsDead);
			AutoBattleCalculator again = Mixed(7);
			Assert.Equal(turns, Run(again).Count);
			Assert.Equal(first.battleManager.battleLog, again.battleManager.battleLog);
		}

		[Fact]
		public void CritRaisesSkillDamageByCritDamage()
		{
			AutoBattleCalculator calc = Mixed(6);
			var hits = Run(calc).SelectMany(t => t).Where(a => a.characterID == 0 && a.skill != null && (int)a.skill.sID == 101)
				.SelectMany(a => a.oneTimeResultList).SelectMany(o => o.chResultList).Where(c => !c.miss).ToList();
			Assert.Contains(hits, c => c.isCriticalHit);
			Assert.Contains(hits, c => !c.isCriticalHit);
			foreach (CharacterResult c in hits)
			{
				int expected = c.isCriticalHit ? c.debugInfo.baseDamage * (100 + c.debugInfo.criticalDamage) / 100 : c.debugInfo.baseDamage;
				Assert.Equal(expected, c.debugInfo.skillDamage);
			}
		}

		// Guard Break (102) gives its caster buff 1, Strength +100% of base for 2 turns, counted after each of the
		// caster's actions (the casting one too). A Berserker (102 with mana) against a Knight casts it now and then.
		[Fact]
		public void SkillBuffRaisesStrengthUntilItsTurnsRunOut()
		{
			AutoBattleCalculator calc = Local(7, (0, 1, 30), (6, 5, 30));
			var casts = new List<bool>();
			Run(calc, each: turn =>
			{
				Character c = calc.battleManager.GetCharacter(6);
				ActionResult a = turn.resultList.FirstOrDefault(r => r.characterID == 6);
				if (a == null || calc.battleManager.GPlayer.isEnd)
					return;
				bool cast = (int)a.skill.sID == 102;
				int strength = c.cAttribute.baseValue[CharAttrType.Strength];
				Assert.Equal(cast ? 1 : (int?)null, c.GetBuff(BuffType.AttUpPercent)?.duration);
				Assert.Equal(cast ? 2 * strength : strength, c.cAttribute.value[CharAttrType.Strength]);
				casts.Add(cast);
			});
			Assert.Contains(casts.Zip(casts.Skip(1)), p => p.First && !p.Second);
		}

		[Fact]
		public void FasterCharactersActFirstEachTurn()
		{
			AutoBattleCalculator calc = Mixed(7);
			var turns = Run(calc);
			Assert.Equal(new[] { 8, 3, 1, 0, 6, 7 }, turns[0].Select(a => a.characterID));
			foreach (var turn in turns)
			{
				int[] speeds = turn.Select(a => calc.battleManager.GetCharacter(a.characterID).cAttribute.value[CharAttrType.Speed]).ToArray();
				Assert.Equal(speeds.OrderByDescending(v => v), speeds);
			}
		}

		// The front-row skills aim at the other side's front row, and at its back row once that is empty, from either side.
		[Fact]
		public void FrontRowSkillsAimAtTheOtherSide()
		{
			AutoBattleCalculator calc = Local(7, (0, 1, 30), (3, 2, 30), (7, 21, 30), (9, 35, 30));
			BattleManager bm = calc.battleManager;
			bm.InitEnemy();
			Skill[] skills = { new EnemyFrontRowAttackSelect(), new EnemyAnyOneInFrontRowSelect(), new EnemyFrontRowNeighborSelect() };
			foreach (Skill s in skills)
			{
				s.Init(bm);
				Assert.Equal(new[] { 7 }, s.GetAllTargetsThatCouldBeSelected(0));
				Assert.Equal(new[] { 0 }, s.GetAllTargetsThatCouldBeSelected(9));
			}
			bm.GetCharacter(0).IsDead = bm.GetCharacter(7).IsDead = true;
			foreach (Skill s in skills)
			{
				Assert.Equal(new[] { 9 }, s.GetAllTargetsThatCouldBeSelected(3));
				Assert.Equal(new[] { 3 }, s.GetAllTargetsThatCouldBeSelected(9));
			}
		}

		// Two priests that cannot finish each other: the battle stops at the formula's turn limit (30) as a loss.
		[Fact]
		public void TurnLimitEndsTheBattleAsALoss()
		{
			AutoBattleCalculator calc = Local(3, (0, 3, 10), (6, 3, 10));
			var turns = Run(calc, 100, true);
			Assert.Equal(30, turns.Count);
			Assert.True(calc.battleManager.GPlayer.isEnd);
			Assert.Equal(1, calc.battleManager.GPlayer.winTeam);
			Assert.False(calc.battleManager.GetCharacter(0).IsDead || calc.battleManager.GetCharacter(6).IsDead);
		}

		// Dungeon boons: one for a hero the formation left out is skipped, and the team's defence boon after it still applies.
		[Fact]
		public void DungeonBoonAfterOneForAnAbsentHeroStillApplies()
		{
			AutoBattleCalculator calc = Local(7, (0, 1, 30), (6, 21, 30));
			int defence = calc.battleManager.GetCharacter(0).cAttribute.baseValue[CharAttrType.Defence];
			BattleManagerData data = BattleOriginalInfo.GetInstance().battleManagerData;
			data.BattleType = BattleType.DUNGEON;
			data.AttackerCharacterList.Add(new com.tellaren.legend.net.protocol.PCharacter { id = 5, characterId = 3 });
			data.dungeonBuff.Add(1, new com.tellaren.legend.net.protocol.PDungeonBuf { bufId = (int)PDungeonBufType.DEF_RES, bufVal = 10, bufCid = 5 });
			data.dungeonBuff.Add(2, new com.tellaren.legend.net.protocol.PDungeonBuf { bufId = (int)PDungeonBufType.FULL_DEF, bufVal = 50 });
			calc.BattleManagerInit();
			Assert.Equal(defence + defence * 50 / 100, calc.battleManager.GetCharacter(0).cAttribute.baseValue[CharAttrType.Defence]);
		}

		// A won battle that takes the player from level 2 to 4: the settlement's exp bar fills once per level gained and
		// its level label counts up to the new level.
		[Fact]
		public void SettlementLevelLabelCountsUpToTheNewLevel()
		{
			GameApp.GetInstance().InitConfig();
			BattleOriginalInfo.GetInstance().Result = true;
			UISettlementController controller = new UISettlementController();
			controller.SetData(new com.tellaren.legend.net.protocol.PPlayer { lv = 2, exp = 100 }, new com.tellaren.legend.net.protocol.PPlayer { lv = 4, exp = 200 });
			UISettlement settlement = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/Settlement/UISettlement"))).GetComponent<UISettlement>();
			settlement.SetController(controller);
			typeof(UISettlement).GetField("charItems", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(settlement, new List<GameObject>());
			settlement.StartCoroutine((System.Collections.IEnumerator)typeof(UISettlement).GetMethod("ExpBarAnimation", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(settlement, null));
			Engine.Frames(300);
			Assert.Equal(LocalizationManager.GetInstance().GetString("${UI_CHA_27}") + 4, settlement.lvText.text);
		}
	}
}
