using UnityEngine;
using Xunit;
using peldador.MedievalToyWars.Effects;
using peldador.NewToyWars.Levels.Identification;
using peldador.Utils;
using peldador.Utils.Animations;

namespace Game.Tests
{
  public class RewardsTests
  {
    const int FRAMES_PER_SECOND = 30;

    [Fact]
    public void AimingDrawsTheTexturedTrajectoryOfTheSelectedShellAndReleaseHidesIt()
    {
      GameRun.Start();
      LevelScene.Load(new LevelIdentification(0, 0, 0));
      Engine.RunFrames(2);
      var line = Object.FindObjectOfType<LineRenderer>();

      Engine.SetMousePosition(new Vector2(400, 300));
      Engine.SetMouseButton(0, true);
      Engine.RunFrames(1);
      Engine.SetMousePosition(new Vector2(500, 400));
      Engine.RunFrames(1);
      Assert.True(line.enabled);
      Assert.Equal(21, line.positionCount);
      Assert.Equal(0.05f, line.startWidth);
      Assert.StartsWith("BombAmmunition_0", line.material.mainTexture.name);
      Assert.True(line.material.mainTextureScale.x > 1f);
      var weakColor = line.startColor;

      Engine.SetMousePosition(new Vector2(700, 600));
      var textures = new System.Collections.Generic.HashSet<Texture>();
      for (int frame = 0; frame < 10; frame++)
      {
        Engine.RunFrames(1);
        textures.Add(line.material.mainTexture);
      }
      Assert.NotEqual(weakColor, line.startColor);
      Assert.Equal(2, textures.Count);

      Engine.SetMouseButton(0, false);
      Engine.RunFrames(1);
      Assert.False(line.enabled);
    }

    [Fact]
    public void ADiamondFliesToItsTargetHoldsWhilePausedAndArrivesBackInItsPool()
    {
      GameRun.Start();
      var diamond = PoolManager.Instance.PopWithoutPoolElement<DiamondEffect>();
      diamond.transform.position = Vector3.zero;
      var arrived = 0;
      diamond.MoveTo(new Vector3(1, 2, 0), 0.5f, effect => arrived++);
      Engine.RunFrames(FRAMES_PER_SECOND / 4);
      Assert.InRange(diamond.transform.position.x, 0.4f, 0.6f);

      diamond.SetPaused(true);
      Engine.RunFrames(FRAMES_PER_SECOND);
      Assert.InRange(diamond.transform.position.x, 0.4f, 0.6f);
      diamond.SetPaused(false);
      Engine.RunFrames(FRAMES_PER_SECOND / 2);
      Assert.Equal(new Vector3(1, 2, 0), diamond.transform.position);
      Assert.Equal(1, arrived);
      Assert.False(diamond.gameObject.activeSelf);

      Engine.RunFrames(FRAMES_PER_SECOND);
      Assert.Equal(1, arrived);
    }

    [Fact]
    public void CodeAnimationsLoopOrEndOnceAndRestartFromTheirStartWhenReactivated()
    {
      GameRun.Start();
      var box = new GameObject("Box");
      var bob = new GameobjectLocalPositionAnimation(new float[] { 0.5f, 1f }, new System.ValueType[] { new Vector3(0, 1, 0), Vector3.zero },
        Vector3.zero, true, Coordinate3D.Y);
      var ends = 0;
      bob.AnimationEnded += (sender, e) => ends++;
      CodeAnimationManager.Instance.ActivateAnimation(bob, new object[] { box }, false);
      Engine.RunFrames(FRAMES_PER_SECOND * 3 / 2);
      Assert.InRange(box.transform.localPosition.y, 0.95f, 1f);
      Assert.Equal(0, ends);
      CodeAnimationManager.Instance.StopAndRemoveAnimation(bob);
      CodeAnimationManager.Instance.StopAndRemoveAnimation(bob);

      box.transform.localScale = new Vector3(2, 2, 2);
      var grow = new GameobjectRelativeScaleAnimation(new float[] { 0.5f }, new System.ValueType[] { new Vector3(2, 2, 1) }, Vector3.one);
      grow.AnimationEnded += (sender, e) => ends++;
      CodeAnimationManager.Instance.ActivateAnimation(grow, new object[] { box }, false);
      Engine.RunFrames(FRAMES_PER_SECOND);
      Assert.Equal(new Vector3(4, 4, 2), box.transform.localScale);
      Assert.Equal(1, ends);

      box.transform.localScale = Vector3.one;
      CodeAnimationManager.Instance.ActivateAnimation(grow, new object[] { box }, false);
      Assert.Equal(Vector3.one, box.transform.localScale);
      Engine.RunFrames(FRAMES_PER_SECOND);
      Assert.Equal(new Vector3(2, 2, 1), box.transform.localScale);
      Assert.Equal(2, ends);
    }
  }
}
