/*
 * Applies BasePiece actions in bulk. Each variant finds the pieces on this object and its
 * children, optionally filters them, and calls Run with one shared payload, Run with a payload
 * built per piece, or Undo. A running piece ignores another Run and an idle one ignores Undo, so
 * repeated bulk calls do not stack.
 */
using System;
using System.Collections.Generic;
using peldador.NewToyWars.Levels.Elements.Pieces;
using peldador.Utils;
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements
{
	/// <summary>
	/// Runs or undoes the BasePiece components of this object and its active children.
	/// </summary>
	[DisallowMultipleComponent]
	public class PieceManager : MonoBehaviour
	{
		public void RunAllPieces(PieceActionPayload payload)
		{
			RunPiecesFiltering(piece => true, payload);
		}

		public void UndoAllPieces()
		{
			UndoPiecesFiltering(piece => true);
		}

		public void RunPiecesFiltering(Predicate<BasePiece> filter, PieceActionPayload payload)
		{
			foreach (var piece in FilterPieces(filter))
			{
				RunPiece(piece, payload);
			}
		}

		public void UndoPiecesFiltering(Predicate<BasePiece> filter)
		{
			foreach (var piece in FilterPieces(filter))
			{
				UndoPiece(piece);
			}
		}

		public void RunPiece(BasePiece piece, PieceActionPayload payload)
		{
			piece.Run(payload);
		}

		public void UndoPiece(BasePiece basePiece)
		{
			basePiece.Undo();
		}

		/// <summary>
		/// The generator is called once for each matching piece, so each piece can get a different
		/// payload.
		/// </summary>
		public void RunAllPiecesWithGenerator(Func<BasePiece, PieceActionPayload> payloadGenerator)
		{
			RunAllPiecesWithGenerator(basePiece => true, payloadGenerator);
		}

		public void RunAllPiecesWithGenerator(Predicate<BasePiece> filter,
			Func<BasePiece, PieceActionPayload> payloadGenerator)
		{
			foreach (var piece in GetComponentsInChildren<BasePiece>().Where(filter))
			{
				RunPiece(piece, payloadGenerator(piece));
			}
		}

		private IEnumerable<BasePiece> FilterPieces(Predicate<BasePiece> filter)
		{
			return GetComponentsInChildren<BasePiece>().Where(filter);
		}
	}
}
