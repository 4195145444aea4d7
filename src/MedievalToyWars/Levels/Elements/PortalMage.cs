/*
 * Drives a static enemy that carries a breakable shield and is linked to a set of portals that
 * share one tint. Awake subscribes to the Shielded state event and gives the random-time action a
 * callback that plays the idle animation. Start, OnValidate and the GroupColor setter all push the
 * tint to the portals and the child eye through UpdateColors. A first explosion strips an active
 * shield and blasts only the hat pieces. A later explosion while unshielded runs the base death
 * path, asks every portal to destroy itself and plays the dying animation.
 */
using System;
using peldador.NewToyWars;
using UnityEngine;
using peldador.MedievalToyWars.Levels.Elements.Teleportation;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Elements;
using peldador.NewToyWars.Levels.Elements.Pieces;
using peldador.Utils;
using peldador.Utils.Pause;

namespace peldador.MedievalToyWars.Levels.Elements
{
    [RequireComponent(typeof(Shielded))]
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(RandomTimeActionMaker))]
    public class PortalMage : StaticCharacter
    {
        // references
        private Animator mAnimator;
        private Shielded mShielded;
        private PortalEye mPortalEye;

        // editor elements
        [SerializeField]
        private tk2dSpriteAnimator _hatAnimator;
        [SerializeField]
        private Color _groupColor = Color.white;
        [SerializeField]
        private Portal[] _portals;

        #region Properties

        /// <summary>
        /// Setting the color repaints the portals and the eye at once, so a change at runtime needs
        /// no extra call.
        /// </summary>
        public Color GroupColor
        {
            get
            {
                return _groupColor;
            }

            set
            {
                _groupColor = value;
                UpdateColors();
            }
        }

        #endregion

        #region Unity methods

        protected override void Awake()
        {
            base.Awake();

            mAnimator = GetComponent<Animator>();
            mPortalEye = GetComponentInChildren<PortalEye>();

            mShielded = GetComponent<Shielded>();
            mShielded.OnShieldedStateChanged += OnShieldedStateChanged;

            var lRandomTimeActionMaker = GetComponent<RandomTimeActionMaker>();
            // The random-time action only starts the idle animation, once, at the level's start.
            lRandomTimeActionMaker.DoActionDelegate = PlayStartAnimation;
        }

        void Start()
        {
            UpdateColors();
        }

        void OnValidate()
        {
            UpdateColors();
        }

        #endregion
        #region Private methods

        void PlayStartAnimation()
        {
            mAnimator.Play(PortalMageAnimations.PortalMageIdle.ToString());
        }

        void OnShieldedStateChanged(Shielded shielded)
        {
            if (shielded.IsUsingShield)
            {
                // Undoes the filtering that RemoveShield ran on the pieces matching the hat or its
                // parent transform, so a broken hat can come back when the shield is raised again.
                PieceManager.UndoPiecesFiltering((piece) => piece.transform.Equals(_hatAnimator.transform.parent) || piece.gameObject.Equals(_hatAnimator.gameObject));

                _hatAnimator.Play(PortalMageHatAnimations.Shielding.ToString());

                mAnimator.Play(PortalMageAnimations.PortalMageShield.ToString());
            }
        }

        void RemoveShield(Vector3 explosionPoint, float explosionRadius)
        {
            // Only a living, shielded mage loses its shield. mShielded.RemoveShield raises
            // OnShieldedStateChanged, but that handler ignores the unshielded state, so the piece
            // blast and the idle animation here are the whole reaction to breaking.
            if (CurrentCharacterState == CharacterState.Alive && mShielded.IsUsingShield)
            {
                SoundController.PlayShieldBreakSound(this);

                mShielded.RemoveShield();

                // The explosion payload goes only to pieces that are the hat's parent transform or
                // the hat object itself, which leaves the body whole.
                PieceManager.RunPiecesFiltering((piece) =>
                {
                    return piece.transform.Equals(_hatAnimator.transform.parent) || piece.gameObject.Equals(_hatAnimator.gameObject);
                },
                PiecesHelper.CreateDefaultActionPayload(explosionPoint, explosionRadius));

                mAnimator.Play(PortalMageAnimations.PortalMageIdle.ToString());
            }
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// A shielded mage absorbs the blast: it loses only the shield and stays alive. Only a hit
        /// on an unshielded mage reaches the base death path.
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

                if (_portals != null)
                {
                    // The portals are not destroyed directly; each one is asked to destroy itself
                    // when possible.
                    _portals.ForEach((portal) => portal.DestroyWhenPossible());
                }

                mAnimator.Play(PortalMageAnimations.PortalMageDying.ToString());

                SoundController.PlayDeathSound(this);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Null portal slots are skipped. The eye is looked up here rather than through the field
        /// set in Awake, so the method also works when OnValidate calls it in the editor before
        /// Awake has run.
        /// </summary>
        public void UpdateColors()
        {
            if (_portals != null)
            {
                foreach (var lPortal in _portals)
                {
                    if (lPortal != null)
                    {
                        lPortal.Color = _groupColor;
                    }
                }
            }

            var lPortalEye = GetComponentInChildren<PortalEye>();

            if (lPortalEye != null)
            {
                lPortalEye.Color = _groupColor;
            }
        }

        #endregion
    }
}
