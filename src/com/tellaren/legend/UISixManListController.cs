/*
 * Controller that opens the six-man list UI and fills it from GameData.SixManList. In the
 * first-battle tutorial it stores a single fixed character locally; otherwise it sends
 * GetSixManRequest and fills the list when OnGetSixMan receives the response. Either way,
 * sixManList is pointed at GameData's list before UIScript.SetSixManData runs. The view's taps
 * return through GotoChooseArmy and BackToMap to the handler passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Libra.Unity;
using UnityEngine;
using com.tellaren.legend.net.protocol;
using Libra.Unity.UI;

namespace com.tellaren.legend
{
    public class UISixManListController : LIBUnityUIObj<UISixManList>
    {
        public delegate void EscHandle();
        public EscHandle escHandle;
        /// <summary>
        /// The view indexes into this list. GetSixManData points it at GameData's list, so the
        /// index passed to OnGotoChooseArmy refers to that list.
        /// </summary>
        public List<PCharacter> sixManList = new List<PCharacter>();

        public interface ISixManListHandler
        {
            void OnCloseSixManList();
            void OnGotoChooseArmy(int listIndex);
        }

        private ISixManListHandler mHandler;
        public UISixManListController(ISixManListHandler handler)
        {
            mHandler = handler;
        }

        protected override void OnCreate()
        {
            base.OnCreate();
            SetPrefab("UI/SixMan/UISixMan");
            UIScript.SetController(this);
            // Paired with CancelResponseReceiver in OnDestroy.
            NetworkManager.GetHandler().RegisterResponseReceiver((Int32)EPMsgRes.GetSixManResponse, OnGetSixMan);

            if(TutorialManagerHelper.IsTutorialRunning(TutorialType.FirstBattle))
            {
                PCharacter player = new PCharacter();
                player.playerLv = 5;
                player.playerName = "tellaren";
                player.id = 114;
                player.characterId = 118;
                player.lv = 1;
                player.plus = 0;
                player.skill1Lv = 1;
                player.skill2Lv = 1;
                player.skill3Lv = 1;
                player.skill4Lv = 1;

                List<PCharacter> temp = new List<PCharacter>();
                temp.Add(player);
                GameData.GetInstance().SixManList = temp;
                GetSixManData();
                UIScript.SetSixManData();
            }
            else
            {
                SendGetSixManRequest();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            NetworkManager.GetHandler().CancelResponseReceiver((Int32)EPMsgRes.GetSixManResponse, OnGetSixMan);
        }

        protected override Boolean GetPop()
        {
            return true;
        }

        private void OnGetSixMan(LResponse response)
        {
            GetSixManResponse getSixManResp = response as GetSixManResponse;

            // The list is stored in GameData first and then read back by GetSixManData, the same
            // order the tutorial branch uses.
            GameData.GetInstance().SixManList = getSixManResp.SixManList;
            GetSixManData();

            UIScript.SetSixManData();
            Debug.Log("Num of six man :" + sixManList.Count);
        }

        public void GetSixManData()
        {
            sixManList = GameData.GetInstance().SixManList;
        }

        public void SendGetSixManRequest()
        {
            GetSixManRequest getSixManReq = new GetSixManRequest();
            NetworkManager.GetHandler().SendRequest(getSixManReq);
        }

        /// <summary>
        /// Receives -1 from the skip button and otherwise an index into sixManList.
        /// </summary>
        public void GotoChooseArmy(int listIndex)
        {
            mHandler.OnGotoChooseArmy(listIndex);
        }

        public void BackToMap()
        {
            mHandler.OnCloseSixManList();
            // escHandle is optional and runs after the handler is told the list closed.
            if (escHandle != null)
            {
                escHandle();
            }
        }
    }
}
