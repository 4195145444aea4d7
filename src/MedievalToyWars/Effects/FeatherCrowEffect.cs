using peldador.NewToyWars.Effects;
using peldador.Utils;
using UnityEngine;

namespace peldador.MedievalToyWars.Effects
{
	/// <summary>
	/// Pooled burst of feathers where a crow was hit.
	/// </summary>
	[PoolElementDescriptor("Prefabs/Effects/FeatherCrow", 3)]
	public class FeatherCrowEffect : BaseEffect
	{
		protected override void CustomizedRun()
		{
			foreach (var particleSystem in GetComponentsInChildren<ParticleSystem>())
			{
				particleSystem.Play();
			}
		}
	}
}
