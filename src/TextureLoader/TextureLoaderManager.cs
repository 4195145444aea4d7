/*
 * Resolves texture names to resource paths read once from an XML list, and loads each texture on
 * first request, caching it by name; GetTexture builds the path table through LoadList on its
 * first call.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace peldador.TextureLoader
{
	/// <summary>
	/// Loads textures by name; the list TextureLoader.xml gives each name's resource path.
	/// </summary>
	public static class TextureLoaderManager
	{
		private const string TEXTURE_LIST = "TextureLoader";

		private static Dictionary<string, string> sPaths;
		private static readonly Dictionary<string, Texture> sTextures = new Dictionary<string, Texture>();

		/// <summary>
		/// Null for a name the list does not hold.
		/// </summary>
		public static T GetTexture<T>(string name) where T : Texture
		{
			if (sPaths == null)
			{
				LoadList();
			}

			Texture lTexture;
			// A cached texture that Unity has destroyed compares equal to null, so it is loaded
			// again.
			if (!sTextures.TryGetValue(name, out lTexture) || lTexture == null)
			{
				string lPath;
				if (!sPaths.TryGetValue(name, out lPath))
				{
					Debug.LogWarning("TextureLoaderManager: no texture " + name);
					return null;
				}
				lTexture = Resources.Load<T>(lPath);
				sTextures[name] = lTexture;
			}
			// A texture already cached under a type other than T gives null here.
			return lTexture as T;
		}

		private static void LoadList()
		{
			sPaths = new Dictionary<string, string>();
			var lDocument = new XmlDocument();
			lDocument.LoadXml(Resources.Load<TextAsset>(TEXTURE_LIST).text);
			foreach (XmlElement lTexture in lDocument.GetElementsByTagName("Texture"))
			{
				// A name listed twice keeps its last path.
				sPaths[lTexture.GetAttribute("name")] = lTexture.GetAttribute("path");
			}
		}
	}
}
