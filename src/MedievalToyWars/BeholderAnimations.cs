using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// Beholder animation clips.
	/// </summary>
	[Serializable]
	public enum BeholderAnimations
    {
        Dying
    }
}
