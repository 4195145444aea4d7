using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// Reflector animation states.
	/// </summary>
	[Serializable]
	public enum ReflectorAnimations
    {
        Bouncing
    }
}
