/*
 * Counts stars from Zero to Three; each member's numeric value equals its count.
 */
using System;

namespace peldador.NewToyWars
{
	[Serializable]
	public enum NumberOfStars
	{
		Zero,
		One,
		Two,
		Three
	}
}
