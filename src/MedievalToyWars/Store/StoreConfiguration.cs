/*
 * Static tables of every store item, keyed for lookup, with one card builder per table. Chapter
 * items are keyed by their LevelConstraint and skins by their Alias, so entries within one table
 * need distinct keys. The builders receive the dictionaries' Values, so their cards follow the
 * dictionary's enumeration order. Static readonly fields initialise in declaration order, so a
 * builder moved above its table would be handed a null collection.
 */
using System.Collections.Generic;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Store;
using peldador.Utils;
using Keys = LocalizationReferences.Keys;

namespace peldador.MedievalToyWars.Store
{
    /// <summary>
    /// The store's items, built once: the chapter gates by the level they open, the skins by
    /// their alias in the Hats and Cannons assets.
    /// </summary>
    public static class StoreConfiguration
    {
        /// <summary>
        /// Folder of the card prefabs; each builder appends its card name, so hat cards load from
        /// "Prefabs/Store/HatCard".
        /// </summary>
        private const string CARDS_FOLDER = "Prefabs/Store/";

        /// <summary>
        /// Each chapter gate is stored under the level it opens, for example the item built with
        /// LevelIdentification(1, 0, 0) under that identification. The two
        /// MainBuyableChapterStoreItem entries sit in the same table, typed as ChapterStoreItem.
        /// </summary>
        public static readonly IDictionary<LevelIdentification, ChapterStoreItem> BUYABLE_CHAPTERS_ITEMS = new ChapterStoreItem[]
        {
            new ChapterStoreItem(new LevelIdentification(0, 6, 0)),
            new MainBuyableChapterStoreItem(new LevelIdentification(1, 0, 0)),
            new ChapterStoreItem(new LevelIdentification(1, 5, 0)),
            new MainBuyableChapterStoreItem(new LevelIdentification(2, 0, 0)),
            new ChapterStoreItem(new LevelIdentification(2, 5, 0))
        }.ToDictionary(item => item.LevelConstraint);

        /// <summary>
        /// These aliases are what SkinCentral is asked about. "Normal" also appears among the
        /// cannons, which works because hats and cannons live in separate dictionaries and their
        /// store aliases differ: "NormalHat" versus "NormalCannon".
        /// </summary>
        public static readonly IDictionary<string, HatStoreItem> HATS_ITEMS = new HatStoreItem[]
        {
            new HatStoreItem("Normal", Keys.NORMAL_HAT_NAME),
            new HatStoreItem("Paladin", Keys.PALADIN_HAT_NAME),
            new HatStoreItem("Dwarven", Keys.DWARVEN_HAT_NAME),
            new HatStoreItem("Templar", Keys.TEMPLAR_HAT_NAME),
            new HatStoreItem("Raccoon", Keys.RACCOON_HAT_NAME),
            new HatStoreItem("Deer", Keys.DEER_HAT_NAME),
            new HatStoreItem("Saracen", Keys.SARACEN_HAT_NAME),
            new HatStoreItem("NightElf", Keys.NIGHT_ELF_HAT_NAME),
            new HatStoreItem("Tree", Keys.TREE_HAT_NAME),
            new HatStoreItem("Chinese", Keys.CHINESE_HAT_NAME),
            new HatStoreItem("Centurian", Keys.CENTURIAN_HAT_NAME),
            new HatStoreItem("Samurai", Keys.SAMURAI_HAT_NAME),
            new HatStoreItem("Dragon", Keys.DRAGON_HAT_NAME),
            new HatStoreItem("FullPlate", Keys.FULL_PLATE_HAT_NAME),
            new HatStoreItem("Wolf", Keys.WOLF_HAT_NAME),
            new HatStoreItem("Guardian", Keys.GUARDIAN_HAT_NAME),
            new HatStoreItem("Spartan", Keys.SPARTAN_HAT_NAME),
            new HatStoreItem("Orcish", Keys.ORCISH_HAT_NAME)
        }.ToDictionary(item => item.Alias);

        /// <summary>
        /// Cannon aliases, each paired with its localized name key; CannonStoreItem turns "Bear"
        /// into the store alias "BearCannon".
        /// </summary>
        public static readonly IDictionary<string, CannonStoreItem> CANNONS_ITEMS = new CannonStoreItem[]
        {
            new CannonStoreItem("Normal", Keys.NORMAL_CANNON_NAME),
            new CannonStoreItem("Tribal", Keys.TRIBAL_CANNON_NAME),
            new CannonStoreItem("Tree", Keys.TREE_CANNON_NAME),
            new CannonStoreItem("Victorian", Keys.VICTORIAN_CANNON_NAME),
            new CannonStoreItem("Arabic", Keys.ARABIC_CANNON_NAME),
            new CannonStoreItem("Chinese", Keys.CHINESE_CANNON_NAME),
            new CannonStoreItem("Prussian", Keys.PRUSSIAN_CANNON_NAME),
            new CannonStoreItem("Bear", Keys.BEAR_CANNON_NAME),
            new CannonStoreItem("Epic", Keys.EPIC_CANNON_NAME),
            new CannonStoreItem("Legendary", Keys.LEGENDARY_CANNON_NAME)
        }.ToDictionary(item => item.Alias);

        /// <summary>
        /// The gems packages, smallest first; the free one comes for a video.
        /// </summary>
        public static readonly CoinStoreItem[] COINS_ITEMS =
        {
            new CoinStoreItem(ShopPackages.FreeGems, Keys.FREE_GEMS_NAME),
            new CoinStoreItem(ShopPackages.PileOfGems, Keys.PILE_OF_GEMS_NAME),
            new CoinStoreItem(ShopPackages.SackOfGems, Keys.SACK_OF_GEMS_NAME),
            new CoinStoreItem(ShopPackages.BoxOfGems, Keys.BOX_OF_GEMS_NAME),
            new CoinStoreItem(ShopPackages.ChestOfGems, Keys.CHEST_OF_GEMS_NAME)
        };

        /// <summary>
        /// The card builders of the tables above, declared after them.
        /// </summary>
        public static readonly IStoreBuilder<ChapterStoreItem, BaseChapterCard> CHAPTER_POPUP_BUILDER = new StoreBuilder<ChapterStoreItem, BaseChapterCard>(CARDS_FOLDER + "ChapterCard", BUYABLE_CHAPTERS_ITEMS.Values);

        /// <summary>
        /// Hat cards come from the HatCard prefab and cover every entry of HATS_ITEMS, in that
        /// dictionary's enumeration order.
        /// </summary>
        public static readonly IStoreBuilder<HatStoreItem, HatCard> HAT_STORE_BUILDER = new StoreBuilder<HatStoreItem, HatCard>(CARDS_FOLDER + "HatCard", HATS_ITEMS.Values);

        public static readonly IStoreBuilder<CannonStoreItem, CannonCard> CANNON_STORE_BUILDER = new StoreBuilder<CannonStoreItem, CannonCard>(CARDS_FOLDER + "CannonCard", CANNONS_ITEMS.Values);

        /// <summary>
        /// The coin builder takes the array itself, so the coin cards keep the array order, with
        /// the free package first.
        /// </summary>
        public static readonly IStoreBuilder<CoinStoreItem, CoinCard> COIN_STORE_BUILDER = new StoreBuilder<CoinStoreItem, CoinCard>(CARDS_FOLDER + "CoinCard", COINS_ITEMS);
    }
}
