using UnityEngine;

namespace peldador.MedievalToyWars.InterfaceElements
{
	/// <summary>
	/// The HUD preview of a shell.
	/// </summary>
	public class DemoAmmunition : MonoBehaviour
	{
	}
}
