/*
 * A debug overlay for battles. It shows each character's attributes and running damage statistics,
 * and it lets a tester pick a past action result and one of its hits to see the hit, critical and
 * damage breakdown. A static instance is set in Awake, and SetBattleManager must supply the battle
 * manager before either view refreshes. The debug button toggles the panel, mutes audio while it
 * is open, and fills the action dropdown from SceneManager3D's current action-result queue, newest
 * first. Picking an action fills the hit dropdown, and picking a hit stores its index in
 * currentTimes and re-renders through RefreshInfo. The change button swaps between the battle
 * detail view and the attribute view.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Libra.Unity.UI;

public class DebugHUDScript : UIMenuBase {
    /// <summary>
    /// Assigned in Awake, so GetInstance returns null until this component has awoken.
    /// </summary>
    protected static DebugHUDScript instance;

    public Text text;

    public GameObject center;

    protected float lastMouseDownTime = 0.0f;

    protected int mouseDownTimes = 0;

    /// <summary>
    /// Read by RefreshAttr and RefreshInfo, so SetBattleManager must run before either is called.
    /// The dropdown labels built in OnDebugBtn read GameApp's battle manager instead.
    /// </summary>
    protected legend.battle.logic.BattleManager battleManager;

    public GameObject debugBtn;
    public GameObject debugPanel;
    public RectTransform debugContextRectTrans;

    public Text[] debugInfoText;
    /// <summary>
    /// Twelve attribute panels, where panel i shows the character at index i of the battle
    /// manager's character list.
    /// </summary>
    public Text[] textArray = new Text[12];
    public Text debugTitleText;

    protected int debugType = 1;

    /// <summary>
    /// Zero-based index into the selected action's oneTimeResultList, naming the single hit that
    /// RefreshInfo renders. It is reset to 0 when the panel opens or when another action is chosen.
    /// </summary>
    public int currentTimes = 0;

    /// <summary>
    /// Hit picker: the option labelled n has value n-1, and that value is copied into currentTimes.
    /// </summary>
    public UnityEngine.UI.Dropdown timesdropDown;

    /// <summary>
    /// Action picker, listing the queue's results in reverse so that option 0 is the most recent
    /// one.
    /// </summary>
    public UnityEngine.UI.Dropdown arDropDown;

    public GameObject battleContext;

    public GameObject attrContext;

    public GameObject changeBtn;

    public static DebugHUDScript GetInstance() { return instance; }

    void Awake() {
        instance = this;
    }

    void Destroy() {
        instance = null;
    }

    // Use this for initialization
    void Start() {
        // Registers OnDebugBtn and OnChangeBtn as the handlers of the two buttons.
        AddBtnDelegateEvent(debugBtn, OnDebugBtn);
        AddBtnDelegateEvent(changeBtn, OnChangeBtn);
    }

    public void SetBattleManager(legend.battle.logic.BattleManager bm) {
        battleManager = bm;
    }

    #region 切换

    /// <summary>
    /// Exactly one of the two contexts is active after each press. Attributes are rebuilt only when
    /// switching into the attribute view, so that view shows a snapshot taken at the moment of the
    /// switch.
    /// </summary>
    protected void OnChangeBtn(GameObject obj) {
        if (battleContext.activeSelf) {
            battleContext.SetActive(false);
            attrContext.SetActive(true);
            RefreshAttr();
        }
        else {
            battleContext.SetActive(true);
            attrContext.SetActive(false);
        }
    }

    protected void RefreshAttr() {
        // Walks a fixed twelve slots, so GetCharacterList is expected to hold at least twelve
        // entries, with null marking an empty position.
        for (int i = 0; i < 12; i++) {
            legend.battle.logic.Character ch = battleManager.GetCharacterList()[i];

            // The text is cleared before the null checks, so an empty slot or a character without
            // attributes shows blank rather than the previous refresh's text.
            textArray[i].text = string.Empty;

            if (ch == null)
                continue;

            if (ch.cAttribute == null)
                continue;

            textArray[i].text += LocalizationManager.GetInstance().GetString(ch.Name) + " " + ch.cAttribute.Element + "\r\n";
            // Attack is the sum of Strength and StrengthPlus; for example, 120 and 30 display as
            // 150. The other lines show a single stored value, and HP and MP show current over
            // maximum.
            textArray[i].text += "攻 " + (ch.cAttribute.value[legend.battle.logic.CharAttrType.Strength] + ch.cAttribute.value[legend.battle.logic.CharAttrType.StrengthPlus]) + "\r\n";
            textArray[i].text += "防 " + (ch.cAttribute.value[legend.battle.logic.CharAttrType.Defence]) + "\r\n";
            textArray[i].text += "魔攻 " + (ch.cAttribute.value[legend.battle.logic.CharAttrType.Intelligent]) + "\r\n";
            textArray[i].text += "魔防 " + (ch.cAttribute.value[legend.battle.logic.CharAttrType.Resistence]) + "\r\n";
            textArray[i].text += "速度 " + (ch.cAttribute.value[legend.battle.logic.CharAttrType.Speed]) + "\r\n";
            textArray[i].text += "闪避 " + (ch.cAttribute.value[legend.battle.logic.CharAttrType.DodgePlus]) + "\r\n";
            textArray[i].text += "生命 " + (ch.cAttribute.HP) + "/" + (ch.cAttribute.value[legend.battle.logic.CharAttrType.MaxHP]) + "\r\n";
            textArray[i].text += "魔力 " + (ch.cAttribute.MP) + "/" + (ch.cAttribute.value[legend.battle.logic.CharAttrType.MaxMP]) + "\r\n";
            textArray[i].text += "治疗系数 " + (ch.cAttribute.value[legend.battle.logic.CharAttrType.RecoveryFactor]) + "\r\n";

            // The shield line appears only when the flag is set and the buff lookup actually
            // yields a B79ProtectShield; otherwise it is left out.
            if (ch.cAttribute.HasProtectedShield) {
                legend.battle.logic.B79ProtectShield protectShield = ch.GetBuff(legend.battle.logic.BuffType.ProtectShield) as legend.battle.logic.B79ProtectShield;

                if (protectShield != null) {
                    textArray[i].text += "护盾 " + (protectShield.shieldHP) + "\r\n";
                }
            }

            // The remaining lines are the cumulative damage, healing and shield totals kept in the
            // character's damageStatistics.
            textArray[i].text += "承受总伤害 " + (ch.damageStatistics.beDamaged) + "\r\n";
            textArray[i].text += "承受物理伤害 " + (ch.damageStatistics.beDamagedPhysical) + "\r\n";
            textArray[i].text += "承受魔法伤害 " + (ch.damageStatistics.beDamagedMagical) + "\r\n";

            textArray[i].text += "输出总伤害 " + (ch.damageStatistics.damgeOutput) + "\r\n";
            textArray[i].text += "输出物理伤害 " + (ch.damageStatistics.damgePhysicalOutput) + "\r\n";
            textArray[i].text += "输出魔法伤害 " + (ch.damageStatistics.damageMagicalOutput) + "\r\n";

            textArray[i].text += "治疗量 " + (ch.damageStatistics.healOutput) + "\r\n";
            textArray[i].text += "释放护盾量 " + (ch.damageStatistics.shieldProduction) + "\r\n";
            textArray[i].text += "护盾吸收伤害 " + (ch.damageStatistics.shieldDamaged) + "\r\n";

            textArray[i].text += "误伤 " + (ch.damageStatistics.chaosDamageOnAllies) + "\r\n";
        }
    }

    #endregion

    #region Debug

    protected void OnDebugBtn(GameObject obj) {
        debugPanel.SetActive(!debugPanel.activeSelf);

        // Music and sound are muted while the panel is open and set back to full volume (1) when
        // it closes.
        if (debugPanel.activeSelf) {
            AudioManager.GetInstance().SetMusicVolume(0);
            AudioManager.GetInstance().SetSoundVolume(0);
        }
        else {
            AudioManager.GetInstance().SetMusicVolume(1);
            AudioManager.GetInstance().SetSoundVolume(1);
        }

        debugContextRectTrans.position = Vector3.zero;

        // Each opening starts again at the first hit.
        currentTimes = 0;
        List<legend.battle.logic.ActionResult> arQueue = SceneManager3D.GetInstance().currentARQueue;
        if (arQueue.Count > 0) {
            legend.battle.logic.ActionResult ar = arQueue[arQueue.Count - 1];

            arDropDown.options.Clear();
            // Iterates from the end of the queue, so the newest result becomes option 0; the
            // listener below relies on this reversed order.
            for (int i = arQueue.Count - 1; i >= 0; i--) {
                ar = arQueue[i];
                string cName = LocalizationManager.GetInstance().GetString(GameApp.GetInstance().battleManager.GetCharacter(ar.characterID).Name);
                string skillName = string.Empty;
                if (ar.skill != null) {
                    skillName = LocalizationManager.GetInstance().GetString(ar.skill.skillTable.name);
                }

                string side = "敌方";
                // Integer division splits the positions: IDs 0 to 5 are labelled as own side and 6
                // and above as enemy. For example, 4/6 = 0 gives own side and 7/6 = 1 gives enemy.
                if (ar.characterID / 6 == 0) {
                    side = "我方";
                }

                // Label format: turn-order, side, position, character name, then the skill name
                // after a colon, which is empty when the action has no skill.
                arDropDown.options.Add(new UnityEngine.UI.Dropdown.OptionData(ar.turnID + "-" + ar.orderIndexThisTurn + " " + side + " 位置" + ar.characterID + " " + cName + ":" + skillName));
            }

            // Selects the newest action and writes the caption directly, because it is not
            // regenerated from the rebuilt option list on its own.
            arDropDown.value = 0;
            arDropDown.captionText.text = arDropDown.options[0].text;

            // Resets ar to the newest result. Both lambdas capture this same variable, so the hit
            // listener always renders whichever action the action listener last assigned.
            ar = arQueue[arQueue.Count - 1];
            arDropDown.onValueChanged.AddListener((int index) => {
                currentTimes = 0;

                // Undoes the reversed listing. For example, with 5 results, index 0 maps to
                // arQueue[4] and index 2 maps to arQueue[2].
                ar = arQueue[arQueue.Count - 1 - index];

                timesdropDown.options.Clear();
                // One option per hit, labelled 1 to n.
                for (int i = 0; i < ar.oneTimeResultList.Count; i++) {
                    timesdropDown.options.Add(new UnityEngine.UI.Dropdown.OptionData((i + 1).ToString()));
                }

                // Selects the first hit. Dropdown raises onValueChanged only when the value
                // actually changes, and in that case the hit listener also runs with index 0.
                timesdropDown.value = 0;

                RefreshInfo(ar);
            });

            timesdropDown.onValueChanged.AddListener((int index) => {
                // Stores the chosen hit and re-renders the shared ar, which is the action last
                // picked in the action dropdown.
                currentTimes = index;
                Debug.Log(index);
                RefreshInfo(ar);
            });

            // Initial render shows the newest action at hit 0.
            RefreshInfo(ar);
        }
        else {
            // With an empty queue, the title and the six target panels are blanked.
            debugTitleText.text = string.Empty;
            for (int j = 0; j < 6; j++) {
                debugInfoText[j].text = string.Empty;
            }
        }

        // The attribute panels are rebuilt whether or not any action results exist.
        RefreshAttr();
        return;
    }

    protected void RefreshInfo(legend.battle.logic.ActionResult ar) {
        // Uses the battleManager field, so SetBattleManager must already have been called.
        string characterName = LocalizationManager.GetInstance().GetString(battleManager.GetCharacter(ar.characterID).Name);

        // Both the slot and the skill name stay empty for an action without a skill.
        string slotName = ar.skill != null ? ar.skill.slotID.ToString() : string.Empty;
        string skillName = ar.skill != null ? LocalizationManager.GetInstance().GetString(ar.skill.skillTable.name) : string.Empty;

        // The title line gives the actor's position and name, the skill slot and name, and the
        // number of hits in this action.
        debugTitleText.text = ar.characterID + "号" + characterName + "行动，使用第" + slotName + "技能" + skillName + ", 攻击" + ar.oneTimeResultList.Count + "次";

        // j counts the hits, and only the hit whose index equals currentTimes is rendered. If
        // currentTimes is not below the hit count, nothing matches, and the panels keep their
        // earlier text while the title is rewritten.
        int j = 0;
        foreach (legend.battle.logic.OneTimeResult oneTimeResult in ar.oneTimeResultList) {
            int i = 0;

            if (currentTimes == j) {
                // Clears the six target panels first, so targets left over from a previous
                // selection do not remain on screen.
                for (i = 0; i < 6; i++) {
                    debugInfoText[i].text = string.Empty;
                }

                i = 0;

                // Appends the 1-based hit number and the target count to the title.
                debugTitleText.text += "   第" + (j + 1) + "次 " + oneTimeResult.chResultList.Count + "个目标\r\n";

                // Targets fill the panels in list order, one panel each, starting from panel 0.
                foreach (legend.battle.logic.CharacterResult chResult in oneTimeResult.chResultList) {
                    debugInfoText[i].text = "第" + (i + 1) + "个目标" + chResult.receiverID + "号" + LocalizationManager.GetInstance().GetString(battleManager.GetCharacter(chResult.receiverID).Name) + "\r\n";

                    // Only Beaten targets get the hit-roll details and only Healed targets get a
                    // heal amount. Any other animation type leaves just the header line.
                    if (chResult.aniType == legend.battle.logic.TargetAniType.Beaten) {
                        debugInfoText[i].text += "最终命中几率" + chResult.debugInfo.hitChance + "\r\n";
                        debugInfoText[i].text += "最终命中随机数" + chResult.debugInfo.hitChanceRnd + "\r\n";
                        debugInfoText[i].text += "是否命中" + chResult.debugInfo.isHit + "\r\n";

                        // The critical roll and the full damage breakdown are shown only for a
                        // hit. A miss stops after the hit roll.
                        if (chResult.debugInfo.isHit) {
                            debugInfoText[i].text += "最终暴击几率" + chResult.debugInfo.criticalRate + "\r\n";
                            debugInfoText[i].text += "暴击随机数" + chResult.debugInfo.criticalRnd + "\r\n";
                            debugInfoText[i].text += "是否暴击" + chResult.debugInfo.isCritical + "\r\n";
                            debugInfoText[i].text += "最终暴击伤害" + chResult.debugInfo.criticalDamage + "\r\n";

                            if (chResult.debugInfo.damageType == legend.DamageType.Physic) {
                                debugInfoText[i].text += "伤害类型 物理\r\n";
                            }
                            else if (chResult.debugInfo.damageType == legend.DamageType.Magic) {
                                debugInfoText[i].text += "伤害类型 魔法\r\n";
                            }
                            else {
                                debugInfoText[i].text += "伤害类型 未知\r\n";
                            }

                            debugInfoText[i].text += "攻击方整体攻击力" + chResult.debugInfo.Attack + "\r\n";
                            debugInfoText[i].text += "防御方整体防御力" + chResult.debugInfo.Defence + "\r\n";
                            debugInfoText[i].text += "攻击方对应穿透" + chResult.debugInfo.Penetrate + "\r\n";
                            debugInfoText[i].text += "防御方被穿透后防御力" + chResult.debugInfo.PeneratedDefence + "\r\n";

                            debugInfoText[i].text += "基础伤害" + chResult.debugInfo.baseDamage + "\r\n";


                            debugInfoText[i].text += "技能伤害" + chResult.debugInfo.skillDamage + "\r\n";
                            debugInfoText[i].text += "属性相克增减" + chResult.debugInfo.elementRestrict + "\r\n";
                            debugInfoText[i].text += "元素增强" + chResult.debugInfo.elementBoost + "\r\n";
                            debugInfoText[i].text += "防御方近远减伤" + chResult.debugInfo.smlaReduce + "\r\n";
                            debugInfoText[i].text += "攻击方Buff列表" + chResult.debugInfo.attackerBuffList.Count + "\r\n";

                            int k = 0;
                            // k numbers the buffs from 1. Each entry prints the localized tip, the
                            // buff type and the buff's raw range, percent, x, y, z, rate and turn
                            // values.
                            foreach (legend.battle.logic.BuffDebugInfo bInfo in chResult.debugInfo.attackerBuffList) {
                                k++;
                                debugInfoText[i].text += " " + k + "." + LocalizationManager.GetInstance().GetString(bInfo.buff.buffTip) + "  "
                                    + bInfo.bType + "\r\n   " + "Range:" + bInfo.buff.buffRangeValue + "/Per:" + bInfo.buff.buffPercentValue + "/X:" + bInfo.buff.x_value +
                                    "\r\n  " + "/Y:" + bInfo.buff.y +
                                        "/Z:" + bInfo.buff.z + "/R:" + bInfo.buff.rate + "/T:" + bInfo.buff.turns + "\r\n";
                            }

                            debugInfoText[i].text += "防御方Buff列表" + chResult.debugInfo.defenderBuffList.Count + "\r\n";

                            k = 0;
                            foreach (legend.battle.logic.BuffDebugInfo bInfo in chResult.debugInfo.defenderBuffList) {
                                k++;
                                debugInfoText[i].text += " " + k + "." + LocalizationManager.GetInstance().GetString(bInfo.buff.buffTip) + "  "
                                    + bInfo.bType + "\r\n   " + "Range:" + bInfo.buff.buffRangeValue + "/Per:" + bInfo.buff.buffPercentValue + "/X:" + bInfo.buff.x_value +
                                    "\r\n  " + "/Y:" + bInfo.buff.y +
                                        "/Z:" + bInfo.buff.z + "/R:" + bInfo.buff.rate + "/T:" + bInfo.buff.turns + "\r\n";
                            }

                            // Final damage closes the breakdown for this target.
                            debugInfoText[i].text += "最终造成伤害" + chResult.debugInfo.damage + "\r\n";
                        }
                    }

                    if (chResult.aniType == legend.battle.logic.TargetAniType.Healed) {
                        debugInfoText[i].text += "治疗" + chResult.debugInfo.heal + "\r\n";
                    }

                    ++i;
                }
            }

            j++;
        }
    }

    #endregion

}
