using System;
using UnityEngine;

namespace peldador.NewToyWars.Finance
{
	/// <summary>
	/// A currency of the Currencies asset, found by its alias. Its value lives in the saves.
	/// </summary>
	[Serializable]
	public abstract class BaseCurrencyType : IInitializableCurrencyType
	{
		[SerializeField]
		private string _alias;

		public string Alias
		{
			get { return _alias; }
		}

		public float Value
		{
			get { return SaveManager.GetValueOfCurrency(_alias); }
		}

		/// <summary>
		/// The value is read from the saves each time, so there is nothing to prepare.
		/// </summary>
		public virtual void Initialize()
		{
		}

		/// <summary>
		/// Saves the value at once; a negative quantity spends.
		/// </summary>
		public void AddValue(float quantity)
		{
			SaveManager.SetValueOfCurrency(_alias, Value + quantity);
		}
	}
}
