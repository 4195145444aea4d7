/*
 * Tests of level hazards: crows, beholders, shielded balloons, druids, portal mages, rogues,
 * reflectors, forest eyes and a soldier. Spawn places a hazard prefab in the first level and loads
 * it. Each test then hits its targets with ExplosionManager.Make and advances time with
 * Engine.RunFrames, treating 30 frames as one second. Outcomes are read from animation clip names,
 * rigidbodies and colliders, character states and which objects are still in the scene.
 */
using UnityEngine;
using Xunit;
using peldador.MedievalToyWars.Effects;
using peldador.MedievalToyWars.Levels.Elements;
using peldador.MedievalToyWars.Levels.Elements.Ammunitions;
using peldador.MedievalToyWars.Levels.Elements.Teleportation;
using peldador.NewToyWars;
using peldador.NewToyWars.Levels.Elements;
using peldador.NewToyWars.Levels.Identification;
using peldador.Utils.Pause;

namespace Game.Tests
{
  public class HazardsTests
  {
    /// <summary>
    /// Frames counted as one second; for example, FRAMES_PER_SECOND / 2 + 2 is 17 frames, just past
    /// half a second.
    /// </summary>
    const int FRAMES_PER_SECOND = 30;

    /// <summary>
    /// Loads the first level with a hazard prefab placed under its Level object, as a level holds
    /// it, so the level controller counts it.
    /// </summary>
    static GameObject Spawn(string prefab, Vector3 position)
    {
      GameRun.Start();
      // The prefab is moved under the Level prefab's Level child before LevelScene.Load, and the
      // result is found by the prefab's name, so it is the first active object with that name.
      var hazard = Resources.Load<GameObject>("Prefabs/Characters/" + prefab);
      hazard.transform.parent = Resources.Load<GameObject>("Prefabs/Level").transform.Find("Level");
      hazard.transform.localPosition = position;
      LevelScene.Load(new LevelIdentification(0, 0, 0));
      return GameObject.Find(hazard.name);
    }

    static string Clip(GameObject gameObject)
    {
      // Returns the name of the clip the object's tk2d animator is playing now; the tests use it
      // to tell which phase a hazard is in.
      return gameObject.GetComponent<tk2dSpriteAnimator>().CurrentClip.name;
    }

    [Fact]
    public void AFlierHitOnceFallsWithFeathersAndHitAgainDiesOnce()
    {
      var crow = Spawn("Crow", new Vector3(0, 0.5f, 0));
      var character = crow.GetComponent<Crow>();
      int deaths = 0;
      character.OnDie += c => deaths++;
      Engine.RunFrames(2);

      // One blast knocks the crow down without killing it: it gains a rigidbody, moves to z of
      // about 8.3, plays Dying and leaves exactly one feather effect.
      ExplosionManager.Make(crow.transform.position, 0.2f);
      Assert.NotNull(crow.rigidbody);
      Assert.InRange(crow.transform.position.z, 8.29f, 8.31f);
      Assert.Equal("Dying", Clip(crow));
      Assert.Single(Object.FindObjectsOfType<FeatherCrowEffect>());
      Assert.Equal(CharacterState.Alive, character.CurrentCharacterState);

      // Two blasts before a frame passes must still raise OnDie only once.
      ExplosionManager.Make(crow.transform.position, 0.2f);
      ExplosionManager.Make(crow.transform.position, 0.2f);
      Engine.RunFrames(1);
      Assert.Equal(1, deaths);
      // Checked with == because Unity's overloaded operator makes a destroyed object compare equal
      // to null.
      Assert.True(crow == null);
    }

    [Fact]
    public void AFallingFlierDiesOnWhatItHitsInALaterFrame()
    {
      var crow = Spawn("Crow", new Vector3(-0.2f, -0.1f, 0));
      var floor = new GameObject("Floor");
      // The floor sits 0.3 below the crow at z 8.3, the depth a knocked-down crow falls at, so the
      // crow lands on it within the following second.
      floor.transform.position = new Vector3(-0.2f, -0.4f, 8.3f);
      floor.AddComponent<BoxCollider>().size = new Vector3(2, 0.2f, 2);
      Engine.RunFrames(2);

      ExplosionManager.Make(crow.transform.position, 0.2f);
      Engine.RunFrames(FRAMES_PER_SECOND);
      Assert.Equal(CharacterState.Dead, crow.GetComponent<Crow>().CurrentCharacterState);
    }

    [Fact]
    public void ACrowTurnsAtItsLimitsFlipsWhenTheTurnEndsAndItsCollidersFollowTheFrames()
    {
      var crow = Spawn("Crow", new Vector3(0, 0.5f, 0));
      var turns = 0;
      crow.GetComponent<tk2dSpriteAnimator>().AnimationCompleted += (a, clip) => { if (clip.name == "Turning") turns++; };
      // Just over half a second in, the crow is turning but has not flipped yet.
      Engine.RunFrames(FRAMES_PER_SECOND / 2 + 2);
      Assert.Equal("Turning", Clip(crow));
      Assert.True(crow.transform.localScale.x > 0);

      // About 1.3 seconds later the turn has ended: the scale is negative, the crow flies again
      // within half a unit of its start, and its box collider has the size set for the current
      // frame.
      Engine.RunFrames(FRAMES_PER_SECOND + 10);
      Assert.True(crow.transform.localScale.x < 0);
      Assert.Equal("Flying", Clip(crow));
      Assert.InRange(crow.transform.localPosition.x, -0.5f, 0.5f);
      var box = crow.GetComponent<BoxCollider>();
      Assert.Equal(new Vector3(0.3f, 0.2f, 1f), box.size);
    }

    [Fact]
    public void ABeholderRidesASineAndItsKillLeavesAnArcaneBurst()
    {
      var beholder = Spawn("Beholder", new Vector3(0, 0, 0));
      // After one second the beholder is within half a unit of its start in x and within 0.031 of
      // y 0.3.
      Engine.RunFrames(FRAMES_PER_SECOND);
      var position = beholder.transform.localPosition;
      Assert.InRange(position.x, -0.5f, 0.5f);
      Assert.InRange(position.y, 0.3f - 0.031f, 0.3f + 0.031f);

      // The first blast sets it Dying and it starts to fall; five frames later it is more than
      // 0.01 lower.
      ExplosionManager.Make(beholder.transform.position, 0.2f);
      Assert.Equal("Dying", Clip(beholder));
      var y = beholder.transform.position.y;
      Engine.RunFrames(5);
      Assert.True(beholder.transform.position.y < y - 0.01f);

      // The second blast kills it and leaves one ArcaneEffect playing ArcaneNormal, which is gone
      // within a second.
      ExplosionManager.Make(beholder.transform.position, 0.2f);
      var arcane = Object.FindObjectOfType<ArcaneEffect>();
      Assert.Equal("ArcaneNormal", Clip(arcane.gameObject));
      Engine.RunFrames(FRAMES_PER_SECOND);
      Assert.Null(Object.FindObjectOfType<ArcaneEffect>());
    }

    [Fact]
    public void TheBalloonsShieldTakesOneBlastAndIsRefusedWhileFalling()
    {
      var balloon = Spawn("AlliedBalloon", new Vector3(0, 0.5f, 0));
      var shielded = balloon.GetComponent<Shielded>();
      Engine.RunFrames(2);

      // Raising the shield plays Shielding, then FlyingWithShield eight frames later.
      shielded.UseShield();
      Assert.Equal("Shielding", Clip(balloon));
      Engine.RunFrames(8);
      Assert.Equal("FlyingWithShield", Clip(balloon));

      // The shield takes the blast: it drops, the balloon stays airborne without a rigidbody, and
      // ShieldLeft is reparented under Level as a non-kinematic piece.
      ExplosionManager.Make(balloon.transform.position, 0.2f);
      Assert.False(shielded.IsUsingShield);
      Assert.Null(balloon.rigidbody);
      var piece = GameObject.Find("ShieldLeft");
      Assert.True(piece.activeSelf);
      Assert.Equal("Level", piece.transform.parent.name);
      Assert.False(piece.rigidbody.isKinematic);

      // A second blast brings the balloon down with a rigidbody, and a shield raised while it
      // falls is refused.
      ExplosionManager.Make(balloon.transform.position, 0.2f);
      Assert.NotNull(balloon.rigidbody);
      shielded.UseShield();
      Assert.False(shielded.IsUsingShield);
    }

    [Fact]
    public void ADruidsDeathDropsItsCubeWhichBreaksAndGoesOnceItsFragmentsHaveFallen()
    {
      var group = Spawn("Druid", new Vector3(0, 0.3f, 0));
      var druid = group.transform.Find("Druid").gameObject;
      var cube = group.transform.Find("Cube").gameObject;
      Engine.RunFrames(2);
      // The cube's glow and the druid's glow are the same green.
      Assert.Equal(new Color(0, 1, 0), cube.transform.Find("Glow").GetComponent<tk2dBaseSprite>().color);
      Assert.Equal(new Color(0, 1, 0), druid.transform.Find("Glow").GetComponent<tk2dBaseSprite>().color);

      // While the druid lives, a blast on the cube does not give the cube a rigidbody.
      ExplosionManager.Make(cube.transform.position, 0.1f);
      Assert.Null(cube.rigidbody);

      // Killing the druid drops the cube with a rigidbody and turns its sparks off.
      ExplosionManager.Make(druid.transform.position, 0.1f);
      Assert.NotNull(cube.rigidbody);
      Assert.False(cube.transform.Find("Sparks").gameObject.activeSelf);
      Engine.RunFrames(3);

      // Three frames later a blast breaks the cube: it is dead, its sprite is hidden and its
      // fragments are shown.
      ExplosionManager.Make(cube.transform.position, 0.1f);
      var cubeCharacter = cube.GetComponent<DruidCube>();
      Assert.Equal(CharacterState.Dead, cubeCharacter.CurrentCharacterState);
      Assert.False(cube.GetComponent<tk2dBaseSprite>().renderer.enabled);
      Assert.True(cube.transform.Find("FragmentLeft").gameObject.activeSelf);
      var fragments = cube.GetComponentsInChildren<DruidCubeFragment>();
      // The cube still exists five frames after breaking; five seconds later the cube and both
      // fragments have been destroyed.
      Engine.RunFrames(5);
      Assert.True(cube != null);

      Engine.RunFrames(5 * FRAMES_PER_SECOND);
      Assert.True(cube == null);
      Assert.True(fragments[0] == null && fragments[1] == null);
    }

    [Fact]
    public void APortalMagesShieldLosesOnlyTheHatAndItsDeathClosesItsPortals()
    {
      var group = Spawn("PortalMage", new Vector3(0, 0.3f, 0));
      var mage = group.transform.Find("Mage").gameObject;
      var hat = mage.transform.Find("Hat").gameObject;
      var body = mage.transform.Find("Body").gameObject;
      Engine.RunFrames(2);
      // PortalA and the mage's eye share the same magenta.
      Assert.Equal(new Color(1, 0, 1), group.transform.Find("PortalA").GetComponent<tk2dBaseSprite>().color);
      Assert.Equal(new Color(1, 0, 1), mage.transform.Find("Eye").GetComponent<tk2dBaseSprite>().color);

      mage.GetComponent<Shielded>().UseShield();
      Assert.Equal("Shielding", Clip(hat));
      // With the shield up, the blast costs only the hat, which is freed to fall while the body
      // stays kinematic and the mage stays alive.
      ExplosionManager.Make(mage.transform.position, 0.1f);
      Assert.Equal(CharacterState.Alive, mage.GetComponent<PortalMage>().CurrentCharacterState);
      Assert.False(hat.rigidbody.isKinematic);
      Assert.True(body.rigidbody.isKinematic);

      // A second blast kills the mage, and one frame later none of its portals is left.
      ExplosionManager.Make(mage.transform.position, 0.1f);
      Assert.Equal(CharacterState.Dead, mage.GetComponent<PortalMage>().CurrentCharacterState);
      Engine.RunFrames(1);
      Assert.Empty(Object.FindObjectsOfType<Portal>());
    }

    [Fact]
    public void APortalPassesAShellToItsPairAndLeavesAStrippedClone()
    {
      var group = Spawn("PortalMage", new Vector3(0, 0, 0));
      var exit = group.transform.Find("PortalB").position;
      var shell = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Ammunitions/RockAmmunition"));
      // The shell starts 0.3 left of PortalA and is launched to the right and upward after one
      // frame, so it enters the portal within six frames.
      shell.transform.position = group.transform.Find("PortalA").position + new Vector3(-0.3f, 0, 0);
      Engine.RunFrames(1);
      shell.GetComponent<RockAmmunition>().Launch(new Vector2(3, 1));
      Engine.RunFrames(6);

      // The shell leaves near PortalB, and a second RockAmmunition stays behind as a clone with no
      // rigidbody or collider; FindObjectsOfType order is not fixed, so the clone is whichever one
      // is not the shell.
      Assert.True(shell.transform.position.x > exit.x - 0.2f);
      var rocks = Object.FindObjectsOfType<RockAmmunition>();
      Assert.Equal(2, rocks.Length);
      var clone = rocks[0].gameObject == shell ? rocks[1].gameObject : rocks[0].gameObject;
      Assert.Null(clone.rigidbody);
      Assert.Null(clone.collider);
    }

    [Fact]
    public void ARogueHidesAndRisesOnItsTimersAndPausingHoldsThem()
    {
      var rogue = Spawn("Rogue", new Vector3(0, -0.4f, 0));
      var sprite = rogue.transform.Find("Sprite").gameObject;
      // One second in, the rogue is visible; just after two seconds its collider is off, and five
      // frames later its sprite plays Invisible.
      Engine.RunFrames(FRAMES_PER_SECOND);
      Assert.True(rogue.collider.enabled);

      Engine.RunFrames(FRAMES_PER_SECOND + 5);
      Assert.False(rogue.collider.enabled);
      Engine.RunFrames(5);
      Assert.Equal("Invisible", Clip(sprite));

      // Four paused seconds keep it hidden, so its timers stop while physics is paused; after
      // resuming, a little over three seconds bring it back.
      PhysicsPauseManager.Instance.Pause();
      Engine.RunFrames(4 * FRAMES_PER_SECOND);
      Assert.False(rogue.collider.enabled);
      PhysicsPauseManager.Instance.Resume();
      Engine.RunFrames(3 * FRAMES_PER_SECOND + 5);
      Assert.True(rogue.collider.enabled);

      // A blast on the visible rogue hides the sprite and shows the Body object with its Animator
      // enabled.
      ExplosionManager.Make(rogue.transform.position, 0.1f);
      Assert.False(sprite.activeSelf);
      Assert.True(rogue.transform.Find("Body").gameObject.activeSelf);
      Assert.True(rogue.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void AReflectorMirrorsAShellMovingAgainstItsFaceOnly()
    {
      var reflector = Spawn("Reflector", new Vector3(0.5f, 0.3f, 0));
      // Turned 90 degrees about z, the reflector faces a shell launched at it from 0.3 to its left
      // at speed 3 along +x.
      reflector.transform.rotation = Quaternion.Euler(0, 0, 90);
      var shell = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Ammunitions/RockAmmunition"));
      shell.transform.position = reflector.transform.position + new Vector3(-0.3f, 0, 0);
      Engine.RunFrames(1);
      shell.GetComponent<RockAmmunition>().Launch(new Vector2(3, 0));
      Engine.RunFrames(5);

      // Five frames later the shell moves back along -x at almost its full speed, and the
      // reflector's animator is in Bouncing.
      Assert.True(shell.rigidbody.velocity.x < -2.9f);
      Assert.True(reflector.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Bouncing"));
    }

    [Fact]
    public void AForestEyeOpensClosesAndHidesWhileClosed()
    {
      var eye = Spawn("ForestEye", new Vector3(0, 0.4f, 0));
      var renderer = eye.GetComponent<MeshRenderer>();
      var opened = 0;
      var closedHidden = 0;
      var frames = 0;
      // Steps one frame at a time, for up to 90 seconds, until the eye first hides; any frame
      // where the renderer turns on must show Opening, and any frame where it turns off must show
      // Closing.
      while (closedHidden == 0 && frames < 90 * FRAMES_PER_SECOND)
      {
        var wasVisible = renderer.enabled;
        Engine.RunFrames(1);
        frames++;
        if (!wasVisible && renderer.enabled)
        {
          opened++;
          Assert.Equal("Opening", Clip(eye));
        }
        if (wasVisible && !renderer.enabled)
        {
          closedHidden++;
          Assert.Equal("Closing", Clip(eye));
        }
      }
      // The eye hides exactly once and opens at most once before that.
      Assert.Equal(1, closedHidden);
      Assert.True(opened <= 1);
    }
  

    [Fact]
    public void ARogueKeepsHidingAndRisingAfterItsStartActionOnAnySeed()
    {
      // Seeds on which a start clip that came later cut the cycle (2 to 6 s, or 20 to 30 s in).
      foreach (int seed in new[] { 6, 9, 12, 14 })
      {
        var rogue = Spawn("Rogue", new Vector3(0, -0.4f, 0));
        // Seeding after Spawn fixes the random timing from this point on for each listed seed.
        Engine.Seed(seed);
        var hides = 0;
        // The 35 seconds (1050 frames) must contain six hides, each counted as the collider
        // turning off, and end with the rogue visible and able to be killed.
        for (int frame = 0; frame < 35 * FRAMES_PER_SECOND; frame++)
        {
          var wasVisible = rogue.collider.enabled;
          Engine.RunFrames(1);
          if (wasVisible && !rogue.collider.enabled) hides++;
        }
        Assert.Equal(6, hides);
        Assert.True(rogue.collider.enabled);
        ExplosionManager.Make(rogue.transform.position, 0.1f);
        Assert.Equal(CharacterState.Dead, rogue.GetComponent<Rogue>().CurrentCharacterState);
      }
    }

    [Fact]
    public void ACrowsStartActionDuringItsTurnLeavesItFacingItsNewWay()
    {
      var crow = Spawn("Crow", new Vector3(0, 0.5f, 0));
      // The start action is held back until the second turn, the one that flips the crow.
      var maker = crow.GetComponent<peldador.Utils.RandomTimeActionMaker>();
      // With the maker disabled, its action cannot fire; 48 frames in, the crow is partway through
      // the turn that flips it.
      maker.enabled = false;
      Engine.RunFrames(3 * FRAMES_PER_SECOND / 2 + 3);
      Assert.Equal("Turning", Clip(crow));
      // Re-enabled mid-turn, the action still lets the turn finish with the crow flipped.
      maker.enabled = true;
      Engine.RunFrames(10);
      Assert.True(crow.transform.localScale.x < 0);
    }

    [Fact]
    public void ASoldiersShieldRaisedAgainTakesTheNextShellWhichEndsSoTheCannonFiresOn()
    {
      GameRun.Start();
      var controller = LevelScene.Load(new LevelIdentification(0, 0, 0));
      // Starts at -1 so the final check proves that the CannonShot event fired.
      int shotsLeft = -1;
      controller.CannonShot += remaining => shotsLeft = remaining;
      var soldierObject = new GameObject("Soldier");
      // Built inactive so that its parts and the private _shieldRoot are in place before its
      // components start on activation.
      soldierObject.SetActive(false);
      soldierObject.transform.parent = GameObject.Find("Level").transform;
      soldierObject.transform.localPosition = new Vector3(-0.8f, -0.5f, 0);
      var shield = new GameObject("Shield");
      shield.transform.parent = soldierObject.transform;
      shield.transform.localPosition = Vector3.zero;
      shield.AddComponent<tk2dBaseSprite>();
      shield.AddComponent<peldador.NewToyWars.Levels.Elements.Pieces.FlyingPiece>();
      soldierObject.AddComponent<tk2dBaseSprite>();
      var soldier = soldierObject.AddComponent<Soldier>();
      // _shieldRoot is private, so it is pointed at the shield object through reflection.
      typeof(Soldier).GetField("_shieldRoot", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(soldier, shield);
      soldierObject.GetComponent<BoxCollider>().size = new Vector3(0.3f, 1.2f, 1);
      soldierObject.SetActive(true);
      Engine.RunFrames(2);
      // Escape closes the tutorial that level 0-0-0 first opens with, as in FlowTests, so the
      // drags reach the level.
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(1);

      // Twice the shield is raised and a shot fired; each time the shield takes the shell and
      // drops, and no ammunition is left after 30 frames.
      for (int shot = 0; shot < 2; shot++)
      {
        soldierObject.GetComponent<Shielded>().UseShield();
        LevelScene.Drag(new Vector2(400, 300), new Vector2(600, 500));
        Engine.RunFrames(30);
        Assert.False(soldierObject.GetComponent<Shielded>().IsUsingShield);
        Assert.Null(Object.FindObjectOfType<Ammunition>());
      }
      // The soldier is still alive, and the third drag reports zero shots remaining right away.
      Assert.Equal(CharacterState.Alive, soldier.CurrentCharacterState);
      LevelScene.Drag(new Vector2(400, 300), new Vector2(600, 500));
      Assert.Equal(0, shotsLeft);
    }
  }
}
