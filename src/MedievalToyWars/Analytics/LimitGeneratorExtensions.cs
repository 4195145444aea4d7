/*
 * Formats a LimitGenerator range as a short label: bounded limits give "initial-final" and
 * open-ended ones give "initial+".
 */
namespace peldador.MedievalToyWars.Analytics
{
    using peldador.Utils;

    public static class LimitGeneratorExtensions
    {
        #region Members

        private const string LIMIT_SEPARATOR = "-";
        private const string INFINITE_LIMIT_FINAL = "+";

        #endregion

        #region Public Methods

        public static string ToDefaultString(this LimitGenerator.Limit limit)
        {
            // E.g. initial 5 and final 10 give "5-10"; with no final value, initial 5 gives "5+".
            if (limit.FinalContainingValue.HasValue)
            {
                return limit.InitialContainingValue.ToString() + LIMIT_SEPARATOR + limit.FinalContainingValue.Value.ToString();
            }

            return limit.InitialContainingValue.ToString() + INFINITE_LIMIT_FINAL;
        }

        #endregion
    }
}
