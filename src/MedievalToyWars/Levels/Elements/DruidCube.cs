/*
 * Implements the druid's cube as a flying character that ignores explosions until it falls. Once
 * it is falling, a hit breaks it: the sprite and collider turn off, and every child
 * DruidCubeFragment is activated and thrown by the PieceManager. The cube removes itself only
 * after each fragment reports through its DestroyWhenFall. Setting Color forwards the tint to a
 * child DruidCubeEffect.
 */
using UnityEngine;
using peldador.MedievalToyWars.Effects;
using peldador.NewToyWars;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Elements;
using peldador.Utils;
using peldador.Utils.Animations;

namespace peldador.MedievalToyWars.Levels.Elements
{
	[RequireComponent(typeof(tk2dSpriteAnimator))]
	[RequireComponent(typeof(PieceManager))]
	public class DruidCube : TeleportableFlyingCharacter
	{
		private tk2dSpriteAnimator mAnimator;
		private PieceManager mPieceManager;
		private Collider mCollider;
		private int mNumberOfCubeFragments;
		private int mNumberOfDestroyedCubeFragments;
		private Color _mColor;

		public Color Color
		{
			get { return _mColor; }
			set
			{
				_mColor = value;
				var effect = GetComponentInChildren<DruidCubeEffect>();
				if (effect != null)
				{
					effect.Color = value;
				}
			}
		}

		protected override void Awake()
		{
			mAnimator = GetComponent<tk2dSpriteAnimator>();
			mCollider = GetComponent<Collider>();
			mPieceManager = GetComponent<PieceManager>();
			OnBeginFalling += DruidCubeOnBeginFalling;
			base.Awake();
		}

		/// <summary>
		/// Only a falling cube passes explosions on, and a still cube ignores them; it starts
		/// falling when TryBeginFalling is called, as Druid.OnExplode does.
		/// </summary>
		protected override void OnExplosionReceived (Vector3 point, float radius)
		{
			if(IsFalling) {
				base.OnExplosionReceived (point, radius);
			}
		}

		protected override void OnExplode (Vector3 contactPoint)
		{
			
		}

		protected override void OnKill(Vector3 contactPoint)
		{
			var explosion = ExplosionEffectGenerator.GetExplosion(ExplosionTypes.WeakExplosion, transform.parent);
			// The effect sits 1 unit lower on z than the contact point.
			explosion.Run(new Vector3(contactPoint.x, contactPoint.y, contactPoint.z - 1f));
			
			mAnimator.Sprite.renderer.enabled = false;
			mCollider.enabled = false;
			// The true argument includes inactive fragments. Each one is activated before its
			// DestroyWhenFallBehaviour is read, because Unity runs Awake, which fills that
			// property, only on an active object.
			var cubeFragments = GetComponentsInChildren<DruidCubeFragment>(true);
			
			// The counters are reset for this break; e.g. with 4 fragments, Remove runs on the 4th
			// fall report.
			mNumberOfCubeFragments = cubeFragments.Length;
			mNumberOfDestroyedCubeFragments = 0;

			foreach(var cubeFragment in cubeFragments)
			{
				cubeFragment.gameObject.SetActive(true);
				cubeFragment.DestroyWhenFallBehaviour.OnDestroyWhenFall += OnDestroyCubeFragmentWhenFall;
				mPieceManager.RunPiece(cubeFragment.Piece, PiecesHelper.CreateDefaultActionPayload(contactPoint, ExplosionRadius));
			}
			
			SoundController.PlayCubeBreaking();
			Die();
			ExplosionManager.Make(contactPoint, ExplosionRadius);
		}
		
		private void OnDestroyCubeFragmentWhenFall(DestroyWhenFall behaviour)
		{
			mNumberOfDestroyedCubeFragments++;
			if(mNumberOfCubeFragments == mNumberOfDestroyedCubeFragments)
			{
				Remove();
			}
		}

		private void DruidCubeOnBeginFalling(FlyingCharacter flyingCharacter)
		{
			// Pauses the sprite animation for as long as the cube falls.
			mAnimator.Pause();
		}

		protected override void OnTurn (LinearMovementWay newWay)
		{
			
		}

		public override bool TryBeginFalling ()
		{
			if(base.TryBeginFalling())
			{
				// Particles are switched off only when falling really began.
				GetComponentsInChildren<ParticleSystem>().ForEach(particleSystem => particleSystem.gameObject.SetActive(false));
				return true;
			}
			return false;
		}
	}
}
