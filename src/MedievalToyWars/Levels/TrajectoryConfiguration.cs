/*
 * Holds one ammunition's trajectory settings: a starting line width and an optional animation
 * configuration. Modifiers and drawers look it up by ammunition type in
 * GameConstants.TRAJECTORY_CONFIGURATIONS.
 */
using UnityEngine;

namespace peldador.MedievalToyWars.Levels
{
    public struct TrajectoryConfiguration
    {
        #region Public Properties

        public float StartingSize { get { return _mStartingSize; } }
        /// <summary>
        /// Check this before reading AnimationConfiguration.
        /// </summary>
        public bool HasAnimation { get { return _mAnimationConfiguration != null; } }
        /// <summary>
        /// Reading Value of an empty nullable throws InvalidOperationException.
        /// </summary>
        public TrajectoryAnimationConfiguration AnimationConfiguration { get { return _mAnimationConfiguration.Value; } }

        #endregion Public Properties        

        #region Private Fields

        private float _mStartingSize;
        private TrajectoryAnimationConfiguration? _mAnimationConfiguration;

        #endregion Private Fields

        #region Public Constructors

        public TrajectoryConfiguration(float startingSize, TrajectoryAnimationConfiguration? animationConfiguration)
        {
            _mStartingSize = startingSize;
            _mAnimationConfiguration = animationConfiguration;
        }

        /// <summary>
        /// For trajectories drawn without an animated texture.
        /// </summary>
        public TrajectoryConfiguration(float startingSize) : this(startingSize, null)
        {
        }

        #endregion Public Constructors
    }
}
