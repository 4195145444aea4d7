/*
 * Evaluator whose Evaluate always returns false, with an empty constructor.
 */
namespace peldador.MedievalToyWars.Finance
{
    using peldador.NewToyWars.Finance;

    public class WebEvaluator : IEvaluator
    {
        public WebEvaluator()
        {
        }

        public bool Evaluate()
        {
            return false;
        }
    }
}
