/*
 * Animates the texture of the line-renderer trajectory for the selected ammunition. Awake adds a
 * TextureCollectionMaterialAnimator, and Initialize then subscribes to ammunition selection and
 * cannon aim. A selection stops any running animation, then either loads the configured frames and
 * plays them from the minimum rate, or clears the texture. Each aim moves the frame rate with shot
 * strength. OnDestroy unsubscribes through both references, so Initialize must have run first.
 */
#region Using Directives

using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Elements;
using peldador.NewToyWars.Levels.TrajectoryDrawers;
using peldador.TextureLoader;
using peldador.Utils;
using peldador.Utils.MaterialImprovements;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#endregion Using Directives

namespace peldador.MedievalToyWars.Levels
{
    /// <summary>
    /// Modifies trajectory animation.
    /// </summary>
    [RequireComponent(typeof(LineRendererTrajectoryDrawer))]
    public class TrajectoryAnimationModifier : MonoBehaviour
    {
        #region Private Fields

        private LineRendererTrajectoryDrawer mLineRendererTrajectoryDrawer;
        private TextureCollectionMaterialAnimator mMaterialAnimator;
        private BallisticLevelController mBallisticLevelController;
        private TrajectoryAnimationConfiguration? mAnimationConfiguration;
        private Cannon mCannon;

        #endregion Private Fields

        #region Private Methods

        private void Awake()
        {
            mLineRendererTrajectoryDrawer = GetComponent<LineRendererTrajectoryDrawer>();
            mMaterialAnimator = gameObject.AddComponent<TextureCollectionMaterialAnimator>();
            // Rate used until an ammunition with an animation is selected and replaces it with its
            // minimum.
            mMaterialAnimator.FramesPerSecond = 10;
        }

        #endregion Private Methods

        public void Initialize(BallisticLevelController ballisticLevelController, Cannon cannon)
        {
            mBallisticLevelController = ballisticLevelController;
            mBallisticLevelController.AmmunitionSelected += OnAmmunitionSelected;

            mCannon = cannon;
            mCannon.OnAim +=OnAim;
        }

        private void OnAim(Cannon cannon, Vector2 velocity)
        {
            // The squared speed is compared with 2.5 and 14, so these bounds are squared speeds.
            float normalizedPercentage = velocity.sqrMagnitude.GetPercentageBetween(2.5f, 14f);
            // Without an animation for the selected ammunition there is no frame rate to set.
            if (mAnimationConfiguration.HasValue)
            {
                // Mathf.Lerp clamps its factor to [0, 1]. If the percentage is 0.5, with a minimum
                // of 10 and a maximum of 30, the rate becomes 20.
                mMaterialAnimator.FramesPerSecond = Mathf.Lerp(mAnimationConfiguration.Value.MinimumFramesPerSecond, mAnimationConfiguration.Value.MaximumFramesPerSecond, normalizedPercentage);
            }
        }

        private void OnAmmunitionSelected(Type ammunitionType)
        {
            TrajectoryConfiguration trajectoryConfiguration = GameConstants.TRAJECTORY_CONFIGURATIONS[ammunitionType];

            // Stops the previous ammunition's animation before its textures and material are
            // replaced.
            if (mMaterialAnimator.IsAnimationRunning)
            {
                mMaterialAnimator.Stop();
            }

            if (trajectoryConfiguration.HasAnimation)
            {
                // Kept so that OnAim has a frame-rate range to interpolate.
                mAnimationConfiguration = trajectoryConfiguration.AnimationConfiguration;

                List<Texture> textures = new List<Texture>();
                // Textures are loaded in frame order, so index i of the array plays as frame i.
                foreach(var textureName in mAnimationConfiguration.Value.GetTexturesNames())
                {
                    var currentTexture = TextureLoaderManager.GetTexture<Texture>(textureName);
                    textures.Add(currentTexture);
                }

                mMaterialAnimator.TargetMaterial = mLineRendererTrajectoryDrawer.Material;
                mMaterialAnimator.Textures = textures.ToArray();
                // Starts at the weakest-aim rate; the next aim adjusts it.
                mMaterialAnimator.FramesPerSecond = mAnimationConfiguration.Value.MinimumFramesPerSecond;
                mMaterialAnimator.Play();
            }
            else
            {
                // Clearing the configuration makes OnAim leave the frame rate alone for this
                // ammunition.
                mAnimationConfiguration = null;
                // Removes the last frame texture left on the material.
                mLineRendererTrajectoryDrawer.Material.mainTexture = null;
            }
        }

        private void OnDestroy()
        {
            mBallisticLevelController.AmmunitionSelected -= OnAmmunitionSelected;
            mCannon.OnAim -= OnAim;
        }
    }
}
