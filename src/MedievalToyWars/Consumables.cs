using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// Helps the player can use in a level; the advertising goes through them in this order.
	/// </summary>
	[Serializable]
	public enum Consumables
	{
		CompleteProjectileTrajectory,
		Shield
	}
}
