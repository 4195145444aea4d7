using System;

namespace peldador.NewToyWars.Finance
{
	/// <summary>
	/// A currency earned and spent in any chapter, such as the diamonds.
	/// </summary>
	[Serializable]
	public class MonetaryCurrencyType : BaseCurrencyType
	{
	}
}
