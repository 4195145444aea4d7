using System;
using System.Collections.Generic;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// What a PopupView shows: its type, width, text, buttons and subviews, and what runs when it
	/// has closed.
	/// </summary>
	public class PopupDatapack
	{
		private const int TINY_WIDTH = 300;
		private const int MEDIUM_WIDTH = 450;

		/// <summary>
		/// A view shown above or below the text.
		/// </summary>
		public class Subview
		{
			public GameObject View { get; private set; }
			public float ZPosition { get; private set; }
			public float BeforeMargin { get; private set; }
			public float AfterMargin { get; private set; }

			public Subview(GameObject view, float zPosition, float beforeMargin, float afterMargin)
			{
				View = view;
				ZPosition = zPosition;
				BeforeMargin = beforeMargin;
				AfterMargin = afterMargin;
			}

			/// <summary>
			/// Called once the popup has been removed: the subview goes with it.
			/// </summary>
			public void OnClose()
			{
				UnityEngine.Object.Destroy(View);
			}
		}

		/// <summary>
		/// A button's title and action; RespondsBackButton also runs it on the back key.
		/// </summary>
		public class ButtonDefinition
		{
			private readonly string mTitle;
			private readonly Action mActionToDo;
			private readonly bool mRespondsBackButton;

			public ButtonDefinition(string title, Action actionToDo, bool respondsBackButton)
			{
				mTitle = title;
				mActionToDo = actionToDo;
				mRespondsBackButton = respondsBackButton;
			}

			public string Title
			{
				get { return mTitle; }
			}

			public Action ActionToDo
			{
				get { return mActionToDo; }
			}

			public bool RespondsBackButton
			{
				get { return mRespondsBackButton; }
			}
		}

		private readonly Dictionary<SubviewPosition, Subview> mSubviews = new Dictionary<SubviewPosition, Subview>();

		public PopupDatapack(PopupType popupType, PopupSizes size, string text) : this(popupType, size, text, null, new ButtonDefinition[0])
		{
		}

		public PopupDatapack(PopupType popupType, PopupSizes size, string text, ButtonDefinition[] buttons) : this(popupType, size, text, null, buttons)
		{
		}

		public PopupDatapack(PopupType popupType, PopupSizes size, string text, Action onClose, ButtonDefinition[] buttons)
		{
			PopupType = popupType;
			Width = size == PopupSizes.Tiny ? TINY_WIDTH : MEDIUM_WIDTH;
			Text = text;
			OnCloseAction = onClose;
			Buttons = buttons;
		}

		public PopupType PopupType { get; private set; }

		/// <summary>
		/// In background pixels.
		/// </summary>
		public int Width { get; private set; }

		public string Text { get; private set; }

		public Action OnCloseAction { get; private set; }

		public ButtonDefinition[] Buttons { get; private set; }

		public bool HasSubview(SubviewPosition position)
		{
			return mSubviews.ContainsKey(position);
		}

		public Subview GetSubview(SubviewPosition position)
		{
			return mSubviews[position];
		}

		public void AddSubview(GameObject view, SubviewPosition position, float zPosition, float beforeMargin, float afterMargin)
		{
			mSubviews[position] = new Subview(view, zPosition, beforeMargin, afterMargin);
		}
	}
}
