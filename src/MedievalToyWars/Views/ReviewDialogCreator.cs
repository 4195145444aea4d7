/*
 * Shows a two-button review request popup with a five-star subview above the text and reports the
 * player's choice to a caller's callback. Static fields carry the current view, callback and
 * choice from ShowReviewDialog to the button handlers. The popup calls OnCloseAction after its
 * removal effect, passing Later, Sure or null when it was closed without a choice.
 */
using System;
using System.Collections.Generic;
using peldador.MedievalToyWars.Analytics;
using peldador.MedievalToyWars.Analytics.Events;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using peldador.Utils.Review;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
    public static class ReviewDialogCreator
    {
        private const float STARS_Z_POSITION = -0.01f;
        /// <summary>
        /// For a Top subview only the total height uses this margin, so the negative value shrinks
        /// the popup by 0.04 rather than moving the stars.
        /// </summary>
        private const float STARS_BEFORE_MARGIN = -0.04f;
        private const float STARS_AFTER_MARGIN = 0.03f;
        private const string FIVE_STARS_PREFAB_PATH = "Prefabs/5Stars";

        private static GameObject sReviewView;
        private static Action<ReviewChoice?> sOnCloseAction;
        private static ReviewChoice? sReviewChoice;

        public static void ShowReviewDialog(Action<ReviewChoice?> onCloseAction)
        {
            sOnCloseAction = onCloseAction;
            // Reset so that closing through the close button or escape reports null, not a choice
            // left from an earlier dialog.
            sReviewChoice = null;

            sReviewView = ViewLoader.Instance.LoadView(ViewsNames.PopupView);
            PopupView popupView = sReviewView.GetComponent<PopupView>();
            List<PopupDatapack.ButtonDefinition> buttons = new List<PopupDatapack.ButtonDefinition>();
            // Index 0 is the left button of a TwoButtons popup; neither button responds to escape.
            buttons.Add(new PopupDatapack.ButtonDefinition(
                    LocalizationManager.GetText("INTERFACE", "LATER_TEXT").ToUpperInvariant(),
                    OnLaterClick,
                    false));
            buttons.Add(new PopupDatapack.ButtonDefinition(
                    LocalizationManager.GetText("INTERFACE", "SURE_TEXT").ToUpperInvariant(),
                    OnYesClick,
                    false));
            PopupDatapack popupDatapack = new PopupDatapack(
                PopupType.TwoButtons,
                PopupSizes.Medium,
                ReviewTextProvider.GetReviewText(),
                OnCloseAction,
                buttons.ToArray()
                );

            GameObject starsPrefab = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(FIVE_STARS_PREFAB_PATH));
            popupDatapack.AddSubview(starsPrefab, SubviewPosition.Top, STARS_Z_POSITION, STARS_BEFORE_MARGIN, STARS_AFTER_MARGIN);

            LayerManager.Instance.AddLayerOnTop(sReviewView, true, popupDatapack);
            // OnDataPackReceived hides the close button for TwoButtons popups; this call shows it
            // again when made after that handler has run.
            popupView.SetCloseButtonVisibility(true);
        }

        private static void OnLaterClick()
        {
            sReviewChoice = ReviewChoice.Later;
            BroadcastClickedReviewButtonEvent(ReviewChoice.Later);
            CloseView();
        }

        private static void OnYesClick()
        {
            sReviewChoice = ReviewChoice.Sure;
            ReviewManager.OpenIntent();
            // Only Sure stops future offers; Later leaves the review eligible to be offered again.
            SaveManagerAdditions.SetShouldNeverOfferReview(true);
            BroadcastClickedReviewButtonEvent(ReviewChoice.Sure);
            CloseView();
        }

        private static void OnCloseAction()
        {
            if (sOnCloseAction != null)
            {
                sOnCloseAction(sReviewChoice);
            }
        }

        private static void BroadcastClickedReviewButtonEvent(ReviewChoice choice)
        {
            AnalyticsController.LogEventWithParameters(new ClickedReviewButton(LoadingManagerAdditions.HigherLevelPlayed, choice));
        }

        private static void CloseView()
        {
            LayerManager.Instance.RemoveLayer(sReviewView);
            // Cleared after removal; the choice stays set until OnCloseAction reports it.
            sReviewView = null;
        }
    }
}
