/*
 * Gives DruidCube access to a fragment's BasePiece and DestroyWhenFall, which are cached in Awake.
 * Both properties stay null until the fragment's GameObject has been active once.
 */
using UnityEngine;
using peldador.NewToyWars.Levels.Elements;
using peldador.NewToyWars.Levels.Elements.Pieces;

namespace peldador.MedievalToyWars.Levels.Elements
{
	[RequireComponent(typeof(DestroyWhenFall))]
	public class DruidCubeFragment : MonoBehaviour
	{
		private BasePiece _mPiece;
		private DestroyWhenFall _mDestroyWhenFallBehaviour;
		
		public BasePiece Piece
		{
			get { return _mPiece; }
		}
		
		public DestroyWhenFall DestroyWhenFallBehaviour
		{
			get { return _mDestroyWhenFallBehaviour; }
		}
		
		private void Awake()
		{
			_mPiece = GetComponent<BasePiece>();
			_mDestroyWhenFallBehaviour = GetComponent<DestroyWhenFall>();
		}
	}
}
