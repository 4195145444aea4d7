/*
 * Base class for map-flag decorations. In Awake it finds the LevelShortcut on the same object and
 * wires its six virtual hooks to the shortcut's events, so a subclass overrides only the steps it
 * needs. A subclass that overrides Awake must call base.Awake, or none of the hooks fires. The
 * object needs a LevelShortcut component, because the subscriptions use it directly.
 */
using peldador.NewToyWars.Map;
using UnityEngine;

namespace peldador.NewToyWars.Levels
{
    /// <summary>
    /// Dresses the flag of its object: hears the LevelShortcut's steps through the hooks.
    /// </summary>
    public abstract class BaseFlagDecoration : MonoBehaviour
    {
        private LevelShortcut mLevelShortcut;

        protected LevelShortcut LevelShortcut
        {
            get { return mLevelShortcut; }
        }

        protected virtual void Awake()
        {
            mLevelShortcut = GetComponent<LevelShortcut>();
            mLevelShortcut.Loaded += OnLoaded;
            mLevelShortcut.PlayingFlagAnimation += OnPlayFlagAnimation;
            mLevelShortcut.PreparedToPlayAnimation += OnPreparedToPlayAnimation;
            mLevelShortcut.Ready += OnReady;
            mLevelShortcut.AnimationEnded += OnAnimationEnded;
            mLevelShortcut.AnimationEventTriggered += OnAnimationEventTriggered;
        }

        protected virtual void OnLoaded(LevelShortcut levelShortcut)
        {
        }

        /// <summary>
        /// numberOfStars is the level's saved star count at the moment the animation starts, or
        /// null when none is saved.
        /// </summary>
        protected virtual void OnPlayFlagAnimation(LevelShortcut levelShortcut, FlagAnimationType flagAnimation, NumberOfStars? numberOfStars)
        {
        }

        /// <summary>
        /// previousAnimationType is the animation the shortcut played last, or null if it has
        /// played none yet.
        /// </summary>
        protected virtual void OnPreparedToPlayAnimation(LevelShortcut levelShortcut, FlagAnimationType? previousAnimationType, FlagAnimationType firstAnimationType)
        {
        }

        protected virtual void OnReady(LevelShortcut levelShortcut)
        {
        }

        protected virtual void OnAnimationEnded(LevelShortcut levelShortcut, tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
        {
        }

        protected virtual void OnAnimationEventTriggered(LevelShortcut levelShortcut, string stringInfo, float floatInfo, int intInfo, int frameIndex)
        {
        }
    }
}
