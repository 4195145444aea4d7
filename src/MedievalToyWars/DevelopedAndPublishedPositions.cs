namespace peldador.MedievalToyWars
{
	/// <summary>
	/// Position groups of the credits' developed and published lines.
	/// </summary>
	public enum DevelopedAndPublishedPositions
	{
		PublishedPositions
	}
}
