namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// The consumable's art on its advert; the value is the sprite id.
	/// </summary>
	public enum ConsumableAdvertisingIcon
	{
		CompleteProjectileTrajectory,
		Shield
	}
}
