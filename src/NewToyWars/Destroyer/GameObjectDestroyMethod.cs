using UnityEngine;

namespace peldador.NewToyWars.Destroyer
{
	/// <summary>
	/// Destroys the object.
	/// </summary>
	public class GameObjectDestroyMethod : BaseObjectDestroyMethod
	{
		protected override void CustomizedDestroy()
		{
			Destroy(gameObject);
		}
	}
}
