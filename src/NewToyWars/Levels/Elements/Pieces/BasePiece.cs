/*
 * Reversible level effect: Run calls CustomizedRun only when idle and Undo calls CustomizedUndo
 * only when running, so the two alternate and a second Run waits for an Undo.
 */
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements.Pieces
{
	public abstract class BasePiece : MonoBehaviour
	{
		private bool mAlreadyRunning;

		protected virtual void Awake()
		{
			mAlreadyRunning = false;
		}

		public abstract void CustomizedRun(PieceActionPayload actionPayload);

		public abstract void CustomizedUndo();

		public void Undo()
		{
			if (mAlreadyRunning)
			{
				mAlreadyRunning = false;
				CustomizedUndo();
			}
		}

		public void Run(PieceActionPayload actionPayload)
		{
			if (!mAlreadyRunning)
			{
				mAlreadyRunning = true;
				CustomizedRun(actionPayload);
			}
		}
	}
}
