/*
 * Controller for the forge screen. OnCreate loads the prefab, wires the forge and material-search
 * callbacks, and builds the UI either fresh or from saved state. It also registers for forge
 * responses, which arrive at OnMsg_Forge. During the blacksmith tutorial a forge is simulated
 * locally and OnMsg_Forge is called directly. IsGotoBattleForMaterial decides whether the next
 * creation restores saved state, and OnGetFocus rebuilds from that state on every focus after the
 * first.
 */
using Libra.Unity;
using Libra.Unity.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace com.tellaren.legend
{
    public class LogicSmithy : LIBUnityUIObj<UISmithy>
    {
        /// <summary>
        /// Static, so its value outlives this object. OnCreate sets it true and onTapEsc clears it,
        /// so a screen left any other way restores its saved state the next time it is created, and
        /// saves it in OnDestroy.
        /// </summary>
        public static bool IsGotoBattleForMaterial = false;

        /// <summary>
        /// True until the first OnGetFocus, so that call does not rebuild; each later focus calls
        /// BuildByState.
        /// </summary>
        bool afterOnCreate = true;

        protected override void OnCreate()
        {
            base.OnCreate();
            SetPrefab("UI/Smithy/UISmithy");

            var uiScript = UIScript;
            uiScript.onTapEsc = onTapEsc;

            UIScript.onForgeItem = delegate (BaseTxtItemData data, List<EquipmentData> materialList)
            {
                // Saved before forging so that the BuildByState call in OnMsg_Forge restores this
                // view.
                UIScript.SaveUIState();

                if(TutorialManagerHelper.IsTutorialRunning(TutorialType.Blacksmith))
                {
                    // In the tutorial, materials are deducted and the product is added to the
                    // player's items locally, and no request is sent.
                    EquipmentData equipmentData = (EquipmentData)data;

                    // 扣除素材道具
                    if (equipmentData.makeUpData.material1 != null)
                    {
                        GameData.GetInstance().ReduceNormalItemCount(equipmentData.makeUpData.material1, equipmentData.makeUpData.material1Need);
                    }
                    if (equipmentData.makeUpData.material2 != null)
                    {
                        GameData.GetInstance().ReduceNormalItemCount(equipmentData.makeUpData.material2, equipmentData.makeUpData.material2Need);
                    }
                    if (equipmentData.makeUpData.material3 != null)
                    {
                        GameData.GetInstance().ReduceNormalItemCount(equipmentData.makeUpData.material3, equipmentData.makeUpData.material3Need);
                    }
                    if (equipmentData.makeUpData.material4 != null)
                    {
                        GameData.GetInstance().ReduceNormalItemCount(equipmentData.makeUpData.material4, equipmentData.makeUpData.material4Need);
                    }

                    //製作道具
                    com.tellaren.legend.net.protocol.PItem pItem = new net.protocol.PItem();
                    pItem.itemId = TutorialManagerHelper.SmithyLoot;
                    pItem.lv = 1;
                    // Fixed id for the simulated item. It is also appended to NewEquipmentIdList,
                    // where OnMsg_Forge reads the last entry to find the item to show.
                    pItem.id = 999999999;
                    pItem.num = 1;
                    GameData.GetInstance().Player.items.Add(pItem);

                    // 標記將製作物品為新物品
                    GameData.GetInstance().NewEquipmentIdList.Add(pItem.id);

                    // Passing null works here because OnMsg_Forge never reads its response
                    // argument.
                    OnMsg_Forge(null);
                }
                else
                {
                    // Only the first selected material is sent; an empty list sends null.
                    NetworkManager.GetHandler().SendRequest(new ForgeRequest(data, materialList.Count <= 0 ? null : materialList[0]));
                }
            };
            UIScript.onSearchMaterial = delegate (BaseTxtItemData data)
            {
                UIScript.SaveUIState();
                LegendRoot.GetInstance().ActiveObj(new LogicSearchMaterial(data));
            };

            if (IsGotoBattleForMaterial)
            {
                UIScript.BuildByState();
            }
            else
            {
                UIScript.Build();
            }

            // Set after building, so unless onTapEsc clears it, the next creation and OnDestroy
            // treat the session as one to restore.
            IsGotoBattleForMaterial = true;

            NetworkManager.GetHandler().RegisterResponseReceiver((int)EPMsgRes.ForgeResponse, OnMsg_Forge);


        }
        //自身重新獲得焦點處理事件
        protected override void OnGetFocus()
        {
            base.OnGetFocus();
            if (!afterOnCreate)
            {
                UIScript.BuildByState();
            }

            afterOnCreate = false;
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            NetworkManager.GetHandler().CancelResponseReceiver((int)EPMsgRes.ForgeResponse, OnMsg_Forge);

            if (IsGotoBattleForMaterial)
            {
                // Saves state on every destroy unless the player left through onTapEsc.
                UIScript.SaveUIState();
            }
        }

        #region UI 點擊處理事件
        /// <summary>
        /// 點擊離開返回城市事件
        /// </summary>
        private void onTapEsc()
        {
            IsGotoBattleForMaterial = false;
            LegendRoot.GetInstance().GotoCity();
        }
        #endregion

        #region Request 結果的 call back 函式
        private void OnMsg_Forge(LResponse response)
        {
            // PlayForge takes the action to run afterwards. The action rebuilds from saved state,
            // opens LogicSmithyFinish for the newest equipment, and resumes the forge UI once that
            // popup is destroyed.
            UIScript.PlayForge
             (
                 new UnityAction(
                     delegate
                     {
                         UIScript.BuildByState();
                         List<int> newEuipmentIdList = GameData.GetInstance().NewEquipmentIdList;
                         // Takes the last id in NewEquipmentIdList as the forged item, so the
                         // forge path must have appended it there.
                         int equipmentId = newEuipmentIdList[newEuipmentIdList.Count - 1];
                         LogicSmithyFinish logic = new LogicSmithyFinish((EquipmentData)GameData.GetInstance().GetItemData(equipmentId));
                         logic.onObjDestroy = delegate ()
                         {
                             // The forge UI is resumed only when the finish popup object is
                             // destroyed.
                             UIScript.ResumeFromPlayForge();
                         };
                         LegendRoot.GetInstance().ActiveObj(logic);
                     }
                 )
             );
        }
        #endregion
    }
}
