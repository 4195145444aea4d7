/*
 * Run activates its object and Undo deactivates it, the reverse of HideablePiece.
 */
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements.Pieces
{
	[DisallowMultipleComponent]
	public class ShowablePiece : BasePiece
	{
		public override void CustomizedRun(PieceActionPayload actionPayload)
		{
			gameObject.SetActive(true);
		}

		public override void CustomizedUndo()
		{
			gameObject.SetActive(false);
		}
	}
}
