/*
 * Fills a ComIconLayoutGroup with a single key-level icon and relays the level id chosen through a
 * ComSelectKey handler to onClickKeyLevel.
 */
using UnityEngine;
using System.Collections.Generic;
using Libra.Unity.UI;
using UnityEngine.UI;
using UnityEngine.Events;
using static g.txt.TXTFactory;

public class UIKeyLevel : MonoBehaviour
{
  public delegate void OneParamFunc(int levelID);

	public Button escBtn;
  [SerializeField]
  ComIconLayoutGroup m_Layout;
  public OneParamFunc onClickKeyLevel;

	public UnityAction onEscBtn { 
		set { escBtn.onClick.AddListener(value); } 
	}

  void Start()
  {

  }

  void Update()
  {

  }

  /// <summary>
  /// The select handler is attached before the icon data is set and the layout is built.
  /// </summary>
  public void BuildList()
  {
    ComSelectKey select = ComSelect.Build<ComSelectKey>(m_Layout.gameObject, true);
    select.onSelectMail = OnKeyLevelItem;
    m_Layout.SetSelectHandler(select);

    List<IconView> list = LegendKeyLevelIcon.Create(GetKeyLevelList());
    m_Layout.SetIconData(list);
    m_Layout.Build(true, false);
  }

 void OnKeyLevelItem(int levelID)
  {
    if (onClickKeyLevel != null) {
			onClickKeyLevel(levelID);
		}
	}

	/// <summary>
	/// The loop keeps only the id enumerated last from the level prop table, so the list always
	/// holds exactly one id, which is 0 when the table is empty.
	/// </summary>
	List<int> GetKeyLevelList()
	{
		List<int> list = new List<int>();

		int levelID = 0; 
    foreach (TXTlevelprop current in legend.battle.logic.LevelPropReader.GetInstance().GetTableDic().Values)
		{
			levelID = current.id;
		}
		list.Add(levelID);
		return list;
	}
}
