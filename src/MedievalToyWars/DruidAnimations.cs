using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// Druid animation states.
	/// </summary>
	[Serializable]
	public enum DruidAnimations
    {
        DruidIdle,
        DruidDying
    }
}
