/*
 * Exposes a readable and writable Vector3 scale.
 */
using UnityEngine;

namespace peldador.Utils
{
	public interface IScaleContainer
	{
		Vector3 Scale { get; set; }
	}
}
