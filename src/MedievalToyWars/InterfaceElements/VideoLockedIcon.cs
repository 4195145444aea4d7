using peldador.Utils;
using UnityEngine;

namespace peldador.MedievalToyWars.InterfaceElements
{
	/// <summary>
	/// The icon over the flag of a level that needs a video.
	/// </summary>
	[PoolElementDescriptor("Prefabs/Map/VideoLockedIcon", 1)]
	public class VideoLockedIcon : MonoBehaviour
	{
		public void Place(Transform parent, Vector2 localOffset)
		{
			transform.parent = parent;
			transform.localPosition = new Vector3(localOffset.x, localOffset.y, -0.01f);
		}
	}
}
