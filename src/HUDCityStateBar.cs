/*
 * Runs the city status bar. It shows the player's level, name, experience, energy, portrait and
 * special-shop countdown, and handles the hold-to-move camera arrows. Update refreshes the labels
 * at most every 0.2 seconds. While an arrow image is held, Update also calls CameraMove every
 * frame. Press and release flags are set by listeners that AddCameraImgEvent attaches from Start.
 * The countdown object is fetched by RefreshSpecialShop and only read during RefreshUI, so it must
 * be fetched again to pick up a new countdown.
 */
using Libra.Unity;
using Libra.Unity.UI;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class HUDCityStateBar : MonoBehaviour
{
	public delegate void OneParamFunc(float delta);

	[SerializeField]
	private Text m_TxtLv;

	[SerializeField]
	private Text m_TxtNickName;

	[SerializeField]
	private Text m_TxtExp;

	[SerializeField]
	private Text m_TxtMaxExp;

	[SerializeField]
	private Image m_ImgEnergy;

	[SerializeField]
	private Image m_ImgPortrait;

	[SerializeField]
	private Transform m_ContentRoot;

	[SerializeField]
	private Button m_BtnSpecialShop;

	[SerializeField]
	private Button m_BtnSystem;

	[SerializeField]
	private Text m_TxtSpecialShopTimeLimit;

	[SerializeField]
	private ComBanner m_ComBanner;

	[SerializeField]
	private Image m_CameraLeftImg;

	[SerializeField]
	private Image m_CameraRightImg;

	private float m_StartTime;

	private CountDownData m_CountDownData;

	/// <summary>
	/// Starts empty, so the first RefreshUI loads the portrait unless the player's portrait name is
	/// itself empty.
	/// </summary>
	private string m_LastPlayerPortraitName = string.Empty;

	/// <summary>
	/// Starts as an empty delegate, so banner taps forwarded from Start do nothing until an owner
	/// assigns a handler.
	/// </summary>
	public UnityAction<BannerData> onTapBanner = delegate(BannerData buttonIndex)
	{
	};

	public Transform contentRoot
	{
		get
		{
			return this.m_ContentRoot;
		}
	}

	public UnityAction onTapSpecialShop
	{
		set
		{
			this.m_BtnSpecialShop.onClick.AddListener(value);
		}
	}

	public UnityAction onTapSystem
	{
		set
		{
			this.m_BtnSystem.onClick.AddListener(value);
		}
	}

	public void RefreshSpecialShop()
	{
		this.m_CountDownData = GameData.GetInstance().GetSpecialShopTimeLimit();
	}

	public void RefreshUI()
	{
		GameData instance = GameData.GetInstance();
		this.m_TxtLv.text = string.Empty + instance.playerLv;
		this.m_TxtNickName.text = string.Empty + instance.playerName;
		this.m_TxtExp.text = string.Empty + instance.playerExp;
		this.m_TxtMaxExp.text = "/" + instance.playerMaxExp;
		// Energy is shown as a fill ratio; for example, 30 of 60 energy fills half the bar.
		this.m_ImgEnergy.fillAmount = (float)instance.playerEnergy / (float)instance.playerMaxEnergy;
		// The portrait image is reloaded only when the name changes, so refreshes every 0.2
		// seconds do not reload it.
		if (!this.m_LastPlayerPortraitName.Equals(instance.playerPortraitName))
		{
			this.m_LastPlayerPortraitName = instance.playerPortraitName;
			PNGs.SetImage(this.m_ImgPortrait, instance.playerPortraitName, true);
		}
		if (this.m_CountDownData != null)
		{
			this.m_TxtSpecialShopTimeLimit.text = this.m_CountDownData.remainingTimeStr;
		}
	}

	public void ShowComBanner()
	{
		// The banner is only ever switched on here; an empty list leaves it in its current state.
		if (GameData.GetInstance().GetHUDCityBannerDataList().Count > 0)
		{
			this.m_ComBanner.gameObject.SetActive(true);
			this.m_ComBanner.Refresh(GameData.GetInstance().GetHUDCityBannerDataList());
		}
	}

	private void Start()
	{
		this.m_ComBanner.onTapBanner = delegate(BannerData bannerData)
		{
			this.onTapBanner(bannerData);
		};
		this.RefreshSpecialShop();
        AddCameraImgEvent();

	}

	private void OnDestroy()
	{
		this.m_ImgPortrait = null;
	}
    public bool rightImgPressed = false;
    public bool leftImgPressed = false;
    /// <summary>
    /// Called with -1 while the right arrow is held and +1 while the left is held. It must be
    /// assigned before either arrow is pressed.
    /// </summary>
    public OneParamFunc CameraMove;
	private void Update()
	{
		// m_StartTime starts at 0, so the first refresh happens on the first frame after 0.2
		// seconds of game time.
		if (Time.time - this.m_StartTime > 0.2f)
		{
			this.m_StartTime = Time.time;
			this.RefreshUI();
		}
        if (rightImgPressed)
        {
            CameraMove(-1);
        }
        if (leftImgPressed)
        {
            CameraMove(1);
        }
	}

	public void ModifySystemIcon()
	{
		PNGs.SetImage(this.m_BtnSystem.GetComponent<Image>(), "summon_btnback", true);
	}

    public void LeftCameraImgDisabale()
    {
        // Stops the blink and greys the arrow to 120/255 on every channel to show that the camera
        // cannot move further that way.
        m_CameraLeftImg.GetComponent<UguiAutoBlink>().StopFade(1f);
        m_CameraLeftImg.color = new Color(120 / 255f, 120 / 255f, 120 / 255f);
    }
    public void RightCameraImgDisabale()
    {
        m_CameraRightImg.GetComponent<UguiAutoBlink>().StopFade(1f);
        m_CameraRightImg.color = new Color(120 / 255f, 120 / 255f, 120 / 255f);
    }
    public void LeftAndRightCameraImgEnable()
    {
        // Each arrow is reset to white and its blink restarted only if its blink was stopped, so
        // arrows that are already active keep their current fade.
        if (m_CameraLeftImg.GetComponent<UguiAutoBlink>().isStop)
        {
            m_CameraLeftImg.color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
            m_CameraLeftImg.GetComponent<UguiAutoBlink>().StartFader();
        }

        if (m_CameraRightImg.GetComponent<UguiAutoBlink>().isStop)
        {
            m_CameraRightImg.color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
            m_CameraRightImg.GetComponent<UguiAutoBlink>().StartFader();
        }
    }

    public void HideCameraImg()
    {
        m_CameraLeftImg.gameObject.SetActive(false);
        m_CameraRightImg.gameObject.SetActive(false);
    }

    public void AddCameraImgEvent()
    {
        // AddComponent creates a new listener component on every call, so the down and up handlers
        // for each image sit on separate components. Calling this method again would attach
        // another set.
        m_CameraRightImg.gameObject.AddComponent<EventTriggerClickListener>().onDown = (obj) =>
        {
            rightImgPressed = true;
        };
        m_CameraLeftImg.gameObject.AddComponent<EventTriggerClickListener>().onDown = (obj) =>
        {
            leftImgPressed = true;
        };
        m_CameraRightImg.gameObject.AddComponent<EventTriggerClickListener>().onUp = (obj) =>
        {
            rightImgPressed = false;
        };
        m_CameraLeftImg.gameObject.AddComponent<EventTriggerClickListener>().onUp = (obj) =>
        {
            leftImgPressed = false;
        };
    }

}
