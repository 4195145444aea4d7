/*
 * Ammunition that produces the heaviest explosion effect on exploding; its teleport handling comes
 * from TeleportableAmmunition.
 */
using peldador.Utils;
using peldador.MedievalToyWars.Effects;
using peldador.MedievalToyWars.Levels.Elements.Teleportation;
using peldador.NewToyWars.Levels.Elements;
using peldador.Utils.Pause;
using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements.Ammunitions {
	/// <summary>
	/// Munición que explota con una gran explosión.
	/// </summary>
	[PoolElementDescriptor("Prefabs/Ammunitions/FireBombAmmunition")]
	public class FireBombAmmunition : TeleportableAmmunition {

		#region Monobehaviour methods

		protected override void OnExplode() {
			ExplosionEffect explosionEffect = ExplosionEffectGenerator.GetExplosion(ExplosionTypes.HeavyExplosion, transform.parent);
			// The effect takes the x and y of the bomb's position with z reduced by one, under the
			// bomb's parent.
			explosionEffect.Run(new Vector3(transform.position.x, transform.position.y, transform.position.z - 1));
		}

		#endregion
	}
}
