using UnityEngine;

namespace peldador.NewToyWars.Movements
{
	/// <summary>
	/// A movement of a level element; Disable stops it.
	/// </summary>
	public abstract class BaseMovement : MonoBehaviour
	{
		public virtual void Disable()
		{
			enabled = false;
		}
	}
}
