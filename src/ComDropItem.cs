/*
 * An empty component with no fields or methods; it only adds its type to an object.
 */
using UnityEngine;
using UnityEngine.UI;
using Libra.Unity.UI;
using legend.battle.logic;


public class ComDropItem : MonoBehaviour {
 
}
