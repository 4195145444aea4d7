/*
 * Defines string constants in two nested groups, Sessions and Keys, and every value is spelled
 * exactly like the identifier that holds it. Other code refers to these members instead of typing
 * the literals, so a misspelt member name fails at compile time where a misspelt literal would
 * not. Because the members are const, C# copies each value into every place that uses it when that
 * code is compiled. Editing a value here therefore reaches other assemblies only after they are
 * rebuilt. Nothing is stored or changed at run time, and no call order applies.
 */
using UnityEngine;

/// <summary>
/// Being static, the class cannot be instantiated or hold instance state. It only scopes the two
/// nested groups, reached as LocalizationReferences.Sessions.X or LocalizationReferences.Keys.X.
/// </summary>
public static class LocalizationReferences {
    
    /// <summary>
    /// None of the six values here repeats a value in Keys, so a Sessions string and a Keys string
    /// never compare equal.
    /// </summary>
    public static class Sessions {
        /// <summary>
        /// Each value equals its identifier, so LocalizationReferences.Sessions.INTERFACE and
        /// nameof(LocalizationReferences.Sessions.INTERFACE) both give "INTERFACE". Keeping that
        /// match when adding entries means the member name and its text never differ.
        /// </summary>
        public const string INTERFACE = "INTERFACE";
        public const string KING = "KING";
        public const string HATS = "HATS";
        public const string CANNONS = "CANNONS";
        public const string CAMPAIGNS = "CAMPAIGNS";
        /// <summary>
        /// Because these members are const, the values can serve as case labels in a switch over a
        /// session string, which static readonly fields could not.
        /// </summary>
        public const string COIN_PACKS = "COIN_PACKS";
    }
    
    /// <summary>
    /// Keys mixes interface text, credit roles, language names, tutorial, campaign, chapter, hat,
    /// cannon and gem-pack entries in no sorted order. The order has no effect, since each constant
    /// stands alone and is referenced by name.
    /// </summary>
    public static class Keys {
        /// <summary>
        /// C# string equality is ordinal and case-sensitive, so "WATCH_VIDEO_REWARD_TITLE" and
        /// "Watch_Video_Reward_Title" count as different strings when compared with these values.
        /// </summary>
        public const string WATCH_VIDEO_REWARD_TITLE = "WATCH_VIDEO_REWARD_TITLE";
        public const string NEW_MINE_TITLE = "NEW_MINE_TITLE";
        public const string SOUND_ROLE = "SOUND_ROLE";
        public const string PURCHASE_SUCCESSFULLY_RESTORED = "PURCHASE_SUCCESSFULLY_RESTORED";
        public const string SKIP_LEVEL = "SKIP_LEVEL";
        /// <summary>
        /// The identifier and value share the same spelling, here and in the two INSUFICIENT_GEMS
        /// variants further down. Renaming only the identifier leaves the string as it is, whereas
        /// editing the string changes the value that every referencing line passes on.
        /// </summary>
        public const string INSUFICIENT_GEMS_TEXT = "INSUFICIENT_GEMS_TEXT";
        public const string LOCALIZATION_CREDITS = "LOCALIZATION_CREDITS";
        public const string NEW_HAT_TEXT = "NEW_HAT_TEXT";
        public const string NEVER_TEXT = "NEVER_TEXT";
        public const string FREE_TEXT = "FREE_TEXT";
        public const string EACH_TEXT = "EACH_TEXT";
        public const string LOADING_VIDEO_TEXT = "LOADING_VIDEO_TEXT";
        public const string FETCH_ALL_AMETHYSTS_TEXT = "FETCH_ALL_AMETHYSTS_TEXT";
        public const string NO_CONNECTION_TEXT = "NO_CONNECTION_TEXT";
        /// <summary>
        /// Language-name entries are spread through the list rather than grouped: GERMAN, FRENCH,
        /// ITALIAN and SPANISH each appear at separate places.
        /// </summary>
        public const string GERMAN_LANGUAGE = "GERMAN_LANGUAGE";
        public const string DEVELOPED_BY = "DEVELOPED_BY";
        public const string RATE_BUTTON = "RATE_BUTTON";
        public const string FRENCH_LANGUAGE = "FRENCH_LANGUAGE";
        public const string SALE_FIRST_TIME_TEXT = "SALE_FIRST_TIME_TEXT";
        public const string EQUIP_TEXT = "EQUIP_TEXT";
        public const string HOURS_TEXT = "HOURS_TEXT";
        public const string ITALIAN_LANGUAGE = "ITALIAN_LANGUAGE";
        public const string PURCHASE_FAILED_RESTORED = "PURCHASE_FAILED_RESTORED";
        public const string ANOTHER_VIDEO_AVAILABLE_TEXT = "ANOTHER_VIDEO_AVAILABLE_TEXT";
        public const string CANNON_TEXT = "CANNON_TEXT";
        /// <summary>
        /// The credit-role entries PROGRAMMING, SOUND, DESIGN and ART likewise appear apart from
        /// one another.
        /// </summary>
        public const string PROGRAMMING_ROLE = "PROGRAMMING_ROLE";
        public const string RESTORE_PURCHASES_TEXT = "RESTORE_PURCHASES_TEXT";
        public const string EXTRA_BOMB_TEXT = "EXTRA_BOMB_TEXT";
        public const string COLLECT_BUTTON_TITLE = "COLLECT_BUTTON_TITLE";
        public const string CONNECTION_ERROR_TEXT = "CONNECTION_ERROR_TEXT";
        public const string WATCH_VIDEO_TEXT = "WATCH_VIDEO_TEXT";
        public const string EXCLAMATION_TEXT = "EXCLAMATION_TEXT";
        public const string NO_TEXT = "NO_TEXT";
        public const string UNLOCKED_TEXT = "UNLOCKED_TEXT";
        public const string INSUFICIENT_GEMS_WITH_VIDEO_TEXT = "INSUFICIENT_GEMS_WITH_VIDEO_TEXT";
        public const string STORE_NAME = "STORE_NAME";
        public const string BUYING_TEXT = "BUYING_TEXT";
        public const string HELM_TITLE_TEXT = "HELM_TITLE_TEXT";
        public const string COMING_SOON_TEXT = "COMING_SOON_TEXT";
        public const string WATCH_VIDEO_REWARD = "WATCH_VIDEO_REWARD";
        public const string NEED_HELP_TEXT = "NEED_HELP_TEXT";
        public const string CONGRATULATIONS_TEXT = "CONGRATULATIONS_TEXT";
        public const string HAT_PURCHASE_CONFIRMATION_TEXT = "HAT_PURCHASE_CONFIRMATION_TEXT";
        public const string SALE_LAST_TIME_TEXT = "SALE_LAST_TIME_TEXT";
        public const string NOTIFICATION_PERMISSION_QUESTION = "NOTIFICATION_PERMISSION_QUESTION";
        public const string EQUIPPED_TEXT = "EQUIPPED_TEXT";
        public const string PURCHASE_CANCELED_TEXT = "PURCHASE_CANCELED_TEXT";
        public const string LEVEL_NAME_TEXT = "LEVEL_NAME_TEXT";
        public const string DESIGN_ROLE = "DESIGN_ROLE";
        public const string CANNON_PURCHASE_CONFIRMATION_TEXT = "CANNON_PURCHASE_CONFIRMATION_TEXT";
        public const string EQUIP_IN_THE_STORE_TEXT = "EQUIP_IN_THE_STORE_TEXT";
        public const string NO_VIDEO_AVAILABLE_TEXT = "NO_VIDEO_AVAILABLE_TEXT";
        public const string LATER_TEXT = "LATER_TEXT";
        public const string PUBLISHED_BY = "PUBLISHED_BY";
        public const string PURCHASE_SUCCESSFULLY_TEXT = "PURCHASE_SUCCESSFULLY_TEXT";
        public const string PURCHASE_FAILED_TEXT = "PURCHASE_FAILED_TEXT";
        public const string FETCH_ALL_EMERALDS_TEXT = "FETCH_ALL_EMERALDS_TEXT";
        public const string EXIT_CONFIRMATION_MESSAGE = "EXIT_CONFIRMATION_MESSAGE";
        public const string SPANISH_LANGUAGE = "SPANISH_LANGUAGE";
        public const string INSUFICIENT_GEMS_OFFERING_TEXT = "INSUFICIENT_GEMS_OFFERING_TEXT";
        public const string HAT_TEXT = "HAT_TEXT";
        public const string SURE_TEXT = "SURE_TEXT";
        public const string YES_TEXT = "YES_TEXT";
        public const string LOADING_NAME = "LOADING_NAME";
        public const string NEW_CANNON_TEXT = "NEW_CANNON_TEXT";
        public const string FETCH_ALL_STARS_TEXT = "FETCH_ALL_STARS_TEXT";
        public const string UNLOCK_LEVEL_TEXT = "UNLOCK_LEVEL_TEXT";
        public const string THANKS_CREDITS = "THANKS_CREDITS";
        public const string CAMPAIGN_PURCHASE_CONFIRMATION = "CAMPAIGN_PURCHASE_CONFIRMATION";
        public const string ART_ROLE = "ART_ROLE";
        public const string RESTORING_PURCHASES_TEXT = "RESTORING_PURCHASES_TEXT";
        /// <summary>
        /// From here, campaign entries follow the pattern CAMPAIGN_, three numbers joined by
        /// underscores, then a suffix such as ADVERTISING, UNLOCK, GATE_UNLOCK_HINT,
        /// INTRODUCTION_TITLE or INTRODUCTION_TEXT. For example, CAMPAIGN_2_0_0_UNLOCK has the
        /// value "CAMPAIGN_2_0_0_UNLOCK". The _PAID forms are separate constants with their own
        /// values, not derived from the base ones.
        /// </summary>
        public const string CAMPAIGN_2_0_0_ADVERTISING = "CAMPAIGN_2_0_0_ADVERTISING";
        /// <summary>
        /// Tutorial entries keep the mixed-case subject exactly as written, so this value is
        /// "TUTORIAL_Beholder", not an upper-case form. Each TUTORIAL_ subject in this block also
        /// has a matching constant whose name and value end in _TITLE.
        /// </summary>
        public const string TUTORIAL_Beholder = "TUTORIAL_Beholder";
        /// <summary>
        /// The numbered notification entries run 1 and 2, with an ANDROID variant listed separately
        /// further down. The digits are plain characters in the string and are not parsed here.
        /// </summary>
        public const string MINE_LOCAL_NOTIFICATION_1 = "MINE_LOCAL_NOTIFICATION_1";
        public const string MINE_LOCAL_NOTIFICATION_2 = "MINE_LOCAL_NOTIFICATION_2";
        public const string TUTORIAL_GreyDwarfStatue_TITLE = "TUTORIAL_GreyDwarfStatue_TITLE";
        public const string TUTORIAL_Rogue = "TUTORIAL_Rogue";
        public const string TUTORIAL_Beholder_TITLE = "TUTORIAL_Beholder_TITLE";
        public const string TUTORIAL_Ally_TITLE = "TUTORIAL_Ally_TITLE";
        public const string CAMPAIGN_1_0_0_ADVERTISING = "CAMPAIGN_1_0_0_ADVERTISING";
        public const string TUTORIAL_CompleteProjectileTrajectory = "TUTORIAL_CompleteProjectileTrajectory";
        public const string TUTORIAL_Villager = "TUTORIAL_Villager";
        public const string TUTORIAL_Ally = "TUTORIAL_Ally";
        public const string TUTORIAL_Golem = "TUTORIAL_Golem";
        public const string TUTORIAL_AlliedBalloon = "TUTORIAL_AlliedBalloon";
        public const string TUTORIAL_Reflector_TITLE = "TUTORIAL_Reflector_TITLE";
        public const string CAMPAIGN_1_0_0_INTRODUCTION_TEXT = "CAMPAIGN_1_0_0_INTRODUCTION_TEXT";
        public const string TUTORIAL_Rock = "TUTORIAL_Rock";
        public const string TUTORIAL_Rogue_TITLE = "TUTORIAL_Rogue_TITLE";
        public const string TUTORIAL_GreyDwarfStatue = "TUTORIAL_GreyDwarfStatue";
        public const string CAMPAIGN_0_6_0_UNLOCK = "CAMPAIGN_0_6_0_UNLOCK";
        public const string CAMPAIGN_2_0_0_UNLOCK = "CAMPAIGN_2_0_0_UNLOCK";
        public const string CAMPAIGN_1_5_0_ADVERTISING = "CAMPAIGN_1_5_0_ADVERTISING";
        public const string TUTORIAL_MageWithEagle_TITLE = "TUTORIAL_MageWithEagle_TITLE";
        public const string TUTORIAL_Goat = "TUTORIAL_Goat";
        public const string CAMPAIGN_2_0_0_GATE_UNLOCK_HINT = "CAMPAIGN_2_0_0_GATE_UNLOCK_HINT";
        public const string TUTORIAL_SoldierShield = "TUTORIAL_SoldierShield";
        public const string CAMPAIGN_2_0_0_GATE_UNLOCK_HINT_PAID = "CAMPAIGN_2_0_0_GATE_UNLOCK_HINT_PAID";
        /// <summary>
        /// The OPENED_MINE entries cover 1 through 4 but are listed in the order 2, 4, 1, 3 across
        /// the block; no value depends on that order.
        /// </summary>
        public const string OPENED_MINE_2_TEXT = "OPENED_MINE_2_TEXT";
        public const string OPENED_MINE_4_TEXT = "OPENED_MINE_4_TEXT";
        public const string TUTORIAL_PortalMage = "TUTORIAL_PortalMage";
        public const string CAMPAIGN_1_0_0_GATE_UNLOCK_HINT_PAID = "CAMPAIGN_1_0_0_GATE_UNLOCK_HINT_PAID";
        public const string TUTORIAL_Druid_TITLE = "TUTORIAL_Druid_TITLE";
        public const string TUTORIAL_KillingNightElfs = "TUTORIAL_KillingNightElfs";
        public const string CAMPAIGN_1_5_0_UNLOCK = "CAMPAIGN_1_5_0_UNLOCK";
        public const string TUTORIAL_AlliedBalloon_TITLE = "TUTORIAL_AlliedBalloon_TITLE";
        public const string CAMPAIGN_1_0_0_UNLOCK = "CAMPAIGN_1_0_0_UNLOCK";
        public const string TUTORIAL_Druid = "TUTORIAL_Druid";
        public const string TUTORIAL_Crow = "TUTORIAL_Crow";
        /// <summary>
        /// This variant is an ordinary constant like the numbered ones. Whether a caller picks it
        /// depends on code that reads it, since nothing here selects between the variants.
        /// </summary>
        public const string MINE_LOCAL_NOTIFICATION_ANDROID = "MINE_LOCAL_NOTIFICATION_ANDROID";
        public const string CAMPAIGN_0_6_0_ADVERTISING = "CAMPAIGN_0_6_0_ADVERTISING";
        public const string TUTORIAL_Rock_TITLE = "TUTORIAL_Rock_TITLE";
        public const string TUTORIAL_Villager_TITLE = "TUTORIAL_Villager_TITLE";
        public const string TUTORIAL_KillingGreyDwarfs_TITLE = "TUTORIAL_KillingGreyDwarfs_TITLE";
        public const string TUTORIAL_SoldierShield_TITLE = "TUTORIAL_SoldierShield_TITLE";
        public const string TUTORIAL_Crow_TITLE = "TUTORIAL_Crow_TITLE";
        public const string OPENED_MINE_1_TEXT = "OPENED_MINE_1_TEXT";
        public const string FIRST_INTRODUCTION = "FIRST_INTRODUCTION";
        public const string TUTORIAL_KillingNightElfs_TITLE = "TUTORIAL_KillingNightElfs_TITLE";
        public const string CAMPAIGN_2_5_0_UNLOCK = "CAMPAIGN_2_5_0_UNLOCK";
        public const string TUTORIAL_Reflector = "TUTORIAL_Reflector";
        public const string OPENED_MINE_3_TEXT = "OPENED_MINE_3_TEXT";
        public const string TUTORIAL_FireBomb = "TUTORIAL_FireBomb";
        public const string CAMPAIGN_2_0_0_INTRODUCTION_TITLE = "CAMPAIGN_2_0_0_INTRODUCTION_TITLE";
        public const string CAMPAIGN_2_5_0_ADVERTISING = "CAMPAIGN_2_5_0_ADVERTISING";
        public const string TUTORIAL_FireBomb_TITLE = "TUTORIAL_FireBomb_TITLE";
        public const string TUTORIAL_KillingGreyDwarfs = "TUTORIAL_KillingGreyDwarfs";
        /// <summary>
        /// Four review entries numbered 1 to 4, each an independent constant whose value ends in
        /// its digit.
        /// </summary>
        public const string REVIEW_TEXT_1 = "REVIEW_TEXT_1";
        public const string REVIEW_TEXT_2 = "REVIEW_TEXT_2";
        public const string REVIEW_TEXT_3 = "REVIEW_TEXT_3";
        public const string REVIEW_TEXT_4 = "REVIEW_TEXT_4";
        public const string CAMPAIGN_1_0_0_INTRODUCTION_TITLE = "CAMPAIGN_1_0_0_INTRODUCTION_TITLE";
        public const string CAMPAIGN_2_0_0_INTRODUCTION_TEXT = "CAMPAIGN_2_0_0_INTRODUCTION_TEXT";
        public const string TUTORIAL_Golem_TITLE = "TUTORIAL_Golem_TITLE";
        public const string TUTORIAL_KillingOrcs_TITLE = "TUTORIAL_KillingOrcs_TITLE";
        public const string TUTORIAL_MageWithEagle = "TUTORIAL_MageWithEagle";
        public const string UNLOCK_LEVEL_NO_VIDEOS_TEXT = "UNLOCK_LEVEL_NO_VIDEOS_TEXT";
        public const string TUTORIAL_KillingOrcs = "TUTORIAL_KillingOrcs";
        public const string TUTORIAL_Goat_TITLE = "TUTORIAL_Goat_TITLE";
        public const string CAMPAIGN_1_0_0_GATE_UNLOCK_HINT = "CAMPAIGN_1_0_0_GATE_UNLOCK_HINT";
        public const string TUTORIAL_CompleteProjectileTrajectory_TITLE = "TUTORIAL_CompleteProjectileTrajectory_TITLE";
        public const string TUTORIAL_PortalMage_TITLE = "TUTORIAL_PortalMage_TITLE";
        /// <summary>
        /// Hat names start here, and every one ends in _HAT_NAME; PALADIN_HAT_NAME, for example,
        /// gives "PALADIN_HAT_NAME".
        /// </summary>
        public const string PALADIN_HAT_NAME = "PALADIN_HAT_NAME";
        public const string DWARVEN_HAT_NAME = "DWARVEN_HAT_NAME";
        public const string TEMPLAR_HAT_NAME = "TEMPLAR_HAT_NAME";
        public const string RACCOON_HAT_NAME = "RACCOON_HAT_NAME";
        public const string DEER_HAT_NAME = "DEER_HAT_NAME";
        public const string SARACEN_HAT_NAME = "SARACEN_HAT_NAME";
        public const string NIGHT_ELF_HAT_NAME = "NIGHT_ELF_HAT_NAME";
        public const string TREE_HAT_NAME = "TREE_HAT_NAME";
        public const string CHINESE_HAT_NAME = "CHINESE_HAT_NAME";
        public const string CENTURIAN_HAT_NAME = "CENTURIAN_HAT_NAME";
        public const string SAMURAI_HAT_NAME = "SAMURAI_HAT_NAME";
        public const string DRAGON_HAT_NAME = "DRAGON_HAT_NAME";
        public const string FULL_PLATE_HAT_NAME = "FULL_PLATE_HAT_NAME";
        public const string WOLF_HAT_NAME = "WOLF_HAT_NAME";
        public const string GUARDIAN_HAT_NAME = "GUARDIAN_HAT_NAME";
        public const string SPARTAN_HAT_NAME = "SPARTAN_HAT_NAME";
        public const string NORMAL_HAT_NAME = "NORMAL_HAT_NAME";
        public const string ORCISH_HAT_NAME = "ORCISH_HAT_NAME";
        /// <summary>
        /// Cannon names follow the same scheme with the suffix _CANNON_NAME, from EPIC_CANNON_NAME
        /// through BEAR_CANNON_NAME.
        /// </summary>
        public const string EPIC_CANNON_NAME = "EPIC_CANNON_NAME";
        public const string TREE_CANNON_NAME = "TREE_CANNON_NAME";
        public const string TRIBAL_CANNON_NAME = "TRIBAL_CANNON_NAME";
        public const string LEGENDARY_CANNON_NAME = "LEGENDARY_CANNON_NAME";
        public const string NORMAL_CANNON_NAME = "NORMAL_CANNON_NAME";
        public const string VICTORIAN_CANNON_NAME = "VICTORIAN_CANNON_NAME";
        public const string ARABIC_CANNON_NAME = "ARABIC_CANNON_NAME";
        public const string CHINESE_CANNON_NAME = "CHINESE_CANNON_NAME";
        public const string PRUSSIAN_CANNON_NAME = "PRUSSIAN_CANNON_NAME";
        public const string BEAR_CANNON_NAME = "BEAR_CANNON_NAME";
        /// <summary>
        /// Chapter names come in pairs of a plain form and a _PAID form. Each of 0_6_0, 1_0_0,
        /// 1_5_0, 2_0_0, 2_5_0 and 3_0_0 has both forms here, though the two halves of a pair are
        /// not always adjacent.
        /// </summary>
        public const string CHAPTER_0_6_0_NAME_PAID = "CHAPTER_0_6_0_NAME_PAID";
        public const string CHAPTER_2_5_0_NAME = "CHAPTER_2_5_0_NAME";
        public const string CHAPTER_0_6_0_NAME = "CHAPTER_0_6_0_NAME";
        public const string CHAPTER_2_5_0_NAME_PAID = "CHAPTER_2_5_0_NAME_PAID";
        public const string CHAPTER_2_0_0_NAME = "CHAPTER_2_0_0_NAME";
        public const string CHAPTER_3_0_0_NAME = "CHAPTER_3_0_0_NAME";
        public const string CHAPTER_3_0_0_NAME_PAID = "CHAPTER_3_0_0_NAME_PAID";
        public const string CHAPTER_1_5_0_NAME_PAID = "CHAPTER_1_5_0_NAME_PAID";
        public const string CHAPTER_1_0_0_NAME = "CHAPTER_1_0_0_NAME";
        public const string CHAPTER_2_0_0_NAME_PAID = "CHAPTER_2_0_0_NAME_PAID";
        public const string CHAPTER_1_0_0_NAME_PAID = "CHAPTER_1_0_0_NAME_PAID";
        public const string CHAPTER_1_5_0_NAME = "CHAPTER_1_5_0_NAME";
        /// <summary>
        /// Gem-pack names close the list, and each one ends in _NAME.
        /// </summary>
        public const string PILE_OF_GEMS_NAME = "PILE_OF_GEMS_NAME";
        public const string BOX_OF_GEMS_NAME = "BOX_OF_GEMS_NAME";
        public const string CHEST_OF_GEMS_NAME = "CHEST_OF_GEMS_NAME";
        public const string FREE_GEMS_NAME = "FREE_GEMS_NAME";
        /// <summary>
        /// Adding a constant whose name already exists in Keys fails to compile, so identifiers
        /// cannot repeat. Two different identifiers with the same value would still compile. At
        /// present each value equals its own identifier, which also keeps every value in Keys
        /// distinct.
        /// </summary>
        public const string SACK_OF_GEMS_NAME = "SACK_OF_GEMS_NAME";
    }
}
