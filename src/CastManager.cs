/*
 * Turns battle and story events into voice playback. Battle lines are TXTvoice rows looked up from
 * SkillVoiceReader by character id and index, and every line is handed to AudioManager.PlayVoice
 * under Audio/CASTSFX/. A missing row plays nothing, and since PlayVoice drops the voice in
 * progress, each new line cuts off the previous one.
 */
using static g.txt.TXTFactory;
using legend.battle.logic;

public class CastManager
{
    private static CastManager instance;
    public int victoryCastId = 0;
    public CastManager()
    {
    }

    public static CastManager GetInstance()
    {
        if (instance == null)
        {
            instance = new CastManager();
        }
        return instance;
    }

    public void PlaySkillCast(int charId, int skillIndex)
    {
        TXTvoice skillVoice = SkillVoiceReader.GetInstance().GetTable(charId, skillIndex);
        PlayBattleCast(skillVoice);
    }

    public void PlayVictoryCast()
    {
        // Victory lines use row 0 of the character in victoryCastId, which is public and starts at
        // 0.
        TXTvoice skillVoice = SkillVoiceReader.GetInstance().GetTable(victoryCastId, 0);
        PlayBattleCast(skillVoice);
    }

    public void PlayCharacterEDUCast(int charId)
    {
        TXTvoice skillVoice = SkillVoiceReader.GetInstance().GetTable(charId, 9);
        if (skillVoice != null)
        {
            AudioManager.GetInstance().PlayVoice("Audio/CASTSFX/" + skillVoice.voice);
        }
    }

    /// <summary>
	/// 剧情的语音
	/// </summary>
	/// <param name="name">Name.</param>
    public void PlayStoryCast(string name)
    {
        AudioManager.GetInstance().PlayVoice("Audio/CASTSFX/Story/" + name);
    }

    private void PlayBattleCast(TXTvoice skillVoice)
    {
        if (skillVoice != null)
        {
            AudioManager.GetInstance().PlayVoice("Audio/CASTSFX/" + skillVoice.voice);
        }
    }
}
