/*
 * Exercises the general helpers directly, mostly with no engine running; only the container test
 * calls GameRun.Start, because it builds renderers on a game object. Small nested classes
 * implement the interfaces the helpers consume, so each test can see what a helper read or wrote.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using peldador.Utils;
using peldador.Utils.DependencyInjection;
using peldador.Utils.UpdateSystem;

namespace Game.Tests
{
  public class UtilsTests
  {
    [Fact]
    public void EnumerableExtensionsReplaceLinq()
    {
      // Distinct keeps first occurrences in order, giving 3, 1, 2; Union adds only the unseen 5;
      // dropping the 1s leaves 3, 3, 2, doubled to 6, 6, 4.
      var numbers = new[] { 3, 1, 3, 2, 1 };
      Assert.Equal(new[] { 3, 1, 2 }, numbers.Distinct().ToArray());
      Assert.Equal(new[] { 3, 1, 2 }, numbers.Distinct().ToArray());
      Assert.Equal(new[] { 3, 1, 2, 5 }, numbers.Union(new[] { 2, 5 }).ToArray());
      Assert.Equal(new[] { 6, 6, 4 }, numbers.Where(n => n != 1).Select(n => n * 2).Take(3).ToArray());
      Assert.Equal(new[] { "x", "y" }, "x".AsEnumerable().Concat(new[] { "y" }).ToArray());
    }

    [Fact]
    public void MiddleIsTheCentralItem()
    {
      // For an even count the upper of the two central items is chosen: four items give the one at
      // index 2.
      Assert.Equal(7, new[] { 7 }.Middle());
      Assert.Equal(2, new[] { 1, 2, 3 }.Middle());
      Assert.Equal(3, new[] { 1, 2, 3, 4 }.Middle());
    }

    [Fact]
    public void FloatAndVectorMath()
    {
      // (15 − 10) / (30 − 10) = 0.25, while 50 lies past the range and yields 1. Between accepts
      // its bounds in either order and does not count 10 as between 0 and 10.
      Assert.Equal(0.25f, 15f.GetPercentageBetween(10f, 30f));
      Assert.Equal(1f, 50f.GetPercentageBetween(10f, 30f));
      Assert.True(5f.Between(10f, 0f));
      Assert.False(10f.Between(0f, 10f));
      Assert.Equal(-1, 1f.Compare(2f));
      // Angles are in radians from the x axis: (1, 1) gives π/4, (1, −1) gives −π/4 and the zero
      // vector 0, while the squared distance to (3, 4) is 9 + 16 = 25.
      Assert.Equal(Mathf.PI / 4f, new Vector2(1f, 1f).GetAngle(), 4);
      Assert.Equal(-Mathf.PI / 4f, new Vector2(1f, -1f).GetAngle(), 4);
      Assert.Equal(0f, Vector2.zero.GetAngle());
      Assert.Equal(25f, VectorExtensions.GetDistanceSquared(Vector2.zero, new Vector2(3f, 4f)));
    }

    enum Marked
    {
      [Obsolete("old")] Old,
      New,
    }

    [Fact]
    public void EnumAttributeLookup()
    {
      // GetAttribute reads the attribute on the enum member itself and gives null when that member
      // has none.
      Assert.Equal("old", Marked.Old.GetAttribute<ObsoleteAttribute>().Message);
      Assert.Null(Marked.New.GetAttribute<ObsoleteAttribute>());
    }

    [Fact]
    public void KeyframesSplitIntoTimesAndValues()
    {
      var colors = new[] { new TimeAndColor(0f, Color.white), new TimeAndColor(0.5f, Color.yellow) };
      // GetValues returns elements that need a cast, while GetFirstValue gives the first
      // keyframe's value already typed.
      Assert.Equal(new[] { 0f, 0.5f }, colors.GetTimes());
      Assert.Equal(Color.yellow, (Color)colors.GetValues()[1]);
      Assert.Equal(Color.white, colors.GetFirstValue());
      var vectors = new[] { new TimeAndVector3(1f, Vector3.up) };
      Assert.Equal(Vector3.up, (Vector3)vectors.GetValues()[0]);
    }

    [Fact]
    public void ContainersWriteThroughToTheObject()
    {
      GameRun.Start();
      var go = new GameObject("box", typeof(MeshRenderer), typeof(TrailRenderer));
      new GameObjectColorContainer(go).Color = Color.magenta;
      Assert.Equal(Color.magenta, go.renderer.material.color);
      new TransformScaleContainer(go.transform).Scale = new Vector3(2f, 2f, 1f);
      Assert.Equal(new Vector3(2f, 2f, 1f), go.transform.localScale);

      var trail = go.GetComponent<TrailRenderer>();
      trail.time = 3f;
      // Pausing sets the trail's time to 0, and resuming brings back the 3 it held before.
      var controller = new TrailRendererPauseController(trail);
      controller.IsPaused = true;
      Assert.Equal(0f, trail.time);
      controller.IsPaused = false;
      Assert.Equal(3f, trail.time);
    }

    class Fetcher : IVersionFetcher<float>
    {
      public float Actual;
      public float GetActualVersion() { return Actual; }
      public float GetUpdatedVersion() { return 3f; }
      public void SetVersion(float version) { Actual = version; }
    }

    class Step : IUpdate
    {
      public List<float> Log;
      public float Version;
      public void Run() { Log.Add(Version); }
    }

    [Fact]
    public void UpdatesNewerThanTheSavedVersionRunInOrder()
    {
      var log = new List<float>();
      var fetcher = new Fetcher { Actual = 1f };
      var manager = new UpdateSystemManager<float>(fetcher);
      // Updates are added out of order. With the saved version at 1, the 0.5 update is skipped, 2
      // and 2.5 run in ascending order, and the saved version then becomes the updated version 3.
      foreach (var version in new[] { 2.5f, 0.5f, 2f })
      {
        manager.AddUpdate(version, new Step { Log = log, Version = version });
      }
      manager.RunUpdates();
      Assert.Equal(new[] { 2f, 2.5f }, log);
      Assert.Equal(3f, fetcher.Actual);
    }

    class Events : EventCentral
    {
      private event Action<int> Scored;
      public int Total;
      public Events() { Scored += points => Total += points; Scored += points => Total += points * 10; }
    }

    [Fact]
    public void RaiseEventCallsEveryHandler()
    {
      var events = new Events();
      // RaiseEvent finds the private Scored event by name and calls both handlers: 2 + 2 × 10 =
      // 22. A name with no event throws KeyNotFoundException.
      events.RaiseEvent("Scored", 2);
      Assert.Equal(22, events.Total);
      Assert.Throws<KeyNotFoundException>(() => events.RaiseEvent("Missing"));
    }

    interface IScoreEvents : IEvents { }
    class Listener : IScoreEvents { }
    class Service : ICaller<IScoreEvents> { public IScoreEvents Listener { get; set; } }
    class Factory : BaseDependencyInjectionFactory
    {
      /// <summary>
      /// Create takes the service built here and hands the given listener to its Listener property.
      /// </summary>
      protected override T Load<T, TEvents>() { return (T)(object)new Service(); }
    }

    [Fact]
    public void FactoryHandsTheCallerToTheService()
    {
      var listener = new Listener();
      Assert.Same(listener, new Factory().Create<Service, IScoreEvents>(listener).Listener);
    }

    [Fact]
    public void ProfilePagesOpenTheWebAddress()
    {
      var output = new System.IO.StringWriter();
      var console = Console.Out;
      // Console output is captured so the opened addresses can be read, and it is put back in
      // finally so that a failing call still leaves later tests with the real console.
      Console.SetOut(output);
      try
      {
        FacebookExtensions.OpenProfilePage("toys");
        TwitterExtensions.OpenProfilePage("toys");
      }
      finally
      {
        Console.SetOut(console);
      }
      Assert.Contains("http://www.facebook.com/toys", output.ToString());
      Assert.Contains("https://twitter.com/toys", output.ToString());
    }
  }
}
