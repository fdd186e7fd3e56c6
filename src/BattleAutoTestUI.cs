/*
 * Drives a batch of randomized auto-battle test runs from a start button and records each run's
 * setup in dated text files. OnStartBtn reads a run count from the input field. For each run it
 * picks a random seed, stores it on LocalTestApp, and replaces every slot of
 * LocalTestApp.testChars with a randomly built, fully upgraded character. It then appends a
 * summary to a start-info file and a run marker to a battle-info file. The static helpers append,
 * overwrite, read and delete text files under a directory path, creating the directory first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Text;
using UnityEngine.EventSystems;
using Libra.Unity.UI;
using static g.txt.TXTFactory;
using legend.battle.logic;

public class BattleAutoTestUI : BaseUGUI {
	public GameObject startBtn;
	public InputField inputField;
	// Use this for initialization

	void Start () {
		LocalTestApp.GetInstance().Init();
		AddBtnDelegateEvent(startBtn, OnStartBtn);
		GameApp.GetInstance().InitConfig();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The count comes from int.Parse, so text that is not a whole number throws before any run
	/// starts. Zero or a negative count runs nothing and only logs the final message.
	/// </summary>
	private void OnStartBtn(GameObject obj){
		int num = 1;
		num = int.Parse( inputField.text );

		for (int k = 0; k < num; k++) {
			string str = string.Empty;
			str += DateTime.Now.ToString ();
			int randomSeed = GetRandomSeed ();
			LocalTestApp.GetInstance ().random = randomSeed;

			str = str + "第" + (k + 1) + "战";
			str = str + "randomSeed:" + randomSeed + "\n\n";

			for (int i = 0; i < LocalTestApp.GetInstance ().testChars.Length; i++) {
				LocalTestApp.GetInstance ().testChars [i] = GetRandomChar ();
				TestCharacter testChar = LocalTestApp.GetInstance ().testChars [i];
				TXTcharacter txtTable = CharacterReader.GetInstance ().GetTable (testChar.charType);
				str = str + "characterType:" + testChar.charType + " " + LocalizationManager.GetInstance ().GetString (txtTable.name) + " " + txtTable.rare + "星\n";
				str = str + "lv:" + testChar.pChar.lv + "\n";
				str = str + "plus:" + testChar.pChar.plus + "\n";
				str = str + "skill lv:" + testChar.pChar.skill1Lv+" "+testChar.pChar.skill2Lv+" "+testChar.pChar.skill3Lv+" "+testChar.pChar.skill4Lv + "\n";
				str = str + "\n";
			}

			str = str + "\n";

			// The date-only file names mean every batch started on the same day appends to the
			// same two files.
			SaveToLocalTxt (UnityEngine.Application.persistentDataPath + "/autoBattle/", "startInfo" + DateTime.Now.ToString ("yyyy-MM-dd") + ".txt", str);
			SaveToLocalTxt (UnityEngine.Application.persistentDataPath + "/autoBattle/", "BattleInfo" + DateTime.Now.ToString ("yyyy-MM-dd") + ".txt", "第" + (k + 1) + "战\n");
			StartAutoBattle ();
			Debug.LogError ("第" + (k + 1) + "战结束");
		}
		Debug.LogError ("Over!!!");
	}

	/// <summary>
	/// The integer overload of Random.Range excludes its upper bound, so seeds fall in 0 to
	/// int.MaxValue - 1.
	/// </summary>
	private int GetRandomSeed(){
		return UnityEngine.Random.Range (0, int.MaxValue);
	}

	/// <summary>
	/// Builds a character at its ceiling. The id is drawn from 1 to 158, since the upper bound is
	/// excluded. Plus is fixed at 4, so level is maxlv + 20; for example, maxlv 60 gives level 80.
	/// Each skill level is the skill_max read from that skill's level-1 row, and a skill id of 0
	/// gets level 1.
	/// </summary>
	private TestCharacter GetRandomChar(){
		TestCharacter testChar = new TestCharacter ();
		testChar.Init ();
		testChar.charType = UnityEngine.Random.Range(1,159);
		TXTcharacter tempTable = CharacterReader.GetInstance ().GetTable (testChar.charType);
		testChar.pChar.plus = 4;
		testChar.pChar.lv = (short)(tempTable.maxlv + testChar.pChar.plus * 5);
		if (tempTable.skill_1 != 0) {
			testChar.pChar.skill1Lv = (sbyte)SkillReader.GetInstance ().GetTable (tempTable.skill_1, 1).skill_max;
		} else {
			testChar.pChar.skill1Lv = 1;
		}

		if (tempTable.skill_2 != 0) {
			testChar.pChar.skill2Lv = (sbyte)SkillReader.GetInstance ().GetTable (tempTable.skill_2, 1).skill_max;
		} else {
			testChar.pChar.skill2Lv = 1;
		}

		if (tempTable.skill_3 != 0) {
			testChar.pChar.skill3Lv = (sbyte)SkillReader.GetInstance ().GetTable (tempTable.skill_3, 1).skill_max;
		} else {
			testChar.pChar.skill3Lv = 1;
		}

		if (tempTable.skill_4 != 0) {
			testChar.pChar.skill4Lv = (sbyte)SkillReader.GetInstance ().GetTable (tempTable.skill_4, 1).skill_max;
		}
		else {
			testChar.pChar.skill4Lv = 1;
		}
		return testChar;
	}


	/// <summary>
	/// Creates the directory even when it only deletes the file. Path and name are joined by plain
	/// concatenation, so the path must end with a separator.
	/// </summary>
	public static void DeleteLocalTxt(string path, string fileName) {
		if (!Directory.Exists (path)) {
			Directory.CreateDirectory (path);
		}
		if (File.Exists (path + fileName)) {
			File.Delete (path + fileName);
		}
	}

	/// <summary>
	/// 保存TXT数据
	/// </summary>
	/// <param name="path">TXT地址文件路径</param>
	/// <param name="fileName">TXT文件名称</param>
	/// <param name="message">要添加的内容</param>
	public static void SaveToLocalTxt(string path, string fileName,string message)
	{
		if (!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}
		FileStream fs;
		if (File.Exists(path + fileName))
		{
			fs = new FileStream(path + fileName, FileMode.Open, FileAccess.Write);
		}
		else
		{
			fs = new FileStream(path + fileName, FileMode.Create, FileAccess.Write);
		}
		fs.Position = fs.Length;
		StreamWriter sw = new StreamWriter(fs);
		sw.WriteLine(message);
		sw.Flush();
		sw.Close();
		fs.Close();
	}

	/// <summary>
	/// 保存TXT数据
	/// </summary>
	/// <param name="path">TXT地址文件路径</param>
	/// <param name="fileName">TXT文件名称</param>
	/// <param name="message">要添加的内容</param>
	public static void SaveToLocalTxtOverride(string path, string fileName,string message)
	{
		if (!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}
		FileStream fs;
		if (File.Exists(path + fileName))
		{
			fs = new FileStream(path + fileName, FileMode.Create, FileAccess.Write);
		}
		else
		{
			fs = new FileStream(path + fileName, FileMode.CreateNew, FileAccess.Write);
		}
		fs.Position = fs.Length;
		StreamWriter sw = new StreamWriter(fs);
		sw.WriteLine(message);
		sw.Flush();
		sw.Close();
		fs.Close();
	}

	/// <summary>
	/// 加载TXT文本
	/// </summary>
	/// <param name="path">TXT文件路径</param>
	/// <param name="fileName">TXT文件名称</param>
	/// <returns>返回文本内容</returns>
	public static string LoadLocalTxtOneLine(string path, string fileName)
	{
		if (!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}
		FileStream fs;
		if (File.Exists(path + fileName))
		{
			fs = new FileStream(path + fileName, FileMode.Open, FileAccess.Read);
		}
		else
		{
			SaveToLocalTxt (path, fileName, "0");
			fs = new FileStream(path + fileName, FileMode.OpenOrCreate, FileAccess.Read);
		}
		StreamReader sr = new StreamReader(fs);
		string str = sr.ReadLine();
		sr.Close();
		fs.Close();
		return str;
	}

	/// <summary>
	/// 加载TXT文本
	/// </summary>
	/// <param name="path">TXT文件路径</param>
	/// <param name="fileName">TXT文件名称</param>
	/// <returns>返回文本内容</returns>
	public static string LoadLocalTxtWhole(string path, string fileName)
	{
		if (!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}
		FileStream fs;
		if (File.Exists(path + fileName))
		{
			fs = new FileStream(path + fileName, FileMode.Open, FileAccess.Read);
		}
		else
		{
			fs = new FileStream(path + fileName, FileMode.OpenOrCreate, FileAccess.Read);
		}
		StreamReader sr = new StreamReader(fs);
		string str = sr.ReadToEnd();
		sr.Close();
		fs.Close();
		return str;
	}

	private void StartAutoBattle(){
		try {

		} catch (Exception e) {
			Debug.LogError ("！！！\n" + e);
		}
	}
}
