/*
 * Credits popup whose text is built once in Awake. Two lines pair localized language names with
 * fixed translator names, and the developed-by and published-by lines append fixed names to
 * localized prefixes. OnStart shows the published line, switches the layout to its published
 * positions and reports the MeetTheDevelopers achievement. The close button and Escape both remove
 * the layer.
 */
using peldador.MedievalToyWars.GamingSocialNetwork;
using peldador.tk2d;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using UnityEngine;
using peldador.Utils.Text;

namespace peldador.MedievalToyWars.Views
{
	public class CreditsView : IInputReceivable
	{
		/// <summary>
		/// Example: a localized language name L and translator T give "L: T". Two such pairs joined
		/// by the separator make one line, as "L1: T1 - L2: T2".
		/// </summary>
		const string LANGUAGE_AND_AUTHOR_FORMAT = "{0}: {1}";
		/// <summary>
		/// The localized prefix fills {0}, ahead of a fixed studio name; the published format works
		/// the same way.
		/// </summary>
		const string DEVELOPED_BY_TEXT_FORMAT = "{0} Peldador Studio";
		const string PUBLISHED_BY_TEXT_FORMAT = "{0} Northwind Publishing";
		const string LANGUAGE_SEPARATOR = " - ";
		
		const string FRENCH_TRANSLATOR = "Jeanne Exemple";
		const string SPANISH_TRANSLATOR = "Pablo Ejemplo";
		const string GERMAN_TRANSLATOR = "Hans Beispiel";
		const string ITALIAN_TRANSLATOR = "Luca Esempio";

		
		[SerializeField]
		private GameObject _closeButton;
		
		[SerializeField]
		private tk2dTextMesh _languageLine1;
		
		[SerializeField]
		private tk2dTextMesh _languageLine2;
		
		
		[SerializeField]
		private tk2dTextMesh _developedText;
		
		[SerializeField]
		private tk2dTextMesh _publishedText;
		
		
		[SerializeField]
		private MultiplePositionsSetter _developedAndPublishedPositionSetter;
		
		void Awake()
		{
			RegisterButtonAction(_closeButton.name,
				button => {},
				button => Close());
			
			string frenchLanguageWithTranslator = string.Format(LANGUAGE_AND_AUTHOR_FORMAT, LocalizationManager.GetText("INTERFACE", "FRENCH_LANGUAGE"), FRENCH_TRANSLATOR);
			string spanishLanguageWithTranslator = string.Format(LANGUAGE_AND_AUTHOR_FORMAT, LocalizationManager.GetText("INTERFACE", "SPANISH_LANGUAGE"), SPANISH_TRANSLATOR);
			string germanLanguageWithTranslator = string.Format(LANGUAGE_AND_AUTHOR_FORMAT, LocalizationManager.GetText("INTERFACE", "GERMAN_LANGUAGE"), GERMAN_TRANSLATOR);
			string italianLanguageWithTranslator = string.Format(LANGUAGE_AND_AUTHOR_FORMAT, LocalizationManager.GetText("INTERFACE", "ITALIAN_LANGUAGE"), ITALIAN_TRANSLATOR);
			
			// French and Spanish share the first line, German and Italian the second.
			string language1Line = frenchLanguageWithTranslator + LANGUAGE_SEPARATOR + spanishLanguageWithTranslator;
			string language2Line = germanLanguageWithTranslator + LANGUAGE_SEPARATOR + italianLanguageWithTranslator;
			
			_languageLine1.FormatTextMeshFollowingTemplate(language1Line);
			_languageLine2.FormatTextMeshFollowingTemplate(language2Line);
			
			string publishedBy = LocalizationManager.GetText("INTERFACE", "PUBLISHED_BY");
			string publishedText = string.Format(PUBLISHED_BY_TEXT_FORMAT, publishedBy);
			
			_publishedText.FormatTextMeshFollowingTemplate(publishedText);
			
			string developedBy = LocalizationManager.GetText("INTERFACE", "DEVELOPED_BY");
			string developedText = string.Format(DEVELOPED_BY_TEXT_FORMAT, developedBy);
			
			_developedText.FormatTextMeshFollowingTemplate(developedText);
		}

		public override void OnStart()
		{
			// The published line is made active here rather than in Awake, before the published
			// position group is applied.
			_publishedText.gameObject.SetActive(true);
			_developedAndPublishedPositionSetter.SetPositionsOfGroup(DevelopedAndPublishedPositions.PublishedPositions.ToString());
			
			// This runs on every OnStart, so the achievement is reported each time OnStart runs.
			SocialNetwork.ReportAchievement(Achievements.MeetTheDevelopers);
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
