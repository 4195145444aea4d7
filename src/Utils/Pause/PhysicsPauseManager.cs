/*
 * Pause and Resume add and remove a lock on a Semaphore whose callback, PauseStateChanged, freezes
 * or restores the scene. The stopped bodies and their velocities are kept between the two calls,
 * on a singleton made at first use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Utils.Pause
{
  /// <summary>
  /// Pauses nest: the first Pause stops every moving body, keeping its velocity, and pauses every
  /// PausableBehaviour; the matching last Resume gives them back.
  /// </summary>
  public class PhysicsPauseManager
  {
    private static PhysicsPauseManager sInstance;

    private readonly Semaphore mPauseSemaphore;
    private readonly Dictionary<Rigidbody, Vector3> mStoppedBodies = new Dictionary<Rigidbody, Vector3>();

    private PhysicsPauseManager()
    {
      mPauseSemaphore = new Semaphore(PauseStateChanged);
    }

    public static PhysicsPauseManager Instance
    {
      get { return sInstance ?? (sInstance = new PhysicsPauseManager()); }
    }

    public void Pause()
    {
      mPauseSemaphore.AddLock();
    }

    public void Resume()
    {
      mPauseSemaphore.RemoveLock();
    }

    private void PauseStateChanged(Semaphore semaphore)
    {
      if (semaphore.IsLocked)
      {
        // FindObjectsOfType returns only active objects, so bodies inactive at pause time are not
        // frozen.
        foreach (var body in Object.FindObjectsOfType<Rigidbody>())
        {
          // Bodies that are already kinematic are left out, so Resume does not make them dynamic.
          if (!body.isKinematic)
          {
            mStoppedBodies[body] = body.velocity;
            body.isKinematic = true;
          }
        }
      }
      else
      {
        foreach (var stopped in mStoppedBodies)
        {
          // A body destroyed while paused equals null through Unity's operator and is skipped.
          if (stopped.Key != null)
          {
            stopped.Key.isKinematic = false;
            stopped.Key.velocity = stopped.Value;
          }
        }
        mStoppedBodies.Clear();
      }

      foreach (var pausable in Object.FindObjectsOfType<PausableBehaviour>())
      {
        pausable.IsPaused = semaphore.IsLocked;
      }
    }
  }
}
