/*
 * Extension helpers for Transforms. They enumerate direct children, compute world-space boxes for
 * transforms that carry meshes, climb to the root, search descendants by name, and mirror chosen
 * scale axes. FindChild with recursion uses GetChildren to walk the hierarchy depth-first.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace peldador.Utils
{
	public static class TransformExtensions
	{
		public static IEnumerable<Transform> GetChildren(this Transform parent)
		{
			// childCount is read when GetChildren is called, but each GetChild call runs only as
			// the sequence is enumerated.
			return Enumerable.Range(0, parent.childCount).Select(idx => parent.GetChild(idx));
		}

		public static IEnumerable<Bounds> GetBounds(this IEnumerable<Transform> transforms)
		{
			foreach (Transform transform in transforms)
			{
				// A RectTransform yields no box at all.
				if ((transform as RectTransform) != null)
				{
					continue;
				}

				MeshFilter meshFilter = transform.GetComponent<MeshFilter>();
				
				// A transform without a MeshFilter also yields nothing, so the output can hold
				// fewer boxes than there are input transforms.
				if (meshFilter != null)
				{
					Bounds bounds			= meshFilter.sharedMesh.bounds;
					Vector3[] corners 		= new Vector3[8];
					int currentCornerIndex 	= 0;
					
					// Each shift moves the box by one full size along an axis, so its min lands on
					// another corner of the original box. For example, with min (0,0,0) and size
					// (2,1,1), a shift right gives min (2,0,0). The eight mins cover all eight
					// corners.
					corners[currentCornerIndex++] = bounds.min;
					bounds.center += Vector3.right * bounds.size.x;
					corners[currentCornerIndex++] = bounds.min;
					bounds.center -= Vector3.right * bounds.size.x;
					bounds.center += Vector3.up * bounds.size.y;
					corners[currentCornerIndex++] = bounds.min;
					bounds.center += Vector3.right * bounds.size.x;
					corners[currentCornerIndex++] = bounds.min;
					bounds.center -= Vector3.right * bounds.size.x;
					bounds.center -= Vector3.up * bounds.size.y;
					bounds.center += Vector3.forward * bounds.size.z;
					corners[currentCornerIndex++] = bounds.min;
					bounds.center += Vector3.right * bounds.size.x;
					corners[currentCornerIndex++] = bounds.min;
					bounds.center -= Vector3.right * bounds.size.x;
					bounds.center += Vector3.up * bounds.size.y;
					corners[currentCornerIndex++] = bounds.min;
					bounds.center += Vector3.right * bounds.size.x;
					corners[currentCornerIndex++] = bounds.min;
					
					// Seeding min and max with the pivot keeps the pivot inside the result even
					// when the mesh sits away from it.
					Vector3 minPosition = transform.position;
					Vector3 maxPosition = transform.position;
					
					foreach (Vector3 localCorner in corners)
					{
						// Only localScale and position are applied to each corner; rotation and
						// parent scale are not.
						Vector3 cornerPosition = transform.position + Vector3.Scale(localCorner, transform.localScale);
						minPosition = Vector3.Min(minPosition, cornerPosition);
						maxPosition = Vector3.Max(maxPosition, cornerPosition);
					}

					// This Bounds constructor takes a center and a size.
					yield return new Bounds((minPosition + maxPosition) / 2f, maxPosition - minPosition);
				}
			}
		}

		public static Transform GetRoot(this Transform transform)
		{
			Transform currentTransform = transform;

			// The empty loop climbs parent links. A transform that has no parent is returned as
			// its own root.
			for (; currentTransform.parent != null ; currentTransform = currentTransform.parent)
			{
			}

			return currentTransform;
		}
		
		public static Transform FindChild(this Transform transform, String name, bool recursively)
		{
			if (recursively)
			{
				return FindOnChildrens(transform, name);	
			} 
			else 
			{
				// Overload resolution picks Transform's own one-argument FindChild here, not this
				// extension.
				return transform.FindChild(name);
			}
		}
		
		/// <summary>
		/// The sign is set, not toggled: flip true makes the chosen axes negative and false makes
		/// them positive. For example, x = -3 with flip false becomes 3.
		/// </summary>
		public static void Flip(this Transform transform, Coordinate3D coordinates, bool flip)
		{
			Vector3 localScale = transform.localScale;
			
			if ((coordinates & Coordinate3D.X) == Coordinate3D.X)
			{
				localScale.x = Mathf.Abs(localScale.x) * (flip ? -1 : 1);
			}
			
			if ((coordinates &	 Coordinate3D.Y) == Coordinate3D.Y)
			{
				localScale.y = Mathf.Abs(localScale.y) * (flip ? -1 : 1);
			}
			
			if ((coordinates & Coordinate3D.Z) == Coordinate3D.Z)
			{
				localScale.z = Mathf.Abs(localScale.z) * (flip? -1 : 1);
			}
			
			transform.localScale = localScale;
		}
		
		// Helper Methods
		private static Transform FindOnChildrens(Transform transform, String name)
		{
			foreach (Transform child in transform.GetChildren())
			{
				if (child.name.Equals(name)) 
				{
					return child;
				}
				
				Transform found = FindOnChildrens(child, name);
				
				if (found != null) 
				{
					return found;
				}
			}
			
			return null;
		}
	}
}
