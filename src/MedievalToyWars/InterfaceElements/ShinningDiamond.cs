using UnityEngine;

namespace peldador.MedievalToyWars.InterfaceElements
{
	/// <summary>
	/// The diamond floating over a diamond box; the box moves it and hides its renderer.
	/// </summary>
	public class ShinningDiamond : MonoBehaviour
	{
	}
}
