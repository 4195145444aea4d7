/*
 * Exposes a loading view's GameObject and a way to close it.
 */
using UnityEngine;

namespace peldador.NewToyWars.Loading
{
	public interface ILoadingView
	{
		GameObject GameObject { get; }
		void Close ();
	}
}
