// Stand-in for UnityEngine (Unity 4): the physics step: bodies move by velocity under gravity, then overlapping colliders get OnCollisionEnter / OnTriggerEnter once per contact.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  // Run by Physics.Step after each fixed step's FixedUpdate. No solver: bodies pass through each
  // other; a contact is reported when two colliders start to overlap, and again only after they
  // have parted.
  internal static class PhysicsSimulation
  {
    private static HashSet<(Collider, Collider)> sContacts = new HashSet<(Collider, Collider)>();

    internal static void Step()
    {
      float dt = Time.fixedDeltaTime;
      foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
      {
        if (!body.isKinematic) Move(body, dt);
      }
      FindContacts();
    }

    private static void Move(Rigidbody body, float dt)
    {
      RigidbodyConstraints c = body.constraints;
      Vector3 v = body.velocity;
      if (body.useGravity) v += Physics.gravity * dt;
      if (body.drag > 0f) v *= Math.Max(0f, 1f - body.drag * dt);
      if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
      if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
      if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
      body.velocity = v;
      body.transform.position += v * dt;

      Vector3 w = body.angularVelocity;
      if (body.freezeRotation || (c & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
      if (body.freezeRotation || (c & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
      if (body.freezeRotation || (c & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
      body.angularVelocity = w;
      if (w != Vector3.zero) body.transform.rotation = Quaternion.Euler(w * (Mathf.Rad2Deg * dt)) * body.transform.rotation;
    }

    // Pairs need a body on one side (a moving one unless a trigger takes part) and not the same body on both.
    private static void FindContacts()
    {
      List<Collider> colliders = new List<Collider>();
      foreach (Collider collider in Object.FindObjectsOfType<Collider>())
      {
        if (collider.enabled) colliders.Add(collider);
      }
      HashSet<(Collider, Collider)> current = new HashSet<(Collider, Collider)>();
      List<KeyValuePair<(Collider, Collider), Vector3>> entered = new List<KeyValuePair<(Collider, Collider), Vector3>>();
      for (int i = 0; i < colliders.Count; i++)
      {
        for (int j = i + 1; j < colliders.Count; j++)
        {
          Collider a = colliders[i];
          Collider b = colliders[j];
          Rigidbody ra = a.attachedRigidbody;
          Rigidbody rb = b.attachedRigidbody;
          // Layers are not consulted, unlike Unity, which skips pairs whose layers the collision
          // matrix or Physics.IgnoreCollision excludes.
          if (ra == null && rb == null) continue;
          if (ra != null && ra == rb) continue;
          bool moving = (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
          if (!moving && !a.isTrigger && !b.isTrigger) continue;
          Vector3 point;
          if (!Overlap(a, b, out point)) continue;
          (Collider, Collider) key = (a, b);
          current.Add(key);
          if (!sContacts.Contains(key)) entered.Add(new KeyValuePair<(Collider, Collider), Vector3>(key, point));
        }
      }
      sContacts = current;
      // Only the Enter messages are sent here, unlike Unity, which also sends OnCollisionStay,
      // OnCollisionExit, OnTriggerStay and OnTriggerExit; a pair that parts is dropped from
      // sContacts without any message.
      foreach (KeyValuePair<(Collider, Collider), Vector3> contact in entered)
      {
        Collider a = contact.Key.Item1;
        Collider b = contact.Key.Item2;
        if (a.isTrigger || b.isTrigger)
        {
          Send(a, "OnTriggerEnter", b);
          Send(b, "OnTriggerEnter", a);
        }
        else
        {
          Send(a, "OnCollisionEnter", MakeCollision(a, b, contact.Value));
          Send(b, "OnCollisionEnter", MakeCollision(b, a, contact.Value));
        }
      }
    }

    // The message goes to the collider's object and, when the body sits on a parent, to the body's object too.
    private static void Send(Collider self, string message, object arg)
    {
      if (self == null) return;
      Rigidbody body = self.attachedRigidbody;
      GameObject go = self.gameObject;
      Runtime.Broadcast(go, message, arg);
      if (body != null && body.gameObject != go) Runtime.Broadcast(body.gameObject, message, arg);
    }

    private static Collision MakeCollision(Collider self, Collider other, Vector3 point)
    {
      Rigidbody mine = self.attachedRigidbody;
      Rigidbody theirs = other.attachedRigidbody;
      Vector3 normal = (Center(self) - point).normalized;
      Collision collision = new Collision();
      collision._mCollider = other;
      collision._mRigidbody = theirs;
      collision._mContacts = new[] { new ContactPoint { _mPoint = point, _mNormal = normal, _mThisCollider = self, _mOtherCollider = other } };
      collision._mRelativeVelocity = (theirs != null ? theirs.velocity : Vector3.zero) - (mine != null ? mine.velocity : Vector3.zero);
      return collision;
    }

    private static Vector3 Center(Collider c)
    {
      SphereCollider sphere = c as SphereCollider;
      return sphere != null ? sphere.transform.TransformPoint(sphere.center) : c.bounds.center;
    }

    private static float Radius(SphereCollider sphere)
    {
      return sphere.bounds.extents.x;
    }

    // Spheres as spheres, every other collider as its world box; the point lies on both.
    private static bool Overlap(Collider a, Collider b, out Vector3 point)
    {
      SphereCollider sa = a as SphereCollider;
      SphereCollider sb = b as SphereCollider;
      if (sa != null && sb != null)
      {
        Vector3 ca = Center(sa);
        Vector3 cb = Center(sb);
        Vector3 d = cb - ca;
        float ra = Radius(sa);
        point = ca + d.normalized * Math.Min(ra, d.magnitude);
        return d.sqrMagnitude <= (ra + Radius(sb)) * (ra + Radius(sb));
      }
      if (sa != null || sb != null)
      {
        SphereCollider sphere = sa ?? sb;
        Bounds box = (sa != null ? b : a).bounds;
        Vector3 centre = Center(sphere);
        point = box.ClosestPoint(centre);
        return (point - centre).sqrMagnitude <= Radius(sphere) * Radius(sphere);
      }
      // Boxes, capsules and mesh colliders are tested by their axis-aligned world bounds, unlike
      // Unity, which tests their real, possibly rotated, shapes; the point is the centre of the
      // two boxes' overlap.
      Bounds ba = a.bounds;
      Bounds bb = b.bounds;
      point = (Vector3.Max(ba.min, bb.min) + Vector3.Min(ba.max, bb.max)) * 0.5f;
      return ba.Intersects(bb);
    }
  }
}
