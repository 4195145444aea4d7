using System;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// The king's text for a KingChatView and what its OK runs.
	/// </summary>
	public class KingChatDatapack
	{
		public KingChatDatapack(string text, Action okAction)
		{
			Text = text;
			OkAction = okAction;
		}

		public string Text { get; private set; }

		public Action OkAction { get; private set; }
	}
}
