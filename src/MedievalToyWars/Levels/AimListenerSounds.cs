// The cannon's sounds, kept apart because SoundController (area 12) builds later.
using peldador.NewToyWars.Levels.Elements;

namespace peldador.MedievalToyWars.Levels
{
	public partial class AimListener
	{
		partial void PlayStartAimingSound()
		{
			SoundController.PlayCannonStartAiming(PoolAmmunitionGenerator.AmmunitionToGenerate);
		}

		partial void PlayShotSound(Ammunition ammunition)
		{
			SoundController.PlayCannonShot(ammunition);
		}
	}
}
