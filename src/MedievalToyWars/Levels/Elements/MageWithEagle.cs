/*
 * Lets the mage take one blast while shielded. An explosion then only plays the break sound and
 * removes the shield, skipping the base explosion handling. The base handling and the death sound
 * run only when no shield is up. The required Shielded component is fetched and subscribed to in
 * Awake.
 */
using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements
{
    /// <summary>
    /// A mage with an eagle; its shield absorbs a blast.
    /// </summary>
    [RequireComponent(typeof(Shielded))]
    public class MageWithEagle : StaticCharacter
    {
        private Shielded mShielded;

        protected override void Awake()
        {
            base.Awake();

            mShielded = GetComponent<Shielded>();
            mShielded.OnShieldedStateChanged += OnShieldedStateChanged;
        }

        void OnShieldedStateChanged(Shielded shielded)
        {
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

                SoundController.PlayDeathSound(this);
            }
        }
    }
}
