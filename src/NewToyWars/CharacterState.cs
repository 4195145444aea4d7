/*
 * Marks a character as alive or dead; Alive is the default zero value.
 */
using System;

namespace peldador.NewToyWars
{
    [Serializable]
    public enum CharacterState
    {
        Alive,
        Dead
    }
}
