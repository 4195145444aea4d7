namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// The king's text on a chapter advert: the hint to open the gate, or the advert itself.
	/// </summary>
	public enum CampaignAdvertisingTextType
	{
		GateUnlockHint,
		Advertising
	}
}
