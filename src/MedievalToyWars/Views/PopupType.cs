namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// The popup's buttons: none (with the close button), two or three.
	/// </summary>
	public enum PopupType
	{
		SimpleMessage,
		TwoButtons,
		ThreeButtons
	}
}
