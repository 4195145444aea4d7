/*
 * Places the object at a screen position measured from the top-left corner. The y value is flipped
 * against the camera's pixelHeight, converted through ScreenToWorldPoint, and the object keeps its
 * own z. Setting WindowPosition or editing it in the inspector moves the object, while
 * CalculateCurrentWindowPosition reads the position back. With no camera assigned, Camera.main is
 * used.
 */
using UnityEngine;

namespace peldador.Utils
{
	public class WindowTransform : MonoBehaviour
	{
		[SerializeField]
		private Vector2 _windowPosition;
		[SerializeField]
		private Camera _camera;
		
		private Camera CurrentCamera
		{
			get
			{
				if (_camera == null)
				{
					return Camera.main;
				}
				else
				{
					return _camera;
				}
			}
		}
		
		/// <summary>
		/// The backing field is a Vector2, so any z value given to the setter is dropped.
		/// </summary>
		public Vector3 WindowPosition
		{
			get
			{
				return _windowPosition;
			}
			set
			{
				_windowPosition = value;
				SetCorrectPosition();
			}
		}
		
		public void CalculateCurrentWindowPosition()
		{
			_windowPosition = AdjustWindowPositionToCommonOrigin(CurrentCamera.WorldToScreenPoint(transform.position));
		}
		
		private void OnValidate()
		{
			SetCorrectPosition();
		}
		
		private Vector2 AdjustWindowPositionToCommonOrigin(Vector2 windowPosition)
		{
			// For example, with pixelHeight 600, y = 100 becomes 500. The flip is its own inverse,
			// so the same method serves both directions.
			return new Vector2(windowPosition.x, CurrentCamera.pixelHeight - windowPosition.y);
		}
		
		private void SetCorrectPosition()
		{
			// The Vector2 widens to a Vector3 with z = 0 before the conversion.
			Vector3 worldPosition = CurrentCamera.ScreenToWorldPoint(AdjustWindowPositionToCommonOrigin(WindowPosition));
			transform.position = new Vector3(worldPosition.x,
			                                 worldPosition.y,
			                                 transform.position.z);
		}
	}
}
