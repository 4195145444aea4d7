using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// Arcane effect animation clips.
	/// </summary>
	[Serializable]
	public enum ArcaneEffects
    {
        ArcaneNormal
    }
}
