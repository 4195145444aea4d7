using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// Rogue sprite animation clips.
	/// </summary>
	[Serializable]
	public enum RogueAnimations
    {
        Idle,
        Invisible,
        Hiding,
        Rise
    }
}
