/*
 * Loads each XML file named in fileNames from the Documents folder under
 * Application.persistentDataPath into a three-level map of file, row id and column name to string
 * value, which GetValue reads. LoadAllConfigFiles must run once before any GetValue call, and a
 * second run throws because each file name is added again.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

namespace legend.battle.logic
{
	public class ConfigReader
	{
		protected Dictionary<string,Dictionary<string, Dictionary<string,string>>> dataDic = new Dictionary<string, Dictionary<string, Dictionary<string,string>>>();
		// 要保持和策划工具中的简写一致
		protected string[] fileNames = new string[]{"iap","skill"};

		public ConfigReader ()
		{
		}

		protected static ConfigReader instance = new ConfigReader();

		public static ConfigReader GetInstance() {
			return instance;
		}

		public void LoadAllConfigFiles(){
			string filePath = null;
			filePath = Application.persistentDataPath + "/Documents/";
			for(int i=0;i<fileNames.Length;i++){
				string fileName = fileNames[i];

				XmlDocument xml = new XmlDocument();
				// A null resolver stops XmlDocument from fetching external resources that the file
				// refers to.
				xml.XmlResolver = null;
				xml.Load(filePath + fileName+".xml"  );

				XmlNodeList recordList = xml.SelectNodes("root/record");

				dataDic.Add(fileName,new Dictionary<string, Dictionary<string,string>>());
				int columnNum = 0;
				string id = string.Empty;
				// In each record, the first child's value attribute is the row id and each later
				// child adds a column under its name attribute. A repeated id or column throws,
				// and any child that is not an element fails the cast.
				foreach(XmlNode recordRawData in recordList){
					columnNum = 0;
					foreach(XmlNode columnData in recordRawData.ChildNodes){
						XmlElement xe = (XmlElement)columnData;
						string value = xe.GetAttribute("value");
						if(columnNum == 0){
							dataDic[fileName].Add(value,new Dictionary<string, string>());
							id = value;
						}else {
							string key = xe.GetAttribute("name");
							dataDic[fileName][id].Add(key,value);
						}
						columnNum++;
					}
				}
			}

		}

		/// <summary>
		/// Throws KeyNotFoundException when the file, id or column is missing.
		/// </summary>
		public string GetValue(string fileName,string id,string columnName){
			return dataDic[fileName][id][columnName];
		}
	}
}
