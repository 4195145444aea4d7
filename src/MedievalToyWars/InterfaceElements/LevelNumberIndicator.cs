/*
 * Shows a level's position within its chapter on a flag and colours it by the level's state. Setup
 * must run first, because every other method reads the level it stores. UpdateState hides
 * invisible levels and sets the colour at once, while PlayFadeIn and PlayColorChange animate
 * toward the same state colour through the Fade coroutine.
 */
using System.Collections;
using peldador.MedievalToyWars.ChapterDecoration;
using peldador.NewToyWars;
using peldador.NewToyWars.Databases;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Serializables;
using UnityEngine;

namespace peldador.MedievalToyWars.InterfaceElements
{
	/// <summary>
	/// A flag's level number, counted from 1 in its chapter: white until the level is
	/// accomplished, then in the chapter's colour.
	/// </summary>
	public class LevelNumberIndicator : MonoBehaviour
	{
		[SerializeField]
		private tk2dTextMesh _numberText;

		[SerializeField]
		private float _effectTime = 0.5f;

		private LevelIdentification mLevelIdentification;

		public void Setup(LevelIdentification levelIdentification)
		{
			mLevelIdentification = levelIdentification;
			Chapter chapter = ChaptersDatabase.GetChapter(levelIdentification);
			int number = 1;
			// Walks from the chapter's start through TryGetNextLevel, counting steps until the
			// given level: the start gives 1 and the third level gives 3, and if the level is
			// never met the walk stops at null.
			for (LevelIdentification level = new LevelIdentification(levelIdentification.ChapterId, 0, 0); level != null && level != levelIdentification; level = chapter.TryGetNextLevel(level))
			{
				number++;
			}
			_numberText.text = number.ToString();
			// Commit applies the new text to the mesh.
			_numberText.Commit();
		}

		/// <summary>
		/// Shows the number of a visible level in the look of its state.
		/// </summary>
		public void UpdateState()
		{
			gameObject.SetActive(LevelStateManager.GetLevelState(mLevelIdentification).LevelState != LevelStates.Invisible);
			_numberText.color = GetStateColor();
		}

		public void SetUnaccomplishedStatus()
		{
			_numberText.color = Color.white;
		}

		public void PlayFadeIn()
		{
			Color color = GetStateColor();
			StartCoroutine(Fade(new Color(color.r, color.g, color.b, 0f), color));
		}

		public void PlayColorChange()
		{
			StartCoroutine(Fade(Color.white, GetStateColor()));
		}

		private Color GetStateColor()
		{
			bool accomplished = LevelStateManager.GetLevelState(mLevelIdentification).LevelState == LevelStates.Accomplished;
			return accomplished ? ChapterDataRetriever.GetFlagNumberIndicatorColor(mLevelIdentification) : Color.white;
		}

		private IEnumerator Fade(Color from, Color to)
		{
			// Lerps by the elapsed fraction, e.g. 0.25 into 0.5 seconds is halfway; the final
			// assignment lands exactly on the target, and a non-positive _effectTime skips the
			// loop.
			for (float time = 0f; time < _effectTime; time += Time.deltaTime)
			{
				_numberText.color = Color.Lerp(from, to, time / _effectTime);
				yield return null;
			}
			_numberText.color = to;
		}
	}
}
