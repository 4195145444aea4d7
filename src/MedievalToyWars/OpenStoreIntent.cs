namespace peldador.MedievalToyWars
{
	/// <summary>
	/// What opened the store.
	/// </summary>
	public enum OpenStoreIntent
	{
		FromInsuficientCoinsButton,
		/// <summary>
		/// The store control of a skin card in unlock mode.
		/// </summary>
		FromSkinCard,
		/// <summary>
		/// The store button of the map's GUI.
		/// </summary>
		FromGuiMap
	}
}
