/*
 * Announces an unlocked chapter by showing its unlock card above a typing king chat, and lowers
 * other sound while it is on screen. OnDataPackReceived stores the close action, decides between a
 * visible aura and an aura sound, and lays out the card and chat. The layer callbacks then add a
 * lower-volume lock on show and start the chat and aura. On removal they run the close action and
 * release the lock.
 */
using System;
using peldador.MedievalToyWars.InterfaceElements;
using peldador.MedievalToyWars.Store;
using peldador.NewToyWars.Attributes;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Store;
using peldador.Utils;
using UnityEngine;
using peldador.Utils.LayerSystem;

namespace peldador.MedievalToyWars.Views
{
	[RestrictNumberOfUsedCollections(4)]
	public class ChapterUnlockView : BaseKingChatView
	{
		const string UNLOCK_TEXT_LOCALIZED_KEY_FORMAT = "CAMPAIGN_{0}_UNLOCK";
		
		[SerializeField]
		private GameObject _closeButton;
		
		[SerializeField]
		private GameObject _announcementAnchor;
		
		[SerializeField]
		private OuterAura _outerAura;
		
		[SerializeField]
		private GameObject _chatAnchor;
		
		/// <summary>
		/// Copied from the data pack; it runs at the start of the removal effect, not after the
		/// effect finishes.
		/// </summary>
		private Action mOnCloseAction;
		/// <summary>
		/// True for chapters that are not a MainBuyableChapterStoreItem. It is set in
		/// OnDataPackReceived and read when the show effect finishes.
		/// </summary>
		private bool mNeedsToShowOuterAura;
		
		void Awake()
		{
			RegisterButtonAction(_closeButton.name,
				button => {},
				button => Close());
		}
		
		public override void OnStart()
		{
			
		}

		void Close()
		{
			LayerManager.Instance.RemoveLayer(gameObject);
		}
		
		public override void OnLayerEffectStarted(bool removing)
		{
			if(removing)
			{
				if(mOnCloseAction != null)
				{
					mOnCloseAction();
				}
				
				// Balances the AddLowerVolumeLock taken when the view started showing.
				SoundController.RemoveLowerVolumeLock();
			}
			else
			{
				SoundController.AddLowerVolumeLock();
			}
		}
		
		public override void OnLayerEffectFinished(bool removing)
		{
			if(!removing)
			{
				KingChat.StartSaying();
				
				if(mNeedsToShowOuterAura)
				{
					_outerAura.Show();
				}
				else
				{
					// Main chapters get no visible aura, because its object is deactivated in
					// OnDataPackReceived, so only the aura sound plays.
					SoundController.PlayAuraSound();
				}
			}
		}

		protected override void OnEscapeKeyDownWhenNotTyping()
		{
			Close();
		}
		
		protected override void OnDataPackReceived(object dataPack, KingChat kingChat)
		{
			ChapterUnlockDatapack datapack = (ChapterUnlockDatapack)dataPack;
			mOnCloseAction = datapack.OnCloseAction;
			ChapterStoreItem buyableChapterItem = StoreConfiguration.BUYABLE_CHAPTERS_ITEMS[datapack.LevelConstraint];
			
			mNeedsToShowOuterAura = !(buyableChapterItem is MainBuyableChapterStoreItem);
			_outerAura.gameObject.SetActive(mNeedsToShowOuterAura);
			
			ChapterUnlockCard chapterUnlockCard = ChapterUnlockCard.Create(buyableChapterItem);
			
			var chapterUnlockSize = chapterUnlockCard.gameObject.GetSize();
			
			_closeButton.transform.parent = chapterUnlockCard.transform;
			_closeButton.transform.localPosition = new Vector3(chapterUnlockSize.x/2.0f, chapterUnlockSize.y/2.0f, -0.01f);
			
			string localizedKey = string.Format(UNLOCK_TEXT_LOCALIZED_KEY_FORMAT, datapack.LevelConstraint.ToUnderscoreString());
			string unlockTextMessage = LocalizationManager.GetText("KING", localizedKey);
			kingChat.Initialize(this, KingChatTextMode.TypingMachine, unlockTextMessage, true, Close);
			
			Vector3 chatSize = kingChat.gameObject.GetSize();
			
			float halfSizeOfChatY = chatSize.y / 2.0f;
			float halfSizeOfAnnouncementY = chapterUnlockSize.y / 2.0f;
			
			kingChat.transform.parent = _chatAnchor.transform;
			kingChat.transform.localPosition = new Vector3 (0, - halfSizeOfChatY , 0);
			
			chapterUnlockCard.transform.parent = _announcementAnchor.transform;
			chapterUnlockCard.transform.localPosition = new Vector3(0, -halfSizeOfAnnouncementY, 0);
			
			// The aura copies the card's local y and z, which were just set relative to the
			// announcement anchor.
			_outerAura.transform.localPosition = new Vector3(0, chapterUnlockCard.transform.localPosition.y, chapterUnlockCard.transform.localPosition.z);
			
			// This layout has no gap, unlike the advertising one. With card 2 and chat 1, the
			// announcement anchor sits at 1.5 and the card spans 1.5 to -0.5; the chat anchor sits
			// at -0.5 and the chat spans -0.5 to -1.5.
			_announcementAnchor.transform.localPosition = new Vector3(0, (chapterUnlockSize.y + chatSize.y)/2.0f, _announcementAnchor.transform.localPosition.z);
			_chatAnchor.transform.localPosition = new Vector3(0, _announcementAnchor.transform.localPosition.y - (chapterUnlockSize.y), _chatAnchor.transform.localPosition.z);
		}
	}
}
