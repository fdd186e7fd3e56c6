/*
 * Runs a two-phase blink on an actor. Start stores the animations, effect and skill, and each
 * later Update call moves through the phases. The actor is hidden shortly after the blink
 * animation reaches the start time, then shown again shortly after the end animation plays. Each
 * phase spawns the effect once at its start and waits about 0.2 s before acting, unless the effect
 * is "0".
 */
using UnityEngine;

public class AcotrBlinkScript
{
    private Actor3D mActor;
    private float mStartTime;
    private string mEndAni;
    private string mEffect;
    private legend.battle.logic.SkillID mSType;
    private string mBlinkAnimation = string.Empty;
    private bool bHashide;
    private bool bHasshow;
    private float time;
    public AcotrBlinkScript() { }

    public void Start(string blinkanimation, Actor3D actor, float startTime, string endAni, string effect, legend.battle.logic.SkillID sType)
    {
        mBlinkAnimation = blinkanimation;
        mActor = actor;
        mStartTime = startTime;
        mEndAni = endAni;
        mEffect = effect;
        mSType = sType;
        bHashide = false;
        bHasshow = false;
        time = 0;
    }

    public void Update()
    {
        // Clearing mBlinkAnimation after the show phase makes later Update calls do nothing until
        // Start runs again.
        if (mBlinkAnimation != string.Empty)
        {
            if (!bHashide && mActor.IsPlayOn(mBlinkAnimation, mStartTime))
            {
                // time is 0 only on a phase's first frame, so the effect spawns once per phase;
                // with effect "0" no time accumulates and the actor is hidden in that same frame.
                if (time == 0)
                {
                    CreateBlinkEffect();
                }
                if (time < 0.2f && mEffect != "0")
                {
                    time += Time.deltaTime;
                }
                else
                {
                    mActor.Hide();
                    bHashide = true;
                    // Resetting time lets the show phase spawn its own effect on its first frame
                    // and restart the 0.2 s wait.
                    time = 0;
                }
            }
            if ((!bHasshow && bHashide && mActor.IsPlayOn(mEndAni)))
            {
                if (time == 0)
                {
                    CreateBlinkEffect();
                }
                if (time < 0.2f && mEffect != "0")
                {
                    time += Time.deltaTime;
                }
                else
                {
                    mActor.Show();
                    bHasshow = true;
                    mBlinkAnimation = string.Empty;
                }
            }
        }
    }
    protected void CreateBlinkEffect()
    {
        if (mEffect != "0")
        {
            Vector3 pos = mActor.bipObj.transform.position;
            SpecialSkillEffectScript.GetInstance().CreatVfxEffect(mSType, mEffect, pos, Quaternion.identity);
        }
    }
}
