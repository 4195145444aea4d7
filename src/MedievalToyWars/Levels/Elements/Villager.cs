/*
 * A villager whose shield absorbs one blast. While shielded, an explosion plays the break sound
 * and removes the shield instead of calling the base handling. Unshielded, it runs the base
 * handling, then the dying animation and the death sound.
 */
using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements
{
    /// <summary>
    /// A villager; its shield absorbs a blast. Killing one loses the level.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(Shielded))]
    public class Villager : StaticCharacter
    {
        private Animator mAnimator;
        private Shielded mShielded;

        protected override void Awake()
        {
            base.Awake();

            mAnimator = GetComponent<Animator>();
            mShielded = GetComponent<Shielded>();
            mShielded.OnShieldedStateChanged += OnShieldedStateChanged;
        }

        void OnShieldedStateChanged(Shielded shielded)
        {
            // Animator states are played by their VillagerAnimations names, so each enum name must
            // match a state in the controller.
            mAnimator.Play((shielded.IsUsingShield ? VillagerAnimations.VillagerShield : VillagerAnimations.VillagerIdle).ToString());
        }

        protected override void OnExplode(Vector3 point, float radius)
        {
            if (mShielded.IsUsingShield)
            {
                SoundController.PlayShieldBreakSound(this);

                mShielded.RemoveShield();
            }
            else
            {
                base.OnExplode(point, radius);

                mAnimator.Play(VillagerAnimations.VillagerDying.ToString());

                SoundController.PlayDeathSound(this);
            }
        }
    }
}
