using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// The frame events of the flag clips that play a sound of their own.
	/// </summary>
	[Serializable]
	public enum FlagSoundTypes
	{
		Rise,
		Shine
	}
}
