/*
 * Plays a scripted dialogue list one entry at a time. SetStory loads the list and shows its first
 * entry, and each press of the next button shows the following entry. Running out of entries or
 * pressing skip calls Close and restores the game audio. Each entry drives screen fades,
 * background music, background image crossfades, which of three avatars is highlighted, the
 * speaker name and a delayed text coroutine. Black or white fade-ins with no delay are kept in
 * flags so that a later entry can fade them out.
 */
using UnityEngine;

using UnityEngine.UI;
using Libra.Unity.UI;
using g.txt;
using System.Collections.Generic;
using UnityEngine.Events;
using legend.battle.logic;
using Libra.Localization;
using Drarador.Unity.UI;

public class UIStoryBox : UIStoryBoxBase 
{
	/// <summary>
	/// Invoked by OnSkipDialog, so it has to be assigned before any dialogue ends or is skipped;
	/// LogicStoryBox sets it.
	/// </summary>
	public UnityAction Close;

	[SerializeField]
	private GameObject m_BntNextDialog;

	[SerializeField]
	private Text m_TxtName;

	[SerializeField]
	private FadePanel fade;

	[SerializeField]
	private Image m_BG;

	private List<TXTFactory.TXTstory> sList;

	/// <summary>
	/// Set in Start and passed as the reference time when the text display is scheduled.
	/// </summary>
	private  float   startTime;

	/// <summary>
	/// Position of the next entry in sList; UpdateNextDialog advances it after each entry it shows.
	/// </summary>
	private int index = 0;
	private int spriteNum = 999;

	private int m_CurrentDialogL;		// 当前对白的左边的对象
	private int m_CurrentDialogR;		// 当前对白的右边的对象

	/// <summary>
	/// Set when a fade-in has no delay, so that the next entry with a nonzero bwover fades it back
	/// out.
	/// </summary>
	private bool isFadeInBlack;         // 黑屏渐入
	private bool isFadeInWhite;         // 白屏渐入
	/// <summary>
	/// Kept so that showing a newer line stops the previous display coroutine.
	/// </summary>
	private Coroutine m_ShowDialogRoutine;

	void Start () 
	{
		AddBtnDelegateEvent (m_BntNextDialog.gameObject, OnUpdateNextDialog);
		AddBtnDelegateEvent (m_BtnSkip, OnSkipDialog);
		startTime = Time.time;
	}


	/// <summary>
	/// Resets to the first entry and shows it at once; an empty list shows nothing.
	/// </summary>
	public void SetStory(List<TXTFactory.TXTstory> list)
	{
		index = 0;
		sList = list;
		if (sList.Count > 0) 
		{
			UpdateNextDialog();
		}
		
	}

	/// <summary>
	/// A press while m_DialogAnim is set only clears that flag. Otherwise the press advances, and
	/// past the last entry it closes the box the same way skip does.
	/// </summary>
	public void OnUpdateNextDialog(GameObject _obj)
	{
		if (m_DialogAnim)
		{
			m_DialogAnim = false;
			return;
		}
		if(!UpdateNextDialog())
		{
			OnSkipDialog(null);
		}
	}

	/// <summary>
	/// Runs Close first, then stops the current voice. When a 3D scene manager exists, it also
	/// leaves story state and restores the game music.
	/// </summary>
	public void OnSkipDialog(GameObject _obj)
	{
		Close();

		// 关闭当前的语音
		AudioManager.GetInstance().CloseCurrentVoice();

		if (SceneManager3D.GetInstance() != null)
		{
			SceneManager3D.GetInstance().isStoryState = false;
			SceneManager3D.GetInstance().ResetGameMusic();
		}
	}

	/// <summary>
	/// Returns false once index is past the end; e.g. with 3 entries, index 3 fails because 3 + 1
	/// &gt; 3. Otherwise it applies the fades, music, background, highlight and name for
	/// sList[index], schedules the text, then increments index.
	/// </summary>
	public bool UpdateNextDialog()
	{
		if (index + 1 > sList.Count) 
			return false;
		var currentText = sList [index];

		// Holds the localized currentText.text, with the player name passed in; this is the string
		// StartToShowDialog later displays.
		var name = LocalizationManager.GetInstance().GetString(currentText.text, GameData.GetInstance().playerName);
		short role_Id = 0;
		TXTFactory.TXTcharacter charTable = null;
		DialogSetting(currentText);

		// A nonzero bwover ends any fade-in left open by an earlier entry that had no delay, then
		// clears both flags.
		if (currentText.bwover != 0)
		{
			if (isFadeInWhite)
			{
				fade.PlayFadeOutWhite();
			}
			if (isFadeInBlack)
			{
				fade.PlayFadeOut();
			}
			isFadeInWhite = false;
			isFadeInBlack = false;
		}

		// 背景音乐
		if (currentText.bgm != string.Empty)
		{
			AudioManager.GetInstance().PlayMusic("Audio/BGM/" + currentText.bgm);
		}

		// A background of "0" means none, so the current one fades out if visible. Otherwise a
		// visible but different sprite fades out, is swapped after 0.5 s and fades in, while a
		// hidden background is set and fades in at once.
		if (currentText.background != "0")
		{
			//1. 如果图片不为空; 则检查，当前背景是否有图片，如果有图片则需要做渐入渐出
			//2. 如果图片未空则先让当前的图片transparent掉，再做事情

			if(m_BG.color.a != 0)
			{
				//3. 如果要更新的背景与当前背景不同
				if (m_BG.GetComponent<Image>().sprite.name != currentText.background)
				{
					m_BG.GetComponent<Animator>().SetTrigger("FadeOut");

					LegendRoot.GetInstance().DoWaitForTime(Time.time, 0.5f, () => {
						m_BG.SetImage(currentText.background);
						m_BG.GetComponent<Animator>().SetTrigger("FadeIn");
					});
				}
			}
			else
			{
				m_BG.SetImage(currentText.background);
				m_BG.GetComponent<Animator>().SetTrigger("FadeIn");
			}
		}else
		{
			if(m_BG.color.a != 0)
			{
				m_BG.GetComponent<Animator>().SetTrigger("FadeOut");
			}
		}
		// 检查当前是谁在说话

		if (currentText.lr == 0) //左边说话
		{
			m_ImgAvatarLParent.transform.SetAsLastSibling();
			if (m_ImgAvatarL != null){
				m_ImgAvatarL.color = new Color(1,1,1,m_ImgAvatarL.color.a);
			}
			if (m_ImgAvatarM != null){
				m_ImgAvatarM.color = new Color(0.4901961f,0.4901961f,0.4901961f,m_ImgAvatarM.color.a);
			}
			if (m_ImgAvatarR != null){
				m_ImgAvatarR.color = new Color(0.4901961f,0.4901961f,0.4901961f,m_ImgAvatarR.color.a);
			}
			// When no character table is found, the raw role id is used for the name lookup below.
			charTable = CharacterReader.GetInstance().GetTable(currentText.l_role);
			if(charTable == null)
				role_Id = currentText.l_role;
		}
		else if (currentText.lr == 1)//右边说话
		{
			m_ImgAvatarRParent.transform.SetAsLastSibling();
			if (m_ImgAvatarR != null){
				m_ImgAvatarR.color = new Color(1,1,1,m_ImgAvatarR.color.a);
			}
			if (m_ImgAvatarL != null){
				m_ImgAvatarL.color = new Color(0.4901961f,0.4901961f,0.4901961f,m_ImgAvatarL.color.a);
			}
			if (m_ImgAvatarM != null){
				m_ImgAvatarM.color = new Color(0.4901961f,0.4901961f,0.4901961f,m_ImgAvatarM.color.a);
			}
			charTable = CharacterReader.GetInstance().GetTable(currentText.r_role);
			if(charTable == null)
				role_Id = currentText.r_role;
		}
		else
		{
			m_ImgAvatarMParent.transform.SetAsLastSibling();
			if (m_ImgAvatarM != null){
				m_ImgAvatarM.color = new Color(1,1,1,m_ImgAvatarM.color.a);
			}
			if (m_ImgAvatarL != null){
				m_ImgAvatarL.color = new Color(0.4901961f,0.4901961f,0.4901961f,m_ImgAvatarL.color.a);
			}
			if (m_ImgAvatarR != null){
				m_ImgAvatarR.color = new Color(0.4901961f,0.4901961f,0.4901961f,m_ImgAvatarR.color.a);
			}
			charTable = CharacterReader.GetInstance().GetTable(currentText.m_role);
			if(charTable == null)
				role_Id = currentText.m_role;
		}

		// With no table and role id 0, the name is cleared. Otherwise the id selects the narrator
		// (name untouched), the player name, or a localized key built from the id, e.g. 7 gives
		// ${TUTORIAL_CHARA_NAME_7}. A found table's name overrides all of these.
		if(charTable == null && role_Id == 0)
		{
			m_TxtName.text = string.Empty;
		}else
		{
			switch(role_Id)
			{
			case (short)Role.Storytelling:
				break;
			case (short)Role.PLAYER_WOMAN:		//两个都是玩家
			case (short)Role.PLAYER_MAN:
				m_TxtName.text = GameData.GetInstance().playerName;
				break;
			default:
				m_TxtName.text = LocalizationManager.GetInstance().GetString("${TUTORIAL_CHARA_NAME_" + role_Id.ToString() + "}");
				break;
			}

			if(charTable != null)
				m_TxtName.text = LocalizationManager.GetInstance().GetString(charTable.name);
		}

		// bwout 2 fades to white and any other nonzero value fades to black. With a delay, the
		// matching fade-out runs after delay seconds; without one, a flag is set so a later bwover
		// entry fades it out.
		if (currentText.bwout != 0) 
		{
			switch(currentText.bwout)
			{
				default:
					fade.PlayFadeIn();
					if (currentText.delay != 0)
					{
						LegendRoot.GetInstance().DoWaitForTime(Time.time, currentText.delay, () => 
						{
							// fade is checked again because the box may be gone before the wait
							// ends.
							if (fade != null)
							{
								fade.PlayFadeOut();
							}
						});
					}
					else
					{
						isFadeInBlack = true;
					}
					break;

				case 2:
					fade.PlayFadeInWhite();
					if (currentText.delay != 0)
					{
						LegendRoot.GetInstance().DoWaitForTime(Time.time, currentText.delay, () => 
						{
							if (fade != null)
							{
								fade.PlayFadeOutWhite();
							}
						});
					}
					else
					{
						isFadeInWhite = true;
					}
					break;
			}
		}

		// Unlike the other waits here, this one is given startTime rather than Time.time, with a 1
		// s wait. It then stops any running display so only the newest line animates.
		LegendRoot.GetInstance().DoWaitForTime(startTime, 1, () =>
		{
			if (m_ShowDialogRoutine != null)
			{
				StopCoroutine(m_ShowDialogRoutine);
			}
			m_ShowDialogRoutine = StartCoroutine(StartToShowDialog(name,currentText.fadeout));
		});

		// An enter value of 1 also triggers the enemy entrance in the 3D scene.
		if (currentText.enter == 1)
			SceneManager3D.GetInstance().EnemyEnter();

		// index advances only after scheduling, and the lambdas captured currentText, so later
		// increments do not change what they show.
		index++;
		return true;
	}

	void SetCurrentDialogRole(TXTFactory.TXTstory currentDialog)
	{

	}
}
