using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static g.txt.TXTFactory;
using legend.battle.logic;
using Core.Util;
using legend.logic;
using legend.login.style;

/// <summary>
/// Holds no members or behaviour.
/// </summary>
public class BattleTestAutoRunner : MonoBehaviour {
	
}
