using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// Names of the shell preview prefabs.
	/// </summary>
	[Serializable]
	public enum DemoAmmunitionsPrefabs
	{
		DemoBomb,
		DemoRock,
		DemoFireBomb
	}
}
