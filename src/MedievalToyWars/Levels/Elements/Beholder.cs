/*
 * A flying character driven by tk2d animations. Its start animation is played at random times, its
 * colliders are rebuilt on frames tagged with the collider event, and it faces the way it moves
 * when it turns. Exploding plays the Dying clip and the death sound. The final kill adds a weak
 * explosion, a pooled arcane effect and an arcane sound before the base kill runs.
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
	public class Beholder : FlyingCharacter {
		private const string CHANGE_COLLIDER_TRIGGER_EVENT = "CHANGE_COLLIDER";

		private tk2dSpriteAnimator mSpriteAnimator;
		private Tk2dAdvancedColliderBuilder mAdvancedColliderBuilder;

		#region Monobehaviour

		protected override void Awake() {
			base.Awake();
			mSpriteAnimator = GetComponent<tk2dSpriteAnimator>();
			// This assignment replaces any event callback already set on the animator.
			mSpriteAnimator.AnimationEventTriggered = OnAnimationEventTriggered;

			var randomMaker = GetComponent<RandomTimeActionMaker>();
			randomMaker.DoActionDelegate = PlayStartAnimation;

			mAdvancedColliderBuilder = GetComponent<Tk2dAdvancedColliderBuilder>();
		}

		private void OnAnimationEventTriggered(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameIndex) {
			if (clip.frames[frameIndex].eventInfo.Equals(CHANGE_COLLIDER_TRIGGER_EVENT)) {
				mAdvancedColliderBuilder.RefreshAdvancedColliders();				
			}
		}

		private void PlayStartAnimation() {
			mSpriteAnimator.Play();
		}

		#endregion
		#region Animations


		protected override void OnExplode(Vector3 contactPoint) {
			mSpriteAnimator.Play(BeholderAnimations.Dying.ToString());
			SoundController.PlayDeathSound(this);
		}

		protected override void OnKill(Vector3 contactPoint) {
			// Mostrar la explosión
			ExplosionEffect explosionEffect = ExplosionEffectGenerator.GetExplosion(ExplosionTypes.WeakExplosion, transform.parent);
			explosionEffect.Run(new Vector3(contactPoint.x, contactPoint.y, contactPoint.z - 1));

			// The arcane effect is taken from the pool and parented to the beholder's parent
			// rather than to the beholder.
			ArcaneEffect arcaneEffect = PoolManager.Instance.PopWithoutPoolElement<ArcaneEffect>();
			arcaneEffect.transform.parent = transform.parent;
			// A z offset of two keeps the arcane effect one unit beyond the explosion effect,
			// which is offset by one.
			arcaneEffect.Run(new Vector3(contactPoint.x, contactPoint.y, contactPoint.z - 2));

			SoundController.PlayArcaneExplosionSound();

			// The base kill runs only after both effects have been spawned at the contact point.
			base.OnKill(contactPoint);
		}
		protected override void OnTurn(LinearMovementWay newWay) {
			// True is passed when the new way is ToMaximum, so turning back ToMinimum passes
			// false.
			transform.Flip(Coordinate3D.X, newWay == LinearMovementWay.ToMaximum);
		}
		#endregion
	}
}
