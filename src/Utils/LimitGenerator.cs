namespace peldador.Utils
{
    public class LimitGenerator
    {
        /// <summary>
        /// A range of values from InitialContainingValue to FinalContainingValue, both included; no
        /// final value means no upper end.
        /// </summary>
        public class Limit
        {
            public int InitialContainingValue;
            public int? FinalContainingValue;
        }
    }
}
