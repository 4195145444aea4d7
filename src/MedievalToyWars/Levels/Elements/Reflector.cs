using peldador.NewToyWars.Levels.Elements;
using UnityEngine;
namespace peldador.MedievalToyWars.Levels.Elements
{
    /// <summary>
    /// Runs in edit mode too, so UpdateCollider can rebuild the trigger while the level is being
    /// edited.
    /// </summary>
    [ExecuteInEditMode]
    public class Reflector : MonoBehaviour
    {
        private const float Z_COLLIDER = 1.0f;

        private Animator mAnimator;
        private BoxCollider mBoxCollider;

        private void Awake()
        {
            mAnimator = GetComponent<Animator>();
            mBoxCollider = GetComponent<BoxCollider>();
        }

        private void Start()
        {

        }

        public void UpdateCollider()
        {
            if (mBoxCollider != null)
            {
                // The old collider is destroyed and a new one added, so the fresh BoxCollider
                // sizes itself to the current sprite bounds. Edit mode destroys nothing later, so
                // there it goes at once.
                if (Application.isPlaying)
                {
                    Destroy(mBoxCollider);
                }
                else
                {
                    DestroyImmediate(mBoxCollider);
                }
            }

            mBoxCollider = gameObject.AddComponent<BoxCollider>();
            mBoxCollider.isTrigger = true;
            // Depth is forced to Z_COLLIDER so shots passing at a different z still enter the
            // trigger.
            mBoxCollider.size = new Vector3(mBoxCollider.size.x, mBoxCollider.size.y, Z_COLLIDER);
        }

        public void OnTriggerEnter(Collider collider)
        {
            Ammunition lAmmunition = collider.gameObject.GetComponent<Ammunition>();

            if (lAmmunition != null)
            {
                Rigidbody lAmmunitionRigidBody = lAmmunition.rigidbody;
                Vector3 lAlignVector = transform.up;

                Vector3 lBulletVelocity = lAmmunitionRigidBody.velocity;

                bool lHasBounced = false;

                //Invert x direction only if the Ammunition hits the flat part of the Reflector
                if(!Mathf.Approximately(Mathf.Round(lAlignVector.x), 0.0f))
                {
                    // Flips only when the shot moves against the face normal, so a shot already
                    // leaving is not bounced back in.
                    if(Mathf.Sign(lAlignVector.x) != Mathf.Sign(lBulletVelocity.x))
                    {
                        // The component is scaled by |up.x|: at 45 degrees (0.707) a speed of 10
                        // becomes -7.07.
                        lBulletVelocity.x *= Mathf.Abs(lAlignVector.x) * -1;
                        lHasBounced = true;
                    }
                }
                
                //Invert y direction only if the Ammunition hits the flat part of the Reflector
                if(!Mathf.Approximately(Mathf.Round(lAlignVector.y), 0.0f))
                {
                    if(Mathf.Sign(lAlignVector.y) != Mathf.Sign(lBulletVelocity.y))
                    {
                        lBulletVelocity.y *= Mathf.Abs(lAlignVector.y) * -1;
                        lHasBounced = true;
                    }
                }
                
                //Only mirror the Ammunition if it hits its flat side on the Reflector
                if(lHasBounced)
                {
                    lAmmunitionRigidBody.velocity = lBulletVelocity;
                    mAnimator.Play(ReflectorAnimations.Bouncing.ToString());

                    SoundController.PlayBounce();
                }
            }
        }
    }
}
