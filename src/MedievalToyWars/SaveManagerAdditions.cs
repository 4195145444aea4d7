/*
 * Reads and writes this game's extra saved state through PersistenceBridge.PersistenceManager,
 * which must be initialized before any call. Booleans go through GetFlag and SetFlag, while
 * strings and counts are stored directly. Per-item values use keys built by formatting a name or a
 * level into a key pattern. Each getter supplies the value a fresh install sees, so the defaults
 * decide behaviour: review offers and video rewards start off, levels start video-locked,
 * instructions start pending, and only the default skin starts owned.
 */
using peldador.NewToyWars;
using peldador.NewToyWars.Levels.Identification;

namespace peldador.MedievalToyWars
{
    /// <summary>
    /// Game state of this game kept beside SaveManager's, in the same store and the same way:
    /// booleans are stored as 1 or 0.
    /// </summary>
    public static class SaveManagerAdditions
    {
        #region Keys
        private const string SHOULD_NEVER_OFFER_REVIEW_KEY = "ShouldNeverOfferReview";
        private const string NEEDS_TO_SHOW_REVIEW_BUTTON_KEY = "NeedsToShowReviewButton";
        /// <summary>
        /// The {0} keys are filled with the level's ToString, a Consumables name, or a skin or
        /// store alias, so changing any of those strings loses values saved under the old key.
        /// </summary>
        private const string OFFERED_REVIEW_IN_LEVEL_KEY_FORMAT = "OfferedReviewInLevel{0}";
        private const string CAN_SHOW_VIDEO_REWARD_KEY = "CanShowVideoReward";
        private const string BROADCASTED_FIRST_SESSION_KEY = "BroadcastedFirstSessionClosedTheGameOrOpenedLevel";
        private const string IS_CONSUMABLE_AVAILABLE_KEY_FORMAT = "IsConsumableAvailable{0}";
        private const string ACTUAL_CANNON_KEY = "ActualCannon";
        private const string IS_CANNON_AVAILABLE_KEY_FORMAT = "IsCannonAvailable{0}";
        private const string ACTUAL_HAT_KEY = "ActualHat";
        private const string IS_HAT_AVAILABLE_KEY_FORMAT = "IsHatAvailable{0}";
        private const string TIMES_SALE_OFFERED_KEY_FORMAT = "TimesSaleOffered{0}";
        private const string IS_LEVEL_VIDEO_LOCKED_KEY_FORMAT = "IsLevelVideoLocked{0}";
        private const string HIGHER_AVAILABLE_LEVEL_KEY = "HigherAvailableLevel";
        private const string NEEDS_TO_INSTRUCT_DIAMOND_BOX_KEY = "NeedsToInstructDiamondBox";
        private const string NEEDS_TO_INSTRUCT_FLAG_KEY = "NeedsToInstructFlag";

        /// <summary>
        /// The skin every player starts with and owns, in the Hats and Cannons assets.
        /// </summary>
        private const string DEFAULT_SKIN_ALIAS = "Normal";
        #endregion

        #region Helpers
        /// <summary>
        /// Only a stored 1 reads as true; any other stored number reads as false, and a missing key
        /// returns the default mapped to 1 or 0.
        /// </summary>
        private static bool GetFlag(string key, bool defaultValue)
        {
            return PersistenceBridge.PersistenceManager.GetInt32(key, defaultValue ? 1 : 0) == 1;
        }

        /// <summary>
        /// Writes 1 for true and 0 for false, the values GetFlag's check expects.
        /// </summary>
        private static void SetFlag(string key, bool value)
        {
            PersistenceBridge.PersistenceManager.SetInt32(key, value ? 1 : 0);
        }
        #endregion

        #region Review
        public static bool ShouldNeverOfferReview()
        {
            return GetFlag(SHOULD_NEVER_OFFER_REVIEW_KEY, false);
        }

        public static void SetShouldNeverOfferReview(bool neverOffer)
        {
            SetFlag(SHOULD_NEVER_OFFER_REVIEW_KEY, neverOffer);
        }

        public static bool NeedsToShowReviewButton()
        {
            return GetFlag(NEEDS_TO_SHOW_REVIEW_BUTTON_KEY, false);
        }

        public static void SetNeedsToShowReviewButton(bool needsToShow)
        {
            SetFlag(NEEDS_TO_SHOW_REVIEW_BUTTON_KEY, needsToShow);
        }

        public static bool OfferedReviewInLevel(LevelIdentification levelIdentification)
        {
            // The key embeds the level's ToString, so two levels with the same string share one
            // flag.
            return GetFlag(string.Format(OFFERED_REVIEW_IN_LEVEL_KEY_FORMAT, levelIdentification), false);
        }
        #endregion

        #region Rewards and analytics
        public static bool CanShowVideoReward()
        {
            return GetFlag(CAN_SHOW_VIDEO_REWARD_KEY, false);
        }

        public static void SetCanShowVideoReward(bool canShow)
        {
            SetFlag(CAN_SHOW_VIDEO_REWARD_KEY, canShow);
        }

        public static bool BroadcastedFirstSessionClosedTheGameOrOpenedLevel()
        {
            // Read at boot to decide whether to create the first-session listener.
            return GetFlag(BROADCASTED_FIRST_SESSION_KEY, false);
        }

        public static void SetBroadcastedFirstSessionClosedTheGameOrOpenedLevel(bool broadcasted)
        {
            SetFlag(BROADCASTED_FIRST_SESSION_KEY, broadcasted);
        }

        public static bool IsConsumableAvailable(Consumables consumable)
        {
            // Every consumable starts unavailable until SetIsConsumableAvailable writes true for
            // it.
            return GetFlag(string.Format(IS_CONSUMABLE_AVAILABLE_KEY_FORMAT, consumable), false);
        }

        public static void SetIsConsumableAvailable(Consumables consumable, bool isAvailable)
        {
            SetFlag(string.Format(IS_CONSUMABLE_AVAILABLE_KEY_FORMAT, consumable), isAvailable);
        }
        #endregion

        #region Skins
        public static string GetActualCannon()
        {
            // A player who never chose a cannon gets the default skin alias.
            return PersistenceBridge.PersistenceManager.GetString(ACTUAL_CANNON_KEY, DEFAULT_SKIN_ALIAS);
        }

        public static void SetActualCannon(string cannonAlias)
        {
            PersistenceBridge.PersistenceManager.SetString(ACTUAL_CANNON_KEY, cannonAlias);
        }

        public static bool IsCannonAvailable(string cannonAlias)
        {
            // Defaults to true only for the default skin, so "Normal" is owned on a fresh install
            // while every other cannon needs a stored 1.
            return GetFlag(string.Format(IS_CANNON_AVAILABLE_KEY_FORMAT, cannonAlias), cannonAlias == DEFAULT_SKIN_ALIAS);
        }

        public static void SetIsCannonAvailable(string cannonAlias, bool isAvailable)
        {
            SetFlag(string.Format(IS_CANNON_AVAILABLE_KEY_FORMAT, cannonAlias), isAvailable);
        }

        public static string GetActualHat()
        {
            return PersistenceBridge.PersistenceManager.GetString(ACTUAL_HAT_KEY, DEFAULT_SKIN_ALIAS);
        }

        public static void SetActualHat(string hatAlias)
        {
            PersistenceBridge.PersistenceManager.SetString(ACTUAL_HAT_KEY, hatAlias);
        }

        public static int GetTimesSaleOffered(string storeAlias)
        {
            // Counts start at 0 for each store alias; the setter stores the given number as it is.
            return PersistenceBridge.PersistenceManager.GetInt32(string.Format(TIMES_SALE_OFFERED_KEY_FORMAT, storeAlias), 0);
        }

        public static void SetTimesSaleOffered(string storeAlias, int times)
        {
            PersistenceBridge.PersistenceManager.SetInt32(string.Format(TIMES_SALE_OFFERED_KEY_FORMAT, storeAlias), times);
        }

        public static bool IsHatAvailable(string hatAlias)
        {
            // Same rule as for cannons: only the default alias is owned without a stored flag.
            return GetFlag(string.Format(IS_HAT_AVAILABLE_KEY_FORMAT, hatAlias), hatAlias == DEFAULT_SKIN_ALIAS);
        }

        public static void SetIsHatAvailable(string hatAlias, bool isAvailable)
        {
            SetFlag(string.Format(IS_HAT_AVAILABLE_KEY_FORMAT, hatAlias), isAvailable);
        }
        #endregion

        #region Levels
        public static bool IsLevelVideoLocked(LevelIdentification levelIdentification)
        {
            // Defaults to true, so every level is video-locked until SetIsLevelVideoLocked stores
            // false for it.
            return GetFlag(string.Format(IS_LEVEL_VIDEO_LOCKED_KEY_FORMAT, levelIdentification), true);
        }

        public static void SetIsLevelVideoLocked(LevelIdentification levelIdentification, bool isLocked)
        {
            SetFlag(string.Format(IS_LEVEL_VIDEO_LOCKED_KEY_FORMAT, levelIdentification), isLocked);
        }

        /// <summary>
        /// Null until a level has been made available.
        /// </summary>
        public static LevelIdentification GetHigherAvailableLevel()
        {
            // Stored as the level's ToString and read back with FromStringValue, so the two must
            // round-trip; with no stored value, the getter passes null, the default, to
            // FromStringValue.
            return LevelIdentification.FromStringValue(PersistenceBridge.PersistenceManager.GetString(HIGHER_AVAILABLE_LEVEL_KEY, null));
        }

        public static void SetHigherAvailableLevel(LevelIdentification levelIdentification)
        {
            // Null deletes the key rather than storing a string, which returns the getter to its
            // unset state.
            if (levelIdentification == null)
            {
                PersistenceBridge.PersistenceManager.DeleteKey(HIGHER_AVAILABLE_LEVEL_KEY);
            }
            else
            {
                PersistenceBridge.PersistenceManager.SetString(HIGHER_AVAILABLE_LEVEL_KEY, levelIdentification.ToString());
            }
        }
        #endregion

        #region Instructions
        public static bool NeedsToInstructDiamondBox()
        {
            // Instructions default to pending, so they keep showing until the setter stores false.
            return GetFlag(NEEDS_TO_INSTRUCT_DIAMOND_BOX_KEY, true);
        }

        public static void SetNeedsToInstructDiamondBox(bool needsToInstruct)
        {
            SetFlag(NEEDS_TO_INSTRUCT_DIAMOND_BOX_KEY, needsToInstruct);
        }

        public static bool NeedsToInstructFlag()
        {
            return GetFlag(NEEDS_TO_INSTRUCT_FLAG_KEY, true);
        }

        public static void SetNeedsToInstructFlag(bool needsToInstruct)
        {
            SetFlag(NEEDS_TO_INSTRUCT_FLAG_KEY, needsToInstruct);
        }
        #endregion
    }
}
