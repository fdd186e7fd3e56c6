/*
 * Runs the arena battle report screen. On creation it loads the locally saved reports and asks the
 * server for newer ones, sending the id of the last saved battle. When the reply arrives, the new
 * reports are appended after the saved ones, trimmed to 20, shown, saved again and kept in
 * nowRepList. Choosing a report posts a download to the battle server over HTTP. ProcessHttpResp
 * splits the downloaded bytes into attacker and defender records, copies them into
 * BattleOriginalInfo and then calls onPlayRep. isRequesting blocks a second playback request while
 * one is pending.
 */
using UnityEngine;

using System;

using System.Collections.Generic;


using Libra;

using Libra.Unity;

using Libra.Unity.UI;

using g;

using g.http;

using g.net;

using g.utils;

using protocol = com.tellaren.legend.net.protocol;



public class LogicArenaBattleReport : LIBUnityUIObj<UIArenaBattleReport>

{

	/// <summary>
	/// Holds the list from the last OnGetArenaBattleReport, with saved reports first and newer ones
	/// appended. ReportPlay reads it from the end, so UI index 0 is the last element.
	/// </summary>
	private List<protocol.PArenaBattleReport> nowRepList = new List<protocol.PArenaBattleReport>();

	/// <summary>
	/// Used only for report playback downloads. Its coder sends every reply, including errors, to
	/// ProcessHttpResp.
	/// </summary>
	private g.http.GHttpClient httpClient;

	/// <summary>
	/// Filled from the first length-prefixed block of a downloaded report; defenderVerify is filled
	/// from the second.
	/// </summary>
	private protocol.PFightVerify attackerVerify = new protocol.PFightVerify ();

	private protocol.PFightVerify defenderVerify = new protocol.PFightVerify ();

		

	public LogicArenaBattleReport()

		: base()

	{

		

	}

		

	protected override void OnCreate()

	{

		base.OnCreate();	

			

		SetPrefab("UI/Arena/UIArenaBattleReport");

		

		//初始化消息

		httpClient = new g.http.GHttpClient(new GDefaultHttpCoder(ProcessHttpResp), this.UIScript, 6f);

		// The factory is assigned through the coder type rather than this instance, so every coder
		// that reads it uses the battle-check protocol factory.
		GDefaultHttpCoder.factory = new g.net.GPFactory(

			com.battle.check.GProtocolFactory.newInstance);

		UIScript.onEsc = OnEsc;

		UIScript.SetController (this);

		

		// Registered before SendGetReportRequest so the reply is handled here. OnDestroy cancels
		// the same receiver.
		NetworkManager.GetHandler().RegisterResponseReceiver(1046, OnGetArenaBattleReport);

		SendGetReportRequest ();

	}

		

	protected override void OnDestroy()

	{

		base.OnDestroy();



		NetworkManager.GetHandler().CancelResponseReceiver(1046, OnGetArenaBattleReport);

	}	

	

	void OnEsc()

	{

		Finish ();

	}

		

		

	/// <summary>
	/// Layout: one byte holding the report count, then for each report a two-byte big-endian length
	/// followed by its serialized bytes. For example, reports of 300 and 10 bytes give total
	/// 1+302+12=315, and the first length header is 1,44 (300/256 and 300%256). GetValidReportList
	/// decodes this same layout.
	/// </summary>
	private void ReportDataPersistence (List<protocol.PArenaBattleReport> reportList)

	{

			

		int lenth = reportList.Count;

		List<byte[]> repBytesList = new List<byte[]>();

			

		// Starts at one byte to reserve room for the count at index 0.
		int totalLenth = (sizeof(byte))*1;

		for (int i = 0; i < lenth; i++) {

			GByteBuf buf = new GByteBuf();

			reportList [i].write (buf);

			byte[] data = buf.GetBytes ();

			int dataLenth = data.Length;

			byte[] repBytes = new byte[dataLenth + sizeof(short)];

			repBytes[0] = (byte)(dataLenth / 256);

			repBytes[1] = (byte)(dataLenth % 256);

				

			for (int j = 0; j < dataLenth; j++) {

				repBytes[j + 2] = data[j];

			}

				

			repBytesList.Add (repBytes);

			totalLenth = totalLenth + dataLenth + sizeof(short);

		}

			

		byte[] bytes = new byte[totalLenth];

		bytes[0] = (byte)repBytesList.Count;

		int index = 1;

		for (int i = 0; i < repBytesList.Count; i++) {

			repBytesList[i].CopyTo (bytes, index);

			index = index + repBytesList[i].Length;

		}

		

		// Stored under the same key that GetValidReportList reads, replacing the previous
		// contents.
		g.save.SaveDataByKeyValue.SetBytesWithPid("ArenaBattleReport", bytes);

	}

		

		

	/// <summary>
	/// Decodes the saved reports, appends newRepList after them and removes the oldest from the
	/// front until at most 20 remain. For example, 18 saved plus 5 new gives deleteCount 3, leaving
	/// 20. With nothing saved, newRepList is returned as is and no trimming happens.
	/// </summary>
	private List<protocol.PArenaBattleReport> GetValidReportList (List<protocol.PArenaBattleReport> newRepList)

	{

			

		List<protocol.PArenaBattleReport> totalBattleRepList = new List<protocol.PArenaBattleReport>();

		byte[] savedRepBytes = g.save.SaveDataByKeyValue.GetBytesWithPid("ArenaBattleReport");

		if (savedRepBytes != null) {

			int index = 1;

				

			// Byte 0 is the record count written by ReportDataPersistence, and each record is read
			// in order from index 1.
			for (int i = savedRepBytes[0]; i > 0; i--) {

				int lenth = savedRepBytes[index] * 256 + savedRepBytes[index + 1];

				Debug.Log ("byte lenth:" + lenth + " data lenth:" + savedRepBytes.Length);

				index = index + sizeof(short);

				byte[] data = new byte[lenth];

				for (int j = 0; j < lenth; j++) {

					data [j] = savedRepBytes [j + index];

				}

				GByteBuf buf = new GByteBuf(data);

				protocol.PArenaBattleReport arenaReport = new protocol.PArenaBattleReport ();

				arenaReport.read (buf);

				totalBattleRepList.Add (arenaReport);

					

				index = index + lenth;

			}

			

			// Counts the saved reports from the header byte rather than from the decoded list.
			int totalReportCount = newRepList.Count + savedRepBytes[0];

			totalBattleRepList.AddRange (newRepList);



			int deleteCount = totalReportCount <= 20 ? 0 : totalReportCount - 20;

			Debug.Log ("需要删除的rep数量：" + deleteCount);

			for (; deleteCount > 0; deleteCount--) {

				totalBattleRepList.RemoveAt(0);

			}

			

			

		} else { 

			totalBattleRepList.AddRange (newRepList);

		}

		return totalBattleRepList;

	}	

	

		

	/// <summary>
	/// Passes an empty list so GetValidReportList returns only the saved reports. The last one's
	/// battleId tells the server where to continue; it is null when nothing is saved.
	/// </summary>
	private void SendGetReportRequest()

	{

		List<protocol.PArenaBattleReport> nowBattleRepList = new List<protocol.PArenaBattleReport>(); 

		List<protocol.PArenaBattleReport> getRepList = GetValidReportList (nowBattleRepList);

		string lastBattleId = null;

		if (getRepList.Count > 0) {

			Debug.Log (getRepList.Count);

			lastBattleId = getRepList[getRepList.Count - 1].battleId;

		}

		NetworkManager.GetHandler().SendRequest(new GetArenaBattleReportRequset(lastBattleId));

	}	

	

	public delegate void PlayRep();

	public PlayRep onPlayRep;

	private bool isRequesting = false;

	/// <summary>
	/// index counts from the newest report. With 5 reports, index 0 reads element 4 and index 4
	/// reads element 0.
	/// </summary>
	public void ReportPlay(int index)

	{

		// Ignores taps while a download is pending, so only one request is in flight at a time.
		if (isRequesting) {

			return;

		}

		isRequesting = true;

		com.battle.check.POrdersPacker packer = new com.battle.check.POrdersPacker ();

		packer.battleID = nowRepList [(nowRepList.Count - 1) - index].battleId;

		Debug.Log ("bID:" + nowRepList [index].battleId);

		GSocketRequest request = GSocketRequest.Build (2933, packer);

		Dictionary<string, string> headers = new Dictionary<string, string> ();

		// The reply is delivered to ProcessHttpResp through the coder set up in OnCreate.
		httpClient.PostAccess (new GHttpRequest (ConstantData.BattleServerAddress, request, headers, 0f));	

		// Opponent and rank details are copied from the chosen report now, before the download
		// returns.
		BattleOriginalInfo.GetInstance().arenaEnemyName = nowRepList [(nowRepList.Count - 1) - index].targetName;

		BattleOriginalInfo.GetInstance().arenaEnemyPortrait = nowRepList [(nowRepList.Count - 1) - index].arenaPortrait;

		BattleOriginalInfo.GetInstance().arenaEnemyRanking = nowRepList [(nowRepList.Count - 1) - index].targetRanking;

		BattleOriginalInfo.GetInstance().selfArenaRank = nowRepList [(nowRepList.Count - 1) - index].rankingBefore;

		BattleOriginalInfo.GetInstance().arenaRepIsAttack = nowRepList [(nowRepList.Count - 1) - index].attacker;

		BattleOriginalInfo.GetInstance().Result = nowRepList [(nowRepList.Count - 1) - index].result;

	}	

	

	/// <summary>
	/// Every branch of the error loop returns, so it never repeats. On a timeout the request is
	/// resent while AccessCount is below 3; after that the error is logged and isRequesting is
	/// cleared. Other errors are only logged. Parsing starts only when there is no error.
	/// </summary>
	private void ProcessHttpResp(g.http.GHttpReactor reactor, object response)

	{



		while (reactor.IsError) 

		{

			if (reactor.IsOutTime) {

				Debug.LogError("超时!");

				if (reactor.AccessCount < 3)

				{

					Debug.LogError("重发");

					UIScript.StartCoroutine(httpClient.PostRepeat(reactor));

						

					return;

				}



				Debug.LogError(reactor.ErrorInfo);

				Debug.LogError("多次重复，无法连接，请检察网络！");

				isRequesting = false;

				return;

			} else {

				Debug.LogError("网络错误了！\n错误信息：" + reactor.ErrorInfo);

				return;

			}

		}

		Debug.Log ("网络正常");

		GSocketResponse res = response as GSocketResponse;

		com.battle.check.POverInfo info = res.Get(0) as com.battle.check.POverInfo;

		sbyte[] data = info.downLoadData;

		// Reinterprets each signed byte as unsigned, so -1 becomes 255, before the length
		// arithmetic.
		byte[] reportbyte = Array.ConvertAll(data, delegate (sbyte b){ return (byte)b;});





		// Byte 0 carries the report format version. On a mismatch nothing is filled in and
		// onPlayRep is not called.
		if (reportbyte[0] != ConstantData.reportProtocolVersion) {

			Debug.Log ("该战报协议版本过旧无法播放！" + (int)reportbyte [0]);

			return;

		}

		int readIndex = 1;

		// Reads two blocks from byte 1 onward: the first goes into attackerVerify, the second into
		// defenderVerify. Each has a two-byte length computed as high*128+low; for example, bytes
		// 1,10 give 138 payload bytes.
		for (int i = 0; i < 2; i++){

			int attackerVerifyLenth = reportbyte [readIndex] * 128 + reportbyte [readIndex + 1];

			byte[] attackerVerifybytes = new byte[attackerVerifyLenth];



			readIndex = readIndex + 2;

			for (int j = readIndex; j < readIndex + attackerVerifyLenth; j++) {

				attackerVerifybytes[j - readIndex] = reportbyte[j];

			}

			readIndex = readIndex + attackerVerifyLenth;

			GByteBuf attackerBuf = new GByteBuf (attackerVerifybytes);

			if (i == 0) {

				attackerVerify.read (attackerBuf);

			} else {

				defenderVerify.read (attackerBuf);

			}

		}

			

			

		if (defenderVerify.characters == null) {

			Debug.Log ("防御者角色列表为空");

		} else {

			foreach (protocol.PCharacter pChar in defenderVerify.characters) {

				Debug.Log ("角色:" + pChar.characterId + " ");

			}

		}

		// Marks the coming battle as a replay and clears SixManCharacter before the battle type is
		// chosen.
		BattleOriginalInfo.GetInstance ().isArenaRep = true;

		BattleOriginalInfo.GetInstance ().SixManCharacter = null;

		// For an NPC defender, bytes from index 2 to the end of target are read as a big-endian
		// id. For example, {0,0,1,4} gives 4*1 + 1*256 = 260. Only the attacker side is copied,
		// and type 11 is used; player defenders use type 12 with both sides copied.
		if (IsNpc (defenderVerify.target)) {

			Debug.Log("这是和npc战斗");

			int index = 0;

			byte[] targetTemp = Array.ConvertAll (defenderVerify.target, delegate (sbyte a) { return (byte)a; });

			for (int i = 0; i < targetTemp.Length; i++) {

				Debug.Log (targetTemp[i]);

			}

			int lenth = targetTemp.Length - 1;

			int tempIndex = 1;

			

			while(lenth > 1)

			{

				index =  index + targetTemp[lenth] * tempIndex;

				lenth -= 1;

				tempIndex *= (byte.MaxValue + 1);

			}

				

			BattleOriginalInfo.GetInstance().ArenaNPCID = index;

			Debug.Log("npcid:" + index);

			BattleOriginalInfo.GetInstance().BattleType = 11;

			BattleOriginalInfo.GetInstance().AttackerFormationList = attackerVerify.battleFormation;

			BattleOriginalInfo.GetInstance().AttackerCharacterList = attackerVerify.characters;

			BattleOriginalInfo.GetInstance().RandomSeed = attackerVerify.randseed;

			

		} else {

			BattleOriginalInfo.GetInstance().BattleType = 12;

			BattleOriginalInfo.GetInstance().ArenaEnemyFormation = defenderVerify.battleFormation;

			BattleOriginalInfo.GetInstance().ArenaEnemyCharacters = defenderVerify.characters;

			BattleOriginalInfo.GetInstance().AttackerFormationList = attackerVerify.battleFormation;

			BattleOriginalInfo.GetInstance().AttackerCharacterList = attackerVerify.characters;

			BattleOriginalInfo.GetInstance().RandomSeed = attackerVerify.randseed;

		}

		// Runs only after a report has been fully parsed.
		if (onPlayRep != null) {

			onPlayRep();

		}

	}


	/// <summary>
	/// A target whose first two bytes are both zero counts as an NPC. The array needs at least two
	/// elements.
	/// </summary>
	public bool IsNpc(sbyte[] id)

	{

		if (id [0] == 0 && id [1] == 0) {

			return true;

		}

		return false;

	}	

		

		

	/// <summary>
	/// Merges the server's reports with the saved ones, shows the merged list, saves it so the
	/// 20-report trim persists, and keeps it for ReportPlay.
	/// </summary>
	private void OnGetArenaBattleReport(LResponse response)

	{

		GetArenaBattleReportResponse tempRes = response as GetArenaBattleReportResponse;

		List<protocol.PArenaBattleReport> newRepStructList =  tempRes.battleReport;

			

		Debug.Log ("newRepList count:" + tempRes.battleReport.Count);

		List<protocol.PArenaBattleReport> reportStructList = GetValidReportList (newRepStructList);

		Debug.Log ("RepList count:" + reportStructList.Count);

		Debug.Log (NetworkManager.GetHandler().GetOffsetMillisecond());

		UIScript.RefreshUI(reportStructList);

		ReportDataPersistence (reportStructList);

		this.nowRepList = reportStructList;

	}	

}
