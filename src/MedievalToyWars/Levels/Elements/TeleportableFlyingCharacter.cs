/*
 * Base for flying characters that a Teleportable can clone. Awake registers CanClone, which allows
 * a clone only while the character is falling, and listens for the clone event. When cloned, the
 * character loses its movement component and rigidbody, every child collider is destroyed now and
 * again a frame later, and IsClonned is set.
 */
using peldador.MedievalToyWars.Levels.Elements.Teleportation;
using peldador.Utils;
using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements
{
    public abstract class TeleportableFlyingCharacter : FlyingCharacter
    {
        private bool _mIsClonned;
        public bool IsClonned
        {
            get
            {
                return _mIsClonned;
            }
        }
        protected override void Awake()
        {
            base.Awake();
            var lTeleportable = GetComponent<Teleportable>();
            lTeleportable.Initialize(CanClone);
            lTeleportable.OnClone += OnClone;
        }
        protected virtual void OnClone(Teleportable teleportable)
        {
            Destroy(Movement);
            Destroy(GetComponent<Rigidbody>());
            RemoveColliders();
            // Repeats the removal a frame later, catching any collider that exists only by then.
            NextFrameScheduler.Schedule(RemoveColliders);
            _mIsClonned = true;
        }

        protected virtual bool CanClone()
        {
            return IsFalling;
        }

        private void RemoveColliders()
        {
            GetComponentsInChildren<Collider>().ForEach(
                (collider) => Destroy(collider));
        }
    }
}
