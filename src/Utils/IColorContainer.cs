/*
 * Exposes a readable and writable Color.
 */
using UnityEngine;

namespace peldador.Utils
{
	public interface IColorContainer
	{
		Color Color { get; set; }
	}
}
