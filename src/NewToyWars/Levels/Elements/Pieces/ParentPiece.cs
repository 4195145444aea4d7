/*
 * Run moves the object under _parentToAttach and remembers the old parent for Undo; Unity keeps
 * the world position when a parent is set this way.
 */
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements.Pieces
{
	[DisallowMultipleComponent]
	public class ParentPiece : BasePiece
	{
		private Transform mOldParent;

		[SerializeField]
		private Transform _parentToAttach;

		protected override void Awake()
		{
			base.Awake();
		}

		public override void CustomizedUndo()
		{
			transform.parent = mOldParent;
		}

		public override void CustomizedRun(PieceActionPayload actionPayload)
		{
			mOldParent = transform.parent;
			transform.parent = _parentToAttach;
		}
	}
}
