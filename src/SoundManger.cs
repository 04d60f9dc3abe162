/*
 * Plays sound through three AudioSources on one GameObject, which m_Init creates on first use: one
 * for background music, one for looping sounds, one for one-shot effects. The music switch
 * controls music. The sound switch controls both the looping channel and the one-shots. One-shots
 * are also dropped while the pause flag set by m_PaseSound is on.
 */
using UnityEngine;

//  声音管理：背景音乐, 另一路循环声音(发动机, 加速), 音效
//  音乐开关和音效开关存在 PlayerPrefs 里, 重新启动后依然有效
public static class SoundManger
{
    private static GameObject m_Obj;
    private static AudioSource m_Music;      //背景音乐
    private static AudioSource m_Another;    //发动机等循环声音
    private static AudioSource m_Sound;      //音效
    private static bool m_bPause;            //暂停中不播放音效

    public static bool isMusicEnabled
    {
        // A missing key reads as 1, so music and sound start enabled on a fresh install.
        get { return PlayerPrefs.GetInt("moto_music_enable", 1) == 1; }
        set { PlayerPrefs.SetInt("moto_music_enable", value ? 1 : 0); }
    }

    public static bool isButtonSound
    {
        get { return PlayerPrefs.GetInt("moto_sound_enable", 1) == 1; }
        set { PlayerPrefs.SetInt("moto_sound_enable", value ? 1 : 0); }
    }

    private static void m_Init()
    {
        if (m_Obj != null)
            return;
        m_Obj = new GameObject("SoundManger");
        m_Music = m_Obj.AddComponent<AudioSource>();
        m_Another = m_Obj.AddComponent<AudioSource>();
        m_Sound = m_Obj.AddComponent<AudioSource>();
    }

    private static void m_Play(AudioSource source, string name, bool loop, float volume, bool enable)
    {
        source.clip = Resources.Load<AudioClip>(name);
        source.loop = loop;
        source.volume = volume;
        // When the switch is off, the clip is still loaded and configured; for music, this lets a
        // later m_resumeMusic play it.
        if (enable)
            source.Play();
    }

    public static void m_playOneShot(string name, float volume = 1f)
    {
        m_Init();
        // m_Init runs first, so the sources exist even when nothing is played.
        if (!isButtonSound || m_bPause)
            return;
        m_Sound.volume = volume;
        m_Sound.PlayOneShot(Resources.Load<AudioClip>(name));
    }

    public static void m_playMusic(string name, bool loop, float volume)
    {
        m_Init();
        m_Play(m_Music, name, loop, volume, isMusicEnabled);
    }

    public static void m_pauseMusic()
    {
        m_Init();
        m_Music.Pause();
    }

    public static void m_resumeMusic()
    {
        m_Init();
        if (isMusicEnabled)
            m_Music.Play();
    }

    public static void m_playAnotherMusic(string name, bool loop, float volume)
    {
        m_Init();
        m_Play(m_Another, name, loop, volume, isButtonSound);
    }

    public static void m_StopAnotherMusic()
    {
        m_Init();
        m_Another.Stop();
    }

    public static void PauseAnotherMusic()
    {
        m_Init();
        m_Another.Pause();
    }

    public static void m_PaseSound()
    {
        m_Init();
        m_bPause = true;
        // Pausing the source halts clips already playing, and the flag blocks new one-shots.
        m_Sound.Pause();
    }

    public static void m_PlaySound()
    {
        // Only clears the flag, so later one-shots play again; it does not touch the source
        // itself.
        m_bPause = false;
    }

    //  保存开关 (开关的值已经写进 PlayerPrefs, 这里写到磁盘)
    public static void m_SaveEnble()
    {
        PlayerPrefs.Save();
    }
}
