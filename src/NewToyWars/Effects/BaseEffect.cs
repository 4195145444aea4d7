using peldador.NewToyWars.Destroyer;
using UnityEngine;

namespace peldador.NewToyWars.Effects
{
	/// <summary>
	/// A pooled effect: Run places it and starts it; after its duration it goes back through its
	/// destroy method.
	/// </summary>
	public abstract class BaseEffect : MonoBehaviour
	{
		[SerializeField]
		private float _duration = 1f;

		public void Run(Vector3 position)
		{
			transform.position = position;
			CustomizedRun();
			StartCoroutine(EndAfterDuration());
		}

		protected abstract void CustomizedRun();

		private System.Collections.IEnumerator EndAfterDuration()
		{
			yield return new WaitForSeconds(_duration);

			GetComponent<BaseObjectDestroyMethod>().Destroy();
		}
	}
}
