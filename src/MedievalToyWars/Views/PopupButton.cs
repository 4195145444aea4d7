using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// A popup button: its collider takes the taps, its text mesh shows the title.
	/// </summary>
	[RequireComponent(typeof(BoxCollider))]
	public class PopupButton : MonoBehaviour
	{
		[SerializeField]
		private tk2dTextMesh _textMesh = null;

		public tk2dTextMesh TextMesh
		{
			get { return _textMesh; }
		}
	}
}
