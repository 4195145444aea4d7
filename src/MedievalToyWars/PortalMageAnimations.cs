using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// Portal mage animation states.
	/// </summary>
	[Serializable]
	public enum PortalMageAnimations
    {
        PortalMageIdle,
        PortalMageShield,
        PortalMageDying
    }
}
