/*
 * Shows the enemy formation: ShowFormation resets six grid slots to empty icons, then places an
 * icon for each enemy in the dungeon's enemy list into the slot matching its position.
 */
using UnityEngine;
using g.save;
using UnityEngine.UI;
using com.tellaren.legend.net.protocol;
using Libra.Unity.UI;

public class UIDungeonEnemyFormation : BaseUGUI
{
	[SerializeField] private Button m_BtnEsc;
	[SerializeField] private Text fightingCapacityText;
	[SerializeField] private GameObject[] charObjs;
	[SerializeField] private Button m_BtnOK;

	public UnityEngine.Events.UnityAction onExitUI
	{
		set
		{
			m_BtnEsc.onClick.AddListener(value);
		}
	}

	public UnityEngine.Events.UnityAction onOKUI
	{
		set
		{
			m_BtnOK.onClick.AddListener(value);
		}
	}

	private void Awake()
	{

	}

	public void ShowFormation()
	{
		// Expects charObjs to hold at least six entries.
		for (int i = 0; i < 6; i++)
		{
			charObjs[i].GetComponent<ComIcon>().SetupIcon(new LegendCharGridIcon());
		}

		foreach (PDungeonEnemy d in GameData.GetInstance().Player.playerFight.dungeon.dungeonEnemyList)
		{
			Libra.Unity.UI.IconView iconView = LegendCharIcon.Create(new CharacterData(d.id, 1, legend.battle.logic.CharacterOwnership.Self, 0),false);
			// Positions outside 0–5 are ignored; if two enemies share a position, the later one in
			// the list ends up in the slot.
			switch (d.position)
			{
			case 0:
				charObjs[0].GetComponent<ComIcon>().SetupIcon(iconView);
				break;
			case 1:
				charObjs[1].GetComponent<ComIcon>().SetupIcon(iconView);
				break;
			case 2:
				charObjs[2].GetComponent<ComIcon>().SetupIcon(iconView);
				break;
			case 3:
				charObjs[3].GetComponent<ComIcon>().SetupIcon(iconView);
				break;
			case 4:
				charObjs[4].GetComponent<ComIcon>().SetupIcon(iconView);
				break;
			case 5:
				charObjs[5].GetComponent<ComIcon>().SetupIcon(iconView);
				break;
			}

		}
	}
}
