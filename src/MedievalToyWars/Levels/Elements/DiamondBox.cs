/*
 * Runs a diamond pickup on a level. Show places it and drops it in with an appear scale animation
 * followed by a bouncing fall, then starts the diamond floating and, while the tutorial flag is
 * set, a pointing hand. Clicking it credits the diamonds and plays a reward effect toward the HUD
 * diamond counter. Then a disappear animation runs, and its end calls Remove, which cancels
 * everything and passes the object to its destroy method. The four code animations follow the
 * game's pause state and are stopped at the end of the game, and onCatch or onLost reports how the
 * box ended.
 */
using System;
using UnityEngine;
using peldador.MedievalToyWars.Effects;
using peldador.MedievalToyWars.InterfaceElements;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars.Destroyer;
using peldador.NewToyWars.Finance;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars;
using peldador.NewToyWars.Levels.Identification;
using peldador.Utils;
using peldador.Utils.Animations;
using peldador.Utils.LayerSystem;
using peldador.Utils.Pause;

namespace peldador.MedievalToyWars.Levels.Elements
{
	[PoolElementDescriptor("Prefabs/DiamondBox", 2)]
	[DisallowMultipleComponent]
	public class DiamondBox : PausableBehaviour
	{
		private BaseLevelController mBaseLevelController;
		private BaseObjectDestroyMethod mObjectDestroyMethod;
		private ShinningDiamond mShinningDiamond;
		private Vector3 mInitialDiamondPosition;
		private GameobjectLocalPositionAnimation mDiamondFloatingAnimation;
		private GameobjectRelativeScaleAnimation mBoxScaleAnimation;
		private GameobjectLocalPositionAnimation mBoxFallingAnimation;
		private GameobjectRelativeScaleAnimation mBoxExitAnimation;
		private CurrencyRewardEffect mCurrencyRewardEffect;
		private TutorialHand mTutorialHand;
		private Action mOnCatch;
		private Action mOnLost;


		private bool mIsShowing;
		private float mQuantityToReward;
		private int mCurrentId;
		/// <summary>
		/// Highest id handed out so far, shared by all boxes; starting at -1 makes the first box
		/// DiamondBox0. Show raises it and TryRestoreId steps it back when the box holding that id
		/// is caught or destroyed.
		/// </summary>
		private static int mBiggerId = -1;

		/// <summary>
		/// Caches child parts and builds the animations that do not depend on where the box is
		/// shown; the falling animation is built in each Show because its keyframes use the drop
		/// position. A ShinningDiamond and a TutorialHand must exist among the children, or these
		/// lines throw.
		/// </summary>
		private void Awake()
		{
			
			mObjectDestroyMethod = GetComponent<BaseObjectDestroyMethod>();
			mShinningDiamond = GetComponentInChildren<ShinningDiamond>();
			mTutorialHand = GetComponentInChildren<TutorialHand>();
			mTutorialHand.gameObject.SetActive(false);
			mInitialDiamondPosition = mShinningDiamond.transform.localPosition;
			// Peak of the float, 0.02 above the rest position; e.g. a diamond resting at y 0.10
			// moves between 0.12 and 0.10.
			Vector3 raisedDiamondPosition = new Vector3(mInitialDiamondPosition.x, mInitialDiamondPosition.y + 0.02f, mInitialDiamondPosition.z);
			mBoxScaleAnimation = new GameobjectRelativeScaleAnimation(GameConstants.DIAMOND_BOX_APPEAR_ANIMATION_TIMES.GetTimes(),
                GameConstants.DIAMOND_BOX_APPEAR_ANIMATION_TIMES.GetScales(), GameConstants.DIAMOND_BOX_APPEAR_ANIMATION_TIMES.GetFirstScale());
			mBoxScaleAnimation.AnimationEnded += BoxScaleAnimationEnded;
			mBoxExitAnimation = new GameobjectRelativeScaleAnimation(GameConstants.DIAMOND_BOX_DISAPPEAR_ANIMATION_TIMES.GetTimes(),
                GameConstants.DIAMOND_BOX_DISAPPEAR_ANIMATION_TIMES.GetScales(), GameConstants.DIAMOND_BOX_DISAPPEAR_ANIMATION_TIMES.GetFirstScale());
			mBoxExitAnimation.AnimationEnded += BoxExitAnimationEnded;
			// Reaches the raised position at the 0.5 mark and returns to rest at 1.0.
			mDiamondFloatingAnimation = new GameobjectLocalPositionAnimation(new float[] { 0.5f, 1.0f },
                new ValueType[] { raisedDiamondPosition, mInitialDiamondPosition }, mInitialDiamondPosition,
																				true, Coordinate3D.X | Coordinate3D.Y | Coordinate3D.Z);
		}

		/// <summary>
		/// Mirrors the pause state onto each animation that exists; the falling animation stays
		/// null until the first Show.
		/// </summary>
		protected override void OnPauseStateChanged()
		{
			if(mBoxScaleAnimation != null)
			{
				if(IsPaused) { CodeAnimationManager.Instance.PauseAnimation(mBoxScaleAnimation); }
				else { CodeAnimationManager.Instance.ResumeAnimation(mBoxScaleAnimation); }
			}

			if(mBoxFallingAnimation != null)
			{
				if(IsPaused) { CodeAnimationManager.Instance.PauseAnimation(mBoxFallingAnimation); }
				else { CodeAnimationManager.Instance.ResumeAnimation(mBoxFallingAnimation); }
			}

			if(mBoxExitAnimation != null)
			{
				if(IsPaused) { CodeAnimationManager.Instance.PauseAnimation(mBoxExitAnimation); }
				else { CodeAnimationManager.Instance.ResumeAnimation(mBoxExitAnimation); }
			}

			if(mDiamondFloatingAnimation != null)
			{
				if(IsPaused) { CodeAnimationManager.Instance.PauseAnimation(mDiamondFloatingAnimation); }
				else { CodeAnimationManager.Instance.ResumeAnimation(mDiamondFloatingAnimation); }
			}
		}

		private void BoxExitAnimationEnded(object sender, AbstractCodeAnimation.AnimationEndedEventArgs e)
		{
			Remove();
		}

		/// <summary>
		/// The appear animation has finished, so the drop starts, and its end continues in
		/// BoxFallingAnimationEnded.
		/// </summary>
		private void BoxScaleAnimationEnded(object sender, AbstractCodeAnimation.AnimationEndedEventArgs e)
		{
			CodeAnimationManager.Instance.ActivateAnimation(mBoxFallingAnimation, new object[] {gameObject}, false);
		}

		/// <summary>
		/// The box has landed. The diamond starts floating and, if the tutorial is still pending,
		/// the hand points at it; Reward fades the hand and clears the flag on the first catch.
		/// </summary>
		private void BoxFallingAnimationEnded(object sender, AbstractCodeAnimation.AnimationEndedEventArgs e)
		{
			CodeAnimationManager.Instance.ActivateAnimation(mDiamondFloatingAnimation, new object[] { mShinningDiamond.gameObject }, false);
			if(SaveManagerAdditions.NeedsToInstructDiamondBox())
			{
				mTutorialHand.gameObject.SetActive(true);
				mTutorialHand.SetIndicatingAnimation(0.3f, 0.5f);
			}
		}

		/// <summary>
		/// Shared teardown for Remove, the end of the game and OnDestroy. The end-of-game
		/// unsubscribe is guarded by mIsShowing, which Show sets right after subscribing and Remove
		/// clears, so it runs only while a subscription exists.
		/// </summary>
		private void CancelAnimations()
		{
			if(mIsShowing)
			{
				mBaseLevelController.OnEndGame -= OnEndGame;
			}

			if(mCurrencyRewardEffect != null)
			{
				// An effect that is still running is cancelled and the reference cleared; a
				// finished effect has already cleared it in CurrencyRewardEffectOnFinish.
				mCurrencyRewardEffect.Cancel();
				mCurrencyRewardEffect = null;
			}

			if(mBoxScaleAnimation != null)
			{
				CodeAnimationManager.Instance.StopAndRemoveAnimation(mBoxScaleAnimation);
			}

			if(mBoxFallingAnimation != null)
			{
				CodeAnimationManager.Instance.StopAndRemoveAnimation(mBoxFallingAnimation);
			}

			if(mBoxExitAnimation != null)
			{
				CodeAnimationManager.Instance.StopAndRemoveAnimation(mBoxExitAnimation);
			}

			if(mDiamondFloatingAnimation != null)
			{
				CodeAnimationManager.Instance.StopAndRemoveAnimation(mDiamondFloatingAnimation);
			}
		}

		private void Remove()
		{
			// Cancelled while still showing, so the end-of-game handler is unsubscribed.
			CancelAnimations();
			mIsShowing = false;
			mObjectDestroyMethod.Destroy();
		}

		/// <summary>
		/// Runs on the click. It ends the tutorial hint the first time, hides the diamond sprite
		/// and builds a reward effect from the diamond to the HUD diamond counter. The amount is
		/// added to the diamond currency between Prepare and Run, and the effect's finish starts
		/// the exit animation. A HudGameplayView must be in the scene.
		/// </summary>
		private void Reward()
		{
			if(SaveManagerAdditions.NeedsToInstructDiamondBox())
			{
				mTutorialHand.Recover();
				mTutorialHand.SetFadingOutAnimation(0.3f);
				SaveManagerAdditions.SetNeedsToInstructDiamondBox(false);
			}
			mShinningDiamond.renderer.enabled = false;
			String nameOfCurrency = TypeOfCurrencies.Diamonds.ToString();

			HudGameplayView view = FindObjectOfType<HudGameplayView>();
			mCurrencyRewardEffect = new CurrencyRewardEffect(mShinningDiamond.gameObject, 
			                                  nameOfCurrency, mQuantityToReward, view.DiamondsCurrencyCounter);
			
			mCurrencyRewardEffect.OnFinish += CurrencyRewardEffectOnFinish;				
			mCurrencyRewardEffect.Prepare();
			CurrencyManager.Instance.GetCurrency<MonetaryCurrencyType>(nameOfCurrency).AddValue(mQuantityToReward);
			mCurrencyRewardEffect.Run();
		}

		/// <summary>
		/// Unsubscribes and clears the reference so that CancelAnimations does not cancel a
		/// finished effect, then plays the disappear animation, whose end calls Remove.
		/// </summary>
		private void CurrencyRewardEffectOnFinish(CurrencyRewardEffect effect)
		{
			effect.OnFinish -= CurrencyRewardEffectOnFinish;
			mCurrencyRewardEffect = null;
			CodeAnimationManager.Instance.ActivateAnimation(mBoxExitAnimation, new object[] { gameObject }, false);
		}

        /// <summary>
        /// Starts one appearance. It must follow Awake, because it reuses the diamond and the
        /// appear animation built there, and it needs a BaseLevelController in the scene. onCatch
        /// runs on the click, and onLost runs from OnDestroy if the box is destroyed while
        /// mIsShowing is still true.
        /// </summary>
        public void Show(DynamicInputReceivable dynamicLayer, Vector3 localPosition, 
						float quantityToReward, Action onCatch, Action onLost)
        {
			mOnCatch = onCatch;
			mOnLost = onLost;
			mBaseLevelController = FindObjectOfType<BaseLevelController>();
			mBaseLevelController.OnEndGame += OnEndGame;
			mIsShowing = true;
			mShinningDiamond.renderer.enabled = true;
            // Ids grow from the shared counter; with boxes 0 and 1 out, the next one is named
            // DiamondBox2.
            mCurrentId = mBiggerId + 1;
            mBiggerId = mCurrentId;
            name = "DiamondBox" + mCurrentId;
			// Only the second handler acts. It removes the box from the clickable set and turns
			// its input off, so the reward is given once, and onCatch is cleared after its single
			// call. TryRestoreId runs first, while mIsShowing is still true, so the id can be
			// released.
			dynamicLayer.AddClickableObject(gameObject, (gameobject) => {}, (gameobject) =>
			{
				TryRestoreId();
				Reward();
                dynamicLayer.RemoveClickableObject(gameobject);
                dynamicLayer.SetInputStateOnComponent(gameobject.name, false);
				if(mOnCatch != null)
				{
					mOnCatch();
					mOnCatch = null;
				}
			});			
			gameObject.SetVisibility(true);
			dynamicLayer.SetInputStateOnComponent(gameObject.name, true);
			// The box starts 0.134 above its target, falls to it, bounces up to 0.067 and lands
			// again. For a target at y 1.0 the path is 1.134, 1.0, 1.067, 1.0, timed by
			// DIAMOND_BOX_DROP_TIMES.
			Vector3 dropStartPosition = new Vector3(localPosition.x, localPosition.y + 0.134f, localPosition.z);
            mBoxFallingAnimation = new GameobjectLocalPositionAnimation(GameConstants.DIAMOND_BOX_DROP_TIMES,
                new ValueType[] { localPosition, new Vector3(localPosition.x, localPosition.y + 0.067f, localPosition.z), localPosition }, 
                dropStartPosition, false, Coordinate3D.X | Coordinate3D.Y | Coordinate3D.Z);
			mBoxFallingAnimation.AnimationEnded += BoxFallingAnimationEnded;
			// Position and scale are set here so a box shown again does not start from its
			// previous transform.
			transform.localPosition = dropStartPosition;
			transform.localScale = Vector3.one;
			mQuantityToReward = quantityToReward;
			CodeAnimationManager.Instance.ActivateAnimation(mBoxScaleAnimation, new object[] {gameObject}, false);
			SoundController.PlayDiamondDrop();
        }

		private void OnEndGame(bool won, NumberOfStars? numberOfStars, LevelIdentification nextLevelToGo)
		{
			CancelAnimations();
		}

		/// <summary>
		/// Gives the id back only when this box still holds the highest one. With boxes 0, 1 and 2
		/// out, catching 2 sets the counter to 1, so the next box is DiamondBox2 again, while
		/// catching 1 leaves the counter at 2.
		/// </summary>
		private void TryRestoreId()
		{
            if(mIsShowing)
            {
                if(mBiggerId == mCurrentId)
                {
                    mBiggerId--;
                }
            }
		}

		/// <summary>
		/// A box destroyed while mIsShowing is still true, meaning before Remove has run, counts as
		/// lost: onLost runs once and is then cleared.
		/// </summary>
		private void OnDestroy()
		{
			TryRestoreId();
			CancelAnimations();
			if(mIsShowing)
			{
				if(mOnLost != null)
				{
					mOnLost();
					mOnLost = null;
				}
			}
		}
	}
}
