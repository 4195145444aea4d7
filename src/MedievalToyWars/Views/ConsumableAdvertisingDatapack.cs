/*
 * Data pack naming the single consumable that the consumable advertising view prices, pictures and
 * logs analytics for.
 */
using peldador.NewToyWars.Finance.Shopping;

namespace peldador.MedievalToyWars.Views
{
	public class ConsumableAdvertisingDatapack
	{
		Consumables _mConsumableToAdvertise;
		
		public ConsumableAdvertisingDatapack(Consumables consumableToAdvertise)
		{
			_mConsumableToAdvertise = consumableToAdvertise;
		}

		public Consumables ConsumableToAdvertise
		{
			get {return _mConsumableToAdvertise;}
		}
	}
}
