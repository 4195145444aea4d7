using UnityEngine;
using peldador.Utils.Persistence;
using peldador.Utils.Security;
using peldador.NewToyWars.Serializables;

namespace peldador.NewToyWars
{
    /// <summary>
    /// Holds the single persistence manager used by SaveManager.
    /// </summary>
    public static class PersistenceBridge
    {
        private static PersistenceManager _sPersistenceManagerInstance = null;

        /// <summary>
        /// The persistence manager shared in the game.
        /// </summary>
        public static PersistenceManager PersistenceManager
        {
            // This is null until Initialize runs. Every SaveManager call goes through it.
            get { return _sPersistenceManagerInstance; }
        }
        /// <summary>
        /// Initializes the Persistence Manager shared in the game.
        /// </summary>
        /// <param name="key">Key to the security algorithm.</param>
        /// <param name="vector">Vector to the security algorithm.</param>
        /// <param name="salt">Salt to the security algorithm.</param>
        public static void Initialize(string key, string vector, string salt)
        {
            // Each call replaces the shared instance. Data is processed through the symmetric
            // crypto processor before it reaches the Unity file interface.
            _sPersistenceManagerInstance = new BufferedPersistenceManager(new DefaultUnityPersistenceFileInterface(),
                new SafePersistenceManagerPostProcessor(new SymmetricCryptoProcessor(key, vector), true));
        }
    }
}
