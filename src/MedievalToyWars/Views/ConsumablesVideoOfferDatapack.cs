/*
 * Data pack for the consumables video offer. The offer type picks the title and the analytics
 * event, and OnClose receives whether a video was watched successfully.
 */
using System;

namespace peldador.MedievalToyWars.Views
{
	public class ConsumablesVideoOfferDatapack
	{
		ConsumablesVideoOfferType _mOfferType;
		Action<bool> _mOnClose;
		
		public ConsumablesVideoOfferDatapack(ConsumablesVideoOfferType offerType, Action<bool> onClose)
		{
			_mOfferType = offerType;
			_mOnClose = onClose;
		}

		public ConsumablesVideoOfferType OfferType 
		{
			get {return _mOfferType;}
		}
		
		public Action<bool> OnClose 
		{
			get {return _mOnClose;}
		}
	}
}
