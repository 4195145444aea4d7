using peldador.MedievalToyWars.InterfaceElements;
using peldador.Utils.LayerSystem;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// A view with the king's chat among its children. The back key finishes the text while the
	/// king is typing; otherwise the subclass decides.
	/// </summary>
	public abstract class BaseKingChatView : IInputReceivable
	{
		private KingChat mKingChat;

		public KingChat KingChat
		{
			get
			{
				if (mKingChat == null)
				{
					mKingChat = GetComponentInChildren<KingChat>(true);
				}
				return mKingChat;
			}
		}

		public override void OnDataPackReceived(object dataPack)
		{
			OnDataPackReceived(dataPack, KingChat);
		}

		public override bool OnEscapeKeyDown()
		{
			if (KingChat.IsTyping)
			{
				KingChat.FinishTyping();
			}
			else
			{
				OnEscapeKeyDownWhenNotTyping();
			}
			return true;
		}

		protected abstract void OnDataPackReceived(object dataPack, KingChat kingChat);

		protected abstract void OnEscapeKeyDownWhenNotTyping();
	}
}
