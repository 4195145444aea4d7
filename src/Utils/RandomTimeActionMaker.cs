using System;
using UnityEngine;

namespace peldador.Utils
{
  /// <summary>
  /// Fires its action once, at its Start (the level's start), so that each character plays its
  /// start clip before its first change of state.
  /// </summary>
  public class RandomTimeActionMaker : MonoBehaviour
  {
    private Action mDoActionDelegate;

    public Action DoActionDelegate
    {
      set { mDoActionDelegate = value; }
    }

    void Start()
    {
      if (mDoActionDelegate != null)
      {
        mDoActionDelegate();
      }
    }
  }
}
