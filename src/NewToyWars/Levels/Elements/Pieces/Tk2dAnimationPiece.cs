/*
 * Run plays the inspector-named animation on the tk2d animator after saving the current clip's
 * name; Undo plays that clip again.
 */
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements.Pieces
{
	[DisallowMultipleComponent]
	public class Tk2dAnimationPiece : BasePiece
	{
		private tk2dSpriteAnimator mAnimator;

		private string mOldAnimation;

		[SerializeField]
		private string _animationToPlay;

		protected override void Awake()
		{
			base.Awake();
			mAnimator = GetComponent<tk2dSpriteAnimator>();
		}

		public override void CustomizedRun(PieceActionPayload actionPayload)
		{
			// A clip must be current when Run is called, since its name is read here.
			mOldAnimation = mAnimator.CurrentClip.name;
			mAnimator.Play(_animationToPlay);
		}

		public override void CustomizedUndo()
		{
			mAnimator.Play(mOldAnimation);
		}
	}
}
