using System;

namespace peldador.NewToyWars
{
	/// <summary>
	/// How a finished level affected the saved stars.
	/// </summary>
	[Serializable]
	public enum LevelFinishResult
	{
		Accomplish,
		UpgradeInStars,
		DidntNeedToUpgrade
	}
}
