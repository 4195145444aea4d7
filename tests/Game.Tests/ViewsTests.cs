/*
 * Plays the game's views through the test engine: each is loaded with ViewLoader, pushed onto the
 * LayerManager stack with a datapack, then driven by taps, key presses and frames. The checks
 * cover popup buttons and close actions, pausing while a popup is up, input reaching only the top
 * layer, the king's typed chat, localized lookups, template-fitted text and the chapter completed
 * view with its analytics log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using peldador.Analytics;
using peldador.M2HLocalization;
using peldador.MedievalToyWars;
using peldador.MedievalToyWars.Views;
using peldador.tk2d;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using peldador.Utils.Pause;

namespace Game.Tests
{
  public class ViewsTests
  {
    // Presses and lifts the mouse on the object's position, seen through its own camera.
    internal static void TapOn(GameObject target)
    {
      // Uses the camera that renders the target, so the screen point lands on it even when layers
      // have different cameras.
      Vector3 screen = target.GetParentCamera().WorldToScreenPoint(target.transform.position);
      Engine.SetMousePosition(new Vector2(screen.x, screen.y));
      // The press and the release fall in separate frames, so each is read on a frame of its own.
      Engine.SetMouseButton(0, true);
      Engine.RunFrames(1);
      Engine.SetMouseButton(0, false);
      Engine.RunFrames(1);
    }

    static GameObject ShowPopup(PopupDatapack datapack)
    {
      GameObject popup = ViewLoader.Instance.LoadView(ViewsNames.PopupView);
      LayerManager.Instance.AddLayerOnTop(popup, true, datapack);
      return popup;
    }

    [Fact]
    public void APopupButtonRunsItsActionThenTheRemovedPopupResumesPhysicsAndRunsItsCloseAction()
    {
      GameRun.Start();
      bool closed = false;
      string pressed = null;
      GameObject popup = null;
      // The NO action reads popup only when pressed, after it is assigned below, and removes the
      // popup itself; the close action only records that it ran.
      var datapack = new PopupDatapack(PopupType.TwoButtons, PopupSizes.Medium, LocalizationManager.GetText("INTERFACE", "INSUFICIENT_GEMS_OFFERING_TEXT"), () => closed = true, new[]
      {
        new PopupDatapack.ButtonDefinition("NO", () => { pressed = "NO"; LayerManager.Instance.RemoveLayer(popup); }, true),
        new PopupDatapack.ButtonDefinition("YES", () => pressed = "YES", false)
      });
      // Created before the popup is shown, so the test can see it paused while the popup is up and
      // resumed once the popup is removed.
      var pausable = new GameObject("pausable").AddComponent<PausableBehaviour>();
      popup = ShowPopup(datapack);

      Assert.Equal(popup, LayerManager.Instance.TopLayer);
      Assert.True(pausable.IsPaused);
      // Buttons take the definitions in order, so Button0 reads NO, while the third slot and the
      // close button stay hidden for this two-button popup.
      Transform button = popup.transform.Find("Button0");
      Assert.Equal("NO", button.GetComponent<PopupButton>().TextMesh.text);
      Assert.False(popup.transform.Find("Button2").gameObject.activeSelf);
      Assert.False(popup.transform.Find("CloseButton").gameObject.activeSelf);
      Assert.True(popup.transform.Find("Background").GetComponent<tk2dSlicedSprite>().dimensions.y > 0f);

      // YES runs its action but leaves the popup up. NO removes it, which runs the close action,
      // empties the stack, deactivates the popup and resumes the pausable object.
      TapOn(popup.transform.Find("Button1").gameObject);
      Assert.Equal("YES", pressed);
      Assert.False(closed);
      TapOn(button.gameObject);
      Assert.Equal("NO", pressed);
      Assert.True(closed);
      Assert.Null(LayerManager.Instance.TopLayer);
      Assert.False(popup.activeSelf);
      Assert.False(pausable.IsPaused);
    }

    [Fact]
    public void EscapeAndTapsGoToTheTopLayerOnly()
    {
      GameRun.Start();
      GameObject below = ShowPopup(new PopupDatapack(PopupType.SimpleMessage, PopupSizes.Tiny, "below"));
      GameObject top = ShowPopup(new PopupDatapack(PopupType.SimpleMessage, PopupSizes.Tiny, "top"));
      // The later popup gets the greater camera depth, so it draws over the earlier one.
      Assert.True(below.GetComponent<Camera>().depth < top.GetComponent<Camera>().depth);

      // The popups lie on one another: a tap on the close button of the one below reaches the top one.
      TapOn(below.transform.Find("CloseButton").gameObject);
      Assert.False(top.activeSelf);
      Assert.Equal(below, LayerManager.Instance.TopLayer);

      // While ListenInputs is false Escape leaves the stack as it is; once it is true, Escape
      // closes the remaining popup.
      LayerManager.Instance.ListenInputs = false;
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Assert.Equal(below, LayerManager.Instance.TopLayer);
      LayerManager.Instance.ListenInputs = true;
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Assert.Null(LayerManager.Instance.TopLayer);
    }

    [Fact]
    public void TheKingTypesHisTextAndOkOrEscapeOnceTypedRunsTheActionAndClosesTheChat()
    {
      GameRun.Start();
      int oks = 0;
      GameObject view = ViewLoader.Instance.LoadView(ViewsNames.KingChatView);
      LayerManager.Instance.AddLayerOnTop(view, true, new KingChatDatapack("Hello, knight!", () => oks++));
      var chat = view.GetComponent<KingChatView>().KingChat;
      var text = chat.transform.Find("Text").GetComponent<tk2dTextMesh>();
      GameObject ok = chat.transform.Find("OkButton").gameObject;
      // After three frames the text is only partly typed, beginning with "He", and the OK button
      // stays hidden until the text is complete.
      Engine.RunFrames(3);
      Assert.True(chat.IsTyping);
      Assert.StartsWith("He", text.text);
      Assert.NotEqual("Hello, knight!", text.text);
      Assert.False(ok.activeSelf);

      // Escape while typing writes the rest; the next one acts as OK.
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Assert.Equal("Hello, knight!", text.text);
      Assert.True(ok.activeSelf);
      Assert.Equal(0, oks);
      // OK runs the action once, removes the layer and destroys the view. A destroyed Unity object
      // compares equal to null with ==, which Assert.Null would not check.
      TapOn(ok);
      Assert.Equal(1, oks);
      Assert.Null(LayerManager.Instance.TopLayer);
      Assert.True(view == null);
    }

    [Fact]
    public void TextsComeFromTheDeviceLanguageElseTheDefaultOneAndNoSheetsLoadNothing()
    {
      GameRun.Start();
      // ContainsKey answers false both for a key missing from a sheet and for a sheet that does
      // not exist.
      Assert.Equal("Not enough gems", LocalizationManager.GetText("INTERFACE", "INSUFICIENT_GEMS_TEXT"));
      Assert.Equal("Paladin hat", LocalizationManager.GetText("HATS", LocalizationReferences.Keys.PALADIN_HAT_NAME));
      Assert.True(LocalizationManager.ContainsKey("KING", "CAMPAIGN_1_0_0_GATE_UNLOCK_HINT_PAID"));
      Assert.False(LocalizationManager.ContainsKey("KING", "CAMPAIGN_0_6_0_GATE_UNLOCK_HINT_PAID"));
      Assert.False(LocalizationManager.ContainsKey("NOSHEET", "NO_TEXT"));

      // Initializing for Japanese succeeds, yet YES_TEXT still reads "Yes", the default language's
      // text.
      Assert.True(LocalizationManager.Initialize(new M2HLocalizationParser(), SystemLanguage.Japanese));
      Assert.Equal("Yes", LocalizationManager.GetText("INTERFACE", "YES_TEXT"));

      // A new empty folder, unique through its GUID, becomes the resources path, so Load finds no
      // sheets and returns false. The real path is put back in finally for the tests that follow.
      string empty = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
      Directory.CreateDirectory(empty);
      string resources = Engine.ResourcesPath;
      Engine.ResourcesPath = empty;
      try
      {
        Assert.False(new M2HLocalizationParser().Load(SystemLanguage.English));
      }
      finally
      {
        Engine.ResourcesPath = resources;
      }
    }

    [Fact]
    public void AFormattedTextTakesThePlaceOfTheTemplateScaledDownToFitIt()
    {
      GameRun.Start();
      var mesh = new GameObject("title").AddComponent<tk2dTextMesh>();
      mesh.text = "TEMPLATE";
      var container = new Tk2dTextMeshContainer(mesh);
      // The template's 8 characters against the new text's 19 scale the mesh by 8/19 ≈ 0.421 on
      // both axes.
      container.FormatTextMeshFollowingTemplate("A MUCH LONGER TITLE", true);
      Assert.Equal("A MUCH LONGER TITLE", mesh.text);
      Assert.Equal(8f / 19f, mesh.scale.x, 3);
      Assert.Equal(mesh.scale.x, mesh.scale.y, 3);

      mesh.scale = Vector3.one;
      mesh.text = "TEMPLATE";
      // A text shorter than the template keeps the scale at 1 rather than enlarging it.
      mesh.FormatTextMeshFollowingTemplate("SHORT");
      Assert.Equal("SHORT", mesh.text);
      Assert.Equal(1f, mesh.scale.x);
    }

    [Fact]
    public void TheChapterCompletedViewShowsItsAuraAndOffersTheReviewUntilItIsTakenLoggingHowItWasLeft()
    {
      GameRun.Start();
      var log = new List<string>();
      AnalyticsManager.Initialize(new ServicesTests.RecordingPlugin("test", log));
      GameObject view = ViewLoader.Instance.LoadView(ViewsNames.ChapterCompletedView);
      // Console output is captured while the view is pushed, so the test can see the unlock sound
      // it plays.
      string console = ServicesTests.ConsoleOf(() => LayerManager.Instance.AddLayerOnTop(view, true, null));
      Assert.Contains("SoundManager.PlaySFX: sfx-unlock", console);
      Assert.True(view.transform.Find("OuterAura").gameObject.activeSelf);
      Assert.True(view.GetComponentInChildren<ParticleSystem>().isPlaying);
      // Taking the review closes the view and records that the review is never to be offered
      // again, so the next showing hides its button.
      TapOn(view.transform.Find("ReviewButton").gameObject);
      Assert.Null(LayerManager.Instance.TopLayer);
      Assert.True(SaveManagerAdditions.ShouldNeverOfferReview());

      view = ViewLoader.Instance.LoadView(ViewsNames.ChapterCompletedView);
      LayerManager.Instance.AddLayerOnTop(view, true, null);
      Assert.False(view.transform.Find("ReviewButton").gameObject.activeSelf);
      // Escape closes the view, and the analytics log holds the Rate choice followed by the Closed
      // one.
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Assert.Null(LayerManager.Instance.TopLayer);
      Assert.Equal(new[] { "test:OpenedEndgamePopUp Option=Rate", "test:OpenedEndgamePopUp Option=Closed" }, log.FindAll(e => e.Contains("Endgame")));
    }
  }
}
