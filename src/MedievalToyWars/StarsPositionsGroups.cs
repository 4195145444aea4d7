/*
 * Names the star layouts for one-, two- and three-star wins; the leading underscore lets each name
 * start with a digit.
 */
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum StarsPositionsGroups
	{
		_1StarWin,
		_2StarsWin,
		_3StarsWin
	}
}
