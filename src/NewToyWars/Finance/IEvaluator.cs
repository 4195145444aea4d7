/*
 * Declares a parameterless check that reports true or false.
 */
namespace peldador.NewToyWars.Finance
{
	public interface IEvaluator
	{
		bool Evaluate();
	}
}
