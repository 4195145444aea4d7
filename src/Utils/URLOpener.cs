/*
 * Thin static wrapper that forwards a URL string to Unity's Application.OpenURL.
 */
using UnityEngine;

namespace peldador.Utils
{
	public static class URLOpener
	{
		public static void OpenUrl(string url)
		{
			Application.OpenURL(url);
		}
	}
}
