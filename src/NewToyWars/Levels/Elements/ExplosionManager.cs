using System.Collections.Generic;
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements
{
	public static class ExplosionManager
	{
		/// <summary>
		/// Notifies once each ExplosionReceiver that has an enabled collider, on itself or a child,
		/// inside the sphere.
		/// </summary>
		public static void Make(Vector3 centre, float radius)
		{
			var receivers = new List<ExplosionReceiver>();
			foreach (var collider in UnityEngine.Physics.OverlapSphere(centre, radius))
			{
				var receiver = collider.GetComponentInParent<ExplosionReceiver>();
				if (receiver != null && !receivers.Contains(receiver))
				{
					receivers.Add(receiver);
				}
			}

			foreach (var receiver in receivers)
			{
				receiver.ExplosionReceived(centre, radius);
			}
		}
	}
}
