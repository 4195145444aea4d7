/*
 * Chooses which consumable to advertise on a level and remembers the last level advertised on, so
 * the same level is not advertised twice in a row. Consumables are handed out in rotation from a
 * shared list, which is refilled with every enum value whenever its usable part runs out. The
 * static constructor also registers a retry-counter evaluator that reports whether all consumables
 * are unlocked.
 */
namespace peldador.MedievalToyWars
{
    using System.Collections.Generic;
    using peldador.Utils;
    using peldador.NewToyWars.Levels.Identification;
    using peldador.NewToyWars.Levels;
	
    public static class ConsumableAdvertisingManager
    {
        #region Private Static Members

        private static LevelIdentification sLastAdvertisedLevel = null;

        private static List<Consumables> sConsumablesToAdvertise = new List<Consumables>();

        /// <summary>
        /// The enum is read once.
        /// </summary>
        private static Consumables[] sAllConsumables = System.Enum.GetValues(typeof(Consumables)).Cast<Consumables>().ToArray();

        #endregion 

        #region Constructors

        static ConsumableAdvertisingManager()
        {
            RetryCounters.LevelRetryCounter.SetEvaluator("CONSUMABLE_ADVERTISING_COUNTER", () => 
                                                        {
                                                            return HasAllConsumablesUnlocked();
                                                        });
        }

        #endregion
		
        #region Public Static Methods

        /// <summary>
        /// Clears the remembered level, so CanMakeAdvertising then returns true for any level.
        /// </summary>
        public static void InitiateAdvertisingLogic()
        {
            sLastAdvertisedLevel = null;
        }
		
        public static Consumables GetConsumableToAdvertise(LevelIdentification levelIdentification, int numberOfShieldedCharacters)
        {
            sLastAdvertisedLevel = levelIdentification;
            IEnumerable<Consumables> lConsumablesToIterateOver = sConsumablesToAdvertise;

            if (lConsumablesToIterateOver.Count() == 0)
            {
                FillConsumablesList();
            }

            // With no shielded characters, Shield is skipped. Where is deferred, so a refill at
            // the next step is visible through this query.
            if (numberOfShieldedCharacters == 0)
            {
                lConsumablesToIterateOver = sConsumablesToAdvertise.Where(lConsumable => !lConsumable.Equals(Consumables.Shield));
            }

            if (lConsumablesToIterateOver.Count() == 0)
            {
                FillConsumablesList();
            }

            // Takes the first usable value and removes it, so the next call yields the following
            // one; a skipped Shield stays queued for a later call.
            Consumables lConsumable = lConsumablesToIterateOver.First();
            sConsumablesToAdvertise.Remove(lConsumable);

            return lConsumable;
        }
			
        public static bool CanMakeAdvertising(LevelIdentification levelIdentification)
        {
            // True when nothing has been advertised since InitiateAdvertisingLogic, or when the
            // last advertised level differs from this one.
            return sLastAdvertisedLevel == null || !sLastAdvertisedLevel.Equals(levelIdentification);
        }
			
        public static bool HasAllConsumablesUnlocked()
        {
            // Returns false at the first consumable that is not available in save data.
            foreach (Consumables consumable in sAllConsumables)
            {
                if (!SaveManagerAdditions.IsConsumableAvailable(consumable))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Private Static Methods

        private static void FillConsumablesList()
        {
            sConsumablesToAdvertise.Clear();
            sConsumablesToAdvertise.AddRange(sAllConsumables);
        }

        #endregion
    }
}
