// The sounds of the static characters, kept apart because SoundController (area 12) builds later.
namespace peldador.MedievalToyWars.Levels.Elements
{
    public partial class Orc
    {
        partial void PlayDeathSound()
        {
            SoundController.PlayDeathSound(this);
        }
    }

    public partial class Golem
    {
        partial void PlayDeathSound()
        {
            SoundController.PlayDeathSound(this);
        }
    }

    public partial class GreyDwarf
    {
        partial void PlayDeathSound()
        {
            SoundController.PlayDeathSound(this);
        }
    }

    public partial class GreyDwarfStatue
    {
        partial void PlayDeathSound()
        {
            SoundController.PlayDeathSound(this);
        }
    }

    public partial class Gnome
    {
        partial void PlayDeathSound()
        {
            SoundController.PlayDeathSound(this);
        }
    }

    public partial class NightElfSoldier
    {
        partial void PlayDeathSound()
        {
            SoundController.PlayDeathSound(this);
        }
    }

    public partial class Goat
    {
        partial void PlayDeathSound()
        {
            SoundController.PlayDeathSound(this);
        }
    }

    public partial class Villager
    {
        partial void PlayDeathSound()
        {
            SoundController.PlayDeathSound(this);
        }

        partial void PlayShieldBreakSound()
        {
            SoundController.PlayShieldBreakSound(this);
        }
    }

    public partial class MageWithEagle
    {
        partial void PlayDeathSound()
        {
            SoundController.PlayDeathSound(this);
        }

        partial void PlayShieldBreakSound()
        {
            SoundController.PlayShieldBreakSound(this);
        }
    }
}
