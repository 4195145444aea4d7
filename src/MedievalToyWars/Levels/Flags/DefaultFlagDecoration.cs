#region Using Directives

using peldador.MedievalToyWars.Analytics;
using peldador.MedievalToyWars.Analytics.Events;
using peldador.MedievalToyWars.InterfaceElements;
using peldador.MedievalToyWars.Map;
using peldador.NewToyWars;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Identification;
using peldador.Utils;
using System;
using UnityEngine;

#endregion Using Directives

namespace peldador.MedievalToyWars.Levels.Flags
{
    #region Using Directives

    

    #endregion Using Directives

    //2013-04-05 feat #741: Melhoria na bandeira que define a fase do grupo

    /// <summary>
    /// The default flag used by most of levels.
    /// </summary>
    public class DefaultFlagDecoration : BaseFlagDecoration
    {

        #region Public Fields

        #endregion Public Fields

        #region Private Fields

        private IdleFlagAnimations mIdleAnimationToPlay;
        
        private LevelNumberIndicator mLevelNumberIndicator;
        private MapIndicator mMapIndicator;
        private PoolableTutorialHand mHand;        

        #endregion Private Fields

        #region Constructors

        public DefaultFlagDecoration()
            : base()
        {
        }

        #endregion Constructors

        #region Public Methods

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Initializes the required fields.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();            
            mLevelNumberIndicator = GetComponentInChildren<LevelNumberIndicator>();
            // The indicator starts hidden: OnLoaded shows it for a visible level, and a Blocked animation fades it in.
            mLevelNumberIndicator.Setup(LevelShortcut.Identification);
            mLevelNumberIndicator.gameObject.SetActive(false);            
        }

        /// <summary>
        /// Updates the managers numbers, after load.
        /// </summary>
        /// <param name="levelShortcut">The level shortcut.</param>
        protected override void OnLoaded(LevelShortcut levelShortcut)
        {            
            mLevelNumberIndicator.UpdateState();
        }

        /// <summary>
        /// Plays according to the type passed.
        /// </summary>
        /// <param name="levelShortcut">The level shortcut.</param>
        /// <param name="flagAnimation">The flag animation.</param>
        /// <param name="numberOfStars">The number of stars.</param>
        protected override void OnPlayFlagAnimation(LevelShortcut levelShortcut, FlagAnimationType flagAnimation, NumberOfStars? numberOfStars)
        {
            // Only the Available and Blocked animations play the chapter's flag sound.
            if (flagAnimation == FlagAnimationType.Available || flagAnimation == FlagAnimationType.Blocked)
            {
                //23/05/2013 add flag sfx
                SoundController.PlaySoundAnimationFlag(levelShortcut.Identification.ChapterId, flagAnimation);
            }

            if (flagAnimation == FlagAnimationType.Available)
            {
                // Reaching a video-locked level is logged, along with whether a video and internet
                // are available at that moment.
                if (LevelStateManagerExtensions.IsLevelVideoLocked(levelShortcut.Identification))
                {
                    AnalyticsController.LogEventWithParameters(new ReachedVideoLockedLevel(AdsManager.IsVideoAndInternetAvailable()));
                }
            }
            else if (flagAnimation == FlagAnimationType.Blocked)
            {
                mLevelNumberIndicator.gameObject.SetActive(true);
                mLevelNumberIndicator.PlayFadeIn();
            }
            else if (flagAnimation == FlagAnimationType.Accomplished)
            {
                mLevelNumberIndicator.PlayColorChange();
            }
        }

        /// <summary>
        /// Prepare information for the play to be done.
        /// </summary>
        /// <param name="levelShortcut">The level shortcut.</param>
        /// <param name="firstAnimationType">The first animation type.</param>
        /// <param name="previousAnimationType">The previous animation type.</param>
        protected override void OnPreparedToPlayAnimation(LevelShortcut levelShortcut, FlagAnimationType? previousAnimationType, FlagAnimationType firstAnimationType)
        {
            // In chapter 1, when the previous animation was Available, the loop restarts before
            // the new animation begins.
            if (previousAnimationType.HasValue && previousAnimationType.Value == FlagAnimationType.Available && levelShortcut.Identification.ChapterId == 1)
            {
                PlayLoopedAvailableFlagAnimation();
            }

            // Hidden now because the Blocked animation later fades the number back in.
            if (firstAnimationType == FlagAnimationType.Blocked)
            {
                mLevelNumberIndicator.gameObject.SetActive(false);
            }
            else if (firstAnimationType == FlagAnimationType.Accomplished)
            {
                // Reset to the unaccomplished look so the Accomplished animation can play the
                // colour change from it.
                mLevelNumberIndicator.SetUnaccomplishedStatus();
            }
        }

        /// <summary>
        /// Puts next level indicator, and schedules the timed animation.
        /// </summary>
        /// <param name="levelShortcut">The level shortcut.</param>
        protected override void OnReady(LevelShortcut levelShortcut)
        {
            // Clears any idle animation already scheduled, so a flag that becomes ready again
            // never ends up with two timers firing.
            GameTimeScheduler.RemoveAll(PlayIdleTimedFlagAnimation);
            // The level is read from this flag's LevelShortcut property here, not from the
            // parameter.
            var levelIdentification = LevelShortcut.Identification;
            var levelState = LevelStateManager.GetLevelState(levelIdentification);
            var currentLevelState = levelState.LevelState;

            // In chapter 1 an available flag loops its idle animation at once rather than waiting
            // for a random timer.
            if (currentLevelState == LevelStates.Available && levelShortcut.Identification.ChapterId == 1)
            {
                PlayLoopedAvailableFlagAnimation();
                PutNextLevelIndicator(levelIdentification);
            }
            else if (currentLevelState == LevelStates.Accomplished || (currentLevelState == LevelStates.Available && (LevelShortcut.Identification.ChapterId == 0 || LevelShortcut.Identification.ChapterId == 2)))
            {
                // Kept as the default when the star count matches none of the cases below.
                IdleFlagAnimations idleAnimationToPlay = IdleFlagAnimations.AvailableFlagIdle;

                if (currentLevelState == LevelStates.Accomplished)
                {
                    // Reading Value throws if an accomplished level has no star count stored.
                    switch (levelState.NumberOfStars.Value)
                    {
                        case NumberOfStars.One:
                            idleAnimationToPlay = IdleFlagAnimations.Star1FlagIdle;
                            break;
                        case NumberOfStars.Two:
                            idleAnimationToPlay = IdleFlagAnimations.Star2FlagIdle;
                            break;
                        case NumberOfStars.Three:
                            idleAnimationToPlay = IdleFlagAnimations.Star3FlagIdle;
                            break;
                    }
                }
                else if (currentLevelState == LevelStates.Available)
                {
                    idleAnimationToPlay = IdleFlagAnimations.AvailableFlagIdle;
                    PutNextLevelIndicator(levelIdentification);
                }

                // Saved in a field because the scheduled callback takes no arguments and reads
                // this when it fires.
                mIdleAnimationToPlay = idleAnimationToPlay;

                // Random delay between 8 and 20 seconds, so neighbouring flags do not wave all at
                // once.
                float scheduleTime = UnityEngine.Random.Range(8f, 20f);
                GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, PlayIdleTimedFlagAnimation, scheduleTime);
            }
        }

        /// <summary>
        /// Sets the actual sprite, if current animation is a flag idle.
        /// </summary>
        /// <param name="levelShortcut">The level shortcut.</param>
        /// <param name="animator">The animator.</param>
        /// <param name="clip">The clip.</param>
        protected override void OnAnimationEnded(LevelShortcut levelShortcut, tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
        {
            // Only idle clips, whose names match an IdleFlagAnimations member, restore the level's
            // own sprite when they end; other clips leave the last frame showing.
            if (Enum.IsDefined(typeof(IdleFlagAnimations), clip.name))
            {
                LevelShortcut.SetActualSprite();
            }
        }

        /// <summary>
        /// Plays Star or Flag sounds according to the triggered event.
        /// </summary>
        /// <param name="levelShortcut">The level shortcut.</param>
        /// <param name="stringInfo">The string info.</param>
        /// <param name="floatInfo">The float info.</param>
        /// <param name="intInfo">The int info.</param>
        /// <param name="frameIndex">Index of the frame.</param>
        protected override void OnAnimationEventTriggered(LevelShortcut levelShortcut, string stringInfo, float floatInfo, int intInfo, int frameIndex)
        {
            // The event string chooses the sound: Rise and Shine are flag sounds, and any other
            // string, with its int value, is passed on as a star note.
            if (stringInfo.Equals(FlagSoundTypes.Rise.ToString()))
            {
                SoundController.PlayFlagRiseSound();                
            }
            else if (stringInfo.Equals(FlagSoundTypes.Shine.ToString()))
            {
                SoundController.PlayFlagShineSound();
            }
            else
            {
                SoundController.PlayStarNoteSound(stringInfo, intInfo);
            }
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Puts and draws next level indicator
        /// </summary>
        /// <param name="levelIdentification">The level identification.</param>
        private void PutNextLevelIndicator(LevelIdentification levelIdentification)
        {
            // The marker is placed 0.03 units above the top of the flag sprite.
            var bounds = LevelShortcut.SpriteAnimator.Sprite.GetBounds();

            if (LevelStateManagerExtensions.IsLevelVideoLocked(levelIdentification))
            {
                VideoLockedIcon videoLockedIcon = PoolManager.Instance.PopWithoutPoolElement<VideoLockedIcon>();
                videoLockedIcon.Place(LevelShortcut.transform, new Vector2(0, bounds.size.y + 0.03f));

                //02/04/2013 Ajustes #663: Colocar um aviso de fase com vídeo no mapa de bolso.
                //Adds a correction to the level shortcut collider.
                BoxCollider levelShortcutCollider = LevelShortcut.GetComponent<BoxCollider>();
                // The video icon sits above the flag, so the collider is stretched to the full
                // height of the object and recentred at half that height, which keeps the icon
                // tappable.
                Vector2 levelShortcutExtendedSize = LevelShortcut.gameObject.GetSize(true, false);
                levelShortcutCollider.center = new Vector3(levelShortcutCollider.center.x, levelShortcutExtendedSize.y / 2f, levelShortcutCollider.center.z);
                levelShortcutCollider.size = new Vector3(levelShortcutCollider.size.x, levelShortcutExtendedSize.y, levelShortcutCollider.size.z);
            }
            else 
            {
                NextLevelIndicator nextLevelIndicator = PoolManager.Instance.PopWithoutPoolElement<NextLevelIndicator>();                         
                nextLevelIndicator.Place(LevelShortcut.transform, new Vector2(0, bounds.size.y + 0.03f));
            }
     
            mMapIndicator = MapIndicatorManager.CreateMapIndicator();
            mMapIndicator.BeginTrack(LevelShortcut.SpriteAnimator.renderer, MapIndicatorType.Swords);

            // The tutorial hand is parented to this flag and only appears while the save data
            // still asks for flag instructions.
            if (SaveManagerAdditions.NeedsToInstructFlag())
            {
                //Puts Hand
                mHand = PoolManager.Instance.PopWithoutPoolElement<PoolableTutorialHand>();
                mHand.transform.parent = transform;

                mHand.transform.localPosition = GameConstants.FLAG_HAND_OFFSET;
                // The hand's pointing animation uses the values 0.3 and 0.5.
                mHand.SetIndicatingAnimation(0.3f, 0.5f);
            }
        }

        private void PlayLoopedAvailableFlagAnimation()
        {
            LevelShortcut.SpriteAnimator.Play(IdleFlagAnimations.AvailableFlagIdle.ToString());
        }

        private void PlayIdleTimedFlagAnimation()
        {
            LevelShortcut.SpriteAnimator.Play(mIdleAnimationToPlay.ToString());
        }

        /// <summary>
        /// Unschedules the timed idle so the scheduler does not call into a destroyed flag.
        /// </summary>
        private void OnDestroy()
        {
            GameTimeScheduler.RemoveAll(PlayIdleTimedFlagAnimation);
        }

        #endregion Private Methods
    }
}
