/*
 * View for the six-man character list. SetSixManData builds a layout of character icons from the
 * controller's sixManList with a ComSelectSixman handler. A tap finds the character's index in
 * that list and asks the controller to go to army selection. Skip clears the chosen character and
 * passes index -1; back asks the controller to return to the map. isSwithingScene blocks repeated
 * list and skip taps for one second.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using System.Collections.Generic;
using Libra.Unity;
using com.tellaren.legend.net.protocol;
using System.Collections;

namespace com.tellaren.legend
{
    public class UISixManList : BaseUGUI
    {
        public GameObject skipBtn;
        public GameObject backBtn;
        public Text hintText;

        /// <summary>
        /// ResumeButton sets this for one second after a list or skip tap, and those taps are
        /// ignored while it is true. The back button does not check it.
        /// </summary>
        public bool isSwithingScene = false;

        private UISixManListController mController;
        [SerializeField]
        private ComIconLayoutGroup m_Layout;
  
        public void SetController(UISixManListController controller)
        {
            mController = controller;
        }

        // Use this for initialization
        void Start()
        {
            if (hintText != null)
            {
                hintText.text = string.Empty;
            }
            AddBtnDelegateEvent(skipBtn,OnSkipBtn);
            AddBtnDelegateEvent(backBtn, OnBackBtn);
            isSwithingScene = false;
        }

        void Destroy()
        {
        }

        public void SetSixManData()
        {
            // Returns before touching the layout when the controller has no list, so nothing is
            // built.
            if(mController.sixManList == null)
            {
                return;
            }

            ComSelectSixman selectHandler = ComSelect.Build<ComSelectSixman>(m_Layout.gameObject);
            selectHandler.onSelectSixMan = OnSixManListItems;
            m_Layout.SetSelectHandler(selectHandler);

            List<IconView> viewList = LegendSixmanIcon.Create(mController.sixManList);
            m_Layout.SetIconData(viewList);
            m_Layout.Build();
        }

        private void OnSixManListItems(PCharacter pcharacter)
        {
            if (isSwithingScene)
            {
                return;
            }
            StartCoroutine(ResumeButton());

            Debug.Log("点击");
            int index = -1;
            for(int i=0;i< mController.sixManList.Count; i++)
            {
                // A match needs both id and playerId to be equal, and the first match wins. A
                // character not in the list only starts the one-second block.
                if (pcharacter.id == mController.sixManList[i].id && pcharacter.playerId == mController.sixManList[i].playerId)
                {
                    index = i;
                    Debug.Log("点击中" + index);
                    mController.GotoChooseArmy(index);
                    break;
                }
            }
            
        }

        private void OnSkipBtn(GameObject obj)
        {
            if (isSwithingScene)
            {
                return;
            }
            StartCoroutine(ResumeButton());
            BattleOriginalInfo.GetInstance().SixManCharacter = null;
            mController.GotoChooseArmy(-1);
        }
        private void OnBackBtn(GameObject obj)
        {
            mController.BackToMap();
        }

        private IEnumerator ResumeButton()
        {
            isSwithingScene = true;
            yield return new WaitForSeconds(1.0f);
            isSwithingScene = false;
        }
    }
}
