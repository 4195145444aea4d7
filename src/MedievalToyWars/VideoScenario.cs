/*
 * Names six scenarios under which a video is involved.
 */
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum VideoScenario
	{
		InsufficientCoinsOffer,
		GameWinOffer,
		Store,
		LevelUnlock,
		Skip,
		ConsumablesOffer
	}
}
