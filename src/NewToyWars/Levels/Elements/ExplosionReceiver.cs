/*
 * Relay: internal callers pass an explosion's point and radius, which are forwarded to
 * OnExplosionReceived subscribers.
 */
using peldador.Utils;
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements
{
	[DisallowMultipleComponent]
	public class ExplosionReceiver : MonoBehaviour
	{
		public event ExplosionReceiverHandle OnExplosionReceived;

		internal void ExplosionReceived(Vector3 point, float radius)
		{
			OnExplosionReceived(point, radius);
		}

		public delegate void ExplosionReceiverHandle(Vector3 point, float radius);
	}
}
