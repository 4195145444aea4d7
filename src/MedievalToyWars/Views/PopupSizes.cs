namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// Popup widths; PopupDatapack gives each its width in background pixels.
	/// </summary>
	public enum PopupSizes
	{
		Tiny,
		Medium
	}
}
