using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// Portal mage hat animation clips.
	/// </summary>
	[Serializable]
	public enum PortalMageHatAnimations
    {
        Shielding
    }
}
