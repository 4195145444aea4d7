using peldador.NewToyWars;

namespace peldador.MedievalToyWars
{
    /// <summary>
    /// Lifetime counts of the player's gains, kept in the saves.
    /// </summary>
    public static class ValuesAccountant
    {
        private const string TOTAL_DIAMONDS_EARNED_FROM_ENEMIES_KEY = "TotalDiamondsEarnedFromEnemies";

        public static void IncrementTotalDiamondsEarnedFromEnemies(int quantity)
        {
            var total = PersistenceBridge.PersistenceManager.GetInt32(TOTAL_DIAMONDS_EARNED_FROM_ENEMIES_KEY, 0);
            PersistenceBridge.PersistenceManager.SetInt32(TOTAL_DIAMONDS_EARNED_FROM_ENEMIES_KEY, total + quantity);
        }
    }
}
