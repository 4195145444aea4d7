/*
 * Moves a pooled diamond sprite to a target position with a code animation, then releases it and
 * notifies the caller. MoveTo starts the animation and a sound. The end handler clears the moving
 * flag, calls Remove, invokes the optional callback and plays the arrival sound. SetPaused and
 * Remove act on the current animation.
 */
using System;
using peldador.Utils.Animations;
using peldador.Utils;
using UnityEngine;
using peldador.NewToyWars.Destroyer;
namespace peldador.MedievalToyWars.Effects
{
    [RequireComponent(typeof(tk2dBaseSprite))]
    [RequireComponent(typeof(BaseObjectDestroyMethod))]
    [PoolElementDescriptor("Prefabs/Effects/Diamond", 25)]
    public class DiamondEffect : MonoBehaviour
    {
        #region Monobehaviours

        private BaseObjectDestroyMethod mBaseObjectDestroyMethod;
        private Action<DiamondEffect> mOnArriveAction;
        private GameobjectPositionAnimation mMoveAnimation;
        private bool mIsMoving;

        void Awake()
        {
            mBaseObjectDestroyMethod = GetComponent<BaseObjectDestroyMethod>();
        }

        #endregion

        private void MoveAnimationEnded(object sender, AbstractCodeAnimation.AnimationEndedEventArgs e)
        {
            // Cleared before Remove so that Remove does not stop an animation that has already
            // ended.
            mIsMoving = false;
            Remove();
            if (mOnArriveAction != null)
            {
                mOnArriveAction(this);
            }
            SoundController.PlayDiamondArrivalEffect();
        }

        public void MoveTo(Vector3 finalPosition, float moveTime, Action<DiamondEffect> onArriveAction = null)
        {
            mOnArriveAction = onArriveAction;
            // A new animation is built on each call, running from the current position to
            // finalPosition over moveTime.
            mMoveAnimation = new GameobjectPositionAnimation(
                new float[] { moveTime }, 
                new ValueType[] { finalPosition }, transform.position);
            mMoveAnimation.AnimationEnded += MoveAnimationEnded;
            CodeAnimationManager.Instance.ActivateAnimation(mMoveAnimation, new object[] { gameObject }, false);

            SoundController.PlayDiamondEffect();

            mIsMoving = true;
        }

        public void SetPaused(bool paused)
        {
            // Does nothing before the first MoveTo.
            if (mMoveAnimation != null)
            {
                if (paused)
                {
                    CodeAnimationManager.Instance.PauseAnimation(mMoveAnimation);
                }
                else
                {
                    CodeAnimationManager.Instance.ResumeAnimation(mMoveAnimation);
                }
            }
        }

        public void Remove()
        {
            // Stops the animation only while moving; the object is released through its destroy
            // method either way.
            if (mIsMoving)
            {
                CodeAnimationManager.Instance.StopAndRemoveAnimation(mMoveAnimation);
                mIsMoving = false;
            }
            mBaseObjectDestroyMethod.Destroy();
        }
    }
}
