/*
 * Static front for game audio on top of SoundManager. Initialize only subscribes; the real setup
 * runs when SoundManager raises OnInitialized. That setup records the starting music volume,
 * applies the saved mute flag, sets crossfade and music volume, and creates a persistent
 * GameObject whose bridge drives Update. Update moves music volume according to a fade state that
 * a lock semaphore switches: locked fades down to a floor, unlocked fades back up. The remaining
 * methods map game events, ammunition types and character types to named effects and songs.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using peldador.MedievalToyWars.Levels.Elements.Ammunitions;
using peldador.NewToyWars;
using peldador.NewToyWars.Levels.Elements;
using peldador.NewToyWars.Levels.Identification;
using peldador.Utils;
using peldador.NewToyWars.Destroyer;
using peldador.NewToyWars.Databases;

namespace peldador.MedievalToyWars
{
	public static class SoundController
	{

		/// <summary>
		/// Volume units per unit of deltaTime; at 0.5, fading from 0.9 down to the 0.1 floor takes
		/// 0.8 / 0.5 = 1.6 seconds of deltaTime.
		/// </summary>
		private const float VOLUME_FADE_OPERATION_SPEED = 0.5f;
		/// <summary>
		/// Floor of the fade-down, so lowering dims the music without silencing it.
		/// </summary>
		private const float MINIMUM_MUSIC_VOLUME = 0.1f;

		/// <summary>
		/// Target of every fade-up; it stays 0 until SoundManager_OnInitialized sets it.
		/// </summary>
		private static float sStartingMusicVolume;
		/// <summary>
		/// Stacks lower-volume requests; its callback switches the fade direction whenever the
		/// locked state changes.
		/// </summary>
		private static Semaphore sLowerVolumeSemaphore = new Semaphore(LowerVolumeSemaphoreStateChanged);
		// variables for semaphores and fading

		private enum VolumeFadeOperation
		{
			None,
			Increase,
			Decrease
		}

		/// <summary>
		/// None means Update leaves the music volume alone; Increase and Decrease are set back to
		/// None once their limit is reached.
		/// </summary>
		private static VolumeFadeOperation sCurrentVolumeFadeOperation = VolumeFadeOperation.None;

		/// <summary>
		/// Nothing else is set up here; all setup waits for SoundManager's OnInitialized event.
		/// </summary>
		public static void Initialize()
		{
			SoundManager.OnInitialized += SoundManager_OnInitialized;
		}

		/// <summary>
		/// 1.5 is the same crossfade duration set at initialization.
		/// </summary>
		private static void RestoreCrossfade()
		{
			SoundManager.SetCrossDuration(1.5f);
		}

		/// <summary>
		/// The music methods call RestoreCrossfade before Play and this right after, so the 1.5
		/// crossfade is in force only during those Play calls.
		/// </summary>
		private static void RemoveCrossfade()
		{
			SoundManager.SetCrossDuration(0.0f);
		}

		private static void SoundManager_OnInitialized()
		{
			// Read before the volume is set to 0.9 below, so fade-ups return to the volume
			// SoundManager had at startup, not to 0.9.
			sStartingMusicVolume = SoundManager.GetVolumeMusic();

			// INITIALIZATION TASKS STARTS HERE
			SoundManager.Instance.Init();
			
			// mute value
			SoundManager.Mute(SaveManager.IsMuted());
			
			//crossfade
			SoundManager.SetCrossDuration(1.5f);
			
			//ignore level load
			SoundManager.SetIgnoreLevelLoad(true);
			SoundManager.SetVolumeMusic(0.9f);

			// register a game object to update fading
			GameObject soundControllerGameObject = new GameObject("SoundController");
			// Keeps the fade driver alive across scene loads; without it fading would stop at the
			// first scene change.
			UnityEngine.Object.DontDestroyOnLoad(soundControllerGameObject);
			GameObjectBridgeBehaviour gameObjectBehaviour = soundControllerGameObject.AddComponent<GameObjectBridgeBehaviour>();
			// The bridge component is what calls the static Update below, since this class has no
			// object of its own.
			gameObjectBehaviour.Initialize(Update);
			// INITIALIZATION TASKS ENDS HERE
		}

		private static void Update(float deltaTime)
		{
			// Example at 60 frames per second: deltaTime is about 0.0167, so each step is about
			// 0.0083 and a fade from 0.9 to 0.1 takes about 96 frames.
			float currentMusicVolume = SoundManager.GetVolumeMusic();

			if (sCurrentVolumeFadeOperation != VolumeFadeOperation.None)
			{
				float deltaVolume = VOLUME_FADE_OPERATION_SPEED * deltaTime;
				float newTargetVolume = 0;

				if (sCurrentVolumeFadeOperation == VolumeFadeOperation.Increase)
				{
					// Min clamps at the starting volume, so the exact equality test below becomes
					// true once the clamp applies. If the music is already above the starting
					// volume, this drops it there in one step.
					newTargetVolume = Mathf.Min(currentMusicVolume + deltaVolume, sStartingMusicVolume);
					if (newTargetVolume == sStartingMusicVolume)
					{
						sCurrentVolumeFadeOperation = VolumeFadeOperation.None;
					}
				}
				else if (sCurrentVolumeFadeOperation == VolumeFadeOperation.Decrease)
				{
					// Max clamps at the floor, so the equality test ends the fade. A volume
					// already below 0.1 is raised to 0.1 in one step.
					newTargetVolume = Mathf.Max(currentMusicVolume - deltaVolume, MINIMUM_MUSIC_VOLUME);
					if (newTargetVolume == MINIMUM_MUSIC_VOLUME)
					{
						sCurrentVolumeFadeOperation = VolumeFadeOperation.None;
					}
				}

				SoundManager.SetVolumeMusic(newTargetVolume);
			}
		}

		#region LOWER VOLUME SEMAPHORE STUFF
		/// <summary>
		/// A fade already under way is redirected from the current volume rather than restarted.
		/// </summary>
		private static void LowerVolumeSemaphoreStateChanged(Semaphore semaphore)
		{
			if (semaphore.IsLocked)
			{
				sCurrentVolumeFadeOperation = VolumeFadeOperation.Decrease;
			}
			else
			{
				sCurrentVolumeFadeOperation = VolumeFadeOperation.Increase;
			}
		}

		/// <summary>
		/// Locks stack; each call should be matched by one RemoveLowerVolumeLock, and the fade-up
		/// starts only once the semaphore reports unlocked.
		/// </summary>
		public static void AddLowerVolumeLock()
		{
			sLowerVolumeSemaphore.AddLock();
		}

		public static void RemoveLowerVolumeLock()
		{
			sLowerVolumeSemaphore.RemoveLock();
		}

		public static void RemoveAllLowerLocks()
		{
			// Removes locks one at a time until unlocked, which starts the fade-up through the
			// callback; with no locks the loop does nothing.
			while (sLowerVolumeSemaphore.IsLocked)
			{
				sLowerVolumeSemaphore.RemoveLock();
			}
		}
		#endregion

		public static bool IsMuted()
		{
			return SoundManager.IsMuted();
		}

		/// <summary>
		/// With writeToPreferences false the mute changes for this session only; the saved flag is
		/// what initialization applies next time.
		/// </summary>
		public static void Mute(bool muted, bool writeToPreferences = true)
		{
			SoundManager.Mute(muted);
			
			if (writeToPreferences)
			{
				SaveManager.SetIsMuted(muted);
			}
		}


		/************************* SOUNDS STUFF **************************************/

		public static void PlaySoundAnimationFlag(int chapterId, FlagAnimationType flagAnimationType)
		{
			// Flag animation types other than Available and Blocked play no sound.
			switch (flagAnimationType)
			{
				case FlagAnimationType.Available:SoundManager.PlaySFX("sfx-redflag");break;
				case FlagAnimationType.Blocked:SoundManager.PlaySFX("sfx-skull");break;
			}
		}

		public static void PlayCloudsSound()
		{
			SoundManager.PlaySFX("sfx-clouds");
		}

		public static void PlayFlagRiseSound()
		{
			SoundManager.PlaySFX("sfx-flag-rise");
		}

		public static void PlayFlagShineSound()
		{
			SoundManager.PlaySFX("sfx-flag-shine");
		}

		public static void PlayStarNoteSound(string type, int number)
		{
			// Both arguments form the clip name, so ("a", 3) plays "sfx-flag-a-3".
			SoundManager.PlaySFX(string.Format("sfx-flag-{0}-{1}", type, number));
		}

		public static void PlayCannonStartAiming(Type ammunitionType)
		{
			string effect = null;

			// Matching is by exact runtime type, so subclasses match no branch and effect stays
			// null when it reaches PlaySFX.
			if (ammunitionType.Equals(typeof(RockAmmunition)))
			{
				effect = "sfx-bomb-recoil1";
			}
			else if (ammunitionType.Equals(typeof(BombAmmunition)))
			{
				effect = "sfx-bomb-recoil2";
			}
			else if (ammunitionType.Equals(typeof(FireBombAmmunition)))
			{
				effect = "sfx-bomb-recoil3";
			}
			else
			{
				// what type is this???
				// do nothing!
			}

			SoundManager.PlaySFX(effect);
		}

		public static void PlayCannonShot(Ammunition ammunitionShot)
		{
			Type ammunitionType = ammunitionShot.GetType();
			string effect = null;

			// Rock and plain bomb share one firing clip; matching is again by exact type.
			if (ammunitionType.Equals(typeof(RockAmmunition)) || ammunitionType.Equals(typeof(BombAmmunition)))
			{
				effect = "sfx-fire";
			}
			else if (ammunitionType.Equals(typeof(FireBombAmmunition)))
			{
				effect = "sfx-fire2";
			}
			else
			{
				// what type is this???
				// do nothing!
			}

			SoundManager.PlaySFX(effect);
		}

		public static void PlayExplosion(ExplosionTypes explosionType)
		{
			string effect = null;

			// Any other explosion type leaves effect null.
			switch (explosionType)
			{
				case ExplosionTypes.WeakExplosion:
					effect = "sfx-bullet1";
					break;
				case ExplosionTypes.MediumExplosion:
					effect = "sfx-bullet2";
					break;
				case ExplosionTypes.HeavyExplosion:
					effect = "sfx-bullet3";
					break;
				default:
					break;
			}

			SoundManager.PlaySFX(effect);
		}

		public static void PlayDeathSound(Character character)
		{
			// Types are compared exactly, not through inheritance. singleEffect chooses how the
			// clip is loaded: LoadFromGroup for flagged characters, Load by name for the others.
			Type characterType = character.GetType();
			bool singleEffect = false;
			string effect = null;

			if (characterType.Equals(typeof(Levels.Elements.Soldier)))
			{
				effect = "sfx-human-death";
				singleEffect = true;
			}
			else if (characterType.Equals(typeof(Levels.Elements.Orc)))
			{
				effect = "sfx-orc-death";
				singleEffect =true;
			}
			else if (characterType.Equals(typeof(Levels.Elements.Beholder)))
			{
				effect = "sfx-beholder-death";
			}
			else if (characterType.Equals(typeof(Levels.Elements.MageWithEagle)))
			{
				effect = "sfx-eagle-death";
			}
			else if (characterType.Equals(typeof(Levels.Elements.Crow)))
			{
				effect = "sfx-crow-death";
			}
			else if (characterType.Equals(typeof(Levels.Elements.Golem)))
			{
				effect = "sfx-golem-death";
			}
			else if (characterType.Equals(typeof(Levels.Elements.GreyDwarf)))
			{
				singleEffect = true;
				effect = "sfx-dwarf-death";
			}
			else if (characterType.Equals(typeof(Levels.Elements.Villager)))
			{
				singleEffect = true;
				effect = "sfx-villager-death";
			}
			else if (characterType.Equals(typeof(Levels.Elements.GreyDwarfStatue)))
			{
				effect = "sfx-statue-death";
			}
			else if (characterType.Equals(typeof(Levels.Elements.AlliedBalloon)))
			{
				effect = "sfx-baloon-death";
			}
			else if (characterType.Equals(typeof(Levels.Elements.Gnome)))
			{
				effect = "sfx-goblin-death";
			}
			else if (characterType.Equals(typeof(Levels.Elements.Druid)))
			{
				singleEffect = true;
				effect = "sfx-druid-death";
			}
			else if (characterType.Equals(typeof(Levels.Elements.NightElfSoldier)))
			{
				singleEffect = true;
				effect = "sfx-elf-death";
			}
			else if (characterType.Equals(typeof(Levels.Elements.Goat)))
			{
				// Range over floats includes both ends; a roll below 0.01, about 1 in 100, plays
				// the easter-egg clip, loaded by name rather than through the group.
				float chance = UnityEngine.Random.Range(0.0f, 1.0f);

				if (chance < 0.01f)
				{
					effect = "sfx-goat-death-easter-egg";
				}
				else
				{
					singleEffect = true;
					effect = "sfx-goat-death";
				}
			}
			else if (characterType.Equals(typeof(Levels.Elements.PortalMage)))
			{
				singleEffect = true;
				effect = "sfx-mage-death";
			}
			else if (characterType.Equals(typeof(Levels.Elements.Rogue)))
			{
				singleEffect = true;
				effect = "sfx-rogue-death";
			}
			else
			{
				// what type is this???
				// do nothing!
			}

			if (singleEffect)
			{
				// The effect name is also the cap id, so repeated deaths of one kind share one
				// cap.
				SoundManager.PlayCappedSFX(SoundManager.LoadFromGroup(effect), effect);
			}
			else
			{
				SoundManager.PlayCappedSFX(SoundManager.Load(effect), effect);
			}
		}

		public static void PlayGolemDamage()
		{
			SoundManager.PlaySFX("sfx-golem-damage");
		}

		public static void PlayShieldUpSound()
		{
			SoundManager.PlaySFX("sfx-shield-up");
		}

		public static void PlayTargetSound()
		{
			SoundManager.PlaySFX("sfx-target");
		}

		public static void PlayShieldBreakSound(Character character)
		{
			#region SIMPLER BUT MORE COUPLED WITH THE CHARACTER CLASS (MANY "IS"s)
			string effect = null;

			// Unlike the death and ammunition methods, these are is checks, so subclasses match
			// too; a character matching no branch passes null.
			if (character is Levels.Elements.Soldier || (character is Levels.Elements.AlliedBalloon))
			{
				effect = "sfx-shield-break";
			}
			else if (character is Levels.Elements.Villager)
			{
				effect = "sfx-villager-shieldbreak";
			}
			else if (character is Levels.Elements.MageWithEagle)
			{
				effect = "sfx-mage-shieldbreak";
			}
			else if (character is Levels.Elements.PortalMage)
			{
				effect = "sfx-portal-shieldbreak";
			}

			SoundManager.PlaySFX(effect);
			#endregion
		}

		public static void PlayGameEndedSound(bool won)
		{
			string sfxName = null;

			if (won)
			{
				sfxName = "sfx-game-over-success";
			}
			else
			{
				sfxName = "sfx-game-over-fail";
			}

			// OnlyDuckMusic lowers just the music while this clip plays.
			SoundManager.PlaySFX(sfxName, false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.OnlyDuckMusic, 0.2f, 1f);
		}

		public static void PlayStarSound(int indexOfStar)
		{
			// indexOfStar 1 gives "sfx-game-over-star-1".
			string sfxName = string.Format("sfx-game-over-star-{0}", indexOfStar);
			
			SoundManager.PlaySFX(sfxName);
		}

		public static void PlayLockOpenSound()
		{
			SoundManager.PlaySFX("sfx-lock-open");
		}

		public static void PlayAuraSound()
		{
			SoundManager.PlaySFX("sfx-unlock");
		}

		public static void PlayStarLossSound()
		{
			SoundManager.PlaySFX("sfx-star-loss");
		}

		public static void PlayArcaneExplosionSound()
		{
			SoundManager.PlaySFX("sfx-beholder-explosion");
		}

		public static void PlayButtonEffect(bool isDown)
		{
			SoundManager.PlaySFX(isDown ? "sfx-btn-down" : "sfx-btn-up");
		}

		public static void PlaySlideEffect(bool isEntering)
		{
			SoundManager.PlaySFX(isEntering ? "sfx-slide-in" : "sfx-slide-out");
		}

		public static void PlayGameStart()
		{
			SoundManager.PlaySFX("sfx-game-start");
		}

		public static void PlayFlagClick()
		{
			SoundManager.PlaySFX("sfx-flag-click");
		}

		public static void PlayStoreSound(bool isOpening)
		{
			// The same clip plays whether opening or closing.
			SoundManager.PlaySFX("sfx-store-open");
		}

		public static void PlayDiamondEffect()
		{
			SoundManager.PlaySFX("sfx-diamond");
		}
		
		public static void PlayDiamondArrivalEffect()
		{
			SoundManager.PlaySFX("sfx-diamond-counter");
		}
		
		public static void PlayDiamondDrop()
		{
			SoundManager.PlaySFX("sfx-diamond-drop");
		}


		/************************* SONGS STUFF ***************************************/

		public static void PlayMapMusic()
		{
			RestoreCrossfade();

			// The intro plays once. Its completion callback starts the looping clip only if the
			// Map scene is still loaded, so leaving the map during the intro keeps the loop from
			// starting.
			SoundManager.Play(MusicsDatabase.Instance.Entries.GetAudioClip("NTO-map-music-intro"), false, () =>
			{
				if (Application.loadedLevelName.Equals(Scenes.Map.ToString()))
				{
					SoundManager.PlayImmediately(MusicsDatabase.Instance.Entries.GetAudioClip("NTO-map-music-loop"), true);
				}
			});

			// The callback above runs later, when the crossfade is back at zero unless another
			// music call has restored it.
			RemoveCrossfade();
		}

		public static void PlayGameplayMusic(ChapterIdentification chapter)
		{
			RestoreCrossfade();

			// Clip names come from the chapter id: chapter 3 uses "bgm-chapter3" and
			// "bgm-chapter3-loop".
			AudioClip activeMusic = MusicsDatabase.Instance.Entries.GetAudioClip(string.Format("bgm-chapter{0}", chapter.ChapterId));
			AudioClip loopedSongToPlay = MusicsDatabase.Instance.Entries.GetAudioClip(string.Format("bgm-chapter{0}-loop", chapter.ChapterId));

			// Nothing restarts if the chapter song is already current, so replaying a level in the
			// same chapter keeps the music going.
			if (SoundManager.GetCurrentSong() != activeMusic)
			{
				// When the loop clip is present and already playing, nothing restarts either. When
				// GetAudioClip gives null for the loop, the main song is played looped instead.
				if (loopedSongToPlay == null || SoundManager.GetCurrentSong() != loopedSongToPlay)
				{
					if (loopedSongToPlay == null)
					{
						SoundManager.Play(activeMusic, true);
					}
					else
					{
						SoundManager.Play(activeMusic, false, () =>
						{
							// The loop starts only if a gameplay level is still loaded when the
							// intro ends.
							if (LevelNameProcessor.IsGameplayLevel(Application.loadedLevelName))
							{
								SoundManager.PlayImmediately(loopedSongToPlay, true);
							}
						});
					}
				}
			}

			RemoveCrossfade();
		}

		public static void PlayBombScroll()
		{
			SoundManager.PlaySFX("sfx-bomb-scroll");
		}

		public static void PlayBombDanger()
		{
			SoundManager.PlaySFX("sfx-bomb-final");
		}

		public static void PlayBoughtSound()
		{
			SoundManager.PlaySFX("sfx-bought");
		}

		public static void PlayEquipSound(Store.SkinStoreItem skinStoreItem)
		{
			// Store items that are neither hats nor cannons play nothing.
			if (skinStoreItem is Store.HatStoreItem)
			{
				SoundManager.PlaySFX("sfx-hat-equip");
			}
			else if (skinStoreItem is Store.CannonStoreItem)
			{
				SoundManager.PlaySFX("sfx-canon-equip");
			}
		}

		public static void PlayClickFailSound()
		{
			SoundManager.PlaySFX("sfx-click-fail");
		}

		public static void PlayGnomeIn()
		{
			SoundManager.PlaySFX("sfx-gnome-in");
		}

		public static void PlayGnomeOut()
		{
			SoundManager.PlaySFX("sfx-gnome-out");
		}

		public static void PlayGnomeTransition()
		{
			SoundManager.PlaySFX("sfx-gnome-transition");
		}

		public static void PlayKingSpeech()
		{
			SoundManager.PlaySFX(SoundManager.LoadFromGroup("sfx-king-speech"));
		}

		public static void PlayBounce()
		{
			SoundManager.PlaySFX(SoundManager.LoadFromGroup("sfx-bounce"));
		}

		public static void PlayPortalEffect()
		{
			SoundManager.PlaySFX(SoundManager.LoadFromGroup("sfx-portal"));
		}

		public static void PlayPortalClose()
		{
			// The clip name doubles as the cap id, as with the death sounds.
			SoundManager.PlayCappedSFX("sfx-portal-close", "sfx-portal-close");
		}

		public static void PlayRogueStealthIn()
		{
			SoundManager.PlayCappedSFX("sfx-stealth-in", "sfx-stealth-in");
		}
		
		public static void PlayRogueStealthOut()
		{
			SoundManager.PlayCappedSFX("sfx-stealth-out", "sfx-stealth-out");
		}
		
		public static void PlayRogueSword()
		{
			SoundManager.PlaySFX("sfx-stealth-sword");
		}

		public static void PlayCubeBreaking()
		{
			SoundManager.PlaySFX("sfx-stone-cube");
		}
	}
}
