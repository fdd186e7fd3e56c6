/*
 * Indexes story rows under two key shapes, one with position and one without; TxtComplete fills
 * both, and the lookups rebuild keys while walking serials upward.
 */
using System.Collections.Generic;
using g.txt;
using UnityEngine;
namespace legend.battle.logic
{
	/// <summary>
	/// story表
	/// </summary>
	public class StoryReader : GTXTStorage
	{

		//表以stage/wave+position/serial为键
		protected Dictionary<string, TXTFactory.TXTstory> tableDic = new Dictionary<string, TXTFactory.TXTstory> ();
		//表以stage/wave/serial为键
		protected Dictionary<string, TXTFactory.TXTstory> tableDic1 = new Dictionary<string, TXTFactory.TXTstory> ();
		public StoryReader(){
		}

		protected static StoryReader instance = new StoryReader();
		public static StoryReader GetInstance()
		{
			return instance;
		}

		private string GetKey(int stage,int wave,int position,int serial){
			// Wave and position are joined with no separator: stage 2, wave 1, position 3, serial
			// 4 gives "2/13/4".
			return stage + "/" + wave + position + "/" + serial;
		}
		private string GetKey(int stage,int wave,int serial){
			return stage + "/" + wave+ "/" + serial ;
		}

		public override void TxtComplete(List<GTXT> dataList)
		{
			foreach (GTXT info in dataList)
			{
				TXTFactory.TXTstory d = info as TXTFactory.TXTstory;
				// Both adds throw on a repeated key, so each row's key must be unique in both
				// tables.
				tableDic.Add (GetKey(d.stager,d.wave,d.position,d.serial),d);
				tableDic1.Add (GetKey(d.stager,d.wave,d.serial),d);
				Debug.Log (d.stager + "/" + d.serial);
			}
		}

		public List<TXTFactory.TXTstory> GetTable(int stage,int wave,int position){

			List<TXTFactory.TXTstory> tble= new List<TXTFactory.TXTstory>();
			// Serials are read from 1 and stop at the first missing one, hiding any row after a
			// gap.
			for (int i = 1; i < 50; i++) {
				

				string key = GetKey (stage,wave,position,i);
				if (tableDic.ContainsKey (key)) {
					if (tableDic [key].position == position) {
						tble.Add (tableDic [key]);
					}
				} else {
					break;
				}
			}
			return tble;

		}
		public List<TXTFactory.TXTstory> GetTable(int stage){

			List<TXTFactory.TXTstory> tble= new List<TXTFactory.TXTstory>();
			
			// Scans waves 1 to 3, each until its first missing serial, giving rows wave by wave.
			for (int i = 1; i <= 3; i++) {
				for (int j = 1; j < 50; j++) {
					string key = GetKey (stage, i,j);
					if (tableDic1.ContainsKey (key)) {
						tble.Add (tableDic1 [key]);
					} else {
						break;
					}
				}
			}

			return tble;
		}

		public List<TXTFactory.TXTstory> GetTutorialStoryTable(int startIndex, int endIndex){

			List<TXTFactory.TXTstory> tble= new List<TXTFactory.TXTstory>();

			for (int i = startIndex; i <= endIndex; i++) {
				

				// Keys here are "0/00/i"; unlike the scans above, a missing serial is skipped and
				// the inclusive range continues.
				string key = GetKey (0,0,0,i);
				if (tableDic.ContainsKey (key)) {
					tble.Add (tableDic [key]);
				}

			}
			return tble;

		}



	}
}
