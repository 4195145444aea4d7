namespace peldador.MedievalToyWars
{
	/// <summary>
	/// What opened the store.
	/// </summary>
	public enum OpenStoreIntent
	{
		FromInsuficientCoinsButton
	}
}
