using System;
using peldador.NewToyWars.Levels.Identification;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// The video-locked level to unlock with gems, and what runs on close (true when unlocked).
	/// </summary>
	public class InsuficientVideosToUnlockLevelDatapack
	{
		public InsuficientVideosToUnlockLevelDatapack(LevelIdentification levelIdentification, Action<bool> onClose)
		{
			LevelIdentification = levelIdentification;
			OnClose = onClose;
		}

		public LevelIdentification LevelIdentification { get; private set; }

		public Action<bool> OnClose { get; private set; }
	}
}
