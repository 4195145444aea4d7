/*
 * Ammunition whose explosion spawns a medium explosion effect where it stands; everything else is
 * inherited from TeleportableAmmunition.
 */
using peldador.Utils;
using peldador.MedievalToyWars.Effects;
using peldador.MedievalToyWars.Levels.Elements.Teleportation;
using peldador.NewToyWars.Levels.Elements;
using peldador.Utils.Pause;
using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements.Ammunitions {
	/// <summary>
	/// Munición que explota con una explosión mediana.
	/// </summary>
	[PoolElementDescriptor("Prefabs/Ammunitions/BombAmmunition")]
	public class BombAmmunition : TeleportableAmmunition {

		#region Monobehaviour methods

		protected override void OnExplode() {
			ExplosionEffect explosionEffect = ExplosionEffectGenerator.GetExplosion(ExplosionTypes.MediumExplosion, transform.parent);
			// The effect keeps the ammunition's x and y, sits one unit lower on z, and is parented
			// to the ammunition's parent.
			explosionEffect.Run(new Vector3(transform.position.x, transform.position.y, transform.position.z - 1));
		}

		#endregion
	}
}
