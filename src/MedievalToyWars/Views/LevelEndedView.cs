using peldador.MedievalToyWars.Levels;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Loading;
using peldador.NewToyWars.Map;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// Shows how a level ended: won or lost, and the stars won, with their sounds. The map button
	/// goes to the map; the play button plays on: the next level after a win, the same level again
	/// after a loss. After a win that opened something on the map (UnlockAdvisor.IsPending), with
	/// no next level, or with a video-locked one, whose unlock the map asks for, it goes to the map
	/// too. Every load shows the LoadingView.
	/// </summary>
	public class LevelEndedView : IInputReceivable
	{
		[SerializeField]
		private GameObject _wonTitle;

		[SerializeField]
		private GameObject _lostTitle;

		[SerializeField]
		private GameObject[] _stars;

		[SerializeField]
		private GameObject _mapButton;

		[SerializeField]
		private GameObject _playButton;

		private LevelIdentification mLevelToPlay;

		void Awake()
		{
			RegisterButtonAction(_mapButton.name, button => { }, button => GoToMap());
			RegisterButtonAction(_playButton.name, button => { }, button => PlayOn());
		}

		public override void OnStart()
		{
		}

		public override void OnDataPackReceived(object dataPack)
		{
			var datapack = (LevelEndedDatapack)dataPack;
			int numberOfStars = datapack.Won ? (int)datapack.NumberOfStars.Value : 0;
			mLevelToPlay = datapack.Won ? datapack.NextLevelToGo : datapack.Level;
			if (datapack.Won && UnlockAdvisor.IsPending || mLevelToPlay != null && LevelStateManagerExtensions.IsLevelVideoLocked(mLevelToPlay))
			{
				mLevelToPlay = null;
			}

			_wonTitle.SetActive(datapack.Won);
			_lostTitle.SetActive(!datapack.Won);
			SoundController.PlayGameEndedSound(datapack.Won);
			for (int i = 0; i < _stars.Length; i++)
			{
				_stars[i].SetActive(i < numberOfStars);
				if (i < numberOfStars)
				{
					SoundController.PlayStarSound(i + 1);
				}
			}
		}

		void PlayOn()
		{
			if (mLevelToPlay == null)
			{
				GoToMap();
			}
			else
			{
				Load(LevelNameProcessor.GetLevelSceneName(mLevelToPlay));
			}
		}

		/// <summary>
		/// The map shows what the level opened, so the pending flag is cleared. The next level
		/// played from the map counts its retries from zero.
		/// </summary>
		void GoToMap()
		{
			UnlockAdvisor.IsPending = false;
			RetryCounters.LevelRetryCounter.ClearAllCounters();
			Load(Scenes.Map.ToString());
		}

		void Load(string sceneName)
		{
			var loadingView = PoolManager.Instance.PopWithoutPoolElement<LoadingView>();
			loadingView.Show();
			LoadingManager.LoadAnotherScene(sceneName, loadingView);
		}
	}
}
