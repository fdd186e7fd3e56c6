/*
 * Fills a panel for a received character with its icon, up to four active skill icons, the player
 * level and name, a friend-point value, and friend or non-friend styling. Show builds a
 * CharacterData from the received character and reads the skills from it. Level, name and friend
 * state come straight from the received object.
 */
using com.tellaren.legend.net.protocol;
using g.formula;
using Libra.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

public class ComSixMan : ComIcon
{
    [SerializeField]
    private ComIcon playerIcon;
    [SerializeField]
    private ComIcon[] skillIcons;
    [SerializeField]
    private Text playerLevelText;

    [SerializeField]
    private Text playerNameText;

    [SerializeField]
    private Text friendPointText;

    [SerializeField]
    public GameObject friendBtn;

	[SerializeField]
    private Image friendFlagImg;

    [SerializeField]
    private Image frame;
    [SerializeField]
    private Image nameBackGround;

    private bool setSibling;

    public void Show(PCharacter character)
    {
        // skillIcons must hold at least four entries.
        var data = new CharacterData(character, legend.battle.logic.CharacterOwnership.Sixman, character.playerId);
        playerIcon.SetupIcon(LegendCharIcon.Create(data, false));

        // All four slots are hidden first so skills from a previously shown character don't
        // remain. Each unlocked skill then goes into its own fixed slot, so a locked skill 2
        // leaves slot 1 empty instead of shifting later skills up.
        for (int i = 0; i < 4; i++)
        {
            skillIcons[i].gameObject.SetActive(false);
        }
          
        if (data.activeSkill1 != null && data.activeSkill1.isUnlock())
        {
            skillIcons[0].gameObject.SetActive(true);
            skillIcons[0].SetupIcon(LegendSkillIcon.Create(data.activeSkill1, false, false, 28));
        }

        if (data.activeSkill2 != null && data.activeSkill2.isUnlock())
        {
            skillIcons[1].gameObject.SetActive(true);
            skillIcons[1].SetupIcon(LegendSkillIcon.Create(data.activeSkill2, false, false, 28));
        }

        if (data.activeSkill3 != null && data.activeSkill3.isUnlock())
        {
            skillIcons[2].gameObject.SetActive(true);
            skillIcons[2].SetupIcon(LegendSkillIcon.Create(data.activeSkill3, false, false, 28));
        }

        if (data.activeSkill4 != null && data.activeSkill4.isUnlock())
        {
            skillIcons[3].gameObject.SetActive(true);
            skillIcons[3].SetupIcon(LegendSkillIcon.Create(data.activeSkill4, false, false, 28));
        }

        if (playerLevelText != null)
        {
            playerLevelText.text = LocalizationManager.GetInstance().GetString("${UI_CHA_26}") + character.playerLv;
        }
        if (playerNameText != null)
        {
            playerNameText.text = string.Empty + character.playerName;
        }
        if (friendPointText != null)
        {

            // An isFriend of 1 uses the friend formula, 10 or more gives no points, and any other
            // value uses the stranger formula.
            int point = 0;
            if (character.isFriend == 1)
            {
                point = (int)(GFormula.runFormula(ConstantData.Frm_Friend_Pt));
            }
            else if (character.isFriend >= 10)
            {
                point = 0;
            }
            else
            {
                point = (int)(GFormula.runFormula(ConstantData.Frm_Strange_Pt));
            }

            // Thousands are truncated, not rounded: 2500 shows "2K" and 999 shows "999".
            if (point >= 1000)
            {
                friendPointText.text = string.Empty + (int)(point / 1000) + "K";
            }
            else
            {
                friendPointText.text = string.Empty + point;
            }
        }
        // Styling treats 1 or 11 as friend, so an isFriend of 11 shows friend styling with zero
        // points.
        if (character.isFriend == 1 || character.isFriend == 11)
        {

			friendFlagImg.gameObject.SetActive (true);
            PNGs.SetImage(frame, "friend_01", true);
            PNGs.SetImage(nameBackGround, "friend_02", true);
        }
        else
        {

			friendFlagImg.gameObject.SetActive (false);
            PNGs.SetImage(frame, "friend_01grey", true);
            PNGs.SetImage(nameBackGround, "friend_02unfriend", true);
        }
    }
}
