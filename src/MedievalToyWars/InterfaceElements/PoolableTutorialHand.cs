using peldador.NewToyWars.Destroyer;
using peldador.Utils;
using UnityEngine;

namespace peldador.MedievalToyWars.InterfaceElements
{
	/// <summary>
	/// A tutorial hand taken from a pool and given back through its destroy method.
	/// </summary>
	[PoolElementDescriptor("Prefabs/TutorialHand", 1)]
	[RequireComponent(typeof(BaseObjectDestroyMethod))]
	public class PoolableTutorialHand : TutorialHand
	{
	}
}
