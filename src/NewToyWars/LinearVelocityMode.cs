/*
 * Sets linear velocity either as pixels per second or as a time.
 */
using System;

namespace peldador.NewToyWars
{
	[Serializable]
	public enum LinearVelocityMode
	{
		PixelPerSecond,
		Time
	}
}
