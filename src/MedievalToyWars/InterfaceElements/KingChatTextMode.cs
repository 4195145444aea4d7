namespace peldador.MedievalToyWars.InterfaceElements
{
	/// <summary>
	/// How the king's text appears: typed letter by letter.
	/// </summary>
	public enum KingChatTextMode
	{
		TypingMachine
	}
}
