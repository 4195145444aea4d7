/*
 * Lets a hit object intercept ammunition contacts; returning true suppresses OnCollided.
 */
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements
{
	public abstract class BaseAmmunitionContactReceiver : MonoBehaviour
	{
		public abstract bool OnContactReceive(Ammunition ammunition, Collision collision);
	}
}
