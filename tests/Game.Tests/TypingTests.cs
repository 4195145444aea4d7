/*
 * Drives the typing and marquee behaviours frame by frame through the test engine and checks what
 * they write. One Letters object serves as both the text interpreter and the typing method, so
 * every character the behaviour writes lands in a single builder that each assertion reads. Each
 * test calls GameRun.Start and wires its doubles before calling Begin or StartRunning.
 */
using System.Text;
using UnityEngine;
using Xunit;
using peldador.Utils;
using peldador.Utils.Pause;
using peldador.Utils.Text;
using peldador.Utils.Typing;

namespace Game.Tests
{
  public class TypingTests
  {
    /// <summary>
    /// Hands out one character per GetNextFragmentToWrite call and null once all are used; Begin
    /// resets the cursor, so each new text starts from its first character.
    /// </summary>
    class Letters : ITextInterpreter, ITypingMethod
    {
      string mText;
      int mNext;
      public StringBuilder Typed = new StringBuilder();
      public void Begin(string text) { mText = text; mNext = 0; }
      public int GetTextSize() { return mText.Length; }
      public string GetNextFragmentToWrite() { return mNext < mText.Length ? mText[mNext++].ToString() : null; }
      public void Type(char charToType) { Typed.Append(charToType); }
      /// <summary>
      /// Clears Typed before appending, so a whole-text write replaces what is there, while Type
      /// appends.
      /// </summary>
      public void TypeAllString(string stringToType) { Typed.Clear().Append(stringToType); }
    }

    [Fact]
    public void TypingWritesALetterEachDelayAndWaitsWhilePaused()
    {
      GameRun.Start();
      var letters = new Letters();
      var typing = new GameObject("king").AddComponent<TypingBehaviour>();
      typing.TextInterpreter = letters;
      typing.TypingMethod = letters;
      bool? canceled = null;
      typing.FinishedTyping += value => canceled = value;

      // With a delay of one frame time a letter is written each frame, so two frames give "ab".
      typing.Begin("abc", Engine.FrameTime);
      Engine.RunFrames(2);
      Assert.Equal("ab", letters.Typed.ToString());

      // Pauses nest: after two Pause calls and one Resume the behaviour stays paused through three
      // frames, and only the second Resume clears IsPaused.
      PhysicsPauseManager.Instance.Pause();
      PhysicsPauseManager.Instance.Pause();
      PhysicsPauseManager.Instance.Resume();
      Engine.RunFrames(3);
      Assert.Equal("ab", letters.Typed.ToString());
      PhysicsPauseManager.Instance.Resume();
      Assert.False(typing.IsPaused);

      Engine.RunFrames(2);
      Assert.Equal("abc", letters.Typed.ToString());
      Assert.False(canceled);
      Assert.False(typing.IsTyping);
    }

    [Fact]
    public void EndWritesTheWholeTextUnlessCanceledAndAFinishListenerMayTypeOn()
    {
      GameRun.Start();
      var letters = new Letters();
      var typing = new GameObject("king").AddComponent<TypingBehaviour>();
      typing.TextInterpreter = letters;
      typing.TypingMethod = letters;
      // With a ten-second delay no letter types on its own before End(false) writes the whole text
      // at once.
      typing.Begin("hello", 10f);
      typing.End(false);
      Assert.Equal("hello", letters.Typed.ToString());
      Assert.False(typing.IsTyping);

      // A listener of a canceled end starts the next text, which types.
      typing.FinishedTyping += canceled => { if (canceled) typing.Begin("!", Engine.FrameTime); };
      typing.Begin("bye", 10f);
      // A canceled end writes none of "bye", so "hello" stays and the listener's "!" is appended a
      // frame later.
      typing.End(true);
      Engine.RunFrames(3);
      Assert.Equal("hello!", letters.Typed.ToString());
      Assert.False(typing.IsTyping);
    }

    class Label : ITextMesh
    {
      public string Text { get; set; }
      public Vector3 Scale { get; set; }
      public int MaxChars { get; set; }
      public Bounds GetEstimatedMeshBoundsForString(string text) { return new Bounds(); }
    }

    [Fact]
    public void MarqueeCountsTowardsItsGoal()
    {
      GameRun.Start();
      var label = new Label();
      var marquee = new GameObject("score").AddComponent<MarqueeBehaviour>();
      marquee.TargetTextMesh = label;
      marquee.CustomFormat = "{0} {1}";
      marquee.AdditionalData = "gems";
      bool ended = false;
      marquee.OnEnded += m => ended = true;

      // Counts from 0 to 100 over four frame times, showing the start at once through CustomFormat
      // with AdditionalData: after two frames it shows 100 × 2/4 = 50, and after four it reaches
      // 100 and raises OnEnded.
      marquee.StartRunning(0f, 100f, Engine.FrameTime * 4);
      Assert.Equal("0 gems", label.Text);
      Engine.RunFrames(2);
      Assert.Equal("50 gems", label.Text);
      Engine.RunFrames(2);
      Assert.Equal("100 gems", label.Text);
      Assert.True(ended);
    }
  }
}
