/*
 * Pooled visual effect that, when run through its base effect, plays the tk2d clip named after
 * ArcaneEffects.ArcaneNormal on the animator cached in Awake.
 */
namespace peldador.MedievalToyWars.Effects
{
    using peldador.NewToyWars.Effects;
    using peldador.Utils;
    using UnityEngine;

    [PoolElementDescriptor("Prefabs/Effects/Arcane", 5)]
    [RequireComponent(typeof(tk2dSpriteAnimator))]
    public class ArcaneEffect : BaseEffect
    {
        private tk2dSpriteAnimator mSpriteAnimator;

        void Awake()
        {
            mSpriteAnimator = GetComponent<tk2dSpriteAnimator>();
        }

        protected override void CustomizedRun()
        {
            mSpriteAnimator.Play(ArcaneEffects.ArcaneNormal.ToString());
        }
    }
}
