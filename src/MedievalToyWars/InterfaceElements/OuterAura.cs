using UnityEngine;

namespace peldador.MedievalToyWars.InterfaceElements
{
	/// <summary>
	/// The glow behind an unlocked item: hidden until shown, with its sound.
	/// </summary>
	public class OuterAura : MonoBehaviour
	{
		public void Show()
		{
			gameObject.SetActive(true);
			SoundController.PlayAuraSound();
		}
	}
}
