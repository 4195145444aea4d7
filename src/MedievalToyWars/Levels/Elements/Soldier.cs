/*
 * Drives a static enemy whose shield is a separate child object. The shield root starts hidden.
 * When Shielded reports the shield going up, the root is shown, its earlier piece filtering is
 * undone and the shield animation plays. A first explosion on a shielded soldier blasts only the
 * shield root's pieces and returns him to idle. An explosion while unshielded runs the base death
 * path with the dying animation and sound.
 */
using System;
using peldador.NewToyWars.Levels.Elements;
using peldador.NewToyWars.Levels.Elements.Pieces;
using peldador.Utils;
using peldador.NewToyWars;
using UnityEngine;
namespace peldador.MedievalToyWars.Levels.Elements
{
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(Shielded))]
    [RequireComponent(typeof(RandomTimeActionMaker))]
    public class Soldier : StaticCharacter
    {
        // references
        private Animator mAnimator;
        private Shielded mShielded;

        [SerializeField]
        private GameObject _shieldRoot;

        protected override void Awake()
        {
            base.Awake();

            mAnimator = GetComponent<Animator>();

            // Stays hidden until the first UseShield, when OnShieldedStateChanged activates it.
            _shieldRoot.SetActive(false);
            mShielded = GetComponent<Shielded>();
            mShielded.OnShieldedStateChanged += OnShieldedStateChanged;

            var lRandomTimeActionMaker = GetComponent<RandomTimeActionMaker>();
            lRandomTimeActionMaker.DoActionDelegate = PlayStartAnimation;
        }

        void PlayStartAnimation()
        {
            mAnimator.Play(SoldierAnimations.SoldierIdle.ToString());
        }

        void OnShieldedStateChanged(Shielded shielded)
        {
            if (shielded.IsUsingShield)
            {
                if (!_shieldRoot.activeSelf)
                {
                    _shieldRoot.SetActive(true);
                }

                // Reverses the filtering that RemoveShield applied to the shield root's pieces, so
                // the shield can be raised again after being broken.
                PieceManager.UndoPiecesFiltering((piece) => piece.gameObject.Equals(_shieldRoot));

                mAnimator.Play(SoldierAnimations.SoldierShield.ToString());
            }
        }

        void RemoveShield(Vector3 explosionPoint, float explosionRadius)
        {
            // The Shielded event raised below is ignored for the unshielded state, so all the
            // visual work of breaking the shield happens here.
            if (CurrentCharacterState == CharacterState.Alive && mShielded.IsUsingShield)
            {
                SoundController.PlayShieldBreakSound(this);

                mShielded.RemoveShield();

                PieceManager.RunPiecesFiltering((piece) =>
                {
                    return piece.gameObject.Equals(_shieldRoot);
                },
                PiecesHelper.CreateDefaultActionPayload(explosionPoint, explosionRadius));

                mAnimator.Play(SoldierAnimations.SoldierIdle.ToString());
            }
        }

        /// <summary>
        /// The shield absorbs one blast and the soldier survives it.
        /// </summary>
        protected override void OnExplode(Vector3 point, float radius)
        {
            if (mShielded.IsUsingShield)
            {
                RemoveShield(point, radius);
            }
            else
            {
                base.OnExplode(point, radius);

                mAnimator.Play(SoldierAnimations.SoldierDying.ToString());

                SoundController.PlayDeathSound(this);
            }
        }
    }
}
