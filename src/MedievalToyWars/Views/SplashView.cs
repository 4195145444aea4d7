/*
 * Shows two splash sprites in turn, then loads the map. The sprite at index 1 shows first; a
 * scheduled step, given the same time value, switches to index 0 and starts social sign-in. Once
 * sign-in reports back, the map load is scheduled with that time again.
 */
#region Namespace

namespace peldador.MedievalToyWars.Views
{

#endregion

#region Imports

    using NewToyWars.Attributes;
    using UnityEngine;
    using MedievalToyWars.GamingSocialNetwork;
    using peldador.NewToyWars.Loading;
    using Utils;
    using Utils.LayerSystem;

#endregion

[RestrictNumberOfUsedCollections]
public class SplashView : IInputReceivable
{
#region Const and Statics

    private const int GAIA_SPLASH_INDEX = 1;

    private const int GAME_SPLASH_INDEX = 0;

#endregion

#region Fields

    [SerializeField] private tk2dBaseSprite _splashSprite;

#endregion

#region Methods

    public override void OnStart()
    {
        // The 1.5 is passed on to both scheduled steps.
        this.MakeFirstSplashPass(1.5f);
    }

    private void MakeFirstSplashPass(float time)
    {
        this._splashSprite.SetSprite(SplashView.GAIA_SPLASH_INDEX);
        GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, () => { this.MakeLastSplashPass(time); }, 1, time);
    }

    private void MakeLastSplashPass(float time)
    {
        this._splashSprite.SetSprite(SplashView.GAME_SPLASH_INDEX);

        // The success flag is ignored, so the map loads whether or not sign-in succeeded.
        SocialNetwork.Authenticate(success => { GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, this.GoToMap, 1, time); });
    }

    private void GoToMap()
    {
        // Passes no loading view, unlike the loads in LevelEndedView.
        LoadingManager.LoadAnotherScene(Scenes.Map.ToString(), null);
    }

#endregion
}
}
