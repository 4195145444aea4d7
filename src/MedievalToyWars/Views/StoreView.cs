using System;
using System.Collections.Generic;
using peldador.MedievalToyWars.Store;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// The store layer: the cards of one tab in a row, a page of them at a time with previous and
	/// next controls, the tab controls and a close control. It opens on the datapack's tab and
	/// runs the datapack's OnClose once removed. The gems tab shows the packs that are offered.
	/// </summary>
	public class StoreView : IInputReceivable
	{
		[SerializeField]
		private GameObject _closeButton;

		/// <summary>
		/// One control a tab, in StoreTabs order.
		/// </summary>
		[SerializeField]
		private GameObject[] _tabButtons;

		[SerializeField]
		private GameObject _cardsAnchor;

		[SerializeField]
		private float _cardsSpacing = 2.5f;

		[SerializeField]
		private int _cardsPerPage = 5;

		[SerializeField]
		private GameObject _previousButton;

		[SerializeField]
		private GameObject _nextButton;

		private StoreDatapack mDatapack;
		private readonly List<Action> mRemoveCards = new List<Action>();
		private Vector3 mCardsPosition;
		private int mFirstCard;

		public StoreTabs Tab { get; private set; }

		/// <summary>
		/// Opens the store on top of the layers, then gives it to onShown (may be null).
		/// </summary>
		public static void BeginShowing(StoreDatapack datapack, Action<StoreView> onShown)
		{
			GameObject view = ViewLoader.Instance.LoadView(ViewsNames.StoreView);
			LayerManager.Instance.AddLayerOnTop(view, true, datapack);
			if (onShown != null)
			{
				onShown(view.GetComponent<StoreView>());
			}
		}

		void Awake()
		{
			RegisterButtonAction(_closeButton.name, button => { }, button => Close());
			for (int i = 0; i < _tabButtons.Length; i++)
			{
				StoreTabs tab = (StoreTabs)i;
				RegisterButtonAction(_tabButtons[i].name, button => { }, button => ShowTab(tab));
			}
			mCardsPosition = _cardsAnchor.transform.localPosition;
			RegisterButtonAction(_previousButton.name, button => { }, button => ShowPage(mFirstCard - _cardsPerPage));
			RegisterButtonAction(_nextButton.name, button => { }, button => ShowPage(mFirstCard + _cardsPerPage));
		}

		public override void OnStart()
		{
		}

		public override void OnDataPackReceived(object dataPack)
		{
			mDatapack = (StoreDatapack)dataPack;
			ShowTab(mDatapack.Tab);
		}

		public override bool OnEscapeKeyDown()
		{
			Close();
			return true;
		}

		public override void OnLayerEffectStarted(bool removing)
		{
			if (removing)
			{
				RemoveCards();
			}
		}

		public override void OnLayerEffectFinished(bool removing)
		{
			if (removing && mDatapack.OnClose != null)
			{
				mDatapack.OnClose();
			}
		}

		/// <summary>
		/// Gives the shown cards back and lays out the tab's cards, from its first page.
		/// </summary>
		public void ShowTab(StoreTabs tab)
		{
			Tab = tab;
			RemoveCards();
			switch (tab)
			{
				case StoreTabs.Gems:
					foreach (CoinCard card in StoreConfiguration.COIN_STORE_BUILDER.BuildFiltering(CoinCard.IsOffered))
					{
						card.RegisterInputs(this);
						AddCard(card.gameObject, card.Remove);
					}
					break;

				case StoreTabs.Hats:
					foreach (HatCard card in StoreConfiguration.HAT_STORE_BUILDER.BuildAll())
					{
						card.RegisterInputs(this, null, null, null, null);
						AddCard(card.gameObject, card.Remove);
					}
					break;

				case StoreTabs.Cannons:
					foreach (CannonCard card in StoreConfiguration.CANNON_STORE_BUILDER.BuildAll())
					{
						card.RegisterInputs(this, null, null, null, null);
						AddCard(card.gameObject, card.Remove);
					}
					break;
			}
			ShowPage(0);
		}

		/// <summary>
		/// Slides the row so that the page starting at the card is in view; the previous and next
		/// controls show only where there is a page to go to.
		/// </summary>
		private void ShowPage(int firstCard)
		{
			mFirstCard = firstCard;
			_cardsAnchor.transform.localPosition = mCardsPosition - new Vector3(firstCard * _cardsSpacing, 0f, 0f);
			_previousButton.SetActive(firstCard > 0);
			_nextButton.SetActive(firstCard + _cardsPerPage < mRemoveCards.Count);
		}

		private void AddCard(GameObject card, Action remove)
		{
			card.transform.parent = _cardsAnchor.transform;
			card.transform.localPosition = new Vector3(mRemoveCards.Count * _cardsSpacing, 0f, 0f);
			mRemoveCards.Add(remove);
		}

		private void RemoveCards()
		{
			foreach (Action remove in mRemoveCards)
			{
				remove();
			}
			mRemoveCards.Clear();
		}

		private void Close()
		{
			LayerManager.Instance.RemoveLayer(gameObject, true, true);
		}
	}
}
