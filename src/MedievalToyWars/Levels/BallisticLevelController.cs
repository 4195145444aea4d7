using System;
using System.Collections.Generic;
using peldador.MedievalToyWars.Levels.Elements;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Elements;
using peldador.Utils;
using peldador.Utils.Pause;
using UnityEngine;
using peldador.NewToyWars;

namespace peldador.MedievalToyWars.Levels {
	/// <summary>
	/// Controlador para niveles del género balístico.
	/// </summary>
	[RequireComponent(typeof(LevelBoundaries))]
	[RequireComponent(typeof(PausableBehaviour))]
	public class BallisticLevelController: BaseLevelController {

		#region Delegados y eventos

		/// <summary>
		/// Carries the shots left after the decrement, so the last shot reports zero.
		/// </summary>
		public delegate void BallisticLevelControllerCannonShotHandler(int numberOfRemainingShots);
		public event BallisticLevelControllerCannonShotHandler CannonShot;

		/// <summary>
		/// Raised with the runtime type of the next queued shell, the same type handed to the pool
		/// generator.
		/// </summary>
		public delegate void BallisticLevelControllerAmmunitionSelectHandler(Type ammunitionType);
		public event BallisticLevelControllerAmmunitionSelectHandler AmmunitionSelected;


		#endregion

		#region Atributos


		// Atributos privados
		private HashSet<FlyingCharacter> mFallingCharacters = new HashSet<FlyingCharacter>();
		private AimListener mAimListener;

		// Total de aliados, enemigos y de aliados y enemigos en pantalla
		private int mNumberOfAllies;
		private int mNumberOfEnemies;

		private int mNumberOfRemainingAllies;
		private Ammunition mLastLaunchedAmmunition;
		private int mNumberOfRemainingEnemies;
		private int mNumberOfRemainingShots;

		private PausableBehaviour mPausableBehaviour;

		private bool mGameIsEnded;

		#endregion
		#region Monobehaviour

		protected override void Awake() {
			base.Awake();

			Cannon cannon = GetComponentInChildren<Cannon>();
			cannon.OnFire += CannonOnFire;

			mAimListener = GetComponent<AimListener>(); 
			mPausableBehaviour = GetComponent<PausableBehaviour>();

			CalculateNumberOfCharactersAndListenEvents();

			// The queue length is the shot budget; an empty queue would make the index in
			// SetActualAmmunition go out of range.
			mNumberOfRemainingShots = LevelData.AmmunitionsQueue.Length;

			SetActualAmmunition();
			mGameIsEnded = false;
			CurrentNumberOfStars = NumberOfStars.Three;
		}

		/// <summary>
		/// The end is checked only once no shell is in the air and nothing is falling, so a kill
		/// that is still landing counts before win or loss is decided.
		/// </summary>
		private void LateUpdate() {

			// Si no estamos pausados y ya no queda munición que generar y cae el último de los personajes voladores,
			// movemos el nivel a completado para que salga la pantalla de Winner o la de Loser en
			// caso de que no hayamos derrotado a los enemigos
			if (!mGameIsEnded && !mPausableBehaviour.IsPaused && mLastLaunchedAmmunition == null && mFallingCharacters.Count == 0) {
				CheckEndgame();
			}
		}

		#endregion
		#region Gameplay

		/// <summary>
		/// Index is Length minus remaining shots: with 5 queued and 3 left it reads slot 2. Called
		/// only while shots remain, so the index stays in range.
		/// </summary>
		private void SetActualAmmunition() {

			// Sacar el tipo del elemento de la fila y asignarlo al generador del pool de munición
			Type type = LevelData.AmmunitionsQueue[LevelData.AmmunitionsQueue.Length - mNumberOfRemainingShots].GetType();
			PoolAmmunitionGenerator.AmmunitionToGenerate = type;

			if (AmmunitionSelected != null) {
				AmmunitionSelected(type);
			}
		}

		/// <summary>
		/// Counts allies and enemies once at start; characters of other factions, such as
		/// villagers, are not counted. Those totals later drive the star ratio and the loss check.
		/// </summary>
		private void CalculateNumberOfCharactersAndListenEvents() {
			mNumberOfAllies = mNumberOfEnemies = 0;

			Character[] characters = GetComponentsInChildren<Character>();
			foreach(Character character in characters) {
				character.OnDie += CharacterOnDie;
				if (character is FlyingCharacter) {
					FlyingCharacter flyingCharacter = (FlyingCharacter)character;
					flyingCharacter.OnBeginFalling += FlyingCharacterBeginFalling;
				}

				switch (character.Faction.GetFaction()) {
					case Factions.Ally:
						mNumberOfAllies++;
						break;
					case Factions.Enemy:
						mNumberOfEnemies++;
						break;
				}
			}
			mNumberOfRemainingAllies = mNumberOfAllies;
			mNumberOfRemainingEnemies = mNumberOfEnemies;
		}

		/// <summary>
		/// A set, so a character reported as falling twice is tracked once.
		/// </summary>
		private void FlyingCharacterBeginFalling(FlyingCharacter flyingCharacter) {
			mFallingCharacters.Add(flyingCharacter);
		}

		/// <summary>
		/// Unsubscribes first so a second death report from the same character is ignored.
		/// </summary>
		private void CharacterOnDie(Character character) {
			character.OnDie -= CharacterOnDie;

			if (!mGameIsEnded) {
				bool killedVillager = character is Villager;

				if (character is FlyingCharacter) {
					FlyingCharacter flyingCharacter = (FlyingCharacter) character;
					mFallingCharacters.Remove(flyingCharacter);
				} else if (killedVillager) {
					InvokeEndgame(false);
				}

				switch (character.Faction.GetFaction()) {
					case Factions.Ally:
						mNumberOfRemainingAllies--;
						break;
					case Factions.Enemy:
						mNumberOfRemainingEnemies--;
						break;
				}

				// Stars are recomputed on every death, so they track the current ally losses.
				CalculateNumberOfStars(killedVillager);

				// If every remaining ally, or every remaining enemy, is already falling, the
				// outcome is settled and the state moves to WillEnd ahead of the final check.
				int currentNumberOfFallingAllies = mFallingCharacters.Count(fallingCharacter => fallingCharacter.Faction.GetFaction() == Factions.Ally);
				int currentNumberOfFallingEnemies = mFallingCharacters.Count(fallingCharacter => fallingCharacter.Faction.GetFaction() == Factions.Enemy);
				// The ally side is checked only when the level has allies; with none, zero would
				// equal zero on every death.
				if ((mNumberOfAllies > 0 && mNumberOfRemainingAllies == currentNumberOfFallingAllies) ||
					(mNumberOfRemainingEnemies == currentNumberOfFallingEnemies)) {
					State = LevelControllerState.WillEnd;
				}
			}
		}

		/// <summary>
		/// Loss is checked before win, so losing the last ally while also clearing the enemies
		/// counts as a loss.
		/// </summary>
		private void CheckEndgame() {

			bool shouldEndGame = false;
			bool won = false;

			// Si existen aliados y ya no queda ninguno, se pierde el nivel.
			// Si ya no quedan balas y quedan enemigos, el jugador ha perdido el nivel.
			if ((mNumberOfAllies > 0 && mNumberOfRemainingAllies == 0) || (mNumberOfRemainingEnemies > 0 && mNumberOfRemainingShots == 0)) {
				shouldEndGame = true;
				won = false;
			} else if (mNumberOfRemainingEnemies == 0) { // Si no hay ningún enemigo, se ha ganado el nivel
				shouldEndGame = true;
				won = true;
			}

			if (shouldEndGame) {
				InvokeEndgame(won);
			}
		}

		/// <summary>
		/// Sets the ended flag first, so later deaths and the LateUpdate check cannot end the game
		/// twice.
		/// </summary>
		private void InvokeEndgame(bool won) {

			mGameIsEnded = true;
			mAimListener.CanShoot = false;

			// Quitar 1 lucero en el caso de que se hayan gastado todos los disparos
			if (mNumberOfRemainingShots == 0 && CurrentNumberOfStars > NumberOfStars.One) {
				CurrentNumberOfStars = (NumberOfStars)((int)CurrentNumberOfStars - 1);
			}

			// Stars are passed only on a win; a loss passes null.
			Endgame(won, won ? CurrentNumberOfStars : (NumberOfStars?)null);
		}

		private void CalculateNumberOfStars(bool killedVillager) {
			if (killedVillager) {
				CurrentNumberOfStars = NumberOfStars.Zero;
			} else if (mNumberOfRemainingAllies == mNumberOfAllies) {
				CurrentNumberOfStars = NumberOfStars.Three;
			} else {
				// Multiplying by 1f forces float division: 3 of 4 allies alive gives 0.75, two
				// stars; 2 of 4 gives 0.5, which is not above half, so one star.
				float aliveAlliesPercentage = mNumberOfRemainingAllies / (mNumberOfAllies * 1f);
				if (aliveAlliesPercentage > .5f) {
					CurrentNumberOfStars = NumberOfStars.Two;
				} else if (aliveAlliesPercentage > 0f) {
					CurrentNumberOfStars = NumberOfStars.One;
				} else {
					CurrentNumberOfStars = NumberOfStars.Zero;
				}
			}
		}

		#endregion
		#region Events

		private void CannonOnFire(Cannon cannon, Vector2 velocity, Ammunition ammunition) {
			mLastLaunchedAmmunition = ammunition;
			mLastLaunchedAmmunition.OnDestroyed += AmmunitionOnDestroyed;

			// Aiming stays locked until this shell is destroyed.
			mAimListener.CanShoot = false;

			// Decrementar el número de bolas que quedan
			mNumberOfRemainingShots--;

			if (mNumberOfRemainingShots > 0) {
				SetActualAmmunition();
			} else {
				// No shells left, so the level is marked to end once this last shell is gone.
				State = LevelControllerState.WillEnd;
			}

			if (CannonShot != null) {
				CannonShot(mNumberOfRemainingShots);
			}
		}

		/// <summary>
		/// Clears the reference that LateUpdate waits on, which lets the endgame check run.
		/// </summary>
		private void AmmunitionOnDestroyed(Ammunition ammunition) {
			mLastLaunchedAmmunition.OnDestroyed -= AmmunitionOnDestroyed;
			mLastLaunchedAmmunition = null;
				
			if (mNumberOfRemainingShots > 0 && !mGameIsEnded) {
				mAimListener.CanShoot = true;
			}
		}

		#endregion
	}
}
