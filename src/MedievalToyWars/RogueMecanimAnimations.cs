using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// Rogue Mecanim states.
	/// </summary>
	[Serializable]
	public enum RogueMecanimAnimations
    {
        RogueDying
    }
}
