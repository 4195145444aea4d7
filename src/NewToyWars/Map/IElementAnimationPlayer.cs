/*
 * Plays typed animations on a map element keyed by a comparable identification. It offers a
 * preparing step, a play call that returns a bool, and a duration query for each animation.
 */
using System;

namespace peldador.NewToyWars.Map
{
    public interface IElementAnimationPlayer<TAnimationType, TIdentification> where TIdentification : IComparable<TIdentification>
    {  
        TIdentification Identification { get; }

        //General.
        void PrepareForPlayingMapElementAnimation(TAnimationType firstAnimation);        

        //Player
        bool PlayMapElementAnimation(TAnimationType animation, Action dropHangUpHandler, int remainingNumberOfActions);
        float GetMapElementPlayTime(TAnimationType animation);
    }
}
