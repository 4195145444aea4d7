/*
 * Base for ammunition that can pass through teleporters. Awake registers with the Teleportable
 * component using a condition that always allows teleporting, and hooks its begin, end and clone
 * events. While a teleport is in progress, trails are paused and particle emission is off; both
 * resume when it ends. A clone made for the teleport effect loses its Rigidbody and Collider,
 * leaving it purely visual.
 */
using peldador.Utils;
using peldador.MedievalToyWars.Effects;
using peldador.MedievalToyWars.Levels.Elements.Teleportation;
using peldador.NewToyWars.Levels.Elements;
using peldador.Utils.Pause;
using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements.Ammunitions {
	/// <summary>
	/// Munición básica que se puede teletransportar. Todas las demás deberían
	/// implementar esta.
	/// </summary>
	public abstract class TeleportableAmmunition : ExplosiveAmmunition {
		/// <summary>
		/// One pause controller per child TrailRenderer, built once in Awake.
		/// </summary>
		private TrailRendererPauseController[] mTrailRenderersPauseControllers;
		private ParticleSystem[] mParticleSystems;

		#region Monobehaviour methods

		protected override void Awake() {
			base.Awake();

			var teleportable = GetComponent<Teleportable>();
			teleportable.Initialize(() => true);
			teleportable.OnClone += OnClone;
			teleportable.OnBeginTeleport += OnBeginTeleport;
			teleportable.OnEndTeleport += OnEndTeleport;

			TrailRenderer[] trailRenderers = GetComponentsInChildren<TrailRenderer>();
			mTrailRenderersPauseControllers = trailRenderers.Select(trailRenderer => new TrailRendererPauseController(trailRenderer)).ToArray();
			mParticleSystems = GetComponentsInChildren<ParticleSystem>();
			
		}

		private void OnBeginTeleport(Teleportable teleportable) {
			foreach (TrailRendererPauseController trailRendererController in mTrailRenderersPauseControllers) {
				trailRendererController.IsPaused = true;
			}

			foreach (ParticleSystem particleSystem in mParticleSystems) {
				particleSystem.enableEmission = false;
				// Clear also removes particles already alive, not only stopping new ones.
				particleSystem.Clear();
			}
		}

		private void OnEndTeleport(Teleportable teleportable, bool destroyedPrematurely) {
			foreach (TrailRendererPauseController trailRendererController in mTrailRenderersPauseControllers) {
				trailRendererController.IsPaused = false;
			}

			// Emission resumes whether or not the teleport ended prematurely, since the flag is
			// not read.
			foreach (ParticleSystem particleSystem in mParticleSystems) {
				particleSystem.enableEmission = true;
			}
		}

		/// <summary>
		/// Método que se ejecuta cuando la munición ha sido clonada para el efecto del teletransporte.
		/// Básicamente le quitamos la física.
		/// </summary>
		private void OnClone(Teleportable teleportable) {
			Destroy(GetComponent<Rigidbody>());
			Destroy(GetComponent<Collider>());
		}
		#endregion
	}
}
