/*
 * Plays music, one-shot sounds, looping sounds and voices by creating a child GameObject with an
 * AudioSource for each clip under this component. The child's name, "AudioMusic::" or
 * "AudioSound::" plus the clip name, is the only registry: the duplicate checks, IsPlaying, the
 * stop methods and the mute and volume setters find sources by scanning these children. One music
 * source is kept in currentMusic, and a new track replaces it. One-shot sounds and voices destroy
 * themselves after a delay, while looping sounds stay until stopped. Volumes are read from
 * UserData in Awake and written back by the setters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{


    public bool bMuteSound;
    public bool bMuteMusic;
    public float soundVolume = 1.0f;
    public float musicVolume = 1.0f;
    public float voiceVolume = 1.0f;
    public List<string> playingSlist = new List<string>();
    private float sTime;
    /// <summary>
    /// The saved volumes from UserData become the starting levels for every source created
    /// afterwards.
    /// </summary>
    public void Awake()
    {
        soundVolume = UserData.GetInstance().seValue;
        musicVolume = UserData.GetInstance().bgmValue;
        voiceVolume = UserData.GetInstance().voiceValue;
    }

    /// <summary>
    /// Prefers the component on the LegendRoot object; otherwise it uses or adds one on the main
    /// camera's object, so it does not return null as long as a main camera exists.
    /// </summary>
    public static AudioManager GetInstance()
    {
        AudioManager am = null;
        if (LegendRoot.GetInstance() != null)
        {
            am = LegendRoot.GetInstance().GetComponent<AudioManager>();
        }
        if (am == null)
        {
            am = Camera.main.GetComponent<AudioManager>();
            if (am == null)
            {
                am = Camera.main.gameObject.AddComponent<AudioManager>();
            }
        }

        return am;
    }
    /// <summary>
    /// The music source being kept alive; PlayMusic compares against it and destroys it before
    /// starting another track.
    /// </summary>
    private AudioSource currentMusic;
    public AudioClip LoadMusic(string name)
    {
        return Util3D.CreateAudioClip(name);
    }

    public AudioClip LoadSound(string name)
    {
        return Util3D.CreateAudioClip(name);
    }
    /// <summary>
    /// Asking for the clip already playing returns the running source without restarting it. A
    /// destroyed source compares equal to null in Unity, so after StopMusic the next call builds a
    /// new one.
    /// </summary>
    public AudioSource PlayMusic(string name)
    {
        AudioClip clip = LoadMusic(name);
        //BGM 

        if (currentMusic != null)
        {
            //在播放，且相同
            if (currentMusic.clip.name.Equals(clip.name))
            {
                return currentMusic;
            }

            //在播放，不同
            if (currentMusic != null)
            {
                Destroy(currentMusic.gameObject);
            }
        }

        GameObject obj = new GameObject("AudioMusic::" + clip.name);
        obj.transform.parent = transform;
        obj.transform.position = transform.position;
        AudioSource source = obj.AddComponent(typeof(AudioSource)) as AudioSource;
        source.clip = clip;
        source.loop = true;
        // Tracks whose name contains M2 or M3 are scaled by soundpercent, e.g. musicVolume 0.8 and
        // soundpercent 0.5 give 0.4; with the initial soundpercent of 1 they play at musicVolume.
        if(name.Contains("M2")|| name.Contains("M3"))
        {
            source.volume = musicVolume*soundpercent;
        }
        else
        {
            source.volume = musicVolume;
        }
        source.playOnAwake = false;
        source.mute = bMuteMusic;
        source.Play();
        currentMusic = source;
        return source;
    }

    /// <summary>
    /// Same replace-or-reuse logic as PlayMusic, but the clip comes from Resources.Load with the
    /// given path.
    /// </summary>
    public AudioSource PlayMusicFromResourcesLoad(string name)
    {
        AudioClip clip = Resources.Load(name, typeof(AudioClip)) as AudioClip;
        //BGM 

        if (currentMusic != null)
        {
            //在播放，且相同
            if (currentMusic.clip.name.Equals(clip.name))
            {
                return currentMusic;
            }

            //在播放，不同
            if (currentMusic != null)
            {
                Destroy(currentMusic.gameObject);
            }
        }

        GameObject obj = new GameObject("AudioMusic::" + clip.name);
        obj.transform.parent = transform;
        obj.transform.position = transform.position;
        AudioSource source = obj.AddComponent(typeof(AudioSource)) as AudioSource;
        source.clip = clip;
        source.loop = true;
        if (name.Contains("M2") || name.Contains("M3"))
        {
            source.volume = musicVolume * soundpercent;
        }
        else
        {
            source.volume = musicVolume;
        }
        source.playOnAwake = false;
        source.mute = bMuteMusic;
        source.Play();
        currentMusic = source;
        return source;
    }

    /// <summary>
    /// The object made here is destroyed after one clip length; the clip is not unloaded.
    /// </summary>
    public void PlaySoundFromResourcesLoad(string name)
    {
        AudioClip clip = Resources.Load(name, typeof(AudioClip)) as AudioClip;
        if (clip != null)
        {
            GameObject obj = new GameObject("AudioSound::" + clip.name);
            obj.transform.parent = transform;
            obj.transform.position = transform.position;
            AudioSource source = obj.AddComponent(typeof(AudioSource)) as AudioSource;
            source.clip = clip;
            source.volume = soundVolume;
            source.pitch = 1.0f;
            source.Play();
            source.playOnAwake = false;
            source.mute = bMuteSound;
            source.loop = false;
            Destroy(obj, clip.length);
        }
    }


    /// <summary>
    /// Returns the track length in seconds so callers can time what follows; the track itself still
    /// loops.
    /// </summary>
    public float PlayMusicSingle(string name)
    {
        AudioSource source = PlayMusic(name);
        return source.clip.length;
    }

    /// <summary>
    /// Skips the call when a sound child with this clip's name already exists, so this method never
    /// overlaps one clip with itself; LoadMusic uses the same loader as LoadSound.
    /// </summary>
    public void PlaySoundSingle(string name)
    {
        AudioClip clip = LoadMusic(name);

        foreach (Transform child in transform)
        {
            if (child.name.Equals("AudioSound::" + clip.name))
            {
                return;
            }
        }
        StartCoroutine(PlaySoundCoroutine(name));
    }
    /// <summary>
    /// Same duplicate check as PlaySoundSingle, then starts a looping sound that stays until
    /// StopSound removes it.
    /// </summary>
    public void PlaySoundSingleLoop(string name)
    {
        AudioClip clip = LoadMusic(name);

        foreach (Transform child in transform)
        {
            if (child.name.Equals("AudioSound::" + clip.name))
            {
                return;
            }
        }
        PlaySoundLoop(name);
    }
    /// <summary>
    /// The argument is compared with the clip-name part of each child's name, so it matches any
    /// live sound or voice object with that clip.
    /// </summary>
    public bool IsPlaying(string name)
    {
        foreach (Transform child in transform)
        {
            if (child.name.Equals("AudioSound::" + name))
            {
                return true;
            }
        }
        return false;
    }
    public bool IsMusicPlaying(string name)
    {
        foreach (Transform child in transform)
        {
            if (child.name.Equals("AudioMusic::" + name))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Same duplicate check by clip name, then plays at a world position through PlaySoundAt.
    /// </summary>
    public void PlaySoundSingleAt(string name, Vector3 pos)
    {
        AudioClip clip = LoadMusic(name);

        foreach (Transform child in transform)
        {
            if (child.name.Equals("AudioSound::" + clip.name))
            {
                return;
            }
        }
        PlaySoundAt(name, pos);
    }

    /// <summary>
    /// Unlike the other sound methods, the source sits at pos with linear rolloff; its object is
    /// destroyed after one clip length.
    /// </summary>
    public void PlaySoundAt(string name, Vector3 pos)
    {
        AudioClip clip = LoadSound(name);
        GameObject obj = new GameObject("AudioSound::" + clip.name);
        obj.transform.parent = transform;
        obj.transform.position = pos;
        AudioSource source = obj.AddComponent(typeof(AudioSource)) as AudioSource;
        source.clip = clip;
        source.volume = soundVolume;
        source.Play();
        source.rolloffMode = AudioRolloffMode.Linear;
        source.playOnAwake = false;
        source.mute = bMuteSound;
        Destroy(obj, clip.length);
    }

    public void PlaySound(string name)
    {
        StartCoroutine(PlaySoundCoroutine(name));
    }

    /// <summary>
    /// The name is listed in playingSlist and the start time kept in sTime for IsPlayingSound.
    /// List.Remove takes out one occurrence, so overlapping plays of one name keep it listed until
    /// the last of them finishes.
    /// </summary>
    public IEnumerator PlaySoundCoroutine(string name)
    {
        playingSlist.Add(name);
        sTime = Time.time;
        AudioClip clip = LoadSound(name);
        if (clip != null)
        {
            GameObject obj = new GameObject("AudioSound::" + clip.name);
            obj.transform.parent = transform;
            obj.transform.position = transform.position;
            AudioSource source = obj.AddComponent(typeof(AudioSource)) as AudioSource;
            source.clip = clip;
            source.volume = soundVolume;
            source.pitch = 1.0f;
            source.Play();
            source.playOnAwake = false;
            source.mute = bMuteSound;
            source.loop = false;
            // Waits twice the clip length in real time; e.g. a 1.5 s clip
            // stays 3 s before it is destroyed and unloaded.
            yield return new WaitForSecondsRealtime(clip.length * 2);
            Destroy(obj);
            // The clip asset is unloaded only after its object is destroyed.
            Resources.UnloadAsset(clip);
        }
        playingSlist.Remove(name);
    }
    /// <summary>
    /// True only when name, prefixed with "Audio/", is in playingSlist and time is under 0.1 s
    /// after the latest start; e.g. with sTime 10.0, time 10.05 gives true and 10.2 gives false.
    /// sTime is shared with voices, so any later sound or voice start moves the window.
    /// </summary>
    public bool IsPlayingSound(string name, float time)
    {
        if (!playingSlist.Contains("Audio/" + name))
        {
            return false;
        }
        if (time - sTime < 0.1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The looping source is not destroyed here; StopSound removes it.
    /// </summary>
    public void PlaySoundLoop(string name)
    {
        AudioClip clip = LoadSound(name);
        GameObject obj = new GameObject("AudioSound::" + clip.name);
        obj.transform.parent = transform;
        obj.transform.position = transform.position;
        AudioSource source = obj.AddComponent(typeof(AudioSource)) as AudioSource;
        source.clip = clip;
        source.volume = soundVolume;
        source.loop = true;
        source.Play();
        source.playOnAwake = false;
        source.mute = bMuteSound;
    }
    public void CloseCurrentVoice()
    {
        if (m_CurrentVoice != null)
        {
            Destroy(m_CurrentVoice);
            Resources.UnloadAsset(m_CurrentClip);
        }
    }
    /// <summary>
    /// Voice object and clip from the latest PlayVoice call, shared with CloseCurrentVoice and with
    /// the next voice.
    /// </summary>
    private GameObject m_CurrentVoice;
    private AudioClip m_CurrentClip;
    /// <summary>
    /// Name of the voice in progress, or empty when there is none; a non-empty value makes the next
    /// PlayVoiceCoroutine remove the current voice first.
    /// </summary>
    public string voice = string.Empty;
    public void PlayVoice(string name)
    {
        StartCoroutine(PlayVoiceCoroutine(name));
    }
    public IEnumerator PlayVoiceCoroutine(string name)
    {
        if (voice != string.Empty)
        {
            Destroy(m_CurrentVoice);
            Resources.UnloadAsset(m_CurrentClip);
            // After this one-frame wait the destroyed voice object no longer exists when the new
            // one is created.
            yield return 0;
        }
        voice = name;

        sTime = Time.time;

        m_CurrentClip = LoadSound(name);
        if (m_CurrentClip != null)
        {
            m_CurrentVoice = new GameObject("AudioSound::" + m_CurrentClip.name);
            m_CurrentVoice.transform.parent = transform;
            m_CurrentVoice.transform.position = transform.position;
            AudioSource source = m_CurrentVoice.AddComponent(typeof(AudioSource)) as AudioSource;
            source.clip = m_CurrentClip;
            source.volume = voiceVolume;
            source.Play();
            source.playOnAwake = false;
            source.mute = bMuteSound;
            source.loop = false;
            // Local copies keep this coroutine pointing at its own object and clip, so when a
            // later voice replaces the fields the delayed cleanup below does not remove the newer
            // voice.
            GameObject tempVoice = m_CurrentVoice;
            AudioClip tempClip = m_CurrentClip;
            yield return new WaitForSecondsRealtime(m_CurrentClip.length * 2);
            Destroy(tempVoice);
            Resources.UnloadAsset(tempClip);
        }
        voice = string.Empty;
    }

    /// <summary>
    /// Matching children are gathered first and destroyed in a second loop.
    /// </summary>
    public void StopMusic()
    {
        ArrayList list = new ArrayList();

        foreach (Transform child in transform)
        {
            if (child.name.StartsWith("AudioMusic::"))
            {
                list.Add(child.gameObject);
            }
        }
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            Destroy(((GameObject)list[i]));
        }
    }

    public void StopSound()
    {
        ArrayList list = new ArrayList();

        foreach (Transform child in transform)
        {
            if (child.name.StartsWith("AudioSound::"))
            {
                list.Add(child.gameObject);
            }
        }
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            Destroy(((GameObject)list[i]));
        }
    }

    /// <summary>
    /// Only exact matches of "AudioSound::" plus the argument are removed, so the argument must
    /// equal the clip-name part of the object's name.
    /// </summary>
    public void StopSound(string name)
    {
        ArrayList list = new ArrayList();

        foreach (Transform child in transform)
        {
            if (child.name.StartsWith("AudioSound::") &&
                child.name.Equals("AudioSound::" + name))
            {
                list.Add(child.gameObject);
            }
        }
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            Destroy(((GameObject)list[i]));
        }
    }

    /// <summary>
    /// Stores the flag for sources made later and applies it to every live sound child; voices
    /// share the AudioSound:: prefix, so they are muted too.
    /// </summary>
    public void SetSoundMute(bool bMute)
    {
        bMuteSound = bMute;

        ArrayList list = new ArrayList();

        foreach (Transform child in transform)
        {
            if (child.name.StartsWith("AudioSound::"))
            {
                list.Add(child.gameObject);
            }
        }
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject obj = (GameObject)list[i];
            AudioSource source = obj.GetComponent(typeof(AudioSource)) as AudioSource;
            source.mute = bMute;
        }
    }

    /// <summary>
    /// Also mutes a scene object named MenuMusic, found by name, which is not one of this
    /// component's children.
    /// </summary>
    public void SetMusicMute(bool bMute)
    {
        bMuteMusic = bMute;

        ArrayList list = new ArrayList();

        foreach (Transform child in transform)
        {
            if (child.name.StartsWith("AudioMusic::"))
            {
                list.Add(child.gameObject);
            }
        }
        GameObject menuMusic = GameObject.Find("MenuMusic");
        if (menuMusic != null)
        {
            AudioSource ass = menuMusic.GetComponent(typeof(AudioSource)) as AudioSource;
            ass.mute = bMute;
        }
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject obj = (GameObject)list[i];
            AudioSource source = obj.GetComponent(typeof(AudioSource)) as AudioSource;
            source.mute = bMute;
        }
    }

    /// <summary>
    /// Factor applied to music tracks whose name contains M2 or M3 in PlayMusic and
    /// PlayMusicFromResourcesLoad; it starts at 1.
    /// </summary>
    float soundpercent=1;
    /// <summary>
    /// Saves to UserData and sets every live sound child to volume, voices included, since they
    /// share the AudioSound:: prefix.
    /// </summary>
    public void SetSoundVolume(float volume)
    {
        UserData.GetInstance().seValue = volume;
        soundVolume = volume;

        ArrayList list = new ArrayList();

        foreach (Transform child in transform)
        {
            if (child.name.StartsWith("AudioSound::"))
            {
                list.Add(child.gameObject);
            }
        }
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject obj = (GameObject)list[i];
            AudioSource source = obj.GetComponent(typeof(AudioSource)) as AudioSource;
            source.volume = volume;
        }
    }

    /// <summary>
    /// Live music sources and MenuMusic get the raw volume, without the soundpercent factor that
    /// PlayMusic applies to M2 and M3 tracks.
    /// </summary>
    public void SetMusicVolume(float volume)
    {
        UserData.GetInstance().bgmValue = volume;
        musicVolume = volume;

        ArrayList list = new ArrayList();

        foreach (Transform child in transform)
        {
            if (child.name.StartsWith("AudioMusic::"))
            {
                list.Add(child.gameObject);
            }
        }
        GameObject menuMusic = GameObject.Find("MenuMusic");
        if (menuMusic != null)
        {
            AudioSource ass = menuMusic.GetComponent(typeof(AudioSource)) as AudioSource;
            ass.volume = volume;
        }
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject obj = (GameObject)list[i];
            AudioSource source = obj.GetComponent(typeof(AudioSource)) as AudioSource;
            source.volume = volume;
        }
    }
    /// <summary>
    /// Only stored: voices already playing keep their volume, and the next PlayVoice uses the new
    /// value.
    /// </summary>
    public void SetVoiceVolume(float volume)
    {
        UserData.GetInstance().voiceValue = volume;
        voiceVolume = volume;
    }
}
