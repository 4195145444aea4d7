using peldador.NewToyWars.Effects;
using UnityEngine;

namespace peldador.MedievalToyWars.Effects
{
	/// <summary>
	/// A pooled explosion: particles played where the shell burst.
	/// </summary>
	public class ExplosionEffect : BaseEffect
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
