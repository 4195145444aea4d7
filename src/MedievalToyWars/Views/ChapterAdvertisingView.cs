/*
 * Shows a chapter's store card stacked above a typing king chat, with a close control pinned to
 * the card. The card's buy buttons and the dismissal become events for a caller to handle.
 * OnDataPackReceived builds the card, chooses the message, lays both out and wires the buy
 * buttons, while Awake wires the close button. A purchase only raises its event and leaves the
 * view open. Closing raises OnCancel, removes the layer and restarts the map's animations, and
 * OnClose fires later, once the removal effect has finished.
 */
using peldador.MedievalToyWars.Analytics;
using peldador.MedievalToyWars.Analytics.Events;
using peldador.MedievalToyWars.InterfaceElements;
using peldador.MedievalToyWars.Store;
using peldador.NewToyWars.Attributes;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Store;
using UnityEngine;
using peldador.NewToyWars.Views;
using peldador.Utils;
using peldador.Utils.LayerSystem;

namespace peldador.MedievalToyWars.Views
{
	[RestrictNumberOfUsedCollections(3)]
	public class ChapterAdvertisingView : BaseKingChatView
	{
		[SerializeField]
		private GameObject _advertisingAnchor;
		
		[SerializeField]
		private GameObject _kingChatAnchor;
		
		[SerializeField]
		private GameObject _closeButton;
		
		/// <summary>
		/// Raised on a close-button or Escape dismissal, before the layer is removed; OnClose
		/// follows only after the removal effect ends.
		/// </summary>
		public event ChapterAdvertisingViewHandler OnCancel;
		public event ChapterAdvertisingViewHandler OnPurchaseWithDiamonds;
		public event ChapterAdvertisingViewHandler OnPurchaseWithRealMoney;
		public event ChapterAdvertisingViewHandler OnClose;
		
		const string CAMPAIGN_GATE_UNLOCK_HINT_FORMAT = "CAMPAIGN_{0}_GATE_UNLOCK_HINT_PAID";
		const string ADVERTISING_LOCALIZED_KEY_FORMAT = "CAMPAIGN_{0}_ADVERTISING";

		const string DIAMONDS_BUTTON_NAME = "DiamondsButton";
		const string REAL_MONEY_BUTTON_NAME = "RealMoneyButton";

		const float CLOSE_BUTTON_Y_OFFSET = 0;
		/// <summary>
		/// Vertical gap in the layout between the card and the chat.
		/// </summary>
		const float KING_CHAT_OFFSET = 0.05f;

		void Awake()
		{
			RegisterButtonAction(_closeButton.name,
				button => {},
				button => { Cancel(); Close(); });
		}

		public override void OnStart()
		{

		}

		public override void OnLayerEffectFinished(bool removing)
		{
			// Not removing means the show effect has just finished, so the king starts typing only
			// once the view is fully in.
			if(!removing)
			{
				KingChat.StartSaying();
			}
			else if(OnClose != null)
			{
				OnClose(this);
			}
		}
		
		protected override void OnDataPackReceived (object dataPack, KingChat kingChat)
		{
			ChapterAdvertisingDatapack datapack = (ChapterAdvertisingDatapack)dataPack;
			LevelIdentification levelIdentification = datapack.LevelConstraint;
			
			BaseChapterCard chapterAdvertisingCard = StoreConfiguration.CHAPTER_POPUP_BUILDER.Build(StoreConfiguration.BUYABLE_CHAPTERS_ITEMS[levelIdentification]);
			
			Vector3 chapterSize = chapterAdvertisingCard.gameObject.GetSize();
			
			// Parenting the close button to the card makes it move with the card. Its local
			// position is half the card's width right and half its height up from the card's
			// origin, with a small z offset.
			_closeButton.transform.parent = chapterAdvertisingCard.transform;
			_closeButton.transform.localPosition = new Vector3(chapterSize.x/2.0f, chapterSize.y/2.0f, -0.01f);
			
			string messageKey = null;
			switch(datapack.TextType)
			{
				case CampaignAdvertisingTextType.GateUnlockHint:
					messageKey = CAMPAIGN_GATE_UNLOCK_HINT_FORMAT;
					break;
					
				case CampaignAdvertisingTextType.Advertising:
					messageKey = ADVERTISING_LOCALIZED_KEY_FORMAT;
					break;
			}
			
			// Example: for level string S and GateUnlockHint this first gives
			// CAMPAIGN_S_GATE_UNLOCK_HINT_PAID. If the KING table lacks that key, the next step
			// falls back to CAMPAIGN_S_ADVERTISING.
			string localizedKey = string.Format(messageKey, levelIdentification.ToUnderscoreString());
			if(datapack.TextType == CampaignAdvertisingTextType.GateUnlockHint && !LocalizationManager.ContainsKey("KING", localizedKey))
			{
				localizedKey = string.Format(ADVERTISING_LOCALIZED_KEY_FORMAT, levelIdentification.ToUnderscoreString());
			}
			string purchasingString = LocalizationManager.GetText("KING", localizedKey);
			kingChat.Initialize(this, KingChatTextMode.TypingMachine, purchasingString);
			
			Vector3 kingChatSize = kingChat.gameObject.GetSize();
			
			float kingChatHalfSize = kingChatSize.y / 2.0f;
			float chapterAdHalfSize = chapterSize.y / 2.0f;
			
			kingChat.transform.parent = _kingChatAnchor.transform;
			kingChat.transform.localPosition = new Vector3 (0, - kingChatHalfSize , 0);
			
			chapterAdvertisingCard.transform.parent = _advertisingAnchor.transform;
			chapterAdvertisingCard.transform.localPosition = new Vector3(0, -chapterAdHalfSize, 0);
			
			// Anchors are centred on the combined height. With card 2, chat 1 and gap 0.05, the
			// advertising anchor sits at 1.525, and the card, hung half its height below it, spans
			// 1.525 to -0.475. The chat anchor lands at -0.525 and the chat spans -0.525 to
			// -1.525.
			_advertisingAnchor.transform.localPosition = new Vector3(0, (chapterSize.y + KING_CHAT_OFFSET + kingChatSize.y) / 2f, _advertisingAnchor.transform.localPosition.z);
			_kingChatAnchor.transform.localPosition = new Vector3(0, _advertisingAnchor.transform.localPosition.y  - (chapterSize.y) - KING_CHAT_OFFSET , _kingChatAnchor.transform.localPosition.z);

			// The card's buy controls.
			RegisterButtonAction(DIAMONDS_BUTTON_NAME, button => {}, button => Purchase(OnPurchaseWithDiamonds));
			RegisterButtonAction(REAL_MONEY_BUTTON_NAME, button => {}, button => Purchase(OnPurchaseWithRealMoney));
		}

		void Purchase(ChapterAdvertisingViewHandler handler)
		{
			if(handler != null)
			{
				handler(this);
			}
		}

		protected override void OnEscapeKeyDownWhenNotTyping()
		{
			Cancel();
			Close();
		}
		
		void Cancel()
		{
			if(OnCancel != null)
			{
				OnCancel(this);
			}
		}
		
		void Close()
		{
			LayerManager.Instance.RemoveLayer(gameObject);
			
			var world = FindObjectOfType<BaseMapView>();
			world.PlayAnimations();
		}

		public delegate void ChapterAdvertisingViewHandler(ChapterAdvertisingView chapterAdvertisingView);
	}
}
