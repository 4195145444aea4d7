/*
 * Builds a modal popup on a layer. OnDataPackReceived reads a PopupDatapack, wraps and measures
 * the text, and stacks optional top and bottom subviews around it. It then resizes the sliced
 * background to fit and lays out up to three action buttons, the close button and the king sprite
 * against the new background edges. Physics is paused in OnStart and resumed when the layer's
 * removal effect starts, while the close callback and each subview's OnClose run only once that
 * effect finishes. The close button can be shown at once or after a delay scheduled through
 * GameTimeScheduler, and escape prefers a button's back action over closing.
 */
using UnityEngine;
using peldador.Utils.LayerSystem;
using System.Collections.Generic;
using peldador.tk2d;
using peldador.Utils.Text;
using peldador.Utils.Pause;
using peldador.Utils;
using System;

namespace peldador.MedievalToyWars.Views
{
    /// <summary>
    /// View for create popups
    /// </summary>
    public class PopupView : IInputReceivable
    {
        [SerializeField]
        private GameObject _closeButton = null;

        [SerializeField]
        private tk2dTextMesh _text = null;

        [SerializeField]
        private tk2dSlicedSprite _popupBackground = null;

        [SerializeField]
        private tk2dBaseSprite _king = null;

        /// <summary>
        /// Indexed from the left: TwoButtons uses the first two and hides the last one,
        /// ThreeButtons uses indexes 0 to 2, and every other type hides all of them.
        /// </summary>
        [SerializeField]
        private PopupButton[] _buttons = null;

        /// <summary>
        /// Popup text
        /// </summary>
        public string Text
        {
            get
            {
                return _text.text;
            }
            set
            {
                // Setting the text also resizes the background and moves the buttons, close button
                // and king, not just the label.
                SetText(value);
            }
        }

        /// <summary>
        /// Buttons laid out by OnDataPackReceived, kept so SetText can move them when the
        /// background height changes; null until a two- or three-button popup is received.
        /// </summary>
        private PopupButton[] mUsedButtons;
        private Action mOnCloseAction;
        /// <summary>
        /// Action of a button flagged RespondsBackButton; if several are flagged, the highest index
        /// wins because later loop iterations overwrite it.
        /// </summary>
        private Action mBackButtonAction;
        /// <summary>
        /// Each subview here is told through OnClose after the popup's removal effect finishes.
        /// </summary>
        private List<PopupDatapack.Subview> mAddedSubviews = new List<PopupDatapack.Subview>(); //!< Subviews added to this popup

        /// <summary>
        /// Registers close button touch to close
        /// </summary>
        private void Awake()
        {
            // The second callback closes the popup; the first does nothing.
            RegisterButtonAction(_closeButton.name, (obj) => {}, (obj) =>
                     {
                         Close();
                     });
        }

        public override void OnStart()
        {
            // Paired with the Resume in OnLayerEffectStarted, so physics stays frozen while the
            // popup is up.
            PhysicsPauseManager.Instance.Pause();
        }

        /// <summary>
        /// Changes close button visibility
        /// </summary>
        /// <param name="isVisible"></param>
        public void SetCloseButtonVisibility(bool isVisible)
        {
            if (isVisible)
            {
                // Removes previously scheduled calls
                GameTimeScheduler.RemoveAll(ShowCloseButton);
            }
            // Hiding does not cancel a pending ShowCloseButton, so a timeout set earlier will
            // still reveal the button later.
            _closeButton.SetActive(isVisible);
        }

        /// <summary>
        /// Sets a time for completly show close button
        /// </summary>
        /// <param name="time"></param>
        public void SetCloseButtonTimeout(float time)
        {
            // Clearing first means only the most recent timeout stays pending.
            GameTimeScheduler.RemoveAll(ShowCloseButton);
            GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, ShowCloseButton, 1, time);
        }

        /// <summary>
        /// Shows the close button
        /// </summary>
        private void ShowCloseButton()
        {
            SetCloseButtonVisibility(true);
        }

        /// <summary>
        /// Changes the text on label
        /// </summary>
        /// <param name="text"> New text value</param>
        private void SetText(string text)
        {
            // Gets the container size
            Vector3 oldSize = _text.gameObject.GetSize();
            Vector3 oldBackSize = _popupBackground.gameObject.GetSize();

            // Sets the text
            _text.text = text;
            // maxChars is raised to the text length so the mesh does not cut the string short.
            _text.maxChars = text.Length;
            _text.Commit();

            // Gets the new container size
            Vector3 newSize = _text.gameObject.GetSize();
            // The vertical padding the background has around the text is kept constant: a
            // background of 2.0 around text of 1.2 gives 0.8.
            float difference = oldBackSize.y - oldSize.y;

            // Updates background size
            float pixelSize = (newSize.y + difference) / _popupBackground.GetCurrentSpriteDef().texelSize.y / _popupBackground.scale.y;
            _popupBackground.dimensions = new Vector2(_popupBackground.dimensions.x, pixelSize);

            // Replaces the visible visual elements
            Vector3 backgroundSize = _popupBackground.gameObject.GetSize();
            // Plus half the width and half the height puts the close button on the upper-right
            // corner of a background centered on the local origin.
            _closeButton.transform.localPosition = new Vector3(backgroundSize.x / 2, backgroundSize.y / 2, _closeButton.transform.localPosition.z);

            if (mUsedButtons != null)
            {
                foreach (PopupButton button in mUsedButtons)
                {
                    // Each button keeps its distance below the background's bottom edge: with the
                    // background at y 0 and old height 2 the bottom is -1, so a button at -1.3 is
                    // 0.3 below; at new height 2.4 the button moves to -1.5.
                    float buttonDistance = this._popupBackground.transform.localPosition.y - oldBackSize.y / 2 - button.transform.localPosition.y;
                    float y = this._popupBackground.transform.localPosition.y - backgroundSize.y / 2 - buttonDistance;
                    button.transform.localPosition = new Vector3(button.transform.localPosition.x, y, button.transform.localPosition.z);
                }
            }

            UpdateKingPosition(backgroundSize);
        }

        private void UpdateKingPosition(Vector2 backgroundSize)
        {
            Vector2 kingSize = _king.gameObject.GetSize();
            // Centers the king half its width left of the background's left edge, then shifts it
            // 0.12 right so the two overlap by that much; vertically it sits at 0.
            _king.transform.localPosition = new Vector3(-backgroundSize.x / 2.0f - kingSize.x / 2.0f + 0.12f, 0, _king.transform.localPosition.z);
        }

        /// <summary>
        /// Closes the popup view
        /// </summary>
        private void Close()
        {
            // Only removes the layer; the close callback and subview notifications come later from
            // OnLayerEffectFinished.
            LayerManager.Instance.RemoveLayer(base.gameObject);
        }

        /// <summary>
        /// Adds a subview to this popup
        /// </summary>
        /// <param name="subViewData"> Subview information</param>
        /// <param name="position"> Subview position</param>
        /// <returns>Height added to popup</returns>
        private float AddSubview(PopupDatapack.Subview subViewData, SubviewPosition position, float textHeight)
        {
            GameObject view = subViewData.View;
            Vector3 subViewSize = view.GetSize(true);

            // Update subview parent
            view.transform.parent = this._popupBackground.transform;

            // Updates this popup size
            float subviewHeight = subViewSize.y;
            float subviewY = 0.0f, textY = 0.0f;

            // Positions are measured up from the bottom of a block holding text, subview and both
            // margins. Top puts the text at the bottom and the subview above it after AfterMargin.
            // Bottom puts the subview above BeforeMargin and the text above it after AfterMargin.
            switch (position)
            {
                case SubviewPosition.Top:
                    textY = textHeight / 2.0f;
                    subviewY = textHeight + subViewData.AfterMargin + subviewHeight / 2.0f;
                    break;
                case SubviewPosition.Bottom:
                    subviewY = subViewData.BeforeMargin + subviewHeight / 2.0f;
                    textY = subViewData.BeforeMargin + subviewHeight + subViewData.AfterMargin + textHeight / 2.0f;
                    break;
            }

            // For Top with text 1, subview 0.5 and margins -0.04 and 0.03: textY is 0.5, subviewY
            // 1.28 and the block 1.49, so after centering the subview lands at 0.535 and the text
            // at -0.245.
            float popupHeight = textHeight + subviewHeight + subViewData.BeforeMargin + subViewData.AfterMargin;

            // Update subview and text position
            view.transform.localPosition = new Vector3(0.0f, (subviewY - popupHeight / 2), subViewData.ZPosition);
            _text.transform.localPosition = new Vector3(this._text.transform.localPosition.x, (textY - popupHeight / 2), this._text.transform.localPosition.z);

            mAddedSubviews.Add(subViewData);

            // Returns only the height the subview adds, 0.49 in that example, because the caller
            // already counts the text.
            return subviewHeight + subViewData.BeforeMargin + subViewData.AfterMargin;
        }

        public override void OnDataPackReceived(object dataPack)
        {
            // The cast throws if anything other than a PopupDatapack is passed.
            PopupDatapack datapack = (PopupDatapack)dataPack;

            mOnCloseAction = datapack.OnCloseAction;

            // Gets the container size
            Vector3 oldSize = _text.gameObject.GetSize();
            Vector3 oldBackSize = _popupBackground.gameObject.GetSize();

            int popupWidth = datapack.Width;
            Vector2 dimens = _popupBackground.dimensions;
            // The wrap width comes from the requested width, the current background width and the
            // current wrap width: width 400, background 300 and wrap 200 give (400 - 200) * 2 =
            // 400.
            int wordWrapWidth = (popupWidth - ((int)(dimens.x - _text.wordWrapWidth / 2))) * 2;
            string text = datapack.Text;
            _text.wordWrapWidth = wordWrapWidth;
            _text.text = text;
            _text.maxChars = text.Length;
            _text.Commit();

            Vector3 newSize = _text.gameObject.GetSize();
            float difference = oldBackSize.y - oldSize.y;

            // Height before subviews is the new text height plus the background's original
            // padding; each subview's added height is summed on top.
            float wholeDistance = newSize.y + difference;

            if (datapack.HasSubview(SubviewPosition.Top))
            {
                float addedHeightTop = AddSubview(datapack.GetSubview(SubviewPosition.Top), SubviewPosition.Top, newSize.y);
                wholeDistance = wholeDistance + addedHeightTop;
            }

            if (datapack.HasSubview(SubviewPosition.Bottom))
            {
                float addedHeightBottom = AddSubview(datapack.GetSubview(SubviewPosition.Bottom), SubviewPosition.Bottom, newSize.y);
                wholeDistance = wholeDistance + addedHeightBottom;
            }

            float pixelSize = wholeDistance / _popupBackground.GetCurrentSpriteDef().texelSize.y / _popupBackground.scale.y;
            // Width comes straight from the datapack in sprite units; height is converted from
            // world units as in SetText.
            _popupBackground.dimensions = new Vector2(datapack.Width, pixelSize);

            // Replaces the visible visual elements
            Vector3 backgroundSize = _popupBackground.gameObject.GetSize();
            _closeButton.transform.localPosition = new Vector3(backgroundSize.x / 2, backgroundSize.y / 2, _closeButton.transform.localPosition.z);

            PopupType type = datapack.PopupType;
            if (type != PopupType.ThreeButtons)
            {
                // Counts down from the last button. For TwoButtons the lower bound equals the last
                // index, so only that button is hidden; for the other non-three types the bound is
                // 0, so all are hidden.
                for (int i = (_buttons.Length - 1); i >= (type == PopupType.TwoButtons ? (_buttons.Length - 1) : 0); i--)
                {
                    _buttons[i].gameObject.SetActive(false);
                }
            }

            if (type == PopupType.TwoButtons || type == PopupType.ThreeButtons)
            {
                List<PopupButton> buttons = new List<PopupButton>();
                // Reads datapack.Buttons by the same index, so it needs at least two or three
                // definitions.
                for (int i = 0; i < (type == PopupType.TwoButtons ? 2 : 3); i++)
                {
                    PopupButton button = _buttons[i];
                    buttons.Add(button);
                    PopupDatapack.ButtonDefinition buttonDefinition = datapack.Buttons[i];
                    button.TextMesh.FormatTextMeshFollowingTemplate(buttonDefinition.Title);

                    // buttonDefinition is declared inside the loop, so each lambda captures its
                    // own definition, not the last one.
                    RegisterButtonAction(button.gameObject.name, (obj) => {}, (obj) =>
                    {
                        buttonDefinition.ActionToDo();
                    });

                    if (buttonDefinition.RespondsBackButton)
                    {
                        mBackButtonAction = buttonDefinition.ActionToDo;
                    }

                    BoxCollider collider = button.GetComponent<BoxCollider>();
                    // Same bottom-edge-relative placement as in SetText, measured against the new
                    // background size.
                    float buttonDistance = this._popupBackground.transform.localPosition.y - oldBackSize.y / 2 - button.transform.localPosition.y;
                    float y = this._popupBackground.transform.localPosition.y - backgroundSize.y / 2 - buttonDistance;
                    float x = 0;
                    if (type == PopupType.TwoButtons)
                    {
                        // Each of two buttons sits half a collider width plus 0.01 from center,
                        // leaving a 0.02 gap between equal-width buttons.
                        x = (collider.size.x / 2 + 0.01f) * (i == 0 ? -1 : 1);
                    }
                    else if (type == PopupType.ThreeButtons)
                    {
                        if (i == 1)
                        {
                            x = 0;
                        }
                        else
                        {
                            // With three buttons the middle one stays at 0 and the outer ones sit
                            // a full collider width plus 0.01 out, leaving 0.01 between
                            // equal-width neighbours.
                            x = (collider.size.x + 0.01f) * (i == 0 ? -1 : 1);
                        }
                    }
                    button.transform.localPosition = new Vector3(x, y, button.transform.localPosition.z);
                }
                mUsedButtons = buttons.ToArray();
            }
            UpdateKingPosition(backgroundSize);

            // Only SimpleMessage shows the close button here; callers can still turn it on
            // afterwards.
            SetCloseButtonVisibility(datapack.PopupType == PopupType.SimpleMessage);
        }

        public override void OnLayerEffectStarted(bool removing)
        {
            if(removing)
            {
                // Physics resumes as soon as removal begins, not when the effect ends.
                PhysicsPauseManager.Instance.Resume();
            }
        }

        public override void OnLayerEffectFinished(bool removing)
        {
            if (removing)
            {
                // Notifies the close action
                if(mOnCloseAction != null)
                {
                    // The close callback runs first, then every added subview's OnClose.
                    mOnCloseAction();
                }
                // Broadcast close event for subviews
                foreach (PopupDatapack.Subview subView in mAddedSubviews)
                {
                    subView.OnClose();
                }
            }
        }

        public override bool OnEscapeKeyDown()
        {
            // A back action takes precedence; otherwise escape closes only when the close button
            // is active, and true is returned in every branch.
            if (mBackButtonAction != null)
            {
                mBackButtonAction();
            }
            else if (_closeButton.activeSelf)
            {
                Close();
            }
            return true;
        }

        private void OnDestroy()
        {
            // Cancels a pending reveal so the scheduler does not call into a destroyed view.
            GameTimeScheduler.RemoveAll(ShowCloseButton);
        }
    }
}
