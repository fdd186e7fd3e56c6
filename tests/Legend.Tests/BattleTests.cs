using System;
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
			items[0].charDropDown.value = 1;    // Knight
			items[6].charDropDown.value = 5;    // Slime
			bench.battleTimesInputField.text = "3";
			Click(bench.startLogicBtn);
			Engine.Frames(200);
			string log = File.ReadAllText(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "autoBattle"), "BattleInfo*").Single());
			Assert.Equal(new[] { "True", "True", "True" }, Regex.Matches(log, "是否胜利：(\\w+)").Select(m => m.Groups[1].Value));
			Assert.Contains("角色名字:Slime", log);
			Assert.Equal("3/3", bench.logicProgressBarText.text);
		}
	}
}
