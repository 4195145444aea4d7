using System;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// Explosion sizes; each name is also the name of its effect prefab.
	/// </summary>
	[Serializable]
	public enum ExplosionTypes
	{
		WeakExplosion,
		MediumExplosion,
		HeavyExplosion
	}
}
