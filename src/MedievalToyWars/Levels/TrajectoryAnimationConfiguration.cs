/*
 * Describes the animated texture of one ammunition's trajectory. It holds a frame-rate range, a
 * frame count, a texture scale correction factor, and the rule for naming frame textures.
 * TrajectoryAnimationModifier loads the textures named by GetTexturesNames and moves the frame
 * rate between the minimum and maximum as the aim changes. TexturedLineRendererTrajectoryDrawer
 * multiplies its texture scale by CorrectionFactor.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion Using Directives

namespace peldador.MedievalToyWars.Levels
{
    public struct TrajectoryAnimationConfiguration
    {
        #region Public Fields

        //Don't forget to rename in TextureLoader.xml!
        #region Private Fields

        private const string TRAJECTORY_ANIMATION_PREFIX = "Trajectory{0}_{1:D2}";

        #endregion Private Fields

        #endregion Public Fields

        #region Public Properties

        /// <summary>
        /// Lower end of the frame rate, used at the weakest aim and when playback starts.
        /// </summary>
        public float MinimumFramesPerSecond { get { return _mMinimumFramesPerSecond; } }        
        public float MaximumFramesPerSecond { get { return _mMaximumFramesPerSecond; } }        
        /// <summary>
        /// Number of textures GetTexturesNames yields, indexed from 0.
        /// </summary>
        public int NumberOfFrames { get { return _mNumberOfFrames; } }        
        /// <summary>
        /// Multiplies the texture tiling along the line in TexturedLineRendererTrajectoryDrawer.
        /// </summary>
        public float CorrectionFactor { get { return _mCorrectionFactor; } }

        #endregion Public Properties

        #region Private Fields

        private float _mMinimumFramesPerSecond;
        private float _mMaximumFramesPerSecond;
        private int _mNumberOfFrames;
        private float _mCorrectionFactor;

        /// <summary>
        /// Formatted into each texture name through its ToString().
        /// </summary>
        private Type mAmmunitionType;

        #endregion Private Fields

        #region Public Constructors

        public TrajectoryAnimationConfiguration(Type ammunitionType, float minimumFramesPerSecond, float maximumFramesPerSecond, int numberOfFrames, float correctionFactor)
        {
            mAmmunitionType = ammunitionType;
            _mMinimumFramesPerSecond = minimumFramesPerSecond;
            _mMaximumFramesPerSecond = maximumFramesPerSecond;
            _mNumberOfFrames = numberOfFrames;
            _mCorrectionFactor = correctionFactor;
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Lazy iterator: names are built only as they are enumerated, and a count of zero or less
        /// yields nothing.
        /// </summary>
        public IEnumerable<string> GetTexturesNames()
        {
            for (int i = 0; i < NumberOfFrames; i++)
            {
                yield return GetTextureName(i);
            }
        }

        public string GetTextureName(int frameIndex)
        {
            // {0} takes the Type's ToString(), its full name with namespace. D2 pads the index to
            // at least two digits, so frame 3 becomes "_03" and frame 123 stays "_123".
            return string.Format(TRAJECTORY_ANIMATION_PREFIX, mAmmunitionType, frameIndex);
        }

        #endregion Public Methods
    }
}
