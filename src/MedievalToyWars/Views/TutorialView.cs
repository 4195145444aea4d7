/*
 * Tutorial popup. OnDataPackReceived reads the tutorial enum from a TutorialDatapack and formats
 * its name into two INTERFACE localization keys, one for the title and one for the body. For two
 * tutorials it also marks a consumable available in the save. Both the close button and the escape
 * key remove the layer.
 */
using peldador.tk2d;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// Shows a tutorial's title and text (INTERFACE TUTORIAL_{name}_TITLE and TUTORIAL_{name});
	/// the close button or the back key removes it. A consumable's tutorial makes that consumable
	/// available.
	/// </summary>
	public class TutorialView : IInputReceivable
	{
		private const string TUTORIAL_KEY_FORMAT = "TUTORIAL_{0}";
		private const string TUTORIAL_TITLE_KEY_FORMAT = "TUTORIAL_{0}_TITLE";

		[SerializeField]
		private GameObject _closeButton;

		[SerializeField]
		private tk2dTextMesh _title;

		[SerializeField]
		private tk2dTextMesh _text;

		void Awake()
		{
			RegisterButtonAction(_closeButton.name, button => { }, button => Close());
		}

		public override void OnStart()
		{
		}

		public override void OnDataPackReceived(object dataPack)
		{
			// The data pack must be a TutorialDatapack; any other object makes this cast throw.
			Tutorials tutorial = ((TutorialDatapack)dataPack).Tutorial;
			// The enum formats by its name, so Tutorials.SoldierShield looks up
			// "TUTORIAL_SoldierShield_TITLE" for the title and "TUTORIAL_SoldierShield" for the
			// body.
			_title.FormatTextMeshFollowingTemplate(LocalizationManager.GetText("INTERFACE", string.Format(TUTORIAL_TITLE_KEY_FORMAT, tutorial)));
			_text.FormatTextMeshFollowingTemplate(LocalizationManager.GetText("INTERFACE", string.Format(TUTORIAL_KEY_FORMAT, tutorial)));
			// The unlock happens as soon as the tutorial is received, not when it is closed;
			// tutorials other than these two unlock nothing.
			switch (tutorial)
			{
				case Tutorials.CompleteProjectileTrajectory:
					SaveManagerAdditions.SetIsConsumableAvailable(Consumables.CompleteProjectileTrajectory, true);
					break;
				case Tutorials.SoldierShield:
					SaveManagerAdditions.SetIsConsumableAvailable(Consumables.Shield, true);
					break;
			}
		}

		public override bool OnEscapeKeyDown()
		{
			Close();
			return true;
		}

		void Close()
		{
			LayerManager.Instance.RemoveLayer(gameObject);
		}
	}
}
