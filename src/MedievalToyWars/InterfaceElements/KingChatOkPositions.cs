namespace peldador.MedievalToyWars.InterfaceElements
{
	/// <summary>
	/// Where the chat's OK button sits on its bubble.
	/// </summary>
	public enum KingChatOkPositions
	{
		BottomRight,
		BottomCenter
	}
}
