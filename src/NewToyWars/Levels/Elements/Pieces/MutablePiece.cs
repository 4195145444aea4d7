/*
 * Run switches the tk2d sprite to the inspector index and Undo switches it back.
 */
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements.Pieces
{
	[DisallowMultipleComponent]
	public class MutablePiece : BasePiece
	{
		private tk2dBaseSprite mSprite;
		private int mOldSpriteIndex;

		[SerializeField]
		private int _spriteIndex;

		protected override void Awake()
		{
			base.Awake();

			mSprite = GetComponent<tk2dBaseSprite>();
		}

		public override void CustomizedUndo()
		{
			mSprite.spriteId = mOldSpriteIndex;
		}

		public override void CustomizedRun(PieceActionPayload actionPayload)
		{
			// Captured on each run, so Undo returns to the sprite shown just before the last run.
			mOldSpriteIndex = mSprite.spriteId;
			mSprite.spriteId = _spriteIndex;
		}
	}
}
