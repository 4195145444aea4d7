/*
 * Runs in the editor too; it requires a BoxCollider and caches it in Awake.
 */
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(BoxCollider))]
	public class Barrier : MonoBehaviour
	{
		private BoxCollider mBoxCollider;

		private void Awake()
		{
			mBoxCollider = GetComponent<BoxCollider>();
		}
	}
}
