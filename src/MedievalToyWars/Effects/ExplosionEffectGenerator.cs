using peldador.Utils;
using UnityEngine;

namespace peldador.MedievalToyWars.Effects
{
	public static class ExplosionEffectGenerator
	{
		/// <summary>
		/// Pops the effect of the type from Prefabs/Explosions/{type}, parents it and plays the
		/// type's explosion sound.
		/// </summary>
		public static ExplosionEffect GetExplosion(ExplosionTypes type, Transform parent)
		{
			var path = string.Format("{0}/{1}/{2}", NewToyWars.Folders.Prefabs, SpecialFolders.Explosions, type);
			var explosionEffect = PoolManager.Instance.PopWithoutPoolElementOutsideDatabase<ExplosionEffect>(path);
			explosionEffect.transform.parent = parent;
			SoundController.PlayExplosion(type);

			return explosionEffect;
		}
	}
}
