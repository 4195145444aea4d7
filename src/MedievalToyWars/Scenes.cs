/*
 * Identifies the three scenes Boot, Splash and Map as enum values.
 */
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum Scenes
	{
		Boot,
		Splash,
		Map
	}
}
