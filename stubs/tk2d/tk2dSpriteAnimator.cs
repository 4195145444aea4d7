// Stand-in for 2D Toolkit (tk2d): the sprite animator, playing its clips on the sprite of its object.
using System;
using UnityEngine;

// Play shows the clip's first frame; Update then moves on at the clip's fps, setting the sprite id of
// each frame entered. Entering a frame with an eventInfo raises AnimationEventTriggered; a clip that
// does not loop stops on its last frame and raises AnimationCompleted.
[RequireComponent(typeof(tk2dBaseSprite))]
public class tk2dSpriteAnimator : MonoBehaviour
{
  public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
  // The clip Play() plays before any other has played, by name; empty for the first clip.
  public string defaultClip = "";
  // Plays the default clip at Start.
  public bool playAutomatically;

  public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
  public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

  [NonSerialized] private tk2dSpriteAnimationClip _mClip;
  [NonSerialized] private int _mFramesEntered;
  [NonSerialized] private double _mTime;
  [NonSerialized] private bool _mPlaying;
  [NonSerialized] private bool _mPaused;
  [NonSerialized] private int _mPlayCount;

  // Null until the first Play.
  public tk2dSpriteAnimationClip CurrentClip
  {
    get { return _mClip; }
  }

  public tk2dBaseSprite Sprite
  {
    get { return GetComponent<tk2dBaseSprite>(); }
  }

  public tk2dSpriteAnimationClip GetClipByName(string clipName)
  {
    if (clips == null) return null;
    foreach (tk2dSpriteAnimationClip clip in clips)
    {
      if (clip != null && clip.name == clipName) return clip;
    }
    return null;
  }

  // Plays the current or last played clip, or the default clip before any has played.
  public void Play()
  {
    tk2dSpriteAnimationClip clip = _mClip != null ? _mClip : string.IsNullOrEmpty(defaultClip) ? (clips != null && clips.Length > 0 ? clips[0] : null) : GetClipByName(defaultClip);
    if (clip == null) Debug.LogWarning("tk2dSpriteAnimator: " + name + " has no default clip");
    else Play(clip);
  }

  public void Play(string clipName)
  {
    tk2dSpriteAnimationClip clip = GetClipByName(clipName);
    if (clip == null) Debug.LogWarning("tk2dSpriteAnimator: " + name + " has no clip " + clipName);
    else Play(clip);
  }

  public void Play(tk2dSpriteAnimationClip clip)
  {
    if (clip == null) return;
    _mClip = clip;
    _mFramesEntered = 0;
    _mTime = 0;
    _mPlaying = true;
    _mPaused = false;
    int play = ++_mPlayCount;
    if (clip.frames != null && clip.frames.Length > 0) EnterFrame(0, play);
  }

  // Holds the current frame until the next Play.
  public void Pause()
  {
    _mPaused = true;
  }

  private void Start()
  {
    if (playAutomatically && _mClip == null) Play();
  }

  private void Update()
  {
    tk2dSpriteAnimationClip clip = _mClip;
    if (clip == null || !_mPlaying || _mPaused) return;
    int count = clip.frames == null ? 0 : clip.frames.Length;
    if (count == 0 || clip.fps <= 0f) return;
    int play = _mPlayCount;
    _mTime += Time.deltaTime;
    int due = (int)Math.Floor(_mTime * clip.fps + 1e-6);
    while (_mFramesEntered < due)
    {
      _mFramesEntered++;
      if (!clip.loop && _mFramesEntered >= count)
      {
        _mPlaying = false;
        if (AnimationCompleted != null) AnimationCompleted(this, clip);
        return;
      }
      if (!EnterFrame(_mFramesEntered % count, play)) return;
    }
  }

  // Shows a frame and raises its event; false once a handler has paused or played another clip.
  private bool EnterFrame(int index, int play)
  {
    tk2dSpriteAnimationFrame frame = _mClip.frames[index];
    if (frame == null) return true;
    tk2dBaseSprite sprite = Sprite;
    if (sprite != null) sprite.SetSprite(frame.spriteCollection, frame.spriteId);
    if (!string.IsNullOrEmpty(frame.eventInfo) && AnimationEventTriggered != null) AnimationEventTriggered(this, _mClip, index);
    return play == _mPlayCount && _mPlaying && !_mPaused;
  }
}
