/*
 * Empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static g.txt.TXTFactory;
using legend.battle.logic;

public class BattleTestAutoRunner : MonoBehaviour {
	
}
