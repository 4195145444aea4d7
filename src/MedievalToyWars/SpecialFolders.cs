/*
 * Names seven asset folder categories, from Materials to Trajectory.
 */
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum SpecialFolders
	{
		Materials,
		Explosions,
		Ammunitions,
		Tutorials,
		Interface,
		Textures,
		Trajectory
	}
}
