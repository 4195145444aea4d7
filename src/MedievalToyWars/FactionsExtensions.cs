namespace peldador.MedievalToyWars
{
	public static class FactionsExtensions
	{
		/// <summary>
		/// The faction at a faction-name index.
		/// </summary>
		public static Factions GetFaction(this int index)
		{
			return (Factions)index;
		}
	}
}
