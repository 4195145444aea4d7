/*
 * Names five resource folder categories, from ScriptableObjects to Levels.
 */
using System;

namespace peldador.NewToyWars
{
	[Serializable]
	public enum Folders
	{
		ScriptableObjects,
		Prefabs,
		Views,
		Chapters,
		Levels
	}
}
