/*
 * Declares a single Move to a target Vector3 position.
 */
using UnityEngine;

namespace peldador.Physics
{
	public interface IPhysicsMover
	{
		void Move (Vector3 position);
	}
}
