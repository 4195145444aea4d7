using System;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// A map message with artwork for a KingChatWithImageView: the localized title and text by
	/// session and key, the artwork's sprite, the strip colour, and what runs on OK and once closed.
	/// </summary>
	public class KingChatWithImageDatapack
	{
		public KingChatWithImageDatapack(string localizedSessionTitle, string localizedKeyTitle, string localizedSessionMessage, string localizedKeyMessage, string mapOnlyArtworkSpriteAlias, Color stripColor, Action okAction, Action closeAction)
		{
			LocalizedSessionTitle = localizedSessionTitle;
			LocalizedKeyTitle = localizedKeyTitle;
			LocalizedSessionMessage = localizedSessionMessage;
			LocalizedKeyMessage = localizedKeyMessage;
			MapOnlyArtworkSpriteAlias = mapOnlyArtworkSpriteAlias;
			StripColor = stripColor;
			OkAction = okAction;
			CloseAction = closeAction;
		}

		public string LocalizedSessionTitle { get; private set; }
		public string LocalizedKeyTitle { get; private set; }
		public string LocalizedSessionMessage { get; private set; }
		public string LocalizedKeyMessage { get; private set; }
		public string MapOnlyArtworkSpriteAlias { get; private set; }
		public Color StripColor { get; private set; }
		public Action OkAction { get; private set; }
		public Action CloseAction { get; private set; }
	}
}
