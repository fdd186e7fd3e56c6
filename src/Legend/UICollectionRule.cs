/*
 * Shows the collection event either as its rules or as two reward lists, chosen by SetType.
 * InitRankReward clones m_ItemTemplate once per row of the personal and the shared reward tables.
 * RefreshItem enables a clone's button only while its reward is reached and not yet claimed. A
 * click only raises GetRewardRequest with the side (1 personal, 2 shared) and the row id, leaving
 * the claim to its handler, and RefreshItem must run again for the button to change. Shared
 * progress uses the total last given to SetSelfPointAndAllPoint, so that call belongs before any
 * refresh of the shared side.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Libra.Unity.UI;
using legend.battle.logic;
using static g.txt.TXTFactory;

namespace Legend
{
    /// <summary>
    /// Rule or reward screen of the collection event. In reward mode it lists the personal rewards
    /// (rewardType 1, reached by the player's own items) and the shared rewards (rewardType 2, reached
    /// by all players' points), each with a claim button.
    /// </summary>
    public class UICollectionRule : BaseUGUI
    {
        [SerializeField]
        private Button m_BtnEsc;
        [SerializeField]
        private Button m_BtnConfirm;
        [SerializeField]
        private GameObject m_RulePanel;
        [SerializeField]
        private GameObject m_RewardPanel;
        [SerializeField]
        private Text m_TxtSelfPoint;
        [SerializeField]
        private Text m_TxtAllPoint;
        [SerializeField]
        private Text m_TxtSelfRank;
        [SerializeField]
        private Transform m_PersonalRoot;
        [SerializeField]
        private Transform m_AllRoot;
        [SerializeField]
        private GameObject m_ItemTemplate;

        /// <summary>
        /// Zero until SetSelfPointAndAllPoint runs, so until then every shared reward with a
        /// positive need reads as unreached.
        /// </summary>
        private int m_AllPoint;
        /// <summary>
        /// Every clone is named with its table id, which RefreshItem parses back to find the row.
        /// </summary>
        private List<GameObject> m_PersonalItems = new List<GameObject>();
        private List<GameObject> m_AllItems = new List<GameObject>();

        public delegate void OnGetRewardRequest(int rewardType, int tableID);

        public OnGetRewardRequest GetRewardRequest;

        /// <summary>
        /// Each assignment adds one more listener and none is ever removed, so assigning twice runs
        /// both actions per click.
        /// </summary>
        public UnityAction onEsc { set { m_BtnEsc.onClick.AddListener(value); } }
        public UnityAction onConfirm { set { m_BtnConfirm.onClick.AddListener(value); } }

        public void SetType(bool isRule)
        {
            m_RulePanel.SetActive(isRule);
            m_RewardPanel.SetActive(!isRule);
        }

        public void SetSelfPointAndAllPoint(int allPoint)
        {
            m_AllPoint = allPoint;
            m_TxtSelfPoint.text = GameData.GetInstance().collectionCoinTotal.ToString();
            m_TxtAllPoint.text = allPoint.ToString();
        }

        public void SetSelfRank()
        {
            m_TxtSelfRank.text = GameData.GetInstance().collectionCoinTotal.ToString();
        }

        /// <summary>
        /// Rows come in the order the table dictionaries enumerate, and calling this twice appends
        /// a second set of buttons to both roots and lists.
        /// </summary>
        public void InitRankReward()
        {
            foreach (TXTcollectionpersonal table in CollectionPersonalReader.GetInstance().TableDic.Values)
            {
                m_PersonalItems.Add(CreateItem(m_PersonalRoot, 1, table.id, table.need_item_num));
            }
            foreach (TXTcollectionall table in CollectionAllReader.GetInstance().TableDic.Values)
            {
                m_AllItems.Add(CreateItem(m_AllRoot, 2, table.id, table.need_item_num));
            }
            RefreshItem(1);
            RefreshItem(2);
        }

        /// <summary>
        /// Re-reads the claimed and reached state of one side: 1 personal, any other value shared.
        /// </summary>
        public void RefreshItem(int rewardType)
        {
            var player = GameData.GetInstance().Player;
            if (rewardType == 1)
            {
                int selfPoint = GameData.GetInstance().collectionCoinTotal;
                m_TxtSelfPoint.text = selfPoint.ToString();
                foreach (GameObject item in m_PersonalItems)
                {
                    TXTcollectionpersonal table = CollectionPersonalReader.GetInstance().GetTable(int.Parse(item.name));
                    // Example: collectionCoinTotal 120 against need_item_num 100 counts as
                    // reached, yet the button stays off once the id is in
                    // collectionPersonalReward; a null list means nothing claimed.
                    SetItemState(item, player.collectionPersonalReward != null && player.collectionPersonalReward.Contains(table.id), selfPoint >= table.need_item_num);
                }
            }
            else
            {
                foreach (GameObject item in m_AllItems)
                {
                    TXTcollectionall table = CollectionAllReader.GetInstance().GetTable(int.Parse(item.name));
                    SetItemState(item, player.collectionAllReward != null && player.collectionAllReward.Contains(table.id), m_AllPoint >= table.need_item_num);
                }
            }
        }

        private GameObject CreateItem(Transform root, int rewardType, int id, int needNum)
        {
            GameObject item = Instantiate(m_ItemTemplate, root);
            item.name = id.ToString();
            item.SetActive(true);
            // Only the first Text and the first Button under the clone are used, both here and in
            // SetItemState.
            item.GetComponentInChildren<Text>().text = needNum.ToString();
            item.GetComponentInChildren<Button>().onClick.AddListener(() =>
            {
                // GetRewardRequest is read at click time, so a handler assigned after the items
                // were built still receives the click.
                if (GetRewardRequest != null)
                {
                    GetRewardRequest(rewardType, id);
                }
            });
            return item;
        }

        private void SetItemState(GameObject item, bool got, bool reached)
        {
            item.GetComponentInChildren<Button>().interactable = !got && reached;
        }
    }
}
