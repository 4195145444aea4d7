using System;
using System.Collections.Generic;
using peldador.MedievalToyWars.Store;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// The store layer: the cards of one tab in a row, the tab controls and a close control. It
	/// opens on the datapack's tab and runs the datapack's OnClose once removed. The gems tab has
	/// no table of items yet, so it shows no card.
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

		private StoreDatapack mDatapack;
		private readonly List<Action> mRemoveCards = new List<Action>();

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
		/// Gives the shown cards back and lays out the tab's cards.
		/// </summary>
		public void ShowTab(StoreTabs tab)
		{
			Tab = tab;
			RemoveCards();
			switch (tab)
			{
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
