namespace peldador.MedievalToyWars
{
	/// <summary>
	/// The button the player chose in the review dialog.
	/// </summary>
	public enum ReviewChoice
	{
		Later,
		Sure
	}
}
