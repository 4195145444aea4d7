/*
 * Tints the aiming trajectory by shot strength. Initialize subscribes to the cannon's aim event.
 * On each aim, the squared launch speed is mapped between 2.5 and 14, the same bounds
 * TrajectoryAnimationModifier uses, so the colors change in step with the animation rate. That
 * value blends each end of the line between its MIN and MAX color constants.
 */
#region Using Directives

using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Elements;
using peldador.NewToyWars.Levels.TrajectoryDrawers;
using peldador.Utils;
using UnityEngine;

#endregion Using Directives

namespace peldador.MedievalToyWars.Levels
{
    /// <summary>
    /// Modifies trajectory colors.
    /// </summary>
    [DisallowMultipleComponent]
    [RequireComponent(typeof(LineRendererTrajectoryDrawer))]
    public class TrajectoryColorModifier : MonoBehaviour
    {        
        #region Private Fields

        private LineRendererTrajectoryDrawer mLineRendererTrajectoryDrawer;
        private Cannon mCannon;

        #endregion Private Fields

        #region Private Methods

        private void Awake()
        {
            mLineRendererTrajectoryDrawer = GetComponent<LineRendererTrajectoryDrawer>();
        }

        #endregion Private Methods

        public void Initialize(Cannon cannon)
        {
            mCannon = cannon;
            mCannon.OnAim += OnAim;
        }

        private void OnAim(Cannon cannon, Vector2 velocity)
        {
            // At the low bound the MIN colors apply, at the high bound the MAX colors.
            float normalizedPercentage = velocity.sqrMagnitude.GetPercentageBetween(2.5f, 14f);
            // Color.Lerp clamps the factor, so colors never pass the MIN or MAX constants.
            Color startingColor = Color.Lerp(GameConstants.STARTING_COLOR_AVAILABLE_LINE_RENDERER_TRAJECTORY_MIN, GameConstants.STARTING_COLOR_AVAILABLE_LINE_RENDERER_TRAJECTORY_MAX, normalizedPercentage);
            Color endingColor = Color.Lerp(GameConstants.ENDING_COLOR_AVAILABLE_LINE_RENDERER_TRAJECTORY_MIN, GameConstants.ENDING_COLOR_AVAILABLE_LINE_RENDERER_TRAJECTORY_MAX, normalizedPercentage);

            // Only the colors for the available-shot state are changed here.
            mLineRendererTrajectoryDrawer.StartColorAvailable = startingColor;
            mLineRendererTrajectoryDrawer.EndColorAvailable = endingColor;
        }

        private void OnDestroy()
        {
            // Needs Initialize to have run, since mCannon is dereferenced.
            mCannon.OnAim -= OnAim;
        }
    }
}
