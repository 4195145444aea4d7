using UnityEngine;

namespace peldador.NewToyWars.Destroyer
{
	/// <summary>
	/// How an object goes away: destroyed, or given back to its pool. Raises OnDestroy first.
	/// </summary>
	public abstract class BaseObjectDestroyMethod : MonoBehaviour
	{
		public event ObjectDestroyMethodHandler OnDestroy;

		public void Destroy()
		{
			if (OnDestroy != null)
			{
				OnDestroy(this);
			}

			CustomizedDestroy();
		}

		protected abstract void CustomizedDestroy();

		public delegate void ObjectDestroyMethodHandler(BaseObjectDestroyMethod destroyMethod);
	}
}
