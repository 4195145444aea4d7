/*
 * A flying allied balloon that drives its tk2d animations from shield, explosion and movement
 * events. Awake wires the animator callbacks and the shield hooks, and sets the start animation to
 * be played by the random-time action maker. When the Shielded component raises the shield, the
 * Shielding clip plays and chains into FlyingWithShield. An explosion that hits while the shield
 * is up breaks it into flying pieces instead of hurting the balloon.
 */
using System;
using peldador.MedievalToyWars.Effects;
using peldador.MedievalToyWars.Levels.Elements;
using peldador.NewToyWars;
using peldador.NewToyWars.Levels.Elements;
using peldador.NewToyWars.Levels.Elements.Pieces;
using peldador.NewToyWars.Movements;
using peldador.Utils;
using peldador.Utils.Pause;
using peldador.tk2d;
using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements {
	[RequireComponent(typeof(tk2dSpriteAnimator))]
	[RequireComponent(typeof(RandomTimeActionMaker))]
	[RequireComponent(typeof(Tk2dAdvancedColliderBuilder))]
	[RequireComponent(typeof(Shielded))]
	public class AlliedBalloon : FlyingCharacter {
		/// <summary>
		/// Compared with each animation frame's event info to find the frames that need the
		/// colliders rebuilt.
		/// </summary>
		private const string CHANGE_COLLIDER_TRIGGER_INFO = "CHANGE_COLLIDER";

		private tk2dSpriteAnimator mSpriteAnimator;
		private Shielded mShielded;
		private BasePiece[] mShieldParts;
		private PieceManager mPieceManager;
		private Tk2dAdvancedColliderBuilder mAdvancedColliderBuilder;

		#region Monobehaviour
		protected override void Awake() {
			base.Awake();

			mSpriteAnimator = GetComponent<tk2dSpriteAnimator>();
			// These are assignments, not subscriptions, so they replace any callbacks already set
			// on the animator.
			mSpriteAnimator.AnimationCompleted = OnAnimationCompleted;
			mSpriteAnimator.AnimationEventTriggered = OnAnimationEventTriggered;

			mShielded = GetComponent<Shielded>();

			// The shield may only be raised while the balloon is not falling.
			mShielded.CanUseShieldDelegate = CanUseShield;
			mShielded.OnShieldedStateChanged += OnShieldedStateChanged;

			var randomMaker = GetComponent<RandomTimeActionMaker>();
			randomMaker.DoActionDelegate = PlayStartAnimation;

			// Passing true includes inactive children, so the hidden shield pieces are found here
			// before they are ever shown.
			mShieldParts = GetComponentsInChildren<BasePiece>(true);
			mPieceManager = GetComponent<PieceManager>();
			mAdvancedColliderBuilder = GetComponent<Tk2dAdvancedColliderBuilder>();
		}

		private void PlayStartAnimation() {
			mSpriteAnimator.Play();
		}

		#endregion
		#region Shield logic

		/// <summary>
		/// Only the switch to shielded is handled here; dropping the shield is done in
		/// RemoveShield.
		/// </summary>
		private void OnShieldedStateChanged(Shielded shielded) {
			if (shielded.IsUsingShield) {
				UseShield();
			}
		}

		private bool CanUseShield() {
			return !IsFalling;
		}

		private void OnAnimationEventTriggered(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameIndex) {
			if (clip.frames[frameIndex].eventInfo.Equals(CHANGE_COLLIDER_TRIGGER_INFO)) {
				mAdvancedColliderBuilder.RefreshAdvancedColliders();
			}
		}

		/// <summary>
		/// Shielding is a one-shot transition; when it ends, the looping shielded flight clip takes
		/// over.
		/// </summary>
		private void OnAnimationCompleted(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
			if (clip.name.Equals(AlliedBalloonAnimations.Shielding.ToString())) {
				mSpriteAnimator.Play(AlliedBalloonAnimations.FlyingWithShield.ToString());
			}
		}

		private void UseShield() {
			mSpriteAnimator.Play(AlliedBalloonAnimations.Shielding.ToString());
		}

		/// <summary>
		/// The shield pieces are activated and moved under the balloon's parent so they fly apart
		/// independently, each given a payload built from the explosion point and radius. The
		/// balloon then goes back to the unshielded Flying clip.
		/// </summary>
		private void RemoveShield(Vector3 point, float radius) {
			SoundController.PlayShieldBreakSound(this);
			mShielded.RemoveShield();
			mShieldParts.ForEach(shieldPart => {
				shieldPart.gameObject.SetActive(true);
				shieldPart.transform.parent = transform.parent;
				shieldPart.Run(PiecesHelper.CreateDefaultActionPayload(point, radius));
			});
			mSpriteAnimator.Play(AlliedBalloonAnimations.Flying.ToString());
		}

		#endregion
		#region Animations
		/// <summary>
		/// The shield absorbs the whole explosion, so a shielded balloon takes no damage from the
		/// first hit.
		/// </summary>
		protected override void OnExplosionReceived(Vector3 point, float radius) {
			// Si el globo tiene el escudo puesto, la explosión se lo rompe.
			if (mShielded.IsUsingShield) {
				RemoveShield(point, radius);
			} else {
				// En caso contrario, recibe la explosión de forma normal.
				base.OnExplosionReceived(point, radius);
			}
		}

		protected override void OnExplode(Vector3 contactPoint) {
			mSpriteAnimator.Play(AlliedBalloonAnimations.Dying.ToString());
			SetSpriteFlip();
			SoundController.PlayDeathSound(this);
		}

		protected override void OnKill(Vector3 contactPoint) {
			ExplosionEffect explosionEffect = ExplosionEffectGenerator.GetExplosion(ExplosionTypes.WeakExplosion, transform.parent);
			explosionEffect.Run(new Vector3(contactPoint.x, contactPoint.y, contactPoint.z - 1));

			base.OnKill(contactPoint);
		}

		protected override void OnTurn(LinearMovementWay newWay) {
			transform.Flip(Coordinate3D.X, newWay == LinearMovementWay.ToMaximum);
		}

		/// <summary>
		/// The flip is applied only for LimitedLineMovement. A LinearMovement counts only when its
		/// direction is Horizontal; for example, a vertical linear movement leaves the sprite as it
		/// is, while a horizontal one heading ToMaximum flips it on X.
		/// </summary>
		private void SetSpriteFlip() {
			if (Movement is LimitedLineMovement) {
				LimitedLineMovement limitedLineMovement = (LimitedLineMovement)Movement;
				if (!(Movement is LinearMovement) || ((LinearMovement)Movement).Direction == LinearMovementDirection.Horizontal) {
					transform.Flip(Coordinate3D.X, limitedLineMovement.CurrentWay == LinearMovementWay.ToMaximum);
				}
			}
		}
		#endregion
	}
}
