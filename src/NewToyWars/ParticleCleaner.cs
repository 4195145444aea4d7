/*
 * Collects every particle system and trail renderer under this object once, at Awake. Enabling the
 * object restarts the particles and unpauses the trails. Disabling it stops and empties the
 * particles and pauses the trails through TrailRendererPauseController wrappers.
 */
using UnityEngine;
using peldador.Utils;

namespace peldador.NewToyWars
{
	/// <summary>
	/// Clears particles when this object is disabled.
	/// This component won't work with particles objects which have sub particles.
	/// </summary>
	[DisallowMultipleComponent]
	public class ParticleCleaner : MonoBehaviour
	{
		private ParticleSystem[] mParticleSystems;
        private TrailRendererPauseController[] mTrailRendererPauseControllers;

		private void Awake()
		{
            // Passing true includes children that are inactive at Awake, so they are managed too.
            mParticleSystems = GetComponentsInChildren<ParticleSystem>(true);
            mTrailRendererPauseControllers = GetComponentsInChildren<TrailRenderer>(true).Select(trailRenderer => new TrailRendererPauseController(trailRenderer)).ToArray();
		}

		private void OnEnable()
		{
            foreach (var particleSystem in mParticleSystems)
            {
                particleSystem.Play();
            }

            foreach (var trailRendererPauseController in mTrailRendererPauseControllers)
            {
                trailRendererPauseController.IsPaused = false;
            }
		}

		private void OnDisable()
		{
            foreach (var particleSystem in mParticleSystems)
            {
                particleSystem.Stop();
                // Clear after Stop removes particles that are still alive, so re-enabling starts
                // from an empty system.
                particleSystem.Clear();
            }

            foreach (var trailRendererPauseController in mTrailRendererPauseControllers)
            {
                trailRendererPauseController.IsPaused = true;
            }
		}
	}
}
