/*
 * Text with a scale, a maximum character count and estimated bounds for a given string.
 */
using System;
using UnityEngine;

namespace peldador.Utils
{
	public interface ITextMesh : IScaleContainer, ITextContainer
	{
		Bounds GetEstimatedMeshBoundsForString (String text);
		int MaxChars { get; set; }
	}
}
