/*
 * Data pack carrying a ballistic level controller for the gameplay HUD; it only stores the
 * reference passed to its constructor.
 */
using peldador.MedievalToyWars.Levels;

namespace peldador.MedievalToyWars.Views
{
	public class HudGameplayDatapack
	{
		BallisticLevelController _mBallisticLevelController;
		
		public HudGameplayDatapack(BallisticLevelController ballisticLevelController)
		{
			_mBallisticLevelController = ballisticLevelController;
		}
		
		public BallisticLevelController BallisticLevelController
		{
			get { return _mBallisticLevelController; }
		}

	}
}
