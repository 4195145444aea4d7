namespace peldador.Cloud
{
    /// <summary>
    /// Static class for storing the game identification object.
    /// </summary>
    public static class CloudIdentification
    {
        /// <summary>
        /// Gets the game identifier.
        /// </summary>
        /// <value>The game identifier.</value>
        internal static string GameId { get; private set; }

        /// <summary>
        /// Gets the host.
        /// </summary>
        /// <value>The host.</value>
        internal static string Host { get; private set; }

        /// <summary>
        /// The _s is initialized.
        /// </summary>
        private static bool _sIsInitialized = false;

        /// <summary>
        /// Initializes this class
        /// </summary>
        /// <param name="gameId"></param>
        /// <param name="host"></param>
        public static void Initialize(string gameId, string host)
        {
            // Can be called again; later calls overwrite the values, and the flag stays true.
            GameId = gameId;
            Host = host;

            // Set last, after both values are assigned.
            _sIsInitialized = true;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is initialized.
        /// </summary>
        /// <value><c>true</c> if this instance is initialized; otherwise, <c>false</c>.</value>
        internal static bool IsInitialized { get { return _sIsInitialized; } }
    }
}
