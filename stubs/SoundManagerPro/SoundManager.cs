// Stand-in for Sound Manager Pro (SoundManager): no audio device; logs each request and keeps the song playing, volumes, mute, cross-fade and ignore-level-load; clips are placeholder AudioClips, the sound effects listed in Resources "Sounds/SFX".
using System;
using System.Collections.Generic;
using UnityEngine;

public enum SoundDuckingSetting
{
  OnlyDuckMusic
}

public class SoundManager : MonoBehaviour
{
  private const string SFX_RESOURCE = "Sounds/SFX";

  public delegate void SongCallBack();

  // Raised once, when the SoundManager has started; the handlers are then let go.
  public static event Action OnInitialized;

  public static SoundManager Instance { get; private set; }

  private SoundManagerSFX mSFX;
  private float mVolumeMusic = 1f;
  private bool mMuted;
  private float mCrossDuration;
  private bool mIgnoreLevelLoad;
  private AudioClip mSong;
  private bool mSongLoops;
  private SongCallBack mSongEnded;
  private float mSongTime;

  void Awake()
  {
    Instance = this;
    DontDestroyOnLoad(gameObject);
    mSFX = Resources.Load<SoundManagerSFX>(SFX_RESOURCE);
  }

  void Start()
  {
    Action initialized = OnInitialized;
    OnInitialized = null;
    if (initialized != null)
    {
      initialized();
    }
  }

  // A song that does not loop ends after its clip's length in real time, then calls its callback.
  void Update()
  {
    if (mSong == null || mSongLoops)
    {
      return;
    }
    mSongTime += Time.unscaledDeltaTime;
    if (mSongTime >= mSong.length)
    {
      SongCallBack ended = mSongEnded;
      mSong = null;
      mSongEnded = null;
      if (ended != null)
      {
        ended();
      }
    }
  }

  public void Init()
  {
    Debug.Log("SoundManager.Init");
  }

  public static void SetCrossDuration(float duration)
  {
    Instance.mCrossDuration = duration;
  }

  public static float GetVolumeMusic()
  {
    return Instance.mVolumeMusic;
  }

  public static void SetVolumeMusic(float volume)
  {
    Instance.mVolumeMusic = Mathf.Clamp01(volume);
  }

  public static void Mute(bool toggle)
  {
    Debug.Log("SoundManager.Mute: " + toggle);
    Instance.mMuted = toggle;
  }

  public static bool IsMuted()
  {
    return Instance.mMuted;
  }

  public static void SetIgnoreLevelLoad(bool ignore)
  {
    Instance.mIgnoreLevelLoad = ignore;
  }

  // ---- sound effects ----

  public static AudioClip Load(string clipName)
  {
    if (clipName != null)
    {
      foreach (AudioClip clip in Instance.mSFX.clips)
      {
        if (clip.name == clipName) return clip;
      }
    }
    Debug.LogWarning("SoundManager.Load: no SFX " + clipName);
    return null;
  }

  public static AudioClip LoadFromGroup(string groupName)
  {
    List<AudioClip> group;
    if (groupName == null || !Instance.mSFX.groups.TryGetValue(groupName, out group) || group.Count == 0)
    {
      Debug.LogWarning("SoundManager.LoadFromGroup: no SFX group " + groupName);
      return null;
    }
    return group[UnityEngine.Random.Range(0, group.Count)];
  }

  public static void PlaySFX(string clipName)
  {
    PlaySFX(Load(clipName));
  }

  public static void PlaySFX(AudioClip clip)
  {
    if (clip == null)
    {
      Debug.Log("SoundManager.PlaySFX: nothing");
      return;
    }
    Debug.Log("SoundManager.PlaySFX: " + clip.name + (Instance.mMuted ? " (muted)" : ""));
  }

  /// <summary>
  /// Only clipName and the ducking values are used: looping, delay, volume, pitch and location are
  /// ignored and runOnEndFunction never runs. Sound Manager Pro plays the clip with them and calls
  /// runOnEndFunction at the end.
  /// </summary>
  public static void PlaySFX(string clipName, bool looping, float delay, float volume, float pitch, Vector3 location, SongCallBack runOnEndFunction, SoundDuckingSetting duckingSetting, float duckVolume, float duckPitch)
  {
    PlaySFX(Load(clipName));
    Debug.Log("SoundManager: " + duckingSetting + " to " + duckVolume);
  }

  /// <summary>
  /// cappedID is ignored, so every call plays; Sound Manager Pro limits how many sounds with one
  /// capped ID play at once.
  /// </summary>
  public static void PlayCappedSFX(AudioClip clip, string cappedID)
  {
    PlaySFX(clip);
  }

  public static void PlayCappedSFX(string clipName, string cappedID)
  {
    PlaySFX(Load(clipName));
  }

  // ---- music ----

  public static void Play(AudioClip song, bool loop)
  {
    Play(song, loop, null);
  }

  public static void Play(AudioClip song, bool loop, SongCallBack runOnEndFunction)
  {
    Debug.Log("SoundManager.Play: " + (song == null ? "nothing" : song.name) + (Instance.mCrossDuration > 0f ? " (cross-fade " + Instance.mCrossDuration + " s)" : ""));
    Instance.SetSong(song, loop, runOnEndFunction);
  }

  public static void PlayImmediately(AudioClip song, bool loop)
  {
    Debug.Log("SoundManager.PlayImmediately: " + (song == null ? "nothing" : song.name));
    Instance.SetSong(song, loop, null);
  }

  public static AudioClip GetCurrentSong()
  {
    return Instance.mSong;
  }

  private void SetSong(AudioClip song, bool loop, SongCallBack runOnEndFunction)
  {
    if (song == null)
    {
      return;
    }
    mSong = song;
    mSongLoops = loop;
    mSongEnded = runOnEndFunction;
    mSongTime = 0f;
  }
}

// The sound effects the SoundManager holds: single clips by name, and groups of clips.
internal class SoundManagerSFX : ScriptableObject
{
  public List<AudioClip> clips = new List<AudioClip>();
  public Dictionary<string, List<AudioClip>> groups = new Dictionary<string, List<AudioClip>>();
}
