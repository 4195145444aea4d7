/*
 * Each frame Update checks NeedsToDestroy, then destroys the object and raises OnDestroyWhenFall.
 */
using System.Collections.Generic;
using peldador.Utils;
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements
{
	[DisallowMultipleComponent]
	public class DestroyWhenFall : MonoBehaviour
	{
		public event DestroyWhenFallHandler OnDestroyWhenFall;

		private Camera mCamera;

		/// <summary>
		/// True only if every renderer here and in children is invisible and below the parent
		/// camera's bottom edge, its y minus half the drawing height: a camera at 0 with height 10
		/// gives -5, so an unseen renderer at -6 qualifies. No renderers gives true.
		/// </summary>
		public bool NeedsToDestroy
		{
			get
			{
				var size = mCamera.GetOrtographicDrawingSize();

				var renders = new List<Renderer>();
				var rend = GetComponent<Renderer>();
				if (rend != null)
				{
					renders.Add(rend);
				}

				renders.AddRange(GetComponentsInChildren<Renderer>());

				foreach (var render in renders)
				{
					if (render.isVisible ||
					    render.transform.position.y >= (mCamera.transform.position.y - (size.y/2)))
					{
						return false;
					}
				}

				return true;
			}
		}

		private void Awake()
		{
			mCamera = gameObject.GetParentCamera(false);
		}

		private void Update()
		{
			if (NeedsToDestroy)
			{
				Destroy(gameObject);

				if (OnDestroyWhenFall != null)
				{
					OnDestroyWhenFall(this);
				}
			}
		}

		public delegate void DestroyWhenFallHandler(DestroyWhenFall behaviour);
	}
}
