/*
 * Animates a chapter-specific coin breaking and fading away, then releases the object through its
 * destroy method. Play picks the chapter's clip, shows its first frame and moves the sprite with a
 * position animation; when that ends, PlayFadeout plays the star-loss sound and the clip. When the
 * animator completes that clip, an alpha animation fades the sprite out, and the end of the fade
 * destroys the object. PlayFadeout with a chapter skips the movement step.
 */
namespace peldador.MedievalToyWars.Effects
{
    using peldador.NewToyWars.Destroyer;
    using peldador.NewToyWars.Levels.Identification;
    using peldador.Utils;
    using UnityEngine;

    [PoolElementDescriptor("Prefabs/Effects/CoinBreaking", 3)]
    [RequireComponent(typeof(BaseObjectDestroyMethod))]
    [RequireComponent(typeof(tk2dSpriteAnimator))]
    [DisallowMultipleComponent]
    public class CoinBreakingEffect : MonoBehaviour
    {
        private tk2dSpriteAnimator mAnimator;
        private tk2dBaseSprite mSprite;
        private BaseObjectDestroyMethod mObjectDestroyMethod;
        private peldador.tk2d.Animations.Tk2dSpriteAlphaAnimation mAlphaAnimation;
        private peldador.Utils.Animations.GameobjectPositionIncrementAnimation mPositionIncrementAnimation;
        private tk2dSpriteAnimationClip mClipToPlay;

        void Awake()
        {
            mAnimator = GetComponent<tk2dSpriteAnimator>();
            // The assignment replaces any earlier completion handler on this animator rather than
            // adding to it.
            mAnimator.AnimationCompleted = OnAnimationCompleted;
            mSprite = mAnimator.Sprite;

            mObjectDestroyMethod = GetComponent<BaseObjectDestroyMethod>();

            // Built from a single time of 0.2 and a target alpha of 0, with a starting value of 1.
            mAlphaAnimation = new peldador.tk2d.Animations.Tk2dSpriteAlphaAnimation(new float[] { 0.2f }, new System.ValueType[] { 0f }, 1f);
            mAlphaAnimation.AnimationEnded += AlphaAnimationEnded;

            mPositionIncrementAnimation = new peldador.Utils.Animations.GameobjectPositionIncrementAnimation(GameConstants.COIN_BREAKING_Y_DISLOCATION_VALUES.GetTimes(), GameConstants.COIN_BREAKING_Y_DISLOCATION_VALUES.GetValues(), Vector3.zero);
            mPositionIncrementAnimation.AnimationEnded += PositionIncrementAnimationEnded;
        }

        private void OnAnimationCompleted(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
        {
            // Ignores completion of any other clip, so only the prepared coin clip starts the
            // fade.
            if (clip.Equals(mClipToPlay))
            {
                CodeAnimationManager.Instance.ActivateAnimation(mAlphaAnimation, new object[]{ mSprite }, false);
            }
        }

        private void AlphaAnimationEnded(object sender, AbstractCodeAnimation.AnimationEndedEventArgs e)
        {
            mObjectDestroyMethod.Destroy();
        }

        private void PositionIncrementAnimationEnded(object sender, AbstractCodeAnimation.AnimationEndedEventArgs e)
        {
            PlayFadeout();
        }

        void OnEnable()
        {
            // Restores full alpha each time the object is enabled. The fade leaves alpha at 0, so
            // without this a reused object would stay invisible.
            mSprite.color = new Color(mSprite.color.r, mSprite.color.g, mSprite.color.b, 1f);
        }

        private void PrepareToPlay(ChapterIdentification chapterIdentification)
        {
            string lAnimationName = ChapterDecoration.ChapterDataRetriever.GetCoinBreakingAnimationName(chapterIdentification);

            mClipToPlay = mAnimator.GetClipByName(lAnimationName);
            tk2dSpriteAnimationFrame lFrame = mClipToPlay.frames.First();
            mSprite.SetSprite(lFrame.spriteCollection, lFrame.spriteId);
        }

        public void Play(ChapterIdentification chapterIdentification)
        {
            PrepareToPlay(chapterIdentification);

            CodeAnimationManager.Instance.ActivateAnimation(mPositionIncrementAnimation, new object[] {
                mSprite.gameObject
            }, false);
        }

        public void PlayFadeout(ChapterIdentification chapterIdentification)
        {
            PrepareToPlay(chapterIdentification);

            PlayFadeout();
        }

        /// <summary>
        /// Relies on mClipToPlay having been set by an earlier PrepareToPlay call.
        /// </summary>
        public void PlayFadeout()
        {
            SoundController.PlayStarLossSound();
            mAnimator.Play(mClipToPlay);
        }

        void OnDestroy()
        {
            // Removes both animations from the shared manager so it no longer holds or drives them
            // once this object is gone.
            CodeAnimationManager.Instance.StopAndRemoveAnimation(mAlphaAnimation);
            CodeAnimationManager.Instance.StopAndRemoveAnimation(mPositionIncrementAnimation);
        }
    }
}
