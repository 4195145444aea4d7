/*
 * Immutable carrier passed to the chapter advertising view as its data pack. It fixes which
 * chapter to advertise, where the sale request came from, and which text type picks the localized
 * message.
 */
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Store;

namespace peldador.MedievalToyWars.Views
{
	public class ChapterAdvertisingDatapack
	{
		
		LevelIdentification _mLevelConstraint;
		SellChapterIntent _mSellChapterIntent;
		CampaignAdvertisingTextType _mTextType;
		
		public ChapterAdvertisingDatapack(LevelIdentification levelConstraint, SellChapterIntent sellChapterIntent, CampaignAdvertisingTextType textType)
		{
			_mLevelConstraint = levelConstraint;
			_mSellChapterIntent = sellChapterIntent;
			_mTextType = textType;
		}

		/// <summary>
		/// The view uses this level twice: as the key into the buyable chapters and to build the
		/// message key.
		/// </summary>
		public LevelIdentification LevelConstraint 
		{
			get { return _mLevelConstraint;}
		}
		
		/// <summary>
		/// Where the chapter's sale was asked for (store, another campaign's offer, gate).
		/// </summary>
		public SellChapterIntent SellIntent
		{
			get {return _mSellChapterIntent; }
		}
		
		public CampaignAdvertisingTextType TextType
		{
			get {return _mTextType; }
		}
	}
}
