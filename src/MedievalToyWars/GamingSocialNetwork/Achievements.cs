/*
 * Enumerates the game's achievements and tags each member with an AchievementId string, so a
 * member maps to a fixed text id that does not depend on its name or its position.
 */
using peldador.Utils;
using System;

namespace peldador.MedievalToyWars.GamingSocialNetwork
{
    [Serializable]
    public enum Achievements
    {
        /// <summary>
        /// Ids run from ACHIEVEMENT_ID_00 to ACHIEVEMENT_ID_23 in declaration order, one for each
        /// of the 24 members. The numeric enum values are implicit, so inserting a member before
        /// the end shifts the number of every later member while its attribute string stays the
        /// same.
        /// </summary>
        [AchievementId("ACHIEVEMENT_ID_00")] TinyToGetStarted,
        [AchievementId("ACHIEVEMENT_ID_01")] WithATinyHelpFromMyFriends,
        [AchievementId("ACHIEVEMENT_ID_02")] TinyBang,
        [AchievementId("ACHIEVEMENT_ID_03")] InTheEyeOfTheBeholder,
        [AchievementId("ACHIEVEMENT_ID_04")] Headshot,
        [AchievementId("ACHIEVEMENT_ID_05")] SendMyRegardsToLinkTingle,
        [AchievementId("ACHIEVEMENT_ID_06")] BigTroubleInTinyEmpire,
        [AchievementId("ACHIEVEMENT_ID_07")] StoneUponFallenStone,
        [AchievementId("ACHIEVEMENT_ID_08")] TakingTheBlack,
        [AchievementId("ACHIEVEMENT_ID_09")] ThanksForTheAidBrownWizard,
        [AchievementId("ACHIEVEMENT_ID_10")] OneTwoThreeTinyLadies,
        [AchievementId("ACHIEVEMENT_ID_11")] HeadsWithRoll,
        [AchievementId("ACHIEVEMENT_ID_12")] TheSandsOfTinyAreRunningLow,
        [AchievementId("ACHIEVEMENT_ID_13")] SayGoodbieToMyTinyFriend,
        [AchievementId("ACHIEVEMENT_ID_14")] DressedToKill,
        [AchievementId("ACHIEVEMENT_ID_15")] WhoShootsThemAnyway,
        [AchievementId("ACHIEVEMENT_ID_16")] GlitteringPrizes,
        [AchievementId("ACHIEVEMENT_ID_17")] MeetTheDevelopers,
        [AchievementId("ACHIEVEMENT_ID_18")] UJelly,
        [AchievementId("ACHIEVEMENT_ID_19")] KnockingTheirRocksOff,
        [AchievementId("ACHIEVEMENT_ID_20")] ThinkingWithTinyPortals,
        [AchievementId("ACHIEVEMENT_ID_21")] WereGoGoGoatingDown,
        [AchievementId("ACHIEVEMENT_ID_22")] NowYouSeeMeNowYouDont,
        /// <summary>
        /// The trailing comma after the last member is legal C#, so new members can be appended
        /// without editing this line.
        /// </summary>
        [AchievementId("ACHIEVEMENT_ID_23")] RockTheForestah,
    }
}
