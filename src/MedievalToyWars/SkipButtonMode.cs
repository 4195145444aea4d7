/*
 * Chooses whether the skip button is paid for with diamonds or with a video.
 */
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum SkipButtonMode
    {
		Diamonds,
		Video
    }
}
