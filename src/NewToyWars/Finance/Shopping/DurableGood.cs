using System;
using UnityEngine;

namespace peldador.NewToyWars.Finance.Shopping
{
  /// <summary>
  /// A good that stays bought once a package holding it is bought.
  /// </summary>
  [Serializable]
  public class DurableGood
  {
    [SerializeField]
    private string _identification;

    public string GetIdentification()
    {
      return _identification;
    }
  }
}
