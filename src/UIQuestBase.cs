/*
 * Generic quest list view. A subclass supplies the quest data, the icon for each quest and a
 * finished flag, and this base lays out the icons and animates what follows a reward claim.
 * Refresh rebuilds the list and the map from data to icon. Tapping an icon's reward stores that
 * quest as the last claimed and raises onGetTask. RefreshAndPlayAnim then compares the old and new
 * lists and runs a coroutine that either swaps in the next quest on the same line or plays a
 * finish and moves the following icons up, with m_UIBlock active during the animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using Libra.Unity.UI;
using System.Collections.Generic;

abstract public class UIQuestBase<T> : MonoBehaviour where T : IQuestData
{
	[SerializeField]
	private ComIconLayoutGroup m_Layout;

	[SerializeField]
	private GameObject m_UIBlock;

    [SerializeField]
    private GameObject m_GoSignQuestFinish;

	public UnityAction<T> onGetTask = (T a) => {};
	/// <summary>
	/// Maps each quest in the current list to its icon and is rebuilt by _BuildQuestIconList. Quest
	/// data must be unique, since a duplicate key makes Add throw.
	/// </summary>
	private Dictionary<T , LegendQuestIcon> m_DataIconDic;
	private List<T> m_QuestDataList;
	/// <summary>
	/// Set when a reward is tapped; RefreshAndPlayAnim reads it, so it must run only after a tap.
	/// </summary>
	private T m_LastGetQuest;

    protected ComIconLayoutGroup layout
    {
        get{ return m_Layout; }
    }

	/// <summary>
	/// Replaces the stored list without rebuilding any icons.
	/// </summary>
	public void RefreshQuestDataListByForce()
	{
		m_QuestDataList = RefreshQuestDataList();
	}

	virtual public void Refresh()
	{
		m_QuestDataList = RefreshQuestDataList();
		layout.SetIconData(_BuildQuestIconList());
		layout.Build(true, false);
        if(m_GoSignQuestFinish != null)
        {
            m_GoSignQuestFinish.SetActive(IsQuestFinish());
        }

	}

	public void RefreshAndPlayAnim()
	{
        if(m_GoSignQuestFinish != null)
        {
            m_GoSignQuestFinish.SetActive(IsQuestFinish());
        }
		// Copies into collections keyed by IQuestData because Play works on the interface type.
		Dictionary<IQuestData , LegendQuestIcon> dataIconDic = new Dictionary<IQuestData , LegendQuestIcon>();
		foreach(var item in m_DataIconDic)
		{
			dataIconDic.Add( item.Key , item.Value );
		}
		
		List<IQuestData> questList = new List<IQuestData>();
		foreach(var item in RefreshQuestDataList())
		{
			questList.Add( item );
		}
		
		List<IQuestData> oldQuestList = new List<IQuestData>();
		foreach(var item in m_QuestDataList)
		{
			oldQuestList.Add( item );
		}
		
		// When the claimed quest has the id of the start-task final reward, no animation is
		// played.
		if(m_LastGetQuest.GetId() == GameData.GetInstance().GetStartTaskFinalReward().GetId())
		{
			return;
		}
		// The callback updates the stored list. A null argument moves the claimed quest to the
		// end; otherwise the next quest takes its slot and becomes the last claimed.
		Play(questList , oldQuestList , m_LastGetQuest , dataIconDic , (IQuestData questData)=>{
			if( questData == null )
			{
				m_QuestDataList.Remove(m_LastGetQuest);
				m_QuestDataList.Add(m_LastGetQuest);
			}
			else
			{
				int removeIndex = m_QuestDataList.IndexOf(m_LastGetQuest);
				m_QuestDataList[removeIndex] = (T)questData;
				m_LastGetQuest = (T)questData;
			}
		});
    }

	protected void Play( List<IQuestData> newQuestList
		, List<IQuestData> questList
		, IQuestData lastQuestData
		, Dictionary<IQuestData , LegendQuestIcon> dataIconDic
		, UnityAction<IQuestData> callback )
	{
		StartCoroutine( _ReadyToPlay(newQuestList, questList, lastQuestData, dataIconDic, callback) );
	}
	
	virtual protected void Awake()
	{
		m_UIBlock.SetActive(false);
        if(m_GoSignQuestFinish != null)
        {
            m_GoSignQuestFinish.SetActive(false);
        }
	}

	protected void SetupTouch(LegendQuestIcon questIcon , T data)
	{
		questIcon.onTapGetReward = (IQuestData questData)=>{
			AudioManager.GetInstance().PlaySound("Audio/UISFX/ME13");
			m_LastGetQuest = (T)questData;
			onGetTask.Invoke(m_LastGetQuest);
		};				
	}

	abstract protected LegendQuestIcon CreateQuestIcon(T data);
	
	abstract protected List<T> RefreshQuestDataList();

	abstract protected bool IsQuestFinish();

	private List<IconView> _BuildQuestIconList()
	{
		m_DataIconDic = new Dictionary<T , LegendQuestIcon>();
		List<IconView> iconList = new List<IconView>();
		foreach(var item in m_QuestDataList)
		{
			LegendQuestIcon icon = CreateQuestIcon(item);
			SetupTouch( icon , item );

			iconList.Add(icon);

			m_DataIconDic.Add(item , icon);
		}

		return iconList;
	}

	private IEnumerator _ReadyToPlay( List<IQuestData> newQuestList
		                            , List<IQuestData> questList
		                            , IQuestData lastQuestData
		                            , Dictionary<IQuestData , LegendQuestIcon> dataIconDic
		                            , UnityAction<IQuestData> callback )
	{
		m_UIBlock.SetActive(true);
		IQuestData newNextQuest = null;
		// Picks the first quest in the new list that is on the claimed quest's line and whose
		// reward is not yet taken. If none is found, that line is done.
		foreach(var questData in newQuestList)
		{
			if( lastQuestData.GetLine() == questData.GetLine()
			    && questData.GetQuestState() != ConstantQuestState.RewardGot )
			{
				newNextQuest = questData;
				break;
			}
		}

		if( newNextQuest != null )
		{
			dataIconDic[ lastQuestData ].PlayLabelClose();
			yield return new WaitForSeconds( 0.3f );
			// The index is taken before the callback runs, and the callback replaces the quest in
			// place, so the rebuilt icon at this index is the replacement.
			int questIndex = questList.IndexOf(lastQuestData);
			callback.Invoke(newNextQuest);

			List<IconView> iconList = _BuildQuestIconList();
			((LegendQuestIcon)iconList[ questIndex ]).SetReadyToLabelOpen();
			m_Layout.SetIconData( iconList );
			m_Layout.Build(false, false);
		}
		else
		{
			dataIconDic[ lastQuestData ].PlayFinish();
			yield return new WaitForSeconds( 0.3f );
			int lastQuestIndex = questList.IndexOf(lastQuestData);
			// Counts the icons from the claimed one down to the bottom visible row. For example, 5
			// rows visible, a first visible index of 2 and a claimed index of 4 give 5 - (4 - 2) =
			// 3.
			int moveCount = m_Layout.iconScrollRect.GetMaxIconInY() - (lastQuestIndex - m_Layout.iconScrollRect.startIconIndex);
			callback.Invoke(null);

			List<IconView> iconList = _BuildQuestIconList();
			// Capped by the icons left from that index; for example, 8 icons and index 6 allow at
			// most 2.
			moveCount = Mathf.Min( moveCount, iconList.Count - lastQuestIndex );
			for( int i = lastQuestIndex ; i < lastQuestIndex + moveCount ; i++ )
			{
				((LegendQuestIcon)iconList[ i ]).SetReadyToMoveUp();
			}
			m_Layout.SetIconData( iconList );
			m_Layout.Build(false, false);

			// Each icon starts its move 0.3 s after the previous one.
			for( int i = lastQuestIndex ; i < lastQuestIndex + moveCount ; i++ )
			{
				((LegendQuestIcon)iconList[ i ]).PlayMoveUp();
				yield return new WaitForSeconds( 0.3f );
			}

			// A final rebuild from fresh data restores the subclass's sorted order in place of the
			// moved-to-end order.
			m_QuestDataList = RefreshQuestDataList();
			layout.SetIconData(_BuildQuestIconList());
			layout.Build(true, false);
		}
		m_UIBlock.SetActive(false);
	}
}
