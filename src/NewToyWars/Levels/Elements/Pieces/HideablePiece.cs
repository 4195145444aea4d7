/*
 * Run hides its object by deactivating it; Undo reactivates it.
 */
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements.Pieces
{
	[DisallowMultipleComponent]
	public class HideablePiece : BasePiece
	{
		public override void CustomizedRun(PieceActionPayload actionPayload)
		{
			gameObject.SetActive(false);
		}

		public override void CustomizedUndo()
		{
			gameObject.SetActive(true);
		}
	}
}
