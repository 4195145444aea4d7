/*
 * A level's flag on the map. It reads the level's saved state through LevelStateManager, shows a
 * still sprite for that state, and plays the flag animations the map requests. At each step it
 * raises an event that BaseFlagDecoration subclasses hear. Awake forwards tk2d completion and
 * frame events as the shortcut's own events. mPreviousAnimation remembers the last animation so
 * PrepareForPlayingMapElementAnimation can report it. Each event is raised only when it has
 * subscribers.
 */
using System;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Map;
using UnityEngine;

namespace peldador.NewToyWars.Levels
{
    /// <summary>
    /// A level's flag on the map: shows the still look of the level's state and plays the flag
    /// animations, telling its decoration at each step.
    /// </summary>
    [RequireComponent(typeof(BoxCollider), typeof(tk2dSpriteAnimator))]
    public class LevelShortcut : MonoBehaviour, IElementAnimationPlayer<FlagAnimationType, LevelIdentification>
    {
        [SerializeField]
        private LevelIdentification _identification;

        /// <summary>
        /// Null until the first PlayMapElementAnimation, then the last animation played;
        /// PreparedToPlayAnimation passes it on so decorations know what the flag showed last.
        /// </summary>
        private FlagAnimationType? mPreviousAnimation;

        public event Action<LevelShortcut> Loaded;
        public event Action<LevelShortcut, FlagAnimationType, NumberOfStars?> PlayingFlagAnimation;
        public event Action<LevelShortcut, FlagAnimationType?, FlagAnimationType> PreparedToPlayAnimation;
        public event Action<LevelShortcut> Ready;
        public event Action<LevelShortcut, tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationEnded;
        public event Action<LevelShortcut, string, float, int, int> AnimationEventTriggered;

        public LevelIdentification Identification
        {
            get { return _identification; }
            internal set { _identification = value; }
        }

        public tk2dSpriteAnimator SpriteAnimator
        {
            // Looked up on every access; RequireComponent guarantees the animator is present.
            get { return GetComponent<tk2dSpriteAnimator>(); }
        }

        private void Awake()
        {
            // Both tk2d subscriptions are made once, in Awake; the null check inside means they do
            // nothing until someone subscribes to the shortcut's events.
            SpriteAnimator.AnimationCompleted += (animator, clip) =>
            {
                if (AnimationEnded != null)
                {
                    AnimationEnded(this, animator, clip);
                }
            };
            SpriteAnimator.AnimationEventTriggered += (animator, clip, frameIndex) =>
            {
                // The event fields come from the frame at the triggering index and are forwarded
                // together with that index.
                tk2dSpriteAnimationFrame frame = clip.frames[frameIndex];
                if (AnimationEventTriggered != null)
                {
                    AnimationEventTriggered(this, frame.eventInfo, frame.eventFloat, frame.eventInt, frameIndex);
                }
            };
        }

        /// <summary>
        /// Shows the last frame of the appearance of the level's state; an Invisible level shows
        /// nothing and takes no taps.
        /// </summary>
        public void SetActualSprite()
        {
            LevelStateInfo state = LevelStateManager.GetLevelState(_identification);
            // The renderer and collider are both set on every call, so a level that stops being
            // Invisible gets them back here.
            bool visible = state.LevelState != LevelStates.Invisible;
            SpriteAnimator.renderer.enabled = visible;
            GetComponent<BoxCollider>().enabled = visible;
            if (visible)
            {
                // The sprite library must contain a clip named after each appearance. Its last
                // frame is the settled look: an Accomplished level with two stars shows the final
                // frame of Star2FlagAppearance.
                tk2dSpriteAnimationClip clip = SpriteAnimator.GetClipByName(GetAppearance(state).ToString());
                SpriteAnimator.Sprite.SetSprite(clip.frames[clip.frames.Length - 1].spriteId);
            }
        }

        /// <summary>
        /// Raised by the map once every flag is in place.
        /// </summary>
        public void OnLoaded()
        {
            // The sprite is set before Loaded is raised, so decorations see the flag already in
            // its settled look.
            SetActualSprite();
            if (Loaded != null)
            {
                Loaded(this);
            }
        }

        /// <summary>
        /// Raised by the map once the pending animations have played.
        /// </summary>
        public void OnReady()
        {
            if (Ready != null)
            {
                Ready(this);
            }
        }

        public void PrepareForPlayingMapElementAnimation(FlagAnimationType firstAnimation)
        {
            if (PreparedToPlayAnimation != null)
            {
                PreparedToPlayAnimation(this, mPreviousAnimation, firstAnimation);
            }
        }

        public bool PlayMapElementAnimation(FlagAnimationType animation, Action dropHangUpHandler, int remainingNumberOfActions)
        {
            // Stored before playing, so the next PrepareForPlayingMapElementAnimation reports this
            // animation.
            mPreviousAnimation = animation;
            NumberOfStars? stars = LevelStateManager.GetLevelState(_identification).NumberOfStars;
            // Forced on because an animation can reveal a flag whose still state was Invisible,
            // for example a level that becomes Available.
            SpriteAnimator.renderer.enabled = true;
            GetComponent<BoxCollider>().enabled = true;
            SpriteAnimator.Play(GetClip(animation, stars).ToString());
            if (PlayingFlagAnimation != null)
            {
                PlayingFlagAnimation(this, animation, stars);
            }
            return true;
        }

        public float GetMapElementPlayTime(FlagAnimationType animation)
        {
            tk2dSpriteAnimationClip clip = SpriteAnimator.GetClipByName(GetClip(animation, LevelStateManager.GetLevelState(_identification).NumberOfStars).ToString());
            // The duration in seconds is frames divided by fps: 12 frames at 24 fps last 0.5 s. A
            // missing clip, or an fps of zero or less, gives 0.
            return clip == null || clip.fps <= 0f ? 0f : clip.frames.Length / clip.fps;
        }

        private static FlagAnimations GetAppearance(LevelStateInfo state)
        {
            // Any state other than Blocked or Accomplished uses the available look;
            // SetActualSprite never sends Invisible here, because it returns early for hidden
            // flags.
            switch (state.LevelState)
            {
                case LevelStates.Blocked:
                    return FlagAnimations.BlockedFlagAppearance;
                case LevelStates.Accomplished:
                    return GetStarAppearance(state.NumberOfStars);
                default:
                    return FlagAnimations.AvailableFlagAppearance;
            }
        }

        private static FlagAnimations GetStarAppearance(NumberOfStars? stars)
        {
            // Three and Two map directly; One, or a null star count, falls back to the one-star
            // look.
            switch (stars)
            {
                case NumberOfStars.Three:
                    return FlagAnimations.Star3FlagAppearance;
                case NumberOfStars.Two:
                    return FlagAnimations.Star2FlagAppearance;
                default:
                    return FlagAnimations.Star1FlagAppearance;
            }
        }

        private static FlagAnimations GetClip(FlagAnimationType animation, NumberOfStars? stars)
        {
            switch (animation)
            {
                case FlagAnimationType.Blocked:
                    return FlagAnimations.BlockedFlagAppearance;
                case FlagAnimationType.Available:
                    return FlagAnimations.AvailableFlagAppearance;
                case FlagAnimationType.StarUpgrade:
                    // Only Three plays the three-star upgrade; any other star count, null
                    // included, plays the two-star upgrade.
                    return stars == NumberOfStars.Three ? FlagAnimations.Star3FlagUpgrade : FlagAnimations.Star2FlagUpgrade;
                default:
                    // Any other animation type shows the appearance that matches the saved stars,
                    // as chosen by GetStarAppearance.
                    return GetStarAppearance(stars);
            }
        }
    }
}
