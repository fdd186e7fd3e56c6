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
			string persistent = Path.Combine(m_Root, "persistent");
			Engine.Init(Path.Combine(m_Root, "data"), persistent);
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

		// The test scene: its root object holds the bench; slots 0 and 6 get a character each, then Start runs three battles.
		[Fact]
		public void BenchWritesTheWinnerOfEachBattle()
		{
			Prefab<BattleTestConfigItem>("UI/BattleTestItem");
			Prefab<BattleTestEquipItem>("UI/BattleTestEquip");
			Application.LoadLevel("BattleTest");
			Engine.Frame();
			BattleTestConfigUIScript bench = GameObject.Find("BattleTestConfig").GetComponent<BattleTestConfigUIScript>();
			Engine.Frame();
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
	}
}
