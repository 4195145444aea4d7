/*
 * Names the tutorial hand's three animation phases: fading in, fading out and indicating.
 */
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum TutorialHandAnimation
	{
		FadingIn,
		FadingOut,
		Indicating
	}
}
