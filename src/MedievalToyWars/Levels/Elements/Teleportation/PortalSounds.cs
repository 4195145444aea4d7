// The portal's sounds, kept apart because SoundController (area 12) builds later.
namespace peldador.MedievalToyWars.Levels.Elements.Teleportation
{
	public partial class Portal
	{
		partial void PlayPortalEffect()
		{
			SoundController.PlayPortalEffect();
		}

		partial void PlayPortalClose()
		{
			SoundController.PlayPortalClose();
		}
	}
}
