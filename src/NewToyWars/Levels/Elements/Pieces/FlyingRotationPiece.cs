/*
 * Adds spin to FlyingPiece: the rotation is saved before the launch, and payload torque follows
 * the explosion force; undo restores the rotation before the base resets the body.
 */
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements.Pieces
{
	[DisallowMultipleComponent]
	public class FlyingRotationPiece : FlyingPiece
	{
		private Quaternion mOldRotation;

		public override void CustomizedUndo()
		{
			transform.rotation = mOldRotation;
			base.CustomizedUndo();
		}

		public override void CustomizedRun(PieceActionPayload actionPayload)
		{
			mOldRotation = transform.rotation;
			
			base.CustomizedRun(actionPayload);

			rigidbody.AddTorque(actionPayload.TorqueData);
		}
	}
}
