/*
 * Queues buff effects for one actor and plays them one after another, 0.5 s apart. For example,
 * three buffs added together show at 0, 0.5 and 1.0 s. The actor field must be set before Init is
 * called.
 */
using UnityEngine;
using System.Collections.Generic;
using legend.battle.logic;

public class CreatBuffEffectArray : MonoBehaviour {

    bool start = false;
    public Actor3D actor = null;
    List<Buff> effect = new List<Buff>();
    float time = 0;
    int index = 0;
    /// <summary>
    /// Only the first buff of a batch plays immediately and starts the timer. Buffs added later are
    /// queued and played on the following ticks.
    /// </summary>
    public void Init(Buff buff)
    {
        effect.Add(buff);
        if (effect.Count == 1)
        {
            time = 0;
            start = true;
            index = 0;

            CreatBuffEffect(0);
        }       
    }
	// Update is called once per frame
	void Update () 
    {
        if (start)
        {
            time += Time.deltaTime;
            if (time > 0.5f)
            {
                index ++ ;
                time = 0;
                if (index < effect.Count)
                {
                    CreatBuffEffect(index);
                }
                else
                {
                    // After the last effect, the queue is cleared, so the next Init starts a new
                    // batch.
                    start = false;
                    effect.Clear();
                }
                
            }
        }
	}
    /// <summary>
    ///产生Buff（Debuff）效果
    /// </summary>
    private void CreatBuffEffect(int bIndex)
    {
        var table = SkillSoundReader.GetInstance().GetTable(SkillSoundReader.GetInstance().GetBuffEffectKey(effect[bIndex]));
        actor.CreatBuffEffectObj(effect[bIndex], false, actor.GetBuffEffectName(effect[bIndex], table), table);
    }
}
