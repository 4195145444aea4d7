/*
 * Records which of three entry points led to selling a chapter.
 */
using peldador.NewToyWars.Levels.Identification;
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum SellChapterIntent
	{
		FromStore,
        FromOtherCampaignOffer,
        FromGateTouch
	}
}
