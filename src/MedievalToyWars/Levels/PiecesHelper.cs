/*
 * Builds the default randomized payload applied to pieces hit around a point, with force and the
 * other explosion values scaled by the radius.
 */
#region Using Directives

using peldador.NewToyWars.Levels;
using UnityEngine;

#endregion Using Directives

namespace peldador.MedievalToyWars.Levels
{
    #region Using Directives

    

    #endregion Using Directives

    //2013-04-07 fix #754.1: Inconsistência na identificação de blocos
    /// <summary>
    /// Helper class used for setting useful Pieces informations.
    /// </summary>
    public static class PiecesHelper
    {
        public static PieceActionPayload CreateDefaultActionPayload(Vector3 point, float radius)
        {
            // Random.Range with floats includes both ends, so the spin on Z lies in [-50, 50].
            float randomZ = Random.Range(-50f, 50f);
            float randomForce = Random.Range(1.2f, 1.2f + 4 * radius);
            // Worked example for radius 0.5: force in [1.2, 3.2], third explosion argument 9.5,
            // fourth 0.6.
            PieceActionPayload pieceActionPayload = new PieceActionPayload(0.5f, new Vector3(0, 0, randomZ),
                new ExplosionData(randomForce, point, 10 - radius, 0.1f + radius, ForceMode.VelocityChange));

            return pieceActionPayload;
        }
    }
}
