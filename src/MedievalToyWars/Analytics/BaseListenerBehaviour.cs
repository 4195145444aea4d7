namespace peldador.MedievalToyWars.Analytics
{
    using peldador.Ads;
    using peldador.NewToyWars.Levels;
    using peldador.NewToyWars.Views;
    using UnityEngine;

    /// <summary>
    /// A listener object that lives across scenes and hears the map's level taps and the game
    /// going to the background, but not a pause caused by an ad or a video.
    /// </summary>
    public abstract class BaseListenerBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
            DontDestroyOnLoad(gameObject);
            BaseMapView.LevelShortcutClicked += OnLevelShortcutClick;
        }

        void OnDestroy()
        {
            BaseMapView.LevelShortcutClicked -= OnLevelShortcutClick;
        }

        void OnApplicationPause(bool paused)
        {
            AdsMediator adsMediator = AdsMediator.Instance;
            if (!adsMediator.IsShowingVideo && !adsMediator.IsShowingInterstitial && !adsMediator.JustInteractedWithInterstitial)
            {
                OnTrulyPaused(paused);
            }
        }

        protected abstract void OnTrulyPaused(bool paused);

        protected abstract void OnLevelShortcutClick(BaseMapView mapView, LevelShortcut levelShortcut);
    }
}
