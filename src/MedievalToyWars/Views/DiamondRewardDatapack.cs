/*
 * Data pack pairing a coin store item with a reward amount. The amount is a float, and the type
 * sets no rules on its range.
 */
using peldador.MedievalToyWars.Store;

namespace peldador.MedievalToyWars.Views
{
	public class DiamondRewardDatapack
	{
		CoinStoreItem _mCoinStoreItem;
		float _mRewardingAmount;
		
		public DiamondRewardDatapack(CoinStoreItem coinStoreItem, float rewardingAmount)
		{
			_mCoinStoreItem = coinStoreItem;
			_mRewardingAmount = rewardingAmount;
		}

		public CoinStoreItem CoinStoreItem 
		{
			get {return _mCoinStoreItem;}
		}
		
		public float RewardingAmount
		{
			get {return _mRewardingAmount;}
		}
	}
}
