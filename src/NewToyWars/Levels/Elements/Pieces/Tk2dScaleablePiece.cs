/*
 * Run scales the sprite component-wise from the scale saved in Awake; Undo restores that scale.
 */
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements.Pieces
{
	[DisallowMultipleComponent]
	public class Tk2dScaleablePiece : BasePiece
	{
		private tk2dBaseSprite mSprite;
		private Vector3 mOriginalScale;

		[SerializeField]
		private Vector3 _scale;

		protected override void Awake()
		{
			base.Awake();
			mSprite = GetComponent<tk2dBaseSprite>();

			mOriginalScale = mSprite.scale;
		}

		public override void CustomizedRun(PieceActionPayload actionPayload)
		{
			// Always starts from the saved scale, so runs do not compound: (2,2,1) times (0.5,1,1)
			// gives (1,2,1).
			mSprite.scale = Vector3.Scale(mOriginalScale, _scale);
		}

		public override void CustomizedUndo()
		{
			mSprite.scale = mOriginalScale;
		}
	}
}
