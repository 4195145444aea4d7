#region Using Directives

using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.TrajectoryDrawers;
using System;
using UnityEngine;

#endregion Using Directives

namespace peldador.MedievalToyWars.Levels.TrajectoryDrawers
{
    /// <summary>
    /// Improvement for <see cref="LineRendererTrajectoryDrawer"/> by making texture more fixed.
    /// </summary>
    public class TexturedLineRendererTrajectoryDrawer : LineRendererTrajectoryDrawer
    {
        #region Private Fields

        private BallisticLevelController mBallisticLevelController;
        private float mCorrectionFactor = 1;

        #endregion Private Fields

        public void Initialize(BallisticLevelController ballisticLevelController)
        {
            mBallisticLevelController = ballisticLevelController;
            mBallisticLevelController.AmmunitionSelected += OnAmmunitionSelected;
        }

        private void OnAmmunitionSelected(Type ammunitionType)
        {
            // An ammunition without an animation takes the plain factor of 1.
            TrajectoryConfiguration trajectoryConfiguration = GameConstants.TRAJECTORY_CONFIGURATIONS[ammunitionType];
            mCorrectionFactor = trajectoryConfiguration.HasAnimation ? trajectoryConfiguration.AnimationConfiguration.CorrectionFactor : 1;
        }

        public override void Draw(TrajectoryPayload trajectoryPayload, bool canShoot)
        {
            base.Draw(trajectoryPayload, canShoot);

            // Scales the texture along the line by the parabola size times the correction factor,
            // divided by the width, so texture tiles keep their proportions. For example, a size
            // of 4, a factor of 1 and a width of 0.5 repeat the texture 8 times.
            if (LineRenderer.material.mainTexture != null)
            {
                //2013-07-08 fix #804: O trajeto fica estranho com a balista em determinada posição.
                //2013-07-08 fix #805: Trajeto textura estica E afina!
                LineRenderer.material.mainTextureScale = new Vector2(trajectoryPayload.ParaboleSize * mCorrectionFactor / StartingWidth, 1);
            }
        }

        void OnDestroy()
        {
            mBallisticLevelController.AmmunitionSelected -= OnAmmunitionSelected;
        }
    }
}
