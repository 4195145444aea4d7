using peldador.Utils;
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements.Pieces
{
	[DisallowMultipleComponent]
	public class FlyingPiece : BasePiece
	{
		private Vector3 mOriginalPosition;

		/// <summary>
		/// Kinematic until run, so the piece stays in place but still has a body for the explosion
		/// force.
		/// </summary>
		protected override void Awake()
		{
			gameObject.AddComponent<Rigidbody>();
			rigidbody.isKinematic = true;
			
			base.Awake();
		}

		/// <summary>
		/// Undo puts the piece back, its body kinematic again as in Awake, so a later Run can use it.
		/// </summary>
		public override void CustomizedUndo()
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.isKinematic = true;
			transform.position = mOriginalPosition;
		}

		public override void CustomizedRun(PieceActionPayload actionPayload)
		{
			// The position is saved before the force is applied so Undo can put the piece back.
			mOriginalPosition = transform.position;

			var explosionData = actionPayload.ExplosionData;

			rigidbody.isKinematic = false;
			rigidbody.mass = actionPayload.Mass;
			rigidbody.Set2DMode();
			rigidbody.AddExplosionForce(explosionData.Force, explosionData.Position, explosionData.Radius,
				explosionData.UpwardsModifier, explosionData.Mode);
		}
	}
}
