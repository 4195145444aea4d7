using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// Crow animation clips.
	/// </summary>
	[Serializable]
	public enum CrowAnimations
    {
        Flying,
        Turning,
        Dying
    }
}
