/*
 * Drives one level's lifecycle as a Unity component. Awake looks up the current level's
 * identification and data, Start marks the level running and runs its start actions, and Endgame
 * settles the result. On a win, Endgame records the stars through MapUnlocker and auto-buys shop
 * packages priced in the chapter's currency when the result is a first completion or a star
 * upgrade. It then runs the completion actions and raises OnWinGame. After a win, or any end on a
 * level already accomplished, it looks for a next level to offer before raising OnEndGame, and
 * OnDestroy gives the start actions their end-of-level callback.
 */
using System;
using peldador.NewToyWars.Databases;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Map;
using peldador.NewToyWars.Serializables;
using peldador.NewToyWars.Serializables.Actions;
using peldador.Utils;
using UnityEngine;

namespace peldador.NewToyWars.Levels
{
	/// <summary>
	/// Subclasses overriding Awake, Start or OnDestroy need to call the base versions, since
	/// LevelData is filled only in Awake and is read in Start, Endgame and OnDestroy.
	/// </summary>
	public abstract class BaseLevelController : MonoBehaviour
	{
		public event BaseLevelControllerEndgameHandler OnEndGame;
		public event BaseLevelControllerGameWinHandler OnWinGame;

		private LevelIdentification _mLevelIdentification;
		private Level _mLevelData;
		private NumberOfStars _mCurrentNumberOfStars;
		/// <summary>
		/// Set to Loaded in Awake, Running in Start and Ended in Endgame; subclasses may also set
		/// it.
		/// </summary>
		private LevelControllerState _mState;
		
		public LevelIdentification LevelIdentification
		{
			get { return _mLevelIdentification; }
		}

		public Level LevelData
		{
			get { return _mLevelData; }
		}

		public NumberOfStars CurrentNumberOfStars
		{
			get { return _mCurrentNumberOfStars; }
			protected set { _mCurrentNumberOfStars = value; }
		}

		public LevelControllerState State
		{
			get { return _mState; }
			protected set { _mState = value; }
		}

		protected virtual void Awake()
		{
			_mState = LevelControllerState.Loaded;
			_mLevelIdentification = LevelNameProcessor.GetCurrentLevelIdentification();
			_mLevelData = LevelsDatabase.GetLevel(_mLevelIdentification);
		}

		protected virtual void Start()
		{
			_mState = LevelControllerState.Running;
			
			SaveManager.SetFlagToFocus(LevelIdentification);

			// Each start action receives this controller, and the same list is told about the
			// level ending in OnDestroy.
			var onLevelStartedActions = LevelData.OnLevelStartedActions;
			if (onLevelStartedActions != null)
			{
				foreach (var levelStartedAction in onLevelStartedActions)
				{
					levelStartedAction.Run(this);
				}
			}
		}

		/// <summary>
		/// When won is true, numberOfStars must have a value because .Value is read on it; on a
		/// loss it may be null and is only passed on to OnEndGame.
		/// </summary>
		public void Endgame(bool won, NumberOfStars? numberOfStars)
		{
            _mState = LevelControllerState.Ended;

			LevelIdentification nextLevelToGo = null;
			bool needsToExit = false;

			// The stored state is read before FinishLevel runs, so a first win sees the pre-win
			// state, while a loss on a level already Accomplished still gets a next level.
			var levelState = LevelStateManager.GetLevelState(LevelIdentification);
			if (won || levelState.LevelState == LevelStates.Accomplished)
			{
				if (won)
				{
					var levelFinishResult = MapUnlocker.FinishLevel(LevelIdentification, numberOfStars.Value);

					// Only FirstTime and UpgradeInStars lead to the shop purchase; any other
					// result skips it.
					switch (levelFinishResult)
					{
						case LevelFinishResult.FirstTime:
						case LevelFinishResult.UpgradeInStars:
							var currency = Finance.CurrencyManager.Instance.GetCurrencyFromChapter(LevelIdentification);

							UnlockShopItems(currency.Alias);
							break;
					}

                    var levelCompletedActions = LevelData.OnLevelCompletedActions;
					if (levelCompletedActions != null)
					{
						foreach (var levelCompletedAction in levelCompletedActions)
						{
							levelCompletedAction.Run(LevelIdentification, levelFinishResult);

							// One exit action with NeedsToExit is enough to set the flag, and the
							// remaining actions still run.
							if (levelCompletedAction is BaseExitToMapAction)
							{
								var exitToMapAction = (BaseExitToMapAction) levelCompletedAction;
								if (exitToMapAction.NeedsToExit)
								{
									needsToExit = true;
								}
							}
						}
					}

					if (needsToExit)
					{
						UnlockAdvisor.IsPending = true;
					}

					if (OnWinGame != null)
					{
						OnWinGame(levelFinishResult, numberOfStars.Value);
					}
				}

				// The next level comes from the chapter lookup below; a null result means no level
				// is offered.
				if (nextLevelToGo == null)
				{
					nextLevelToGo = FindAutomaticallyNextLevel();
				}
			}

			// Raised on wins and losses alike, after OnWinGame on a win; nextLevelToGo stays null
			// when a level that was not accomplished before is lost.
			if (OnEndGame != null)
			{
				OnEndGame(won, numberOfStars, nextLevelToGo);
			}
		}

		/// <summary>
		/// Buys every package that has a local price in currencyAlias and that CanBuy allows, with
		/// no prompt; a package with no price in that currency, or one that CanBuy rejects, is
		/// skipped.
		/// </summary>
		private void UnlockShopItems(string currencyAlias)
		{
			var shopPackages = Finance.Shopping.ShoppingManager.GetShopPackages();

			foreach (var shopPackage in shopPackages)
			{
				var prices = Finance.Shopping.ShoppingManager.GetLocalPrices(shopPackage);

				//Checking if this package CAN be purchased with the give currency. Not necessary for other reasons.
				if (prices != null && prices.Count(price => price.CurrencyAlias.Equals(currencyAlias)) > 0)
				{
					if (Finance.Shopping.ShoppingManager.CanBuy(shopPackage, currencyAlias))
					{
						Finance.Shopping.ShoppingManager.Buy(shopPackage, currencyAlias, false, null); //Auto-purchase the package with the acquired currency.
					}
				}
			}
		}

		/// <summary>
		/// Returns the chapter's next level only if it can be entered: within the same group
		/// TryUnlockLevel must succeed, and in another group the level's state must be Available or
		/// later in enum order; otherwise, or at the chapter's end, it returns null.
		/// </summary>
		private LevelIdentification FindAutomaticallyNextLevel()
		{
			var nextLevelId = ChaptersDatabase.GetChapter(LevelIdentification).TryGetNextLevel(LevelIdentification);

			if (nextLevelId != null)
			{
				bool validLevel = false;

				if (nextLevelId.GroupId.Equals(LevelIdentification.GroupId))
				{
					validLevel = MapUnlocker.TryUnlockLevel(nextLevelId);
				}
				else // We assume the new group is enabled. We just need to check the level has to be visible
				{
					var nextGroupLevelState = LevelStateManager.GetLevelState(nextLevelId);

					if (nextGroupLevelState.LevelState >= LevelStates.Available)
					{
						validLevel = true;
					}
				}

				if (validLevel)
				{
					return nextLevelId;
				}
			}

			return null;
		}

		/// <summary>
		/// Reads LevelData, so Awake must have found the level.
		/// </summary>
		protected virtual void OnDestroy()
		{
			var beginLevelActions = LevelData.OnLevelStartedActions;
			if (beginLevelActions != null)
			{
				foreach (var beginLevelAction in beginLevelActions)
				{
					beginLevelAction.OnLevelEnded(this);
				}
			}
		}

		public delegate void BaseLevelControllerEndgameHandler(bool won, NumberOfStars? numberOfStars, LevelIdentification nextLevelToGo);
		
		public delegate void BaseLevelControllerGameWinHandler(LevelFinishResult levelFinishResult, NumberOfStars numberOfStars);
	}
}
