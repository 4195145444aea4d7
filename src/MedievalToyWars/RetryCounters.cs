/*
 * Gives the game one shared retry counter keyed by level, built by the static initializer before
 * the class is first used. It holds two named counters, one for the tutorial and one for
 * consumable advertising, and both are created with the same limit of 3.
 */
using peldador.NewToyWars;
using peldador.NewToyWars.Levels.Identification;

namespace peldador.MedievalToyWars
{
    /// <summary>
    /// The game's retry counters, created with their limits.
    /// </summary>
    public static class RetryCounters
    {
        private const string RETRIES_TO_SHOW_TUTORIAL_COUNTER = "RETRIES_TO_SHOW_TUTORIAL_COUNTER";
        private const string CONSUMABLE_ADVERTISING_COUNTER = "CONSUMABLE_ADVERTISING_COUNTER";

        private const int RETRIES_LIMIT = 3;

        public static readonly RetryCounter<LevelIdentification> LevelRetryCounter = CreateLevelRetryCounter();

        private static RetryCounter<LevelIdentification> CreateLevelRetryCounter()
        {
            var retryCounter = new RetryCounter<LevelIdentification>();
            retryCounter.CreateCounter(RETRIES_TO_SHOW_TUTORIAL_COUNTER, RETRIES_LIMIT);
            retryCounter.CreateCounter(CONSUMABLE_ADVERTISING_COUNTER, RETRIES_LIMIT);
            return retryCounter;
        }
    }
}
