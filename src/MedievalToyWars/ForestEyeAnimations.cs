using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// Forest eye animation clips.
	/// </summary>
	[Serializable]
	public enum ForestEyeAnimations
    {
        Opening,
        Closing
    }
}
