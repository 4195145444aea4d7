using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements
{
    /// <summary>
    /// A mage with an eagle; its shield absorbs a blast.
    /// </summary>
    [RequireComponent(typeof(Shielded))]
    public partial class MageWithEagle : StaticCharacter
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
                PlayShieldBreakSound();

                mShielded.RemoveShield();
            }
            else
            {
                base.OnExplode(point, radius);

                PlayDeathSound();
            }
        }

        /// <summary>
        /// In CharacterSounds.cs, once SoundController builds.
        /// </summary>
        partial void PlayDeathSound();

        partial void PlayShieldBreakSound();
    }
}
