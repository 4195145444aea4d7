/*
 * Enumerates twenty-three view identifiers. Implicit values run from GuiMapView at 0 to
 * ConsumablesVideoOfferView at 22, so new views belong at the end if stored numbers must stay
 * valid.
 */
using System;

namespace peldador.MedievalToyWars
{
	[Serializable]
	public enum ViewsNames
	{
		GuiMapView, 
		HudGameplayView, 
		PauseView, 
		SettingsView, 
		StoreView, 
		PopupView,
		TutorialView,
		DiamondRewardView,
		ChapterUnlockView,
		MineUnlockView,
		ConsumableAdvertisingView,
		KingChatView,
		VideoOfferView,
		VideoRewardView,
		ChapterCompletedView,
		ChapterAdvertisingView,
		SkinUnlockView,
		KingChatWithImageView,
		CreditsView,
		SaleView,
		LevelEndedView,
		InsuficientVideosToUnlockLevelView,
		ConsumablesVideoOfferView
	}
}
