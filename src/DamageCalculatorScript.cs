/*
 * Start builds a map from buff types to buff lists and puts one buff under AccuracyDown. It then
 * walks the keys, removing that buff from each list and adding one more key during the walk.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using  legend.battle.logic;
public class DamageCalculatorScript : MonoBehaviour
{
    private string attackStr = "100";
    private string defenceStr = "100";
    private string skillStr = "100";

	private fix64 damage = 0;

	// Use this for initialization
	void Start ()
	{
		Dictionary<BuffType, List<Buff>> buffDictionary = new Dictionary<BuffType, List<Buff>> ();
		Buff buff = new legend.battle.logic.Buff ();
		List<Buff> temp = new List<legend.battle.logic.Buff>();
		buffDictionary.Add (BuffType.AccuracyDown, temp);
		buffDictionary [legend.battle.logic.BuffType.AccuracyDown].Add (buff);
		buffDictionary.Add (BuffType.AccuracyUp, new List<Buff>());
		buffDictionary.Add (BuffType.AirBody, new List<Buff>());
		buffDictionary.Add (BuffType.AllAllisAttackUpForFirst3Turns, new List<Buff>());
		buffDictionary.Add (BuffType.AllyGetShieldWhenBeHealed, new List<Buff>());
		buffDictionary.Add (BuffType.AttackDefenceUpWhenAliesDie, new List<Buff>());

		// The keys are copied to a list first because adding a key while enumerating the live Keys
		// collection would throw. The copy also means the key added inside the loop is not
		// visited.
		List<BuffType> tempList = buffDictionary.Keys.ToList();
		foreach(BuffType bt in tempList)
		{
			// Remove leaves lists without this buff unchanged, so only the AccuracyDown list
			// shrinks.
			buffDictionary[bt].Remove(buff);
			if (!buffDictionary.ContainsKey(BuffType.AttackUpWhenAbnormalsGone))
			{
				buffDictionary.Add(legend.battle.logic.BuffType.AttackUpWhenAbnormalsGone, new List<Buff>());
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
