/*
 * Holds a character's shield flag and announces each change through OnShieldedStateChanged.
 * UseShield turns the shield on only for a living, unshielded character, and only if
 * CanUseShieldDelegate is unset or returns true. RemoveShield turns it off only for a living,
 * shielded character. The enemy classes subscribe to the event to play their shield animations and
 * restore pieces.
 */
using peldador.NewToyWars.Levels.Elements;
using peldador.NewToyWars;
using UnityEngine;
namespace peldador.MedievalToyWars.Levels.Elements
{
    [RequireComponent(typeof(Character))]
    [DisallowMultipleComponent]
    public class Shielded : MonoBehaviour
    {
        private Character mCharacter;

        /// <summary>
        /// Optional gate for UseShield; when it is null the shield is always allowed.
        /// </summary>
        public delegate bool CanUseShieldHandler();
        public CanUseShieldHandler CanUseShieldDelegate { get; set; }

        private bool _mIsUsingShield;
        public bool IsUsingShield
        {
            get
            {
                return _mIsUsingShield;
            }
        }
        
        #region Delegates

        public delegate void ShieldedHandler(Shielded shielded);
        public event ShieldedHandler OnShieldedStateChanged;

        #endregion
        
        void Awake()
        {
            mCharacter = GetComponent<Character>();

            _mIsUsingShield = false;
        }

        public void UseShield()
        {
            if (mCharacter.CurrentCharacterState == CharacterState.Alive && !IsUsingShield)
            {
                if (CanUseShieldDelegate == null || CanUseShieldDelegate())
                {
                    _mIsUsingShield = true;

                    // Raised only on a real change, since a repeat call on an already shielded
                    // character returns early.
                    OnShieldedStateChanged(this);
                }
            }
        }

        /// <summary>
        /// Removes the Shield from the character
        /// </summary>
        public void RemoveShield()
        {
            if (mCharacter.CurrentCharacterState == CharacterState.Alive && IsUsingShield)
            {
                _mIsUsingShield = false;

                OnShieldedStateChanged(this);
            }
        }
    }
}
