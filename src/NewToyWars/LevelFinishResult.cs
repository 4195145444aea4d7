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
		DidntNeedToUpgrade,
		// Completed actions run only after a win, and each of these names its first accomplishment.
		FirstTime = Accomplish,
		Victory = Accomplish,
		Win = Accomplish
	}
}
