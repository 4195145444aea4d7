/*
 * LevelScene loads a level by registering the scene name derived from the level's id, such as
 * "Level_0_0_1" for 0-0-1, to instantiate the level prefab, then returns the scene's
 * BallisticLevelController. Drag simulates a mouse drag through the Engine host, and the other
 * test classes in this namespace use both helpers. LevelTests covers the core play loop: firing by
 * drag, winning with stars recorded on the map, using up the shot budget, the cannon's aim rules
 * and a shield absorbing one blast.
 */
using UnityEngine;
using Xunit;
using peldador.MedievalToyWars.Levels;
using peldador.MedievalToyWars.Levels.Elements;
using peldador.NewToyWars;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Elements;
using peldador.NewToyWars.Levels.Identification;

namespace Game.Tests
{
  /// <summary>
  /// Loads a level scene as the host builds it: the level prefab; its shells come from the level asset.
  /// </summary>
  static class LevelScene
  {
    public static BallisticLevelController Load(LevelIdentification level)
    {
      var name = LevelNameProcessor.GetLevelSceneName(level);
      Engine.RegisterScene(name, () => Object.Instantiate(Resources.Load("Prefabs/Level")));
      Engine.LoadScene(name);
      // The controller is looked up in the freshly loaded scene; if the prefab holds none, the
      // result is null.
      return Object.FindObjectOfType<BallisticLevelController>();
    }

    /// <summary>
    /// Presses at one screen point, moves to the other over a few frames and lifts there, as the host's drag.
    /// </summary>
    public static void Drag(Vector2 from, Vector2 to)
    {
      Engine.SetMousePosition(from);
      Engine.SetMouseButton(0, true);
      Engine.RunFrames(1);
      // Five steps at fractions 0.2 to 1.0 move the mouse from (400, 300) through (440, 340) to
      // (600, 500). With the press and release frames, that takes seven frames in all.
      for (int step = 1; step <= 5; step++)
      {
        Engine.SetMousePosition(Vector2.Lerp(from, to, step / 5f));
        Engine.RunFrames(1);
      }
      Engine.SetMouseButton(0, false);
      Engine.RunFrames(1);
    }
  }

  public class LevelTests
  {
    /// <summary>Counts the contacts physics reports to its object.</summary>
    public class ContactCounter : MonoBehaviour
    {
      /// <summary>
      /// Each counter goes up once per enter event, and Point keeps the first contact point of the
      /// latest collision.
      /// </summary>
      public int Collisions;
      public int Triggers;
      public Vector3 Point;

      void OnCollisionEnter(Collision collision)
      {
        Collisions++;
        Point = collision.contacts[0].point;
      }

      void OnTriggerEnter(Collider other)
      {
        Triggers++;
      }
    }

    [Fact]
    public void DragFiresAndKillingTheEnemiesWinsWithStarsThatTheMapRecords()
    {
      GameRun.Start();
      var level = new LevelIdentification(0, 0, 0);
      var controller = LevelScene.Load(level);
      bool? won = null;
      NumberOfStars? stars = null;
      // The value -1 marks that no shot has been reported yet.
      int shotsLeft = -1;
      controller.OnEndGame += (w, s, next) => { won = w; stars = s; };
      controller.CannonShot += remaining => shotsLeft = remaining;
      Engine.RunFrames(2);
      // Escape closes the level's opening tutorial, after which the controller is Running.
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      Assert.Equal(LevelControllerState.Running, controller.State);
      Assert.Equal("bgm-chapter0", SoundManager.GetCurrentSong().name);

      LevelScene.Drag(new Vector2(400, 300), new Vector2(600, 500));
      // One shot leaves 2, consistent with the three-shot budget the next test spends.
      Assert.Equal(2, shotsLeft);
      Assert.NotNull(Object.FindObjectOfType<peldador.MedievalToyWars.Levels.Elements.Ammunitions.BombAmmunition>().rigidbody);
      Engine.RunFrames(60);

      Assert.True(won);
      Assert.Equal(NumberOfStars.Three, stars);
      Assert.Equal(LevelControllerState.Ended, controller.State);
      Assert.Empty(Object.FindObjectsOfType<Orc>());
      Assert.Equal(NumberOfStars.Three, LevelStateManager.GetLevelState(level).NumberOfStars);
      Assert.Equal(LevelStates.Available, LevelStateManager.GetLevelState(new LevelIdentification(0, 0, 1)).LevelState);
    }

    [Fact]
    public void AShotThatMissesUsesTheBudgetAndTheLastOneLosesTheLevel()
    {
      GameRun.Start();
      var controller = LevelScene.Load(new LevelIdentification(0, 0, 0));
      bool? won = null;
      controller.OnEndGame += (w, s, next) => won = w;
      Engine.RunFrames(2);
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);
      for (int shot = 0; shot < 3; shot++)
      {
        // Almost straight up: the shell falls back behind the cannon onto the ground.
        LevelScene.Drag(new Vector2(400, 300), new Vector2(399, 500));
        Assert.Null(won);
        // Ninety frames let each missed shell land before the next drag, so the loss comes only
        // with the third shell.
        Engine.RunFrames(90);
      }
      Assert.False(won);
      Assert.Equal(2, Object.FindObjectsOfType<Orc>().Length);
    }

    [Fact]
    public void TheCannonRefusesAimsBelowTheHorizonAndClimbsToTheExit()
    {
      GameRun.Start();
      LevelScene.Load(new LevelIdentification(0, 0, 0));
      var cannon = Object.FindObjectOfType<Cannon>();
      Engine.RunFrames(1);
      // An aim above the horizon is accepted and one below it is refused. A refusal leaves the
      // last accepted launch velocity (1, 1) in place.
      Assert.True(cannon.SetTurretTarget(new Vector2(1, 1), 9.81f));
      Assert.False(cannon.SetTurretTarget(new Vector2(1, -1), 9.81f));
      Assert.Equal(new Vector2(1, 1), cannon.LaunchVelocity);

      // The exit sits 0.1 above the turret when it points up: the vertical speed loses what the climb costs.
      cannon.BombExitOffset = new Vector2(0, 0.1f);
      // Worked example: vy² = 2² − 2·9.81·0.1 = 4 − 1.962 = 2.038, so vy ≈ 1.428. With vy = 1, 1 −
      // 1.962 is negative, the shell cannot reach the exit and the aim is refused.
      Assert.True(cannon.SetTurretTarget(new Vector2(0.001f, 2), 9.81f));
      Assert.InRange(cannon.LaunchVelocity.y, 1.42f, 1.43f);
      Assert.False(cannon.SetTurretTarget(new Vector2(0.001f, 1), 9.81f));
    }

    [Fact]
    public void AShieldAbsorbsOneBlastAndTheNextKillsOnce()
    {
      GameRun.Start();
      var villagerObject = new GameObject("Villager");
      // The object stays inactive while the component is added and OnDie is subscribed, so the
      // villager only starts on activation. Shielded is not added here; it comes from the
      // villager's own setup.
      villagerObject.SetActive(false);
      var villager = villagerObject.AddComponent<Villager>();
      int deaths = 0;
      villager.OnDie += c => deaths++;
      villagerObject.SetActive(true);
      Engine.RunFrames(2);

      villagerObject.GetComponent<Shielded>().UseShield();
      // The active shield takes the first blast: the villager stays alive and the shield is used
      // up.
      ExplosionManager.Make(villagerObject.transform.position, 0.3f);
      Assert.Equal(CharacterState.Alive, villager.CurrentCharacterState);
      Assert.False(villagerObject.GetComponent<Shielded>().IsUsingShield);

      // Two more blasts kill the villager, but OnDie fires only once and the collider is switched
      // off.
      ExplosionManager.Make(villagerObject.transform.position, 0.3f);
      ExplosionManager.Make(villagerObject.transform.position, 0.3f);
      Assert.Equal(CharacterState.Dead, villager.CurrentCharacterState);
      Assert.Equal(1, deaths);
      Assert.False(villagerObject.collider.enabled);
    }
  }
}
