using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// The player's settings: sound, music, screen shake, voice chat channels, picture quality and
/// which skills auto-fight leaves out. They are kept in PlayerPrefs.
/// </summary>
public class SetWindowManager : BaseUIWindowManager
{
    private static SetWindowManager instance;
    private SetEffectInfo info;

    /// <summary>
    /// Skills auto-fight leaves out (value 1) per skill id, for skill layout 0 and layout 1.
    /// </summary>
    public Dictionary<int, int> skillAutoInfo1 = new Dictionary<int, int>();
    public Dictionary<int, int> skillAutoInfo2 = new Dictionary<int, int>();

    public static SetWindowManager GetInstance()
    {
        if (instance == null)
        {
            instance = new SetWindowManager();
            instance.VInit();
        }
        return instance;
    }

    /// <summary>
    /// music and musicEffect are 1 when switched off; the speech switches default to on.
    /// </summary>
    public SetEffectInfo Info
    {
        get
        {
            if (info == null)
            {
                info = new SetEffectInfo();
                info.music = (byte)PlayerPrefs.GetInt("SetMusic", 0);
                info.musicEffect = (byte)PlayerPrefs.GetInt("SetMusicEffect", 0);
                info.quake = PlayerPrefs.GetInt("SetQuake", 0) == 1;
                info.worldSpeechOnOff = PlayerPrefs.GetInt("SetWorldSpeech", 1) == 1;
                info.jiaZuSpeechOnOff = PlayerPrefs.GetInt("SetJiaZuSpeech", 1) == 1;
                info.teamSpeechOnOff = PlayerPrefs.GetInt("SetTeamSpeech", 1) == 1;
            }
            return info;
        }
    }

    /// <summary>
    /// The saved picture quality level; the current level when none is saved.
    /// </summary>
    public int GetPictureEffect()
    {
        return PlayerPrefs.GetInt("SetPictureEffect", TQualitySetting.CurrQualityLevel);
    }

    /// <summary>
    /// Switches music off (1) or on (0) and saves it.
    /// </summary>
    public void ChangeVoice(int music)
    {
        Info.music = (byte)music;
        PlayerPrefs.SetInt("SetMusic", music);
    }

    /// <summary>
    /// The skill layouts changed: auto-fight builds its skill list again.
    /// </summary>
    public void GetSkillISChanged()
    {
        AutoFightManager.Instance.RefreshSkillList();
    }
}
