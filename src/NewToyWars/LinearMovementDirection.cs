/*
 * Chooses a vertical or horizontal axis for linear movement.
 */
using System;

namespace peldador.NewToyWars
{
    [Serializable]
    public enum LinearMovementDirection
    {
        Vertical,
        Horizontal
    }
}
