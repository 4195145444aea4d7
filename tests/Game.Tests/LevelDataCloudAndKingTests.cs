/*
 * Drives the game through the Engine test host for four flows, each starting from GameRun.Start().
 * The first wins every chapter 0 level and records the messages each win leaves in the map message
 * queue. The second buys chapter 1's gate and checks the king's introduction. The third checks
 * that cloud settings are fetched on resume, with a loopback HttpListener as the cloud host and
 * fallback to hardcoded settings on errors. The fourth checks the king's speech sound. RunUntil
 * gives the settings requests' threads time between frames so their results reach the game.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Billing;
using UnityEngine;
using Xunit;
using peldador.Cloud;
using peldador.MedievalToyWars;
using peldador.MedievalToyWars.Messaging;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Views;
using peldador.Utils;
using peldador.Utils.LayerSystem;

namespace Game.Tests
{
  public class LevelDataCloudAndKingTests
  {
    /// <summary>
    /// Runs frames, letting the requests' threads work, until done or about five seconds pass.
    /// </summary>
    static void RunUntil(System.Func<bool> done)
    {
      // The check runs before each frame, so an already true condition returns at once. At most
      // 500 passes of 10 ms sleep plus one frame give the limit. RunUntil never fails by itself,
      // so the caller's asserts decide the outcome.
      for (int i = 0; i < 500 && !done(); i++)
      {
        Engine.RunFrames(1);
        System.Threading.Thread.Sleep(10);
      }
    }

    [Fact]
    public void WinningChapterZeroInTurnRunsItsInterstitialReviewVideoRewardAndGateAdvertActions()
    {
      GameRun.Start();
      var played = new List<string>();
      // Chapter 0 has six groups with 3, 3, 2, 2, 2 and 2 levels, 14 wins in all, ending at group
      // 5 index 1.
      int[] levelsInGroup = { 3, 3, 2, 2, 2, 2 };
      for (int group = 0; group < levelsInGroup.Length; group++)
      {
        for (int index = 0; index < levelsInGroup[group]; index++)
        {
          var level = new LevelIdentification(0, group, index);
          LevelScene.Load(level).Endgame(true, NumberOfStars.Three);
          // The queue is drained after every win, so each message is labelled with the level whose
          // win produced it. TakeNext returns null once the queue is empty.
          for (BaseMessage message; (message = MapMessageCentral.Instance.TakeNext()) != null;)
          {
            var advert = message as AdvertiseChapterMessage;
            // Labels read like "0-1-2 ShowInterstitialMessage". Chapter adverts also carry their
            // level constraint and text type, giving "0-5-1 AdvertiseChapterMessage 0-6-0
            // GateUnlockHint".
            played.Add(level + " " + message.GetType().Name + (advert == null ? "" : " " + advert.LevelConstraint + " " + advert.TextType));
          }
        }
      }

      Assert.Contains("0-1-2 ShowInterstitialMessage", played);
      Assert.Contains("0-3-1 ShowInterstitialMessage", played);
      Assert.Contains("0-4-1 ShowInterstitialMessage", played);
      Assert.Contains("0-2-1 ShowReviewMessage", played);
      Assert.Contains("0-5-1 AdvertiseChapterMessage 0-6-0 GateUnlockHint", played);
      // The review and video reward effects persist past the wins; the video reward flag is stored
      // as the integer 1.
      Assert.True(SaveManagerAdditions.NeedsToShowReviewButton());
      Assert.Equal(1, PersistenceBridge.PersistenceManager.GetInt32("CanShowVideoReward", 0));
    }

    [Fact]
    public void PlayingIntoAChapterOneBoughtAtItsGateShowsItsIntroductionOnTheMap()
    {
      GameRun.Start();
      var gate = new LevelIdentification(1, 0, 0);
      Engine.LoadScene(Scenes.Map.ToString());
      Engine.RunFrames(120);
      // Tapping the gate's flag opens its purchase layer. The billing stub then pays the next
      // purchase of product "Campaign1_0_0", and the real money button buys it.
      ViewsTests.TapOn(Object.FindObjectOfType<BaseMapView>()[gate].gameObject);
      BillingService.PayNextPurchase("Campaign1_0_0");
      ViewsTests.TapOn(LayerManager.Instance.TopLayer.transform.FindChild("RealMoneyButton", true).gameObject);
      ViewsTests.TapOn(LayerManager.Instance.TopLayer.transform.FindChild("CloseButton", true).gameObject);

      // Only after the bought gate level is won does the return to the map put the king's chapter
      // introduction on top.
      LevelScene.Load(gate).Endgame(true, NumberOfStars.Three);
      Engine.LoadScene(Scenes.Map.ToString());
      Engine.RunFrames(120);
      var introduction = LayerManager.Instance.TopLayer.GetComponent<KingChatWithImageView>();
      Assert.Equal("CHAPTER 1 0 0", introduction.transform.Find("Title").GetComponent<tk2dTextMesh>().text);
      Assert.Equal("Welcome to chapter 1.", introduction.GetComponentInChildren<peldador.MedievalToyWars.InterfaceElements.KingChat>().transform.Find("Text").GetComponent<tk2dTextMesh>().text);
    }

    [Fact]
    public void CloudSettingsAreReadFromTheServerAtEachResumeAndTheDefaultsAnswerOnAnyError()
    {
      GameRun.Start();
      // The start's own request, to the cloud host of the settings file, ends first.
      System.Threading.Thread.Sleep(200);
      Engine.RunFrames(1);
      // Binding port 0 asks the system for a free loopback port. The listener is stopped again so
      // HttpListener can take the same port.
      var port = new TcpListener(IPAddress.Loopback, 0);
      port.Start();
      var host = "127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port;
      port.Stop();
      // With cloud id "game" and this host, the settings request path becomes "/game/cloudTag".
      CloudIdentification.Initialize("game", host);
      using (var server = new HttpListener())
      {
        server.Prefixes.Add("http://" + host + "/");
        server.Start();
        // The request is awaited before the pause and resume that trigger it, so it cannot be
        // missed. It gets up to 10 s. The answer is written and closed, then frames run until a
        // different settings object is installed.
        System.Func<string, string> resumeAndAnswer = body =>
        {
          var request = server.GetContextAsync();
          Engine.PauseApplication(true);
          Engine.PauseApplication(false);
          Assert.True(request.Wait(10000));
          var bytes = Encoding.UTF8.GetBytes(body);
          request.Result.Response.OutputStream.Write(bytes, 0, bytes.Length);
          request.Result.Response.Close();
          // The comparison is by reference, so it waits for a replacement object and not for
          // changed content.
          var before = ExternalSettingsManager.Instance.SettingsObject;
          RunUntil(() => ExternalSettingsManager.Instance.SettingsObject != before);
          return request.Result.Request.Url.AbsolutePath;
        };

        Assert.Equal("/game/cloudTag", resumeAndAnswer("{\"shop\": {\"sale\": true, \"prices\": [1.5, 2]}, \"motd\": \"Hi \\\"knight\\\"\\u0021\"}"));
        var settings = ExternalSettingsManager.Instance.SettingsObject;
        Assert.True(settings["shop"]["sale"].GetAsBool());
        Assert.Equal("Hi \"knight\"!", settings["motd"].GetAsString());
        var prices = new List<float>();
        // The array node is enumerated as a JSONSettingsObject, yielding its elements in order:
        // 1.5, then 2.
        foreach (var price in (JSONSettingsObject)settings["shop"]["prices"])
        {
          prices.Add(price.GetAsFloat());
        }
        Assert.Equal(new[] { 1.5f, 2f }, prices);

        resumeAndAnswer("{\"motd\": \"Welcome back\"}");
        Assert.Equal("Welcome back", ExternalSettingsManager.Instance.SettingsObject["motd"].GetAsString());

        // Truncated JSON does not parse, so the manager answers with its HardcodedSettingsObject
        // defaults.
        resumeAndAnswer("{\"motd\": ");
        Assert.IsType<HardcodedSettingsObject>(ExternalSettingsManager.Instance.SettingsObject);
        // A tree again, then the server goes down.
        resumeAndAnswer("{\"motd\": \"Welcome back\"}");
      }

      // The listener is disposed here, so this resume's request fails and the defaults must be
      // installed again. The map still loads without a server.
      Engine.PauseApplication(true);
      Engine.PauseApplication(false);
      RunUntil(() => ExternalSettingsManager.Instance.SettingsObject is HardcodedSettingsObject);
      Assert.IsType<HardcodedSettingsObject>(ExternalSettingsManager.Instance.SettingsObject);
      Engine.LoadScene(Scenes.Map.ToString());
      Engine.RunFrames(1);
      Assert.Equal("Map", Application.loadedLevelName);
    }

    [Fact]
    public void TheKingSpeaksWhenHeStartsSaying()
    {
      GameRun.Start();
      // The king's message is queued before the map loads, so the map shows it on arrival.
      MapMessageCentral.Instance.Add(new SimpleMessage("KING", "CAMPAIGN_1_0_0_UNLOCK"));
      var console = ServicesTests.ConsoleOf(() =>
      {
        Engine.LoadScene(Scenes.Map.ToString());
        Engine.RunFrames(30);
      });
      Assert.NotNull(LayerManager.Instance.TopLayer.GetComponent<KingChatView>());
      // Only the sound's prefix is checked; the rest of the effect name is left open.
      Assert.Contains("SoundManager.PlaySFX: sfx-king-speech-", console);
    }
  }
}
