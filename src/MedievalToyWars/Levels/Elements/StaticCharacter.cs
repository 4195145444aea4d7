/*
 * Base for enemies that stay in place and die by explosion. Awake subscribes to the
 * ExplosionReceiver and caches the PieceManager. Each explosion that reaches a living character
 * calls the overridable OnExplode. Its base version disables the collider, blasts all pieces from
 * the explosion point, removes a mirrored X scale when FixScaleOnExplode allows, moves the object
 * to z 8.3 and calls Die. Subclasses that absorb a hit override OnExplode and skip the base call
 * in that case.
 */
using peldador.NewToyWars.Levels.Elements;
using peldador.NewToyWars;
using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements
{
    [RequireComponent(typeof(PieceManager))]
    [RequireComponent(typeof(DestroyWhenFall))]
    [RequireComponent(typeof(BoxCollider))]
    [RequireComponent(typeof(ExplosionReceiver))]
    public abstract class StaticCharacter : Character
    {
        protected PieceManager PieceManager
        {
            get
            {
                return _mPieceManager;
            }
        }

        private PieceManager _mPieceManager;

        /// <summary>
        /// A subclass overrides this to false to keep a mirrored X scale when it explodes.
        /// </summary>
        protected virtual bool FixScaleOnExplode
        {
            get
            {
                return true;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            var lReceiver = GetComponent<ExplosionReceiver>();
            lReceiver.OnExplosionReceived += OnExplosionReceived;
            _mPieceManager = GetComponent<PieceManager>();
        }

        void OnExplosionReceived(Vector3 point, float radius)
        {
            // Explosions that arrive after death are ignored, so OnExplode runs at most once while
            // the character is Alive.
            if (CurrentCharacterState == CharacterState.Alive)
            {
                OnExplode(point, radius);
            }
        }

        protected virtual void OnExplode(Vector3 point, float radius)
        {
            // Disabled first so the body stops colliding while its pieces fly.
            collider.enabled = false;

            PieceManager.RunAllPiecesWithGenerator(
                (piece) => PiecesHelper.CreateDefaultActionPayload(point, radius));

            if (FixScaleOnExplode)
            {
                var lScale = transform.localScale;
                // A flipped character with x scale -2 gets 2; y and z are kept.
                transform.localScale = new Vector3(Mathf.Abs(lScale.x), lScale.y, lScale.z);
            }

            // Only z changes; x and y stay where the character died.
            transform.position = new Vector3(transform.position.x, transform.position.y, 8.3f);
            Die();
        }
    }
}
