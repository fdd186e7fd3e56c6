/*
 * Drives the player info screen. It caches sub-panels from the view, routes each button to a new
 * screen or dialog through LegendRoot, and applies audio slider changes to AudioManager at once.
 * The data transfer flow is a chain: a first dialog, then a settings dialog kept in a field, then
 * the InitPassword coroutine, which reads the password from that field. A receiver for response
 * 1115 is registered in OnCreate and removed in OnDestroy, and it refreshes the volunteer icons
 * after a SetVolunteerRequest.
 */
using System.Collections;
using Libra.Unity;
using Libra.Unity.UI;
using LitJson;
using UnityEngine;

public class LogicPlayerInfo : LIBUnityUIObj<UIPlayerInfo>
{
    private LogicChangeNameDialog m_ChangeNameDialog;
    private LogicDataTransformSettingDialog m_DataTransformSettingDialog;
    private UIVolunteerCharacterList m_UIVCharacterList;
    private UIAudioPanel m_UIAudio;
    private UIMemoryPanel m_UIMemory;
    private UIPushNotification m_UIPush;

    public LogicPlayerInfo() {}

    protected override void OnCreate()
    {
        base.OnCreate();
        SetPrefab("UI/System/UIPlayerInfo");

        UIScript.onTapDataTransform = () =>
        {
            LegendRoot.GetInstance().PopUserDefinedDialog(
                new LogicDataTransformDialog(), OnDataTransformBtn);
        };

        // The list and audio panels are components on the view's own GameObject, while memory and
        // push come from child panels; all four are cached once here.
        m_UIVCharacterList = UIScript.gameObject.GetComponent<UIVolunteerCharacterList>();
        m_UIAudio = UIScript.gameObject.GetComponent<UIAudioPanel>();
        m_UIMemory = UIScript.m_PanelMemory.GetComponent<UIMemoryPanel>();
        m_UIPush = UIScript.m_PanelPush.GetComponent<UIPushNotification>();

        // One dialog instance is reused, so OnChangeNameBtn can read the name typed into the same
        // object it was shown with.
        m_ChangeNameDialog = new LogicChangeNameDialog();
        UIScript.onTapNameChange = () => LegendRoot.GetInstance().PopUserDefinedDialog(m_ChangeNameDialog, OnChangeNameBtn);
        UIScript.onTapOpenFriend = () => LegendRoot.GetInstance().ActiveObj(new LogicFriend());
        UIScript.onTapExit = Exit;
        UIScript.onTapHandbook = () => LegendRoot.GetInstance().ActiveObj(new LogicHandbook());
        UIScript.onTapAnnouncement = () => LegendRoot.GetInstance().ActiveObj(new LogicAnnouncementList());
        UIScript.onTap7Days = () => LegendRoot.GetInstance().ActiveObj(new Logic7Days());
        UIScript.onTapOpenHelp = () => LegendRoot.GetInstance().ActiveObj(new LogicHelp());
        UIScript.onTapOpenFaq = () => LegendRoot.GetInstance().ActiveObj(new LogicFaq());
        UIScript.onTapOpenConvention = () => LegendRoot.GetInstance().ActiveObj(new LogicRule());
        UIScript.onTapOpenPrivacy = () => LegendRoot.GetInstance().ActiveObj(new LogicRule());
        // A single reset object is shared across taps; ExitPlayerInfo lets the reset flow close
        // this screen and return to game entry.
        LogicDataReset lgr = new LogicDataReset();
        lgr.ExitPlayerInfo = Exit;
        UIScript.onTapDataReset = () => LegendRoot.GetInstance().ActiveObj(lgr);

        UIScript.onTapReturn = () =>
        {
            // When OpenLastPanel returns true, Return only steps back within the memory panel;
            // only when it returns false does it send the push setting, save the profile and
            // close.
            if(!m_UIMemory.OpenLastPanel())
            {
                //Profile save
                NetworkManager.GetHandler().SendRequest(
                    new PushSettingRequest(m_UIPush.GetPushStatus()));

                UserData.GetInstance().SaveProfile();
                Finish();
            }
        };
        m_UIVCharacterList.onSelectCharacter = SelectCharacterIcon;

        m_UIMemory.OnStartOneMemory = (int id) =>
        {
            Debug.Log("start memory id" + id);
        };

        m_UIPush.Refresh(GameData.GetInstance().Player.pushSetting);

        // Restore applies fixed volumes, then re-reads them so the sliders match what AudioManager
        // now holds.
        m_UIAudio.onTapRestore = () =>
        {
            AudioManager.GetInstance().SetMusicVolume(0.6f);
            AudioManager.GetInstance().SetSoundVolume(0.7f);
            AudioManager.GetInstance().SetVoiceVolume(0.7f);
            m_UIAudio.Refresh(AudioManager.GetInstance().musicVolume,
                              AudioManager.GetInstance().soundVolume,
                              AudioManager.GetInstance().voiceVolume);
        };
        // The slider setters add listeners rather than replace them, so each assignment here adds
        // one more handler.
        m_UIAudio.onBGMValueChanged  = (float value) => AudioManager.GetInstance().SetMusicVolume(value);
        m_UIAudio.onSEValueChanged   = (float value) => AudioManager.GetInstance().SetSoundVolume(value);
        m_UIAudio.onVoiceValueChanged   = (float value) => AudioManager.GetInstance().SetVoiceVolume(value);

        // This runs after the listeners are attached, so setting the slider values can fire them
        // with the current volumes.
        m_UIAudio.Refresh(AudioManager.GetInstance().musicVolume,
                          AudioManager.GetInstance().soundVolume,
                          AudioManager.GetInstance().voiceVolume);

        // This must stay paired with CancelResponseReceiver in OnDestroy, using the same id and
        // handler, so no callback reaches a destroyed screen.
        NetworkManager.GetHandler().RegisterResponseReceiver(
            1115, OnMsg_SetVolunteer);
    }

    /// <summary>
    /// The screen finishes first, then control moves to game entry; LogicDataReset also calls this
    /// through ExitPlayerInfo.
    /// </summary>
    public void Exit()
    {
        Finish();
        LegendRoot.GetInstance().GotoEnterGame();
    }

    /// <summary>
    /// This requires OnDataTransformBtn to have created m_DataTransformSettingDialog. Headers are
    /// passed as flat name/value pairs, and the loading overlay covers the wait.
    /// </summary>
    IEnumerator InitPassword(Libra.AlertDialog alertDialog)
    {
        WWW www = WWWHelper.MakeWWW(FrConstantAction.GetInitPasswordUrl(
            ConstantData.DeviceId, m_DataTransformSettingDialog.UIDiaolgSelf.passwrodInputed),
            new string[] { "Pragma", "no-cache", "CacheControl", "no-cache, no-store, must-revalidate" });

        LegendRoot.GetInstance().WWWShowLoading();
        yield return www;
        LegendRoot.GetInstance().WWWHideLoading();

        string code;
        // On a transport error the error text itself becomes the code, so it fails the "0" check
        // and is looked up as a localization key.
        if (www.error != null)
        {
            Debug.Log("InitPassword()" + www.error);
            code = www.error;
        }
        else
        {
            JsonData jdPWD = JsonMapper.ToObject(www.text);
            // The code is read from the first element of the JSON reply; any value other than "0"
            // is shown through the key "${code}". For example, "12" looks up "${12}".
            code = jdPWD[0]["code"].ToString();
        }

        if (code != "0")
        {
            LegendRoot.GetInstance().PopConfirmDialog(LocalizationManager.GetInstance().GetString("${" + code + "}"));
        }
        else
        {
            // Only on success does the settings dialog close; the entered password is stored in
            // GameData, where the finish screen shows it.
            alertDialog.Cancel();
            GameData.GetInstance().playerPwd = m_DataTransformSettingDialog.UIDiaolgSelf.passwrodInputed;
            LegendRoot.GetInstance().ActiveObj(new LogicDataTransformSetFinish());
        }
    }

    /// <summary>
    /// Button 1 starts the request on LegendRoot and leaves the dialog open until it succeeds; any
    /// other button just closes it.
    /// </summary>
    private void OnDataTransformSettingBtn(Libra.AlertDialog alertDialog, byte whichButton, int dialogId)
    {
        if (whichButton == 1)
        {
            LegendRoot.GetInstance().StartCoroutine(InitPassword(alertDialog));
        }
        else
        {
            alertDialog.Cancel();
        }
    }

    /// <summary>
    /// The first dialog always closes. Button 1 creates a fresh settings dialog each time and
    /// replaces the field InitPassword reads.
    /// </summary>
    private void OnDataTransformBtn(Libra.AlertDialog alertDialog, byte whichButton, int dialogId)
    {
        alertDialog.Cancel();
        if(whichButton == 1)
        {
            m_DataTransformSettingDialog = new LogicDataTransformSettingDialog ();
            LegendRoot.GetInstance().PopUserDefinedDialog(m_DataTransformSettingDialog, OnDataTransformSettingBtn);
        }
    }

    /// <summary>
    /// Button 2 cancels. Button 1 sends the request only for a non-empty name and otherwise keeps
    /// the dialog open; other button values are ignored.
    /// </summary>
    private void OnChangeNameBtn(Libra.AlertDialog alertDialog, byte whichButton, int dialogId)
    {
        if (whichButton == 2)
        {
            alertDialog.Cancel();
        }
        else if (whichButton == 1)
        {
            if (!string.IsNullOrEmpty(m_ChangeNameDialog.name))
            {
                alertDialog.Cancel();
                NetworkManager.GetHandler().SendRequest(new SetPlayerNameCommandRequest(m_ChangeNameDialog.name));
                Debug.Log("change name request");
            }
        }
    }

    /// <summary>
    /// Button 1 closes the dialog and sends the character's id; the 1115 reply then refreshes the
    /// icons through OnMsg_SetVolunteer.
    /// </summary>
    private void SelectCharacterIcon(CharacterData charData)
    {
        Debug.Log("charData " + charData.characterId);
        LegendRoot.GetInstance().PopUserDefinedDialog(new LegendChangeVolunteerDialog(charData),
        (Libra.AlertDialog alertDialog, byte whichButton, int dialogId) =>
        {
            alertDialog.Cancel();
            if (whichButton == 1)
            {
                NetworkManager.GetHandler().SendRequest(new SetVolunteerRequest(charData.id));
            }
        });
    }

    protected override void OnDestroy ()
    {
        base.OnDestroy ();

        NetworkManager.GetHandler().CancelResponseReceiver(
            1115, OnMsg_SetVolunteer);
    }

    /// <summary>
    /// The response content is not read; any 1115 reply simply redraws the icons.
    /// </summary>
    private void OnMsg_SetVolunteer(LResponse response)
    {
        UIScript.UIVCharacterList.RefreshIcons();
    }

}
