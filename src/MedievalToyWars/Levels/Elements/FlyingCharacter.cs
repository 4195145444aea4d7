/*
 * Base for characters that move on a movement component and die in two stages. A first explosion
 * stops the movement, adds a Rigidbody and lets the character fall. A second explosion, or a
 * collision while falling, kills it through OnKill, which by default makes an explosion of
 * ExplosionRadius and passes the object to its destroy method. Subclasses supply OnExplode for the
 * moment falling starts, and OnTurn for way changes of a SenoidalMovement or a horizontal
 * LinearMovement.
 */
using System.Linq;
using UnityEngine;
using peldador.NewToyWars.Destroyer;
using peldador.NewToyWars.Levels.Elements;
using peldador.NewToyWars.Movements;
using peldador.NewToyWars;
using peldador.Utils;

namespace peldador.MedievalToyWars.Levels.Elements
{
	[RequireComponent(typeof(ExplosionReceiver))]
	public abstract class FlyingCharacter : Character
	{
		/// <summary>
		/// Set together with _mIsFalling and never cleared in this class, so a character can start
		/// falling only once.
		/// </summary>
		private bool mAlreadyReceivedExplosion;
		/// <summary>
		/// Frame in which falling began; OnCollisionEnter ignores contacts from that same frame.
		/// </summary>
		private int mFrameNumberWhenHit;
		
		private BaseObjectDestroyMethod mObjectDestroyMethod;
		private bool _mIsFalling;
		protected bool IsFalling
		{
			get { return _mIsFalling; }
		}
		
		private BaseMovement _mBaseMovement;
		protected BaseMovement Movement
		{
			get { return _mBaseMovement; }
		}
		
		[SerializeField]
		private float _explosionRadius;
		protected float ExplosionRadius
		{
			get { return _explosionRadius; }
		}
		
        public delegate void FlyingCharacterHandler (FlyingCharacter flyingCharacter);
        public event FlyingCharacterHandler OnBeginFalling;
		
		protected override void Awake ()
		{
			base.Awake ();
			var explosionReceiver = GetComponent<ExplosionReceiver> ();
			explosionReceiver.OnExplosionReceived += OnExplosionReceivedEvent;
			_mBaseMovement = GetComponent<BaseMovement> ();
			if(_mBaseMovement is LimitedLineMovement)
			{
				var limitedLineMovement = (LimitedLineMovement)_mBaseMovement;
				limitedLineMovement.OnChangeWay += MovementOnChangeWay;
			}
			mObjectDestroyMethod = GetComponent<BaseObjectDestroyMethod> ();
			_mIsFalling = false;
		}
		
		private void MovementOnChangeWay(LimitedLineMovement movement, LinearMovementWay newWay)
		{
			// Way changes of a vertical LinearMovement do not reach OnTurn.
			if(movement is SenoidalMovement || (movement is LinearMovement &&
			                                    ((LinearMovement)movement).Direction == LinearMovementDirection.Horizontal))
			{
				OnTurn(newWay);
			}
		}
		
		private void OnCollisionEnter(Collision collision)
		{
			if(CurrentCharacterState == CharacterState.Alive && IsFalling && 
			   Time.frameCount > mFrameNumberWhenHit)
			{
				// Takes the centre of the box around all contact points, kept at the character's
				// depth, and kills halfway between that centre and the character. For a character
				// at (0,0) with contacts from (1,-2) to (3,-2), the centre is (2,-2) and OnKill
				// gets (1,-1).
				var minX = collision.contacts[0].point.x;
				var maxX = minX;
				var minY = collision.contacts[0].point.y;
				var maxY = minY;
				
				for(var i = 1; i < collision.contacts.Length; i++)
				{
					minX = Mathf.Min(minX, collision.contacts[i].point.x);
					maxX = Mathf.Max(maxX, collision.contacts[i].point.x);
					minY = Mathf.Min(minY, collision.contacts[i].point.y);
					maxY = Mathf.Max(maxY, collision.contacts[i].point.y);
				}
				
				var contactPoint = new Vector3((minX + maxX) / 2,
				                               (minY + maxY) / 2, 
				                               transform.position.z);
				OnKill((transform.position + contactPoint) / 2);
			}
		}
		
		private void OnExplosionReceivedEvent(Vector3 point, float radius)
		{
			if(CurrentCharacterState == CharacterState.Alive)
			{
				OnExplosionReceived(point, radius);
			}
		}
		
		/// <summary>
		/// A character that is already falling is killed by a second explosion; otherwise OnExplode
		/// runs only if falling really began.
		/// </summary>
		protected virtual void OnExplosionReceived(Vector3 point, float radius)
		{
			if(IsFalling) {
				OnKill(point);
			}
			else if(TryBeginFalling())
			{
				OnExplode(point);
			}
		}
		
		protected virtual void OnKill(Vector3 contactPoint)
		{
			Die();
			ExplosionManager.Make(contactPoint, _explosionRadius);
			Remove();
		}
		
		protected void Remove()
		{
			mObjectDestroyMethod.Destroy();
		}
		
		public virtual bool TryBeginFalling()
		{
			// The falling setup turns movement off, adds a Rigidbody in 2D mode and sets z to 8.3,
			// so every falling character ends up at one depth. The event fires after IsFalling is
			// true.
			if(!IsFalling && !mAlreadyReceivedExplosion)
			{
				_mBaseMovement.Disable();
				gameObject.AddComponent <Rigidbody>();
				gameObject.rigidbody.Set2DMode();
				transform.position = new Vector3(transform.position.x, transform.position.y, 8.3f);
				_mIsFalling = true;
				mFrameNumberWhenHit = Time.frameCount;
				if(OnBeginFalling != null)
				{
					OnBeginFalling.Invoke(this);
				}
				
				mAlreadyReceivedExplosion = true;
				return true;
			}
			return false;
		}
		
		protected abstract void OnExplode(Vector3 contactPoint);
		protected abstract void OnTurn(LinearMovementWay newWay);
	}
}
