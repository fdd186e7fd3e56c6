/*
 * Power-saving toggle on its own. Refresh shows the button that matches the current target frame
 * rate. Clicks switch between 60 and 30 fps and record the choice in savepower.txt.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UISavePower : MonoBehaviour
{
    [SerializeField] private Button m_BtnEnableSavePower, m_BtnDisableSavePower;
    

    /// <summary>
    /// Only Application.targetFrameRate decides what shows. At 60 the Disable button is visible, at
    /// 30 the Enable button, and at any other rate neither.
    /// </summary>
    public void Refresh(int pushSetting){
        
        m_BtnDisableSavePower.gameObject.SetActive(Application.targetFrameRate==60);
        m_BtnEnableSavePower.gameObject.SetActive(Application.targetFrameRate==30);
    }

    private void Awake() {
        
        // The stored "0" goes with 60 fps and "1" with 30 fps. The old file is deleted before the
        // new flag is written.
        m_BtnEnableSavePower.onClick.AddListener(delegate {
            Application.targetFrameRate=60;
            BattleAutoTestUI.DeleteLocalTxt(Application.persistentDataPath,"/savepower.txt");
            BattleAutoTestUI.SaveToLocalTxt(Application.persistentDataPath,"/savepower.txt","0");

            m_BtnEnableSavePower.gameObject.SetActive(false);
            m_BtnDisableSavePower.gameObject.SetActive(true);
        });
        m_BtnDisableSavePower.onClick.AddListener(delegate {
            Application.targetFrameRate=30;
            BattleAutoTestUI.DeleteLocalTxt(Application.persistentDataPath,"/savepower.txt");
            BattleAutoTestUI.SaveToLocalTxt(Application.persistentDataPath,"/savepower.txt","1");

            m_BtnEnableSavePower.gameObject.SetActive(true);
            m_BtnDisableSavePower.gameObject.SetActive(false);
        });
    }
}
