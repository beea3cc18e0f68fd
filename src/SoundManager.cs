using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Master;

/// <summary>
/// Plays the sounds of the sound list (master data "sound_list") by name: one BGM at a time,
/// SEs side by side, one voice at a time, each at its volume setting (0 to 1). The clips come
/// from the content store.
/// </summary>
public class SoundManager : MonoAutoSingleton<SoundManager>
{
    public Dictionary<ExcelSoundLists.VOLUME_TYPE, float> DefaultVolumes = new Dictionary<ExcelSoundLists.VOLUME_TYPE, float>
    {
        { ExcelSoundLists.VOLUME_TYPE.BGM, 0.5f },
        { ExcelSoundLists.VOLUME_TYPE.SE, 0.5f },
        { ExcelSoundLists.VOLUME_TYPE.VOICE, 0.5f },
    };

    public float VolumeBgm = 0.5f;
    public float VolumeSe = 0.5f;
    public float VolumeVoice = 0.5f;
    public bool MuteFlag;
    /// <summary>
    /// The share of its volume the BGM keeps while squeezed; 1 is no squeeze.
    /// </summary>
    public float squeezeBGMVolume = 1f;

    private Dictionary<string, SoundList> soundLists = new Dictionary<string, SoundList>();
    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
    private SoundInfo bgm;
    private SoundInfo voice;
    private List<SoundInfo> ses = new List<SoundInfo>();

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        bgm = makeChannel("BGM");
        voice = makeChannel("VOICE");
    }

    private SoundInfo makeChannel(string name)
    {
        var go = new GameObject(name);
        go.transform.parent = transform;
        var info = go.AddComponent<SoundInfo>();
        info.Setup();
        return info;
    }

    /// <summary>
    /// Reads the sound list again.
    /// </summary>
    public void Bind()
    {
        soundLists = PbFile.ReadPbListFiles(SoundList.DefaultInstance, "sound_list").ToDictionary(s => s.Name);
        clips.Clear();
    }

    public SoundList GetSoundList(string name)
    {
        SoundList list;
        return name != null && soundLists.TryGetValue(name, out list) ? list : null;
    }

    /// <summary>
    /// Answers with the sound's clip, or null when its file is not in the content store; never
    /// within the call.
    /// </summary>
    public void LoadAudioClipAsync(SoundList soundData, Action<AudioClip> callback)
    {
        StartCoroutine(loadAudioClip(soundData, callback));
    }

    private IEnumerator loadAudioClip(SoundList soundData, Action<AudioClip> callback)
    {
        yield return null;
        callback(loadClip(soundData));
    }

    private AudioClip loadClip(SoundList soundData)
    {
        AudioClip clip;
        if (!clips.TryGetValue(soundData.Filename, out clip))
        {
            if (_G.Cfs == null || !_G.Cfs.Exists(soundData.Filename))
            {
                return null;
            }
            clip = new AudioClip { name = soundData.Name };
            clips[soundData.Filename] = clip;
        }
        return clip;
    }

    /// <summary>
    /// Loads the clips of every listed sound whose file is here, so the scene's first sounds
    /// start at once.
    /// </summary>
    public void PreloadAsync(string sceneName)
    {
        StartCoroutine(preload());
    }

    private IEnumerator preload()
    {
        foreach (var soundData in soundLists.Values.ToList())
        {
            loadClip(soundData);
            yield return null;
        }
    }

    private static void play(string name)
    {
        SoundList list = Instance.GetSoundList(name);
        if (list == null)
        {
            Debug.LogWarning("SoundManager: no sound " + name);
            return;
        }
        switch (ExcelSoundLists.overlayType(list.OverlapType))
        {
            case ExcelSoundLists.OVERLAP_TYPE.BGM:
                Instance.bgm.PlayClip(list);
                break;
            case ExcelSoundLists.OVERLAP_TYPE.VOICE:
                Instance.voice.PlayClip(list);
                break;
            default:
                Instance.freeSe().PlayClip(list);
                break;
        }
    }

    private SoundInfo freeSe()
    {
        foreach (var se in ses)
        {
            if (!se.IsPlaying)
            {
                return se;
            }
        }
        var info = makeChannel("SE" + ses.Count);
        ses.Add(info);
        return info;
    }

    private static IEnumerator playLater(string name, float delay, Action onPlayed)
    {
        yield return new WaitForSeconds(delay);
        play(name);
        if (onPlayed != null)
        {
            onPlayed();
        }
    }

    public static void PlayBGM(string name)
    {
        if (IsPlayBGM(name))
        {
            return;
        }
        play(name);
    }

    public static void PlayBGMdeley(string name, float delay)
    {
        Instance.StartCoroutine(playLater(name, delay, null));
    }

    public static void PlaySE(string name)
    {
        play(name);
    }

    public static void PlaySEdeley(string name, float delay, Action onPlayed = null)
    {
        Instance.StartCoroutine(playLater(name, delay, onPlayed));
    }

    /// <summary>
    /// Plays the sound on the channel of its kind after delay seconds.
    /// </summary>
    public static void Play(string name, float delay)
    {
        Instance.StartCoroutine(playLater(name, delay, null));
    }

    public static bool IsPlayBGM(string name)
    {
        return Instance.bgm.soundName == name && Instance.bgm.IsPlaying;
    }

    public static void StopBGM(float fadeTime = 0f)
    {
        if (fadeTime > 0f)
        {
            FadeoutBGM(fadeTime);
            return;
        }
        Instance.bgm.StopClip();
    }

    /// <summary>
    /// Lowers the BGM to silence over time seconds, then stops it.
    /// </summary>
    public static void FadeoutBGM(float time = 1f)
    {
        Instance.StartCoroutine(Instance.fadeout(time));
    }

    private IEnumerator fadeout(float time)
    {
        AudioSource source = bgm.AudioSource;
        float start = source.volume;
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            source.volume = Mathf.Lerp(start, 0f, t / time);
            yield return null;
        }
        bgm.StopClip();
    }

    public static void StopSE(string name)
    {
        foreach (var se in Instance.ses)
        {
            if (se.soundName == name)
            {
                se.StopClip();
            }
        }
    }

    /// <summary>
    /// Pauses the BGM, or resumes it; resuming with another name plays that one instead.
    /// </summary>
    public static void PauseBGM(bool pause, string name = null)
    {
        SoundInfo bgm = Instance.bgm;
        if (pause)
        {
            bgm.AudioSource.Pause();
        }
        else if (name != null && bgm.soundName != name)
        {
            PlayBGM(name);
        }
        else if (bgm.AudioSource.clip != null)
        {
            bgm.AudioSource.Play();
        }
    }

    public static void ResetSqueeze()
    {
        Instance.bgm.ResetSqueeze();
    }

    public static void SetVolumeBGM(float volume)
    {
        Instance.VolumeBgm = volume;
        Instance.bgm.ChangeVolume();
    }

    public static void SetVolumeSE(float volume)
    {
        Instance.VolumeSe = volume;
        foreach (var se in Instance.ses)
        {
            se.ChangeVolume();
        }
    }

    public static void SetVolumeVOICE(float volume)
    {
        Instance.VolumeVoice = volume;
        Instance.voice.ChangeVolume();
    }

    public static void SetVolume(float volume, ExcelSoundLists.OVERLAP_TYPE type)
    {
        switch (type)
        {
            case ExcelSoundLists.OVERLAP_TYPE.BGM:
                SetVolumeBGM(volume);
                break;
            case ExcelSoundLists.OVERLAP_TYPE.SE:
                SetVolumeSE(volume);
                break;
            case ExcelSoundLists.OVERLAP_TYPE.VOICE:
                SetVolumeVOICE(volume);
                break;
        }
    }
}
