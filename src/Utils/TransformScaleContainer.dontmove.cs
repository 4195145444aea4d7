/*
 * Adapts a Transform to IScaleContainer, so Scale reads and writes the transform's localScale
 * directly, with no copy kept.
 */
using UnityEngine;

namespace peldador.Utils
{
	public class TransformScaleContainer : IScaleContainer
	{
		private Transform mTransform;

		public TransformScaleContainer(Transform transform)
		{
			mTransform = transform;
		}

		#region IScaleContainer implementation

		public Vector3 Scale 
		{
			get
			{
				return mTransform.localScale;
			}
			set
			{
				mTransform.localScale = value;
			}
		}

		#endregion
	}
}
