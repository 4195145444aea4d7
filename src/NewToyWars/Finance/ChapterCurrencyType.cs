using System;
using UnityEngine;

namespace peldador.NewToyWars.Finance
{
	/// <summary>
	/// The currency that the levels of one chapter earn.
	/// </summary>
	[Serializable]
	public class ChapterCurrencyType : BaseCurrencyType
	{
		[SerializeField]
		private int _chapterId;

		public int ChapterId
		{
			get { return _chapterId; }
		}
	}
}
