/*
 * A flying character with animated turns. OnTurn only plays the Turning clip; when that clip
 * completes, the crow returns to Flying and flips its sprite to match its current way. Colliders
 * are rebuilt on frames tagged with the collider event. Exploding plays Dying, fixes the flip, and
 * spawns a pooled feathers effect and the death sound; the kill adds a weak explosion before the
 * base kill.
 */
using peldador.MedievalToyWars.Effects;
using peldador.MedievalToyWars.Levels.Elements;
using peldador.NewToyWars;
using peldador.NewToyWars.Movements;
using peldador.Utils;
using peldador.Utils.Pause;
using peldador.tk2d;
using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements {
	[RequireComponent(typeof(tk2dSpriteAnimator))]
	[RequireComponent(typeof(RandomTimeActionMaker))]
	[RequireComponent(typeof(Tk2dAdvancedColliderBuilder))]
	public class Crow : FlyingCharacter {
		private const string CHANGE_COLLIDER_TRIGGER_INFO = "CHANGE_COLLIDER";

		private tk2dSpriteAnimator mSpriteAnimator;
		private Tk2dAdvancedColliderBuilder mAdvancedColliderBuilder;

		#region Monobehaviour
		protected override void Awake() {
			base.Awake();

			mSpriteAnimator = GetComponent<tk2dSpriteAnimator>();
			mSpriteAnimator.AnimationCompleted = OnAnimationCompleted;
			mSpriteAnimator.AnimationEventTriggered = OnAnimationEventTriggered;

			var randomMaker = GetComponent<RandomTimeActionMaker>();
			randomMaker.DoActionDelegate = PlayStartAnimation;

			mAdvancedColliderBuilder = GetComponent<Tk2dAdvancedColliderBuilder>();
		}

		private void PlayStartAnimation() {
			mSpriteAnimator.Play();
		}

		#endregion
		#region Animations
		/// <summary>
		/// The flip is applied only after the Turning clip has finished, not in OnTurn itself.
		/// </summary>
		private void OnAnimationCompleted(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip) {
			if (clip.name == CrowAnimations.Turning.ToString()) {
				mSpriteAnimator.Play(CrowAnimations.Flying.ToString());
				SetSpriteFlip();
			}
		}

		private void OnAnimationEventTriggered(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameIndex) {
			if (clip.frames[frameIndex].eventInfo.Equals(CHANGE_COLLIDER_TRIGGER_INFO)) {
				mAdvancedColliderBuilder.RefreshAdvancedColliders();
			}
		}

		protected override void OnExplode(Vector3 contactPoint) {
			mSpriteAnimator.Play(CrowAnimations.Dying.ToString());
			// The flip is refreshed here so the Dying clip faces the current way even if a turn
			// had not finished.
			SetSpriteFlip();

			// The feathers effect comes from the pool and is parented to the crow's parent, one
			// unit lower on z than the contact point.
			FeatherCrowEffect effect = PoolManager.Instance.PopWithoutPoolElement<FeatherCrowEffect>();
			effect.transform.parent = transform.parent;
			effect.Run(new Vector3(contactPoint.x, contactPoint.y, contactPoint.z - 1));

			SoundController.PlayDeathSound(this);
		}
		
		protected override void OnKill(Vector3 contactPoint) {
			ExplosionEffect explosionEffect = ExplosionEffectGenerator.GetExplosion(ExplosionTypes.WeakExplosion, transform.parent);
			explosionEffect.Run(new Vector3(contactPoint.x, contactPoint.y, contactPoint.z - 1));

			base.OnKill(contactPoint);
		}

		protected override void OnTurn(LinearMovementWay newWay) {
			mSpriteAnimator.Play(CrowAnimations.Turning.ToString());
		}

		/// <summary>
		/// The flip is applied only for LimitedLineMovement, and for a LinearMovement only when it
		/// is Horizontal. For example, a horizontal linear movement heading ToMaximum flips the
		/// sprite on X, while a vertical one leaves it unchanged.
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
