/*
 * Holds the action results of one turn, tagged with its wave and turn numbers.
 */
using System.Collections.Generic;
using legend.battle.logic;

public class BattleTurnRecord{

    public int waveNum;
    public int turnNum;
    public List<ActionResult> resultList;
}
