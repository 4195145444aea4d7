/*
 * Data pack for the chapter unlock view: the chapter to announce and an optional action that the
 * view runs when its removal effect starts.
 */
using System;
using peldador.NewToyWars.Levels.Identification;

namespace peldador.MedievalToyWars.Views
{
	public class ChapterUnlockDatapack
	{
		LevelIdentification _mLevelConstraint;
		Action _mOnCloseAction;
		
		public ChapterUnlockDatapack(LevelIdentification levelConstraint, Action onCloseAction)
		{
			_mLevelConstraint = levelConstraint;
			_mOnCloseAction = onCloseAction;
		}

		public LevelIdentification LevelConstraint 
		{
			get {return _mLevelConstraint;}
		}
		
		public Action OnCloseAction
		{
			get {return _mOnCloseAction;}
		}
	}
}
