using System;
using System.Collections;
using System.Collections.Generic;
using peldador.Ads;
using peldador.MedievalToyWars.Analytics;
using peldador.MedievalToyWars.ChapterDecoration;
using peldador.MedievalToyWars.Finance.Shopping;
using peldador.MedievalToyWars.Levels;
using peldador.MedievalToyWars.Map;
using peldador.MedievalToyWars.Messaging;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars.Databases;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Loading;
using peldador.NewToyWars.Map;
using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Serializables;
using peldador.Purchasing;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.NewToyWars.Views
{
    /// <summary>
    /// The map screen: a flag per level, focused on the saved flag; it plays the queued map
    /// messages one after another, then the pending flag animations. A tap on the flag of an
    /// available or accomplished level loads that level, while no view layer is open over the GUI;
    /// a video-locked level asks for its unlock first, and a gate offers its chapter.
    /// </summary>
    public class BaseMapView : MonoBehaviour, IMap
    {
        /// <summary>
        /// The order a flag's pending animations play in.
        /// </summary>
        private static readonly FlagAnimationType[] ANIMATIONS_ORDER = { FlagAnimationType.Blocked, FlagAnimationType.Available, FlagAnimationType.StarAppearance, FlagAnimationType.StarUpgrade };
        private static readonly string[] MAP_ELEMENT_ANIMATIONS_ORDER = { MapUnlocker.MAP_ELEMENT_SHOW_ANIMATION, MapUnlocker.MAP_ELEMENT_UNLOCK_ANIMATION };
        private const float FOCUS_ON_FLAG_TIME = 1f;

        /// <summary>
        /// Raised on a tap on a flag, before its level loads.
        /// </summary>
        public static event Action<BaseMapView, LevelShortcut> LevelShortcutClicked;

        [SerializeField]
        private GameObject _flagPrefab = null;

        [SerializeField]
        private int _numberOfChapters = 1;

        /// <summary>
        /// Distance between two flags of a chapter; a chapter starts this far past the last flag of
        /// the one before.
        /// </summary>
        [SerializeField]
        private Vector2 _flagSpacing = new Vector2(1.5f, 1f);

        [SerializeField]
        private float _chapterSpacing = 3f;

        private readonly SortedDictionary<LevelIdentification, LevelShortcut> mFlags = new SortedDictionary<LevelIdentification, LevelShortcut>();
        private readonly SortedDictionary<MapElementIdentification, MapElementShortcut> mMapElements = new SortedDictionary<MapElementIdentification, MapElementShortcut>();

        /// <summary>
        /// The animations wait for the messages, and play once.
        /// </summary>
        private bool mPlayingMessage;
        private bool mAnimationsStarted;
        private bool mFlagsReady;
        private IInputReceivable mGui;

        public MapElementShortcut this[MapElementIdentification mapElementIdentification]
        {
            get
            {
                MapElementShortcut mapElement;
                return mMapElements.TryGetValue(mapElementIdentification, out mapElement) ? mapElement : null;
            }
        }

        public LevelShortcut this[LevelIdentification levelIdentification]
        {
            get
            {
                LevelShortcut flag;
                return mFlags.TryGetValue(levelIdentification, out flag) ? flag : null;
            }
        }

        private void Start()
        {
            float chapterStart = 0f;
            for (int chapterId = 0; chapterId < _numberOfChapters; chapterId++)
            {
                Chapter chapter = ChaptersDatabase.GetChapter(new ChapterIdentification(chapterId));
                int index = 0;
                for (LevelIdentification level = new LevelIdentification(chapterId, 0, 0); level != null; level = chapter.TryGetNextLevel(level), index++)
                {
                    AddFlag(level, new Vector3(chapterStart + index * _flagSpacing.x, (index % 2) * _flagSpacing.y, 0f));
                }
                chapterStart += (index - 1) * _flagSpacing.x + _chapterSpacing;
            }
            foreach (MapElementShortcut mapElement in FindObjectsOfType<MapElementShortcut>())
            {
                mMapElements[mapElement.Identification] = mapElement;
                // An element waiting for its Show animation appears with it.
                mapElement.gameObject.SetActive(SaveManager.IsMapElementVisible(mapElement.Identification) && !SaveManager.IsPendingAnimation(mapElement.Identification, MapUnlocker.MAP_ELEMENT_SHOW_ANIMATION));
            }
            foreach (LevelShortcut flag in mFlags.Values)
            {
                flag.OnLoaded();
            }
            LevelShortcut focused = this[SaveManager.GetFlagToFocus()];
            if (focused != null)
            {
                Focus(focused.transform.position);
            }
            MedievalToyWars.SoundController.PlayMapMusic();
            mGui = ViewLoader.Instance.LoadView(MedievalToyWars.ViewsNames.GuiMapView).GetComponent<IInputReceivable>();
            LayerManager.Instance.AddLayerOnTop(mGui.gameObject, false, null);
            PlayNextMessage();
        }

        private void AddFlag(LevelIdentification level, Vector3 position)
        {
            // The template gets the level first, so the copy's Awake already knows it.
            _flagPrefab.GetComponent<LevelShortcut>().Identification = level;
            GameObject flag = Instantiate(_flagPrefab);
            flag.name = "Flag_" + level.ToUnderscoreString();
            flag.transform.parent = transform;
            flag.transform.localPosition = position;
            mFlags[level] = flag.GetComponent<LevelShortcut>();
        }

        public void Focus(Vector3 globalPosition)
        {
            Transform cameraTransform = Camera.main.transform;
            cameraTransform.position = new Vector3(globalPosition.x, globalPosition.y, cameraTransform.position.z);
        }

        public void FocusWithVelocity(Vector3 globalPosition, float timeToArrive, Action onArriveAction = null)
        {
            StartCoroutine(Glide(globalPosition, timeToArrive, onArriveAction));
        }

        private IEnumerator Glide(Vector3 globalPosition, float timeToArrive, Action onArriveAction)
        {
            Vector3 start = Camera.main.transform.position;
            for (float time = 0f; time < timeToArrive; time += Time.deltaTime)
            {
                Focus(Vector3.Lerp(start, globalPosition, time / timeToArrive));
                yield return null;
            }
            Focus(globalPosition);
            if (onArriveAction != null)
            {
                onArriveAction();
            }
        }

        /// <summary>
        /// Plays the pending animations, flag after flag in level order, then map element after
        /// element, waiting for each; then every flag is ready. Once a map load (again after a
        /// freed gate's unlock), and not while a message is shown.
        /// </summary>
        public void PlayAnimations()
        {
            if (mPlayingMessage || mAnimationsStarted)
            {
                return;
            }
            mAnimationsStarted = true;
            StartCoroutine(PlayPendingAnimations());
        }

        private IEnumerator PlayPendingAnimations()
        {
            List<LevelShortcut> changed = new List<LevelShortcut>();
            foreach (LevelShortcut flag in new List<LevelShortcut>(mFlags.Values))
            {
                if (SaveManager.IsPendingAnimation(flag.Identification, FlagAnimationType.Blocked) && IsGate(flag.Identification))
                {
                    UnveiledGateListener.Create(flag.Identification);
                }
                yield return StartCoroutine(PlayPendingAnimations(flag, ANIMATIONS_ORDER, SaveManager.IsPendingAnimation, SaveManager.SetIsPendingAnimation, () => changed.Add(flag)));
            }
            foreach (MapElementShortcut mapElement in new List<MapElementShortcut>(mMapElements.Values))
            {
                yield return StartCoroutine(PlayPendingAnimations(mapElement, MAP_ELEMENT_ANIMATIONS_ORDER, SaveManager.IsPendingAnimation, SaveManager.SetIsPendingAnimation, null));
            }
            foreach (LevelShortcut flag in mFlags.Values)
            {
                // A later run, once a gate is freed, readies again only the flags that changed.
                if (!mFlagsReady || changed.Contains(flag))
                {
                    flag.OnReady();
                }
            }
            mFlagsReady = true;
        }

        /// <summary>
        /// Plays the player's pending animations in the given order, waiting for each, and clears
        /// them; onPlaying (if any) runs first when there is one.
        /// </summary>
        private IEnumerator PlayPendingAnimations<TAnimation, TIdentification>(IElementAnimationPlayer<TAnimation, TIdentification> player, TAnimation[] order, Func<TIdentification, TAnimation, bool> isPending, Action<TIdentification, TAnimation, bool> setIsPending, Action onPlaying) where TIdentification : IComparable<TIdentification>
        {
            List<TAnimation> pending = new List<TAnimation>();
            foreach (TAnimation animation in order)
            {
                if (isPending(player.Identification, animation))
                {
                    pending.Add(animation);
                }
            }
            if (pending.Count == 0)
            {
                yield break;
            }
            if (onPlaying != null)
            {
                onPlaying();
            }
            player.PrepareForPlayingMapElementAnimation(pending[0]);
            for (int i = 0; i < pending.Count; i++)
            {
                player.PlayMapElementAnimation(pending[i], null, pending.Count - i - 1);
                yield return new WaitForSeconds(player.GetMapElementPlayTime(pending[i]));
                setIsPending(player.Identification, pending[i], false);
            }
        }

        /// <summary>
        /// Plays the oldest queued message; the next one when it is done, and the pending
        /// animations after the last.
        /// </summary>
        private void PlayNextMessage()
        {
            BaseMessage message = MapMessageCentral.Instance.TakeNext();
            mPlayingMessage = message != null;
            if (message == null)
            {
                // The skin sale on offer, if any, comes before the animations.
                mPlayingMessage = SaleOffer.TryToShow(() => { mPlayingMessage = false; PlayAnimations(); });
                PlayAnimations();
            }
            else
            {
                PlayMessage(message, PlayNextMessage);
            }
        }

        protected virtual void PlayMessage(BaseMessage message, Action onPlayed)
        {
            if (message is SimpleMessage)
            {
                SimpleMessage simpleMessage = (SimpleMessage)message;
                GameObject view = ViewLoader.Instance.LoadView(MedievalToyWars.ViewsNames.KingChatView);
                LayerManager.Instance.AddLayerOnTop(view, true, new KingChatDatapack(LocalizationManager.GetText(simpleMessage.Session, simpleMessage.Key), onPlayed));
            }
            else if (message is MessageWithImage)
            {
                MessageWithImage messageWithImage = (MessageWithImage)message;
                GameObject view = ViewLoader.Instance.LoadView(MedievalToyWars.ViewsNames.KingChatWithImageView);
                LayerManager.Instance.AddLayerOnTop(view, true, new KingChatWithImageDatapack(messageWithImage.SessionTitle, messageWithImage.KeyTitle, messageWithImage.SessionMessage, messageWithImage.KeyMessage, messageWithImage.SpriteAlias, messageWithImage.Strip, null, onPlayed));
            }
            else if (message is FocusOnAvailableFlagMessage)
            {
                LevelIdentification level = ((FocusOnAvailableFlagMessage)message).LevelIdentification;
                foreach (LevelShortcut flag in mFlags.Values)
                {
                    if (!(flag.Identification < level) && LevelStateManager.GetLevelState(flag.Identification).LevelState == LevelStates.Available)
                    {
                        FocusWithVelocity(flag.transform.position, FOCUS_ON_FLAG_TIME, onPlayed);
                        return;
                    }
                }
                onPlayed();
            }
            else if (message is AdvertiseChapterMessage)
            {
                // The view plays the held animations itself when it closes; the next message
                // comes first when there is one.
                AdvertiseChapterMessage advertiseChapterMessage = (AdvertiseChapterMessage)message;
                GameObject view = LoadChapterAdvertising(advertiseChapterMessage.LevelConstraint);
                view.GetComponent<ChapterAdvertisingView>().OnClose += advertisingView => onPlayed();
                LayerManager.Instance.AddLayerOnTop(view, true, new ChapterAdvertisingDatapack(advertiseChapterMessage.LevelConstraint, MedievalToyWars.SellChapterIntent.FromOtherCampaignOffer, advertiseChapterMessage.TextType));
            }
            else if (message is ShowInterstitialMessage)
            {
                // The mediator skips the show, without calling back, before its cooldown.
                bool returned = false;
                AdsMediator.Instance.ShowInterstitial((result, provider) =>
                {
                    returned = true;
                    onPlayed();
                });
                if (!returned && !AdsMediator.Instance.IsShowingInterstitial)
                {
                    onPlayed();
                }
            }
            else if (message is ShowReviewMessage)
            {
                ReviewDialogCreator.ShowReviewDialog(choice => onPlayed());
            }
            else if (message is FinishLevelEventBroadcasterMessage)
            {
                FinishedCampaignListener.Create(((FinishLevelEventBroadcasterMessage)message).LevelIdentification);
                onPlayed();
            }
            else if (message is CongratulateEndGameMessage)
            {
                GameObject view = ViewLoader.Instance.LoadView(MedievalToyWars.ViewsNames.ChapterCompletedView);
                view.GetComponent<ChapterCompletedView>().OnClose += completedView => onPlayed();
                LayerManager.Instance.AddLayerOnTop(view, true, null);
            }
            else
            {
                Debug.Log("Map: " + message.GetType().Name + " is not played");
                onPlayed();
            }
        }

        private void Update()
        {
            if (!Input.GetMouseButtonUp(Constants.LEFT_MOUSE_BUTTON_INDEX) || LayerManager.Instance.TopLayer != mGui.gameObject || !LayerManager.Instance.ListenInputs || mGui.GetButtonActionsAt(Input.mousePosition).Count > 0)
            {
                return;
            }
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            foreach (LevelShortcut flag in mFlags.Values)
            {
                BoxCollider flagCollider = flag.GetComponent<BoxCollider>();
                Bounds bounds = flagCollider.bounds;
                if (flagCollider.enabled && bounds.Contains(new Vector3(point.x, point.y, bounds.center.z)))
                {
                    OnFlagTapped(flag);
                    return;
                }
            }
        }

        private void OnFlagTapped(LevelShortcut flag)
        {
            LevelStates state = LevelStateManager.GetLevelState(flag.Identification).LevelState;
            if (state == LevelStates.Blocked && IsGate(flag.Identification))
            {
                LayerManager.Instance.AddLayerOnTop(LoadChapterAdvertising(flag.Identification), true, new ChapterAdvertisingDatapack(flag.Identification, MedievalToyWars.SellChapterIntent.FromGateTouch, CampaignAdvertisingTextType.GateUnlockHint));
                return;
            }
            if (state != LevelStates.Available && state != LevelStates.Accomplished)
            {
                return;
            }
            if (LevelStateManagerExtensions.IsLevelVideoLocked(flag.Identification))
            {
                GameObject videoLockView = ViewLoader.Instance.LoadView(MedievalToyWars.ViewsNames.InsuficientVideosToUnlockLevelView);
                LayerManager.Instance.AddLayerOnTop(videoLockView, true, new InsuficientVideosToUnlockLevelDatapack(flag.Identification, unlocked =>
                {
                    if (unlocked)
                    {
                        LevelStateManagerExtensions.SetIsLevelVideoLocked(flag.Identification, false);
                        OnFlagTapped(flag);
                    }
                }));
                return;
            }
            if (LevelShortcutClicked != null)
            {
                LevelShortcutClicked(this, flag);
            }
            MedievalToyWars.SoundController.PlayFlagClick();
            LoadingView loadingView = PoolManager.Instance.PopWithoutPoolElement<LoadingView>();
            loadingView.Show();
            LoadingManager.LoadAnotherScene(LevelNameProcessor.GetLevelSceneName(flag.Identification), loadingView);
            // The player has learnt to tap a flag: the tutorial hand shows on no flag from now on.
            MedievalToyWars.SaveManagerAdditions.SetNeedsToInstructFlag(false);
        }

        /// <summary>
        /// A gate: the level of a group constraint that is not free yet.
        /// </summary>
        private static bool IsGate(LevelIdentification level)
        {
            var constraint = ChaptersDatabase.GetChapter(level).GetGroup(level.GroupId).LevelIndexConstraint;
            return constraint.HasValue && constraint.Value.Index == level.LevelId && !SaveManager.IsGroupConstraintFree(level);
        }

        /// <summary>
        /// The advert of the gate's chapter, for a tap on the gate or a map message: bought with
        /// diamonds (or real money), the gate is freed and the chapter's unlock shows.
        /// </summary>
        private GameObject LoadChapterAdvertising(LevelIdentification gate)
        {
            string alias = ChapterDataRetriever.GetChapterStoreAlias(gate);
            GameObject view = ViewLoader.Instance.LoadView(MedievalToyWars.ViewsNames.ChapterAdvertisingView);
            Action unlockGate = () =>
            {
                LayerManager.Instance.RemoveLayer(view, true, true);
                MapUnlockerExtensions.TryUnlockAssociatedMapElements(gate);
                MapUnlocker.TryUnlockLevel(gate);
                GameObject unlockView = ViewLoader.Instance.LoadView(MedievalToyWars.ViewsNames.ChapterUnlockView);
                LayerManager.Instance.AddLayerOnTop(unlockView, true, new ChapterUnlockDatapack(gate, () =>
                {
                    // An advert from a message frees the gate before the first run is over, which then plays it.
                    if (mFlagsReady)
                    {
                        mAnimationsStarted = false;
                        PlayAnimations();
                    }
                }));
            };
            PurchaseItemHandler onPaid = item =>
            {
                if (item == alias)
                {
                    unlockGate();
                }
            };
            ChapterAdvertisingView advertising = view.GetComponent<ChapterAdvertisingView>();
            advertising.OnPurchaseWithDiamonds += advertisingView => advertisingView.TryBuyItWithDiamonds(alias, true, true, unlockGate, ShoppingManagerExtensions.ShowDefaultCantBuyMessage);
            advertising.OnPurchaseWithRealMoney += advertisingView =>
            {
                // Listens until billing has answered, paid or not.
                Action answered = null;
                answered = () =>
                {
                    PurchaseManager.PurchaseSuccessful -= onPaid;
                    InternalPurchaseManager.OnClosePopupView -= answered;
                };
                PurchaseManager.PurchaseSuccessful += onPaid;
                InternalPurchaseManager.OnClosePopupView += answered;
                InternalPurchaseManager.BeginPurchasing(alias);
            };
            return view;
        }
    }
}
