using peldador.Utils;
using UnityEngine;

namespace peldador.MedievalToyWars.InterfaceElements
{
	/// <summary>
	/// The marker over the next level's flag.
	/// </summary>
	[PoolElementDescriptor("Prefabs/Map/NextLevelIndicator", 1)]
	public class NextLevelIndicator : MonoBehaviour
	{
		public void Place(Transform parent, Vector2 localOffset)
		{
			transform.parent = parent;
			transform.localPosition = new Vector3(localOffset.x, localOffset.y, -0.01f);
		}
	}
}
