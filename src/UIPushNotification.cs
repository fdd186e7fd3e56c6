/*
 * Shows paired on/off buttons for four notification kinds and for power saving. Refresh unpacks a
 * bit mask into enableStatus and shows either the Enable or the Disable button for each kind.
 * Clicks flip the matching entry and swap the two buttons, and GetPushStatus packs the entries
 * back into a mask. Power saving is kept out of the mask: it reads and sets
 * Application.targetFrameRate and writes a flag to savepower.txt.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPushNotification : MonoBehaviour
{
    [SerializeField] private Button m_BtnEnableEnergy, m_BtnDisableEnergy;
    [SerializeField] private Button m_BtnEnableGacha, m_BtnDisableGacha;
    [SerializeField] private Button m_BtnEnableEvent, m_BtnDisableEvent;
    [SerializeField] private Button m_BtnEnableMail, m_BtnDisableMail;
    [SerializeField] private Button m_BtnEnableSavePower, m_BtnDisableSavePower;

    public UnityAction<bool> onToggleEnergyNotification = (bool a) => { };
    public UnityAction<bool> onToggleGachaNotification = (bool a) => { };
    public UnityAction<bool> onToggleEventNotification = (bool a) => { };
    public UnityAction<bool> onToggleMailyNotification = (bool a) => { };
    public UnityAction<bool> onToggleTaskNotification = (bool a) => { };


    /// <summary>
    /// One 0/1 entry per kind, in mask bit order: energy, gacha, event, mail. Only the first four
    /// entries are ever set to 1 or packed.
    /// </summary>
    private int[] enableStatus = new int[5];

    /// <summary>
    /// Example: pushSetting 5 (binary 101) sets entries 0 and 2. Energy and event then show their
    /// Disable button, and gacha and mail show Enable. Bits above 0x8 are ignored.
    /// </summary>
    public void Refresh(int pushSetting){
        // Clearing first means a bit absent from pushSetting turns its kind off instead of keeping
        // the earlier value.
        for (int i = 0; i < enableStatus.Length; ++i){
            enableStatus[i] = 0;
        }
        bool flag1 = false, flag2 = false, flag3 = false, flag4 = false;

        if ((pushSetting & 0x1)==1){
            flag1 = true;
            enableStatus[0] = 1;
        }
        if ((pushSetting & 0x2) == 2){
            flag2 = true;
            enableStatus[1] = 1;
        }
        if ((pushSetting & 0x4)==4){
            flag3 = true;
            enableStatus[2] = 1;
        }
        if ((pushSetting & 0x8)==8){
            flag4 = true;
            enableStatus[3] = 1;
        }
        m_BtnDisableEnergy.gameObject.SetActive(flag1);
        m_BtnEnableEnergy.gameObject.SetActive(! flag1);
        m_BtnDisableGacha.gameObject.SetActive(flag2);
        m_BtnEnableGacha.gameObject.SetActive(! flag2);
        m_BtnDisableEvent.gameObject.SetActive(flag3);
        m_BtnEnableEvent.gameObject.SetActive(! flag3);
        m_BtnDisableMail.gameObject.SetActive(flag4);
        m_BtnEnableMail.gameObject.SetActive(! flag4);

        // At 60 fps only the Disable button shows and at 30 fps only the Enable button. Any other
        // frame rate hides both.
        m_BtnDisableSavePower.gameObject.SetActive(Application.targetFrameRate==60);
        m_BtnEnableSavePower.gameObject.SetActive(Application.targetFrameRate==30);
    }

    /// <summary>
    /// Clicks change only the local entries and the buttons. The new mask reaches callers only when
    /// they read GetPushStatus.
    /// </summary>
    private void Awake() {
        m_BtnEnableEnergy.onClick.AddListener(delegate {
            enableStatus[0] = 1;
            m_BtnEnableEnergy.gameObject.SetActive(false);
            m_BtnDisableEnergy.gameObject.SetActive(true);
        });
        m_BtnDisableEnergy.onClick.AddListener(delegate {
            enableStatus[0] = 0;
            m_BtnEnableEnergy.gameObject.SetActive(true);
            m_BtnDisableEnergy.gameObject.SetActive(false);
        });

        m_BtnEnableGacha.onClick.AddListener(delegate {
            enableStatus[1] = 1;
            m_BtnEnableGacha.gameObject.SetActive(false);
            m_BtnDisableGacha.gameObject.SetActive(true);
        });
        m_BtnDisableGacha.onClick.AddListener(delegate {
            enableStatus[1] = 0;
            m_BtnEnableGacha.gameObject.SetActive(true);
            m_BtnDisableGacha.gameObject.SetActive(false);
        });

        m_BtnEnableEvent.onClick.AddListener(delegate {
            enableStatus[2] = 1;
            m_BtnEnableEvent.gameObject.SetActive(false);
            m_BtnDisableEvent.gameObject.SetActive(true);
        });
        m_BtnDisableEvent.onClick.AddListener(delegate {
            enableStatus[2] = 0;
            m_BtnEnableEvent.gameObject.SetActive(true);
            m_BtnDisableEvent.gameObject.SetActive(false);
        });

        m_BtnEnableMail.onClick.AddListener(delegate {
            enableStatus[3] = 1;
            m_BtnEnableMail.gameObject.SetActive(false);
            m_BtnDisableMail.gameObject.SetActive(true);
        });
        m_BtnDisableMail.onClick.AddListener(delegate {
            enableStatus[3] = 0;
            m_BtnEnableMail.gameObject.SetActive(true);
            m_BtnDisableMail.gameObject.SetActive(false);
        });

        // Enable sets 60 fps and stores "0"; Disable sets 30 fps and stores "1". The file is
        // deleted and then written again with the new flag.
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

    /// <summary>
    /// Inverse of Refresh: entries [1,0,1,1] give 1 | 0 | 4 | 8 = 13.
    /// </summary>
    public int GetPushStatus(){
        return enableStatus[0]|(enableStatus[1]<<1)|(enableStatus[2]<<2)|(enableStatus[3]<<3);
    }
}
