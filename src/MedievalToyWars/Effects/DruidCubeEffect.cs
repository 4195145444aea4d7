using UnityEngine;

namespace peldador.MedievalToyWars.Effects
{
	/// <summary>
	/// The glow of a druid and its cube, tinted with their group colour.
	/// </summary>
	public class DruidCubeEffect : MonoBehaviour
	{
		/// <summary>
		/// Tints every sprite of the effect.
		/// </summary>
		public Color Color
		{
			set
			{
				foreach (var lSprite in GetComponentsInChildren<tk2dBaseSprite>(true))
				{
					lSprite.color = value;
				}
			}
		}
	}
}
