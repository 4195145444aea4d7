using System;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// The unlocked skin: its store item type (HatStoreItem or CannonStoreItem) and its alias.
	/// </summary>
	public class SkinUnlockDatapack
	{
		public SkinUnlockDatapack(Type skinStoreItemType, string skinAlias)
		{
			SkinStoreItemType = skinStoreItemType;
			SkinAlias = skinAlias;
		}

		public Type SkinStoreItemType { get; private set; }

		public string SkinAlias { get; private set; }
	}
}
