/*
 * When an ammunition is selected, sets the trajectory drawer's starting width from that
 * ammunition's configuration. Initialize must run to subscribe, and OnDestroy then unsubscribes.
 * TexturedLineRendererTrajectoryDrawer divides its texture tiling by StartingWidth. With
 * ParaboleSize 6, a factor of 1 and a width of 0.5, the texture repeats 12 times.
 */
#region Using Directives

using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.TrajectoryDrawers;
using System;
using UnityEngine;

#endregion Using Directives

namespace peldador.MedievalToyWars.Levels
{
    #region Using Directives
    

    #endregion Using Directives

    //2013-04-05 fix #730.1: Ajustar trajeto da bomba e convenção nos demos e nas bombas.

    /// <summary>
    /// Modifies trajectory size.
    /// </summary>
    [DisallowMultipleComponent]
    [RequireComponent(typeof(LineRendererTrajectoryDrawer))]
    public class TrajectorySizeModifier : MonoBehaviour
    {
        #region Private Fields

        private BallisticLevelController mBallisticLevelController;
        private LineRendererTrajectoryDrawer mLineRendererTrajectoryDrawer;

        #endregion Private Fields

        #region Private Methods

        private void Awake()
        {
            mLineRendererTrajectoryDrawer = GetComponent<LineRendererTrajectoryDrawer>();
        }

        #endregion Private Methods

        public void Initialize(BallisticLevelController ballisticLevelController)
        {
            mBallisticLevelController = ballisticLevelController;
            mBallisticLevelController.AmmunitionSelected += OnAmmunitionSelected;
        }

        private void OnAmmunitionSelected(Type ammunitionType)
        {
            // Width changes only on selection. Aiming does not resize the line.
            mLineRendererTrajectoryDrawer.StartingWidth = GameConstants.TRAJECTORY_CONFIGURATIONS[ammunitionType].StartingSize;
        }

        void OnDestroy()
        {
            // Needs Initialize to have run, since mBallisticLevelController is dereferenced.
            mBallisticLevelController.AmmunitionSelected -= OnAmmunitionSelected;
        }
    }
}
