/*
 * Names the four currency kinds: diamonds, stars, amethysts and emeralds.
 */
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum TypeOfCurrencies
	{
		Diamonds,
		Stars,
		Amethysts,
		Emeralds
	}
}
