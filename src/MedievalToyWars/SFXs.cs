/*
 * Holds the string keys of sound effects as constants, so callers name a clip through a symbol
 * rather than a literal. Most keys are fixed. Two are composite format strings and must be filled
 * through string.Format before use. Because they are const, each value is copied into the code
 * that uses it at compile time.
 */
using peldador.Utils;
using System;

namespace peldador.MedievalToyWars
{
    [Serializable]
    public static class SFXs
    {
        public const string SFX_SKULL = "sfx-skull";
        public const string SFX_REDFLAG = "sfx-redflag";
        public const string SFX_FIRE = "sfx-fire";
        /// <summary>
        /// The name SFX_FIRE_2 maps to sfx-fire2: the underscore before the digit in the name has
        /// no counterpart in the value.
        /// </summary>
        public const string SFX_FIRE_2 = "sfx-fire2";
        /// <summary>
        /// The numbered keys here and at the bomb recoils differ only in a trailing digit with no
        /// hyphen before it, for example sfx-bullet2. The star format below does put a hyphen
        /// before its number.
        /// </summary>
        public const string SFX_BULLET_1 = "sfx-bullet1";
        public const string SFX_BULLET_2 = "sfx-bullet2";
        public const string SFX_BULLET_3 = "sfx-bullet3";
        public const string SFX_HUMAN_DEATH = "sfx-human-death";
        public const string SFX_ORC_DEATH = "sfx-orc-death";
        public const string SFX_EAGLE_DEATH = "sfx-eagle-death";
        public const string SFX_BEHOLDER_DEATH = "sfx-beholder-death";
        public const string SFX_CROW_DEATH = "sfx-crow-death";
        public const string SFX_GOLEM_DEATH = "sfx-golem-death";
        public const string SFX_SHIELD_BREAK = "sfx-shield-break";
        /// <summary>
        /// The mage and villager variants spell shieldbreak as one word, unlike SFX_SHIELD_BREAK,
        /// whose value is sfx-shield-break.
        /// </summary>
        public const string SFX_MAGE_SHIELD_BREAK = "sfx-mage-shieldbreak";
        public const string SFX_VILLAGER_SHIELD_BREAK = "sfx-villager-shieldbreak";
        public const string SFX_SHIELD_UP = "sfx-shield-up";
        public const string SFX_GOLEM_DAMAGE = "sfx-golem-damage";
        public const string SFX_GAME_OVER_FAIL = "sfx-game-over-fail";
        public const string SFX_GAME_OVER_SUCCESS = "sfx-game-over-success";
        /// <summary>
        /// A composite format with one slot: string.Format(SFX_GAME_OVER_STAR_FORMAT, 3) yields
        /// sfx-game-over-star-3. Using the constant unformatted leaves the literal {0} in the key.
        /// </summary>
        public const string SFX_GAME_OVER_STAR_FORMAT = "sfx-game-over-star-{0}";
        public const string SFX_LOCK_OPEN = "sfx-lock-open";
        public const string SFX_UNLOCK = "sfx-unlock";
        public const string SFX_BOMB_RECOIL_1 = "sfx-bomb-recoil1";
        public const string SFX_BOMB_RECOIL_2 = "sfx-bomb-recoil2";
        public const string SFX_BOMB_RECOIL_3 = "sfx-bomb-recoil3";
        public const string SFX_STAR_LOSS = "sfx-star-loss";
        public const string SFX_BEHOLDER_EXPLOSION = "sfx-beholder-explosion";
        public const string SFX_BUTTON_UP = "sfx-btn-up";
        public const string SFX_BUTTON_DOWN = "sfx-btn-down";
        public const string SFX_SLIDE_IN = "sfx-slide-in";
        public const string SFX_SLIDE_OUT = "sfx-slide-out";
        public const string SFX_GAME_START = "sfx-game-start";
        public const string SFX_FLAG_CLICK = "sfx-flag-click";
        public const string SFX_DWARF_DEATH = "sfx-dwarf-death";
        public const string SFX_VILLAGER_DEATH = "sfx-villager-death";
        public const string SFX_STORE_OPEN = "sfx-store-open";
        public const string SFX_DIAMOND = "sfx-diamond";
        public const string SFX_DIAMOND_COUNTER = "sfx-diamond-counter";
        public const string SFX_DIAMOND_DROP = "sfx-diamond-drop";
        /// <summary>
        /// A composite format with two slots, filled in order: string.Format(SFX_FLAG_NOTE_FORMAT,
        /// "a", 2) yields sfx-flag-a-2. Passing only one argument makes string.Format throw a
        /// FormatException.
        /// </summary>
        public const string SFX_FLAG_NOTE_FORMAT = "sfx-flag-{0}-{1}";
        public const string SFX_FLAG_RISE = "sfx-flag-rise";
        public const string SFX_FLAG_SHINE = "sfx-flag-shine";
        public const string SFX_CLOUDS = "sfx-clouds";
        public const string SFX_BOMB_SCROLL = "sfx-bomb-scroll";
        public const string SFX_BOMB_FINAL = "sfx-bomb-final";
        /// <summary>
        /// The string reads "baloon" with one l while the constant name has two, and the key must
        /// match the string, not the name.
        /// </summary>
        public const string SFX_BALLOON_DEATH = "sfx-baloon-death";
        public const string SFX_GOBLIN_DEATH = "sfx-goblin-death";
        public const string SFX_STATUE_DEATH = "sfx-statue-death";
        public const string SFX_TARGET = "sfx-target";
        public const string SFX_BOUGHT = "sfx-bought";
        public const string SFX_HAT_EQUIP = "sfx-hat-equip";
        /// <summary>
        /// The value spells canon with one n while the constant name spells cannon; the key is the
        /// value.
        /// </summary>
        public const string SFX_CANNON_EQUIP = "sfx-canon-equip";
        public const string SFX_CLICK_FAIL = "sfx-click-fail";
        public const string SFX_GNOME_IN = "sfx-gnome-in";
        public const string SFX_GNOME_OUT = "sfx-gnome-out";
        public const string SFX_GNOME_TRANSITION = "sfx-gnome-transition";
        public const string SFX_KING_SPEECH = "sfx-king-speech";
        public const string SFX_BOUNCE = "sfx-bounce";
        public const string SFX_DRUID_DEATH = "sfx-druid-death";
        public const string SFX_ELF_DEATH = "sfx-elf-death";
        public const string SFX_GOAT_DEATH = "sfx-goat-death";
        public const string SFX_MAGE_DEATH = "sfx-mage-death";
        public const string SFX_PORTAL = "sfx-portal";
        public const string SFX_ROGUE_DEATH = "sfx-rogue-death";
        public const string SFX_STEALTH_IN = "sfx-stealth-in";
        public const string SFX_STEALTH_OUT = "sfx-stealth-out";
        public const string SFX_STEALTH_SWORD = "sfx-stealth-sword";
        public const string SFX_PORTAL_CLOSE = "sfx-portal-close";
        public const string SFX_PORTAL_SHIELDBREAK = "sfx-portal-shieldbreak";
        /// <summary>
        /// A separate key from SFX_GOAT_DEATH. Both exist side by side, so the caller chooses
        /// between them.
        /// </summary>
        public const string SFX_GOAT_DEATH_EASTER_EGG = "sfx-goat-death-easter-egg";
        public const string SFX_STONE_CUBE = "sfx-stone-cube";
    }   
}
