using peldador.NewToyWars.Levels.Elements;

namespace peldador.NewToyWars.Levels
{
	/// <summary>
	/// Gives the cannon its next shell; subclasses say how it is made.
	/// </summary>
	public abstract class BaseAmmunitionGenerator
	{
		public Ammunition CreateAmmunition()
		{
			return CustomizedCreateAmmunition();
		}

		protected abstract Ammunition CustomizedCreateAmmunition();
	}
}
