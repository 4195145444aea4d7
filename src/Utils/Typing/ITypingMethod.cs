/*
 * Types one character or a whole string.
 */
using System;

namespace peldador.Utils.Typing
{
    public interface ITypingMethod
    {
        void Type(char charToType);
        void TypeAllString(string stringToType);
    }
}
