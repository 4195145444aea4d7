/*
 * Passes the local user's sign-in result straight to the caller, and reports an achievement by the
 * id read from its enum member's attribute.
 */
using System;
using UnityEngine;
using peldador.Utils;

namespace peldador.MedievalToyWars.GamingSocialNetwork
{
    /// <summary>
    /// The platform's game network: signing in and achievements, through Unity's Social.
    /// </summary>
    public static class SocialNetwork
    {
        public static void Authenticate(Action<bool> callback)
        {
            Social.localUser.Authenticate(callback);
        }

        public static void ReportAchievement(Achievements achievement)
        {
            var id = achievement.GetAttribute<AchievementIdAttribute>().Id;
            // A progress of 100.0 marks the achievement as fully earned; the outcome is only
            // logged, and the caller is not told of it.
            Social.ReportProgress(id, 100.0, success => Debug.Log("Achievement " + id + (success ? " reported" : " not reported")));
        }
    }
}
