using System;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using peldador.Utils.Text;
using peldador.Utils.Typing;
using UnityEngine;

namespace peldador.MedievalToyWars.InterfaceElements
{
	/// <summary>
	/// The king's speech bubble: sized for the whole text at once, the king then types it letter by
	/// letter. Its OK button, shown when there is an OK action, runs that action.
	/// </summary>
	[RequireComponent(typeof(TypingBehaviour))]
	public class KingChat : MonoBehaviour
	{
		private const float LETTER_DELAY = 0.03f;
		/// <summary>
		/// Pixels of bubble around the text.
		/// </summary>
		private const float BUBBLE_MARGIN = 40f;

		[SerializeField]
		private tk2dTextMesh _textMesh = null;

		[SerializeField]
		private tk2dSlicedSprite _bubble = null;

		[SerializeField]
		private GameObject _okButton = null;

		private string mText;
		private Action mOkAction;
		private TypingBehaviour mTyping;

		/// <summary>
		/// Gives the text's letters one at a time and types them on the text mesh.
		/// </summary>
		private class Typewriter : ITextInterpreter, ITypingMethod
		{
			private readonly tk2dTextMesh mTextMesh;
			private string mText;
			private int mNext;

			public Typewriter(tk2dTextMesh textMesh)
			{
				mTextMesh = textMesh;
			}

			public void Begin(string text)
			{
				mText = text;
				mNext = 0;
				mTextMesh.text = string.Empty;
			}

			public int GetTextSize()
			{
				return mText.Length;
			}

			public string GetNextFragmentToWrite()
			{
				return mNext < mText.Length ? mText[mNext++].ToString() : null;
			}

			public void Type(char charToType)
			{
				mTextMesh.text = mTextMesh.text + charToType;
				mTextMesh.Commit();
			}

			public void TypeAllString(string stringToType)
			{
				mTextMesh.text = stringToType;
				mTextMesh.Commit();
			}
		}

		public bool IsTyping
		{
			get { return Typing.IsTyping; }
		}

		public KingChatOkPositions OkPosition
		{
			set
			{
				Vector3 bubbleSize = _bubble.gameObject.GetSize(false);
				float x = value == KingChatOkPositions.BottomRight ? bubbleSize.x / 2f : 0f;
				_okButton.transform.localPosition = new Vector3(x, _bubble.transform.localPosition.y - bubbleSize.y / 2f, _okButton.transform.localPosition.z);
			}
		}

		private TypingBehaviour Typing
		{
			get
			{
				if (mTyping == null)
				{
					mTyping = GetComponent<TypingBehaviour>();
				}
				return mTyping;
			}
		}

		/// <summary>
		/// Sets the text and sizes the bubble for it; the OK button of the owner's layer runs the
		/// OK action. The flag is not read.
		/// </summary>
		public void Initialize(IInputReceivable owner, KingChatTextMode textMode, string text, bool flag = false, Action okAction = null)
		{
			mText = text;
			mOkAction = okAction;
			_textMesh.maxChars = text.Length;
			_textMesh.text = string.Empty;
			_textMesh.Commit();
			Bounds textBounds = _textMesh.GetEstimatedMeshBoundsForString(text);
			float texel = _bubble.GetCurrentSpriteDef().texelSize.x;
			_bubble.dimensions = new Vector2(textBounds.size.x / texel + BUBBLE_MARGIN, textBounds.size.y / texel + BUBBLE_MARGIN);
			_okButton.SetActive(false);
			if (okAction != null)
			{
				owner.RegisterButtonAction(_okButton.name, button => { }, button => Ok());
			}
		}

		/// <summary>
		/// Starts typing with the king's voice; the OK button shows when the text is done.
		/// </summary>
		public void StartSaying()
		{
			SoundController.PlayKingSpeech();
			Typing.TextInterpreter = new Typewriter(_textMesh);
			Typing.TypingMethod = (ITypingMethod)Typing.TextInterpreter;
			Typing.FinishedTyping -= OnFinishedTyping;
			Typing.FinishedTyping += OnFinishedTyping;
			Typing.Begin(mText, LETTER_DELAY);
		}

		/// <summary>
		/// Writes the whole text at once.
		/// </summary>
		public void FinishTyping()
		{
			Typing.End(false);
		}

		private void OnFinishedTyping(bool canceled)
		{
			_okButton.SetActive(mOkAction != null);
		}

		private void Ok()
		{
			if (mOkAction != null)
			{
				mOkAction();
			}
		}
	}
}
