/*
 * Receives a purchase notice; the price is nullable, so implementations must handle a missing
 * price.
 */
namespace peldador.NewToyWars.Finance.Shopping
{
	public interface IOnBuyListener
	{
		void OnBuy(Price? price);
	}
}
