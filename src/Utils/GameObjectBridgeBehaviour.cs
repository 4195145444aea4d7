using UnityEngine;
using System;

namespace peldador.Utils
{
  /// <summary>
  /// This class is responsible to give access to update functions that are called by Unity3D engine.
  /// </summary>
  public class GameObjectBridgeBehaviour : MonoBehaviour
  {
    private Action<float> mUpdateHandler;
    private Action<float> mFixedUpdateHandler;
    private Action mDestroyHandler;

    /// <summary>
    /// Any handler may be null; a null handler is simply skipped.
    /// </summary>
    public void Initialize(Action<float> updateHandler, Action<float> fixedUpdateHandler = null, Action destroyHandler = null){
      mUpdateHandler = updateHandler;
      mFixedUpdateHandler = fixedUpdateHandler;
      mDestroyHandler = destroyHandler;
    }

    void Update()
    {
      if(mUpdateHandler != null){
        mUpdateHandler(Time.deltaTime);
      }
    }

    void FixedUpdate()
    {
      if(mFixedUpdateHandler != null){
        mFixedUpdateHandler(Time.fixedDeltaTime);
      }
    }

    /// <summary>
    /// Fires whenever Unity destroys the object, including when a scene is unloaded.
    /// </summary>
    void OnDestroy(){
      if(mDestroyHandler != null){
        mDestroyHandler();
      }
    }

  }
}
