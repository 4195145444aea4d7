/*
 * Declares a currency type that needs an explicit Initialize call.
 */
namespace peldador.NewToyWars.Finance
{
	public interface IInitializableCurrencyType
	{
		void Initialize();
	}
}
