using peldador.Utils;
using UnityEngine;

namespace peldador.NewToyWars.Loading
{
	/// <summary>
	/// Loads a scene; a loading view given is kept over the load and closed in the new scene's
	/// first frame.
	/// </summary>
	public static class LoadingManager
	{
		public static void LoadAnotherScene(string sceneName, ILoadingView loadingView)
		{
			if (loadingView != null)
			{
				Object.DontDestroyOnLoad(loadingView.GameObject);
				NextFrameScheduler.Schedule(loadingView.Close);
			}
			Application.LoadLevel(sceneName);
		}
	}
}
