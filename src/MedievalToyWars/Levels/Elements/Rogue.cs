/*
 * Controls a static enemy that cycles between a visible, hittable state and a hidden, untouchable
 * one on fixed timings. Awake shows the first frame of the starting clip, sets vulnerability
 * (which switches the box collider) and schedules the first transition. From then on, the sprite
 * animator's completion callback alternates Hiding→Invisible and Rise→Idle and schedules the next
 * switch each time. Frame events inside the clips play sounds and flip vulnerability at the exact
 * hidden or risen frame. Lateness of each call, with paused time removed, is kept in mDifference
 * and subtracted from the next wait, so the cycle holds its rhythm. On explosion the sprite child
 * is swapped for the other children and a Mecanim dying animation plays.
 */
using System;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Elements.Pieces;
using peldador.Utils;
using peldador.Utils.Pause;
using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements
{
    [RequireComponent(typeof(RandomTimeActionMaker))]
    [RequireComponent(typeof(PausableBehaviour))]
    [RequireComponent(typeof(Animator))]
    public class Rogue : StaticCharacter
    {
        /// <summary>
        /// These are the event info strings matched against tk2d frame events in
        /// OnAnimationEventTriggered.
        /// </summary>
        private const string SWORDS_TRIGGER_INFO = "SWORDS";
        private const string STEALTH_IN_TRIGGER_INFO = "STEALTH_IN";
        private const string STEALTH_OUT_TRIGGER_INFO = "STEALTH_OUT";
        private const string HID_TRIGGER_INFO = "HID";
        private const string ROSE_TRIGGER_INFO = "ROSE";

        #region Editor fields

        [SerializeField]
        private bool _startsVulnerable = true;

        [SerializeField]
        private float _visibleTime;

        [SerializeField]
        private float _invisibleTime;

        #endregion

        #region Private variables

        private Animator mAnimator;
        private tk2dSpriteAnimator mSpriteAnimator;
        private BoxCollider mCollider;

        private SchedulePayload mVisibleStateSchedule;
        private SchedulePayload mInvisibleStateSchedule;

        /// <summary>
        /// True from scheduling a transition until it fires; pause time is tracked only while this
        /// is set.
        /// </summary>
        private bool mIsScheduleRunning;
        /// <summary>
        /// How late the last transition fired past its ideal time, with paused time removed; the
        /// next wait is shortened by it.
        /// </summary>
        private float? mDifference;
        private float? mCallIdealTime;

        /// <summary>
        /// Time.time at which the current pause began; null when not paused.
        /// </summary>
        private float? mPauseTime;
        /// <summary>
        /// Paused time added up during the running schedule. It is consumed and cleared when that
        /// schedule fires.
        /// </summary>
        private float? mPauseDifference;

        #endregion

        #region Properties

        /// <summary>
        /// The collider follows this flag, so a hidden rogue cannot be hit.
        /// </summary>
        private bool IsVulnerable
        {
            get
            {
                return _mIsVulnerable;
            }
            set
            {
                _mIsVulnerable = value;
                mCollider.enabled = value;
            }
        }

        private bool _mIsVulnerable;

        #endregion

        #region Unity

        protected override void Awake()
        {
            base.Awake();

            mIsScheduleRunning = false;

            mCollider = GetComponent<BoxCollider>();

            mAnimator = GetComponent<Animator>();

            mSpriteAnimator = GetComponentInChildren<tk2dSpriteAnimator>();
            mSpriteAnimator.AnimationEventTriggered = OnAnimationEventTriggered;
            mSpriteAnimator.AnimationCompleted = OnSpriteAnimationCompleted;

            // Mecanim starts off so the tk2d sprite animator drives the visible and hidden states.
            // It is enabled only for the dying animation.
            mAnimator.enabled = false;
            mSpriteAnimator.gameObject.SetActive(true);

            // Shows the first frame of the starting clip right away, before the random-time action
            // calls PlayStartAnimation.
            var lClip = mSpriteAnimator.GetClipByName(GetAnimationForState(_startsVulnerable).ToString());
            mSpriteAnimator.Sprite.SetSprite(lClip.frames.First().spriteId);
            var lRandomTimeActionMaker = GetComponent<RandomTimeActionMaker>();
            lRandomTimeActionMaker.DoActionDelegate = PlayStartAnimation;

            var lPausableBehaviour = GetComponent<PausableBehaviour>();
            lPausableBehaviour.PauseStateChanged += OnPauseStateChanged;

            IsVulnerable = _startsVulnerable;

            // A rogue that starts visible hides next; one that starts hidden rises next.
            if (_startsVulnerable)
            {
                ScheduleHidingTransition();
            }
            else
            {
                ScheduleAppearingTransition();
            }
        }
        
        private void OnPauseStateChanged(PausableBehaviour pausableBehaviour)
        {
            //Update the pause state of the schedulers
            if (mVisibleStateSchedule != null)
            {
                mVisibleStateSchedule.Paused = pausableBehaviour.IsPaused;
            }

            if (mInvisibleStateSchedule != null)
            {
                mInvisibleStateSchedule.Paused = pausableBehaviour.IsPaused;
            }

            //Correct the difference counter
            if (mIsScheduleRunning)
            {
                if (pausableBehaviour.IsPaused)
                {
                    // Only the start of the pause is recorded here; the schedule payloads
                    // themselves were paused above.
                    mPauseTime = Time.time;
                }
                else if(mPauseTime != null)
                {
                    // Paused at 10 and resumed at 13, this adds 3 to mPauseDifference. Several
                    // pauses before one firing add up.
                    var lRealTimePaused = Time.time - (float)mPauseTime;

                    if (mPauseDifference != null)
                    {
                        mPauseDifference += lRealTimePaused;
                    }
                    else
                    {
                        mPauseDifference = lRealTimePaused;
                    }

                    mPauseTime = null;
                }
            }
        }

        private void OnAnimationEventTriggered(tk2dSpriteAnimator spriteAnimator, tk2dSpriteAnimationClip clip, int frameIndex)
        {
            string lInfo = clip.frames[frameIndex].eventInfo;

            if (lInfo.Equals(SWORDS_TRIGGER_INFO))
            {
                SoundController.PlayRogueSword();
            }
            else if (lInfo.Equals(STEALTH_IN_TRIGGER_INFO))
            {
                SoundController.PlayRogueStealthIn();
            }
            else if (lInfo.Equals(STEALTH_OUT_TRIGGER_INFO))
            {
                SoundController.PlayRogueStealthOut();
            }
            else if (lInfo.Equals(HID_TRIGGER_INFO))
            {
                // Vulnerability changes at a marked frame inside the hide or rise clip, not at the
                // clip's start or end.
                IsVulnerable = false;
            }
            else if (lInfo.Equals(ROSE_TRIGGER_INFO))
            {
                IsVulnerable = true;
            }
        }

        #endregion

        #region Overriden methods

        protected override void OnExplode(Vector3 point, float radius)
        {
            // Swaps the tk2d sprite child for all the other children before Mecanim is enabled for
            // the dying animation.
            mSpriteAnimator.gameObject.SetActive(false);
            transform.GetChildren().Where(
                (lTransform) => !lTransform.gameObject.Equals(mSpriteAnimator.gameObject)).
                ForEach(
                    (lTransform) => lTransform.gameObject.SetActive(true));

            mAnimator.enabled = true;
            mAnimator.Play(RogueMecanimAnimations.RogueDying.ToString());

            // Stops a pending hide so the dying rogue does not start the Hiding clip.
            if (mInvisibleStateSchedule != null)
            {
                mInvisibleStateSchedule.Stop();
            }

            base.OnExplode(point, radius);

            SoundController.PlayDeathSound(this);
        }

        #endregion

        #region Private methods

        private void OnDestroy()
        {
            if (mVisibleStateSchedule != null)
            {
                mVisibleStateSchedule.Stop();
            }

            if (mInvisibleStateSchedule != null)
            {
                mInvisibleStateSchedule.Stop();
            }
        }

        private void PlayStartAnimation()
        {
            mSpriteAnimator.Play(GetAnimationForState(_startsVulnerable).ToString());
        }

        private RogueAnimations GetAnimationForState(bool isVulnerable)
        {
            return isVulnerable ? RogueAnimations.Idle : RogueAnimations.Invisible;
        }

        /// <summary>
        /// Each finished transition clip starts its resting clip and schedules the opposite
        /// transition, so the cycle keeps going on its own.
        /// </summary>
        private void OnSpriteAnimationCompleted(tk2dSpriteAnimator spriteAnimator, tk2dSpriteAnimationClip clip)
        {
            if (clip.name == RogueAnimations.Hiding.ToString())
            {
                spriteAnimator.Play(RogueAnimations.Invisible.ToString());
                ScheduleAppearingTransition();
            }
            else if (clip.name == RogueAnimations.Rise.ToString())
            {
                spriteAnimator.Play(RogueAnimations.Idle.ToString());
                ScheduleHidingTransition();
            }
        }

        private void ScheduleHidingTransition()
        {
            mInvisibleStateSchedule = ScheduleTransition(() =>
            {
                mSpriteAnimator.Play(RogueAnimations.Hiding.ToString());
            }, false);
        }

        private void ScheduleAppearingTransition()
        {
            mVisibleStateSchedule = ScheduleTransition(() =>
            {
                mSpriteAnimator.Play(RogueAnimations.Rise.ToString());
            }, true);
        }

        /// <summary>
        /// willBeVulnerable picks the wait: the invisible duration before rising, or the visible
        /// duration before hiding. For example, with _visibleTime 4 and a previous call that fired
        /// 0.5 late, 0.2 of it spent paused, mDifference is 0.3 and the hide waits 3.7.
        /// </summary>
        private SchedulePayload ScheduleTransition(Action transition, bool willBeVulnerable)
        {
            var lTimeToCall = willBeVulnerable ? _invisibleTime : _visibleTime;

            if (mDifference != null)
            {
                lTimeToCall -= (float)mDifference;
            }

            mCallIdealTime = Time.time + lTimeToCall;
            mIsScheduleRunning = true;
            return GameTimeScheduler.Schedule(
                GameTimeScheduler.ScheduleType.Normal,
                () =>
                {
                    // Measures the lateness against the ideal time set when scheduling. Paused
                    // time is taken out so that only real lateness carries over to the next wait.
                    mDifference = Time.time - mCallIdealTime;

                    if (mPauseDifference != null)
                    {
                        mDifference -= mPauseDifference;
                        mPauseDifference = null;
                    }

                    // Cleared before transition() runs, so a pause between schedules is not
                    // counted; the next ScheduleTransition sets it again.
                    mIsScheduleRunning = false;
                    transition();

                }, 1,
                lTimeToCall
            );
        }

        #endregion
    }
}
