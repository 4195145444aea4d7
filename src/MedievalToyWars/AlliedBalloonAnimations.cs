using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// Allied balloon animation clips.
	/// </summary>
	[Serializable]
	public enum AlliedBalloonAnimations
    {
        Flying,
        FlyingWithShield,
        Shielding,
        Dying
    }
}
