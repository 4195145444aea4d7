/*
 * Lists a level controller's phases: Loaded, Running, WillEnd and Ended.
 */
using System;

namespace peldador.NewToyWars
{
	[Serializable]
	public enum LevelControllerState
	{
		Loaded,
		Running,
		WillEnd,
		Ended
	}
}
