/*
 * System settings panel view. Setter-only events attach handlers to its buttons and to the music
 * and sound sliders. Refresh sets slider positions, and RefreshSavePowerToggle picks which
 * power-saving button shows. Power-saving clicks go through onSavePowerToggle, so the owner
 * decides what the toggle does.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Libra.Unity.UI;

public class UISystem : BaseUGUI
{
    [SerializeField] private Button m_BtnEsc;
    
    [SerializeField] private Button m_BtnReturn;
    [SerializeField] private Button m_BtnExit;

    [SerializeField] private Button m_BtnHandbook;
    [SerializeField] private Button m_BtnAnncouncement;
    [SerializeField] private Button m_BtnMail;

    [SerializeField] private Slider m_SliderMusic;
    [SerializeField] private Slider m_SliderSound;

    [SerializeField] private Button m_BtnOpenSavePower, m_BtnCloseSavePower;
    
    [SerializeField] private Button m_BtnOpenPlayerInfo;
    [SerializeField] private Image m_ImgPortrait;

    /// <summary>
    /// Return and Esc share one handler. Like the other setters here, each assignment adds a
    /// listener instead of replacing the earlier one.
    /// </summary>
    public UnityAction onTapReturn{
        set{
            m_BtnReturn.onClick.AddListener(value);
            m_BtnEsc.onClick.AddListener(value);
        }
    }

    public UnityAction onTapExit{
        set{
            m_BtnExit.onClick.AddListener(value);
        }
    }

    public UnityAction onTapHandbook{
        set{
            m_BtnHandbook.onClick.AddListener(value);
        }
    }
    public UnityAction onTapAnncouncement{
        set{
            m_BtnAnncouncement.onClick.AddListener(value);
        }
    }
    public UnityAction onTapMail{
        set{
            m_BtnMail.onClick.AddListener(value);
        }
    }

    public UnityAction onTapPlayerInfo{
        set{
            m_BtnOpenPlayerInfo.onClick.AddListener(value);
        }
    }

    /// <summary>
    /// Read at click time, so it has to be assigned before either power-saving button is clicked.
    /// The open button passes true and the close button passes false.
    /// </summary>
    public UnityAction<bool> onSavePowerToggle{
        get;
        set;
    }

    public UnityAction<float> onMusicValueChanged{
        set{
            m_SliderMusic.onValueChanged.AddListener(value);
        }
    }

    public UnityAction<float> onSoundValueChanged{
        set{
            m_SliderSound.onValueChanged.AddListener(value);
        }
    }

    /// <summary>
    /// A Slider fires onValueChanged when its value changes, so listeners attached through the
    /// setters above also run here.
    /// </summary>
    public void Refresh(float musicValue, float soundValue) {
        m_SliderMusic.value = musicValue;
        m_SliderSound.value = soundValue;
    }

    public void RefreshSavePowerToggle(bool isOn){
        m_BtnOpenSavePower.gameObject.SetActive(!isOn);
        m_BtnCloseSavePower.gameObject.SetActive(isOn);
    }

    private void Awake()
    {
        // Both stay hidden until RefreshSavePowerToggle is called.
        m_BtnOpenSavePower.gameObject.SetActive(false);
        m_BtnCloseSavePower.gameObject.SetActive(false);
        
        m_BtnOpenSavePower.onClick.AddListener(delegate{
            onSavePowerToggle(true);
        });

        m_BtnCloseSavePower.onClick.AddListener(delegate{
            onSavePowerToggle(false);
        });

        //载入玩家头像，固有的头像，就不加载ab包了
        PNGs.SetImage(m_ImgPortrait,GameData.GetInstance().playerPortraitName,true);
    }
}
