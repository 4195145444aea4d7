// Stand-in for UnityEngine (Unity 4): physics types (Collider, Rigidbody, Collision, Physics); the step is in PhysicsSimulation.cs.
using System;
using System.Collections.Generic;

// The internal fields of Collision and ContactPoint are for the simulation to fill.
#pragma warning disable 0649

namespace UnityEngine
{
  /// <summary>
  /// Imitates Unity's physics API: force modes become immediate velocity changes on Rigidbody,
  /// colliders report axis-aligned world bounds from their transform, OverlapSphere tests those
  /// bounds, and each fixed step is passed on to PhysicsSimulation.
  /// </summary>
  public enum ForceMode
  {
    Force = 0,
    Acceleration = 5,
    Impulse = 1,
    VelocityChange = 2
  }

  public enum CollisionDetectionMode
  {
    ContinuousDynamic = 2
  }

  [Flags]
  public enum RigidbodyConstraints
  {
    FreezePositionX = 2,
    FreezePositionY = 4,
    FreezePositionZ = 8,
    FreezeRotationX = 16,
    FreezeRotationY = 32,
    FreezeRotationZ = 64,
  }

  public class Collider : Component
  {
    public bool enabled = true;
    public bool isTrigger;

    public Rigidbody attachedRigidbody
    {
      get { return _mGameObject != null ? _mGameObject.GetComponentInParent<Rigidbody>() : null; }
    }

    // World-space box around the collider; a collider of no shape is a point at its position.
    public virtual Bounds bounds
    {
      get { return new Bounds(transform.position, Vector3.zero); }
    }

    protected static Vector3 Abs(Vector3 v)
    {
      return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }
  }

  public class BoxCollider : Collider
  {
    public Vector3 size = Vector3.one;
    public Vector3 center = Vector3.zero;

    public override Bounds bounds
    {
      get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); }
    }
  }

  public class SphereCollider : Collider
  {
    public float radius = 0.5f;
    public Vector3 center = Vector3.zero;

    public override Bounds bounds
    {
      get
      {
        Vector3 s = Abs(transform.lossyScale);
        float r = radius * Math.Max(s.x, Math.Max(s.y, s.z));
        return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
      }
    }
  }

  public class Rigidbody : Component
  {
    public Vector3 velocity;
    public Vector3 angularVelocity;
    public bool isKinematic;
    public bool useGravity = true;
    public float mass = 1f;
    public float drag;
    public bool freezeRotation;
    public RigidbodyConstraints constraints;
    public CollisionDetectionMode collisionDetectionMode;
    [NonSerialized] internal bool _mSleeping;

    public void AddForce(Vector3 force, ForceMode mode)
    {
      // Velocity changes at once here, even on a kinematic body, unlike Unity, which applies
      // forces during the next physics step and ignores them on kinematic bodies.
      velocity += VelocityChange(force, mode);
      _mSleeping = false;
    }

    public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }

    public void AddTorque(Vector3 torque, ForceMode mode)
    {
      // Force and Impulse torque are divided by mass here, unlike Unity, which uses the body's
      // inertia tensor.
      angularVelocity += VelocityChange(torque, mode);
      _mSleeping = false;
    }

    // Pushes from the explosion point (lowered by upwardsModifier) towards the body, fading to nothing at the radius.
    public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
    {
      Vector3 body = transform.position;
      float distance = Vector3.Distance(body, explosionPosition);
      if (explosionRadius > 0f && distance > explosionRadius) return;
      float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
      Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
      Vector3 direction = (body - from).normalized;
      if (direction == Vector3.zero) direction = Vector3.up;
      AddForce(direction * (explosionForce * falloff), mode);
    }

    private Vector3 VelocityChange(Vector3 amount, ForceMode mode)
    {
      float m = mass > 0f ? mass : 1f;
      switch (mode)
      {
        case ForceMode.Force: return amount * (Time.fixedDeltaTime / m);
        case ForceMode.Acceleration: return amount * Time.fixedDeltaTime;
        case ForceMode.Impulse: return amount / m;
        default: return amount;
      }
    }
  }

  public struct ContactPoint
  {
    internal Vector3 _mPoint;
    internal Vector3 _mNormal;
    internal Collider _mThisCollider;
    internal Collider _mOtherCollider;

    public Vector3 point { get { return _mPoint; } }
  }

  // What OnCollisionEnter receives: the other side of the contact.
  public class Collision
  {
    internal Collider _mCollider;
    internal Rigidbody _mRigidbody;
    internal ContactPoint[] _mContacts = new ContactPoint[0];
    internal Vector3 _mRelativeVelocity;

    public GameObject gameObject { get { return _mCollider != null ? _mCollider.gameObject : (_mRigidbody != null ? _mRigidbody.gameObject : null); } }
    public ContactPoint[] contacts { get { return _mContacts; } }
  }

  public static class Physics
  {
    public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

    // Enabled colliders of active objects whose bounds come within radius of the point.
    public static Collider[] OverlapSphere(Vector3 position, float radius)
    {
      List<Collider> result = new List<Collider>();
      foreach (Collider c in Object.FindObjectsOfType<Collider>())
      {
        if (!c.enabled) continue;
        // Only the axis-aligned bounds are tested, so the corners of a rotated box or of a
        // sphere's bounding box count as hits, unlike Unity, which tests the real collider shape.
        if (c.bounds.SqrDistance(position) <= radius * radius) result.Add(c);
      }
      return result.ToArray();
    }

    // Called by the driver after each fixed step.
    internal static void Step()
    {
      PhysicsSimulation.Step();
    }
  }
}
