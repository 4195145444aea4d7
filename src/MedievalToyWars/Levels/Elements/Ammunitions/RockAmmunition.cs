/*
 * Ammunition that spawns only a weak explosion effect when it explodes; the rest of its behaviour
 * is inherited.
 */
using peldador.MedievalToyWars.Effects;
using peldador.MedievalToyWars.Levels.Elements.Teleportation;
using peldador.NewToyWars.Levels.Elements;
using peldador.Utils;
using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements.Ammunitions {
	/// <summary>
	/// Munición que explota con una explosión débil.
	/// </summary>
	[PoolElementDescriptor("Prefabs/Ammunitions/RockAmmunition")]
	public class RockAmmunition : TeleportableAmmunition {

		protected override void OnExplode() {
			ExplosionEffect explosionEffect = ExplosionEffectGenerator.GetExplosion(ExplosionTypes.WeakExplosion, transform.parent);
			// The effect is placed at the rock's x and y, one unit lower on z.
			explosionEffect.Run(new Vector3(transform.position.x, transform.position.y, transform.position.z - 1));
		}
	}
}
