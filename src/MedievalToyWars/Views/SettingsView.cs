/*
 * Settings popup that registers actions for the close, mute and credits buttons in Awake, keyed by
 * the buttons' object names. The mute action flips SoundController's state and runs OnStart again
 * to refresh the sprite. Credits opens its view on top of this layer.
 */
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// The settings: a mute toggle (saved), whose sprite 1 shows the sound off, and the credits.
	/// </summary>
	public class SettingsView : IInputReceivable
	{
		[SerializeField]
		private GameObject _closeButton;

		[SerializeField]
		private tk2dBaseSprite _muteButton;

		[SerializeField]
		private GameObject _creditsButton;

		void Awake()
		{
			// The first lambda of each registration is left empty; only the second one acts.
			RegisterButtonAction(_closeButton.name,
				button => {},
				button => Close());
			RegisterButtonAction(_muteButton.name,
				button => {},
				button =>
				{
					SoundController.Mute(!SoundController.IsMuted());
					// Reusing OnStart after the toggle keeps the button sprite matched to the new
					// mute state.
					OnStart();
				});
			RegisterButtonAction(_creditsButton.name,
				button => {},
				button => LayerManager.Instance.AddLayerOnTop(ViewLoader.Instance.LoadView(ViewsNames.CreditsView), true, null));
		}

		public override void OnStart()
		{
			_muteButton.SetSprite(SoundController.IsMuted() ? 1 : 0);
		}

		public override bool OnEscapeKeyDown()
		{
			Close();
			return true;
		}

		void Close()
		{
			// closeViewAfterFinished is passed as true here, unlike the plain RemoveLayer call in
			// TutorialView.
			LayerManager.Instance.RemoveLayer(gameObject, closeViewAfterFinished: true);
		}
	}
}
