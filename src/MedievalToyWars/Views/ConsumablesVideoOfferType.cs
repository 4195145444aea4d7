namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// Why the consumables video is offered: the player needs help, or lacks gems.
	/// </summary>
	public enum ConsumablesVideoOfferType
	{
		Help,
		NoDiamonds
	}
}
