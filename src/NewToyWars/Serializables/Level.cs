/*
 * Defines one level as a scriptable asset. It holds the ammunition the cannon fires, in order, and
 * the actions to run when the level starts and when it completes. Other code reads these arrays
 * through read-only properties.
 */
namespace peldador.NewToyWars.Serializables
{
    using Actions;
    using FullInspector;
    using Levels.Elements;
    using UnityEngine;

    public class Level : BaseScriptableObject
    {
        /// <summary>
        /// The level's rounds, in the order the cannon fires them.
        /// </summary>
        [SerializeField]
        private Ammunition[] _ammunitionsQueue;
        /// <summary>
        /// The elements are interface-typed, so each entry can be any implementation of the action
        /// interface.
        /// </summary>
        [SerializeField]
        private ILevelStartedAction[] _onLevelStartedActions;
        [SerializeField]
        private ILevelCompletedAction[] _onLevelCompletedActions;

        [HideInInspector]
        public ILevelStartedAction[] OnLevelStartedActions { get { return _onLevelStartedActions; } }
        [HideInInspector]
        public ILevelCompletedAction[] OnLevelCompletedActions { get { return _onLevelCompletedActions; } }
        [HideInInspector]
        public Ammunition[] AmmunitionsQueue { get { return _ammunitionsQueue; } }
    }
}
