using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements.Teleportation
{
	/// <summary>
	/// The eye a portal mage wears, tinted with its portals' colour.
	/// </summary>
	public class PortalEye : MonoBehaviour
	{
		public Color Color
		{
			set
			{
				foreach (var sprite in GetComponentsInChildren<tk2dBaseSprite>(true))
				{
					sprite.color = value;
				}
			}
		}
	}
}
