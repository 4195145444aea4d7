/*
 * Shows a king chat with a tinted strip, a map artwork sprite and an upper-cased localized title,
 * all set from the datapack. The close button, the chat's OK and Escape while not typing all go
 * through Close. Close starts removing the layer and then runs the OK action. The datapack's close
 * action runs later, once the removal effect has finished, and the end of the show effect starts
 * the typing.
 */
using peldador.MedievalToyWars.InterfaceElements;
using peldador.NewToyWars.Attributes;
using peldador.tk2d;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using peldador.Utils.Text;
using UnityEngine;
using System;

namespace peldador.MedievalToyWars.Views
{
    [RestrictNumberOfUsedCollections(2)]
    public class KingChatWithImageView : BaseKingChatView
    {
        #region UnityInspectorFields

        [SerializeField]
        private GameObject _closeButton;
        [SerializeField]
        private tk2dTextMesh _titleTextMesh;
        [SerializeField]
        private tk2dBaseSprite _image;
        [SerializeField]
        private GameObject _kingChatAnchor;
        [SerializeField]
        private tk2dSlicedSprite _strip;

        #endregion

        #region MemberVariables

        private Action mOkAction;
        private Action mOnCloseAction;

        #endregion

        void Awake()
        {
            // The close button is registered in Awake, and its first handler is empty.
            RegisterButtonAction(_closeButton.name, gameobject => { }, gameobject => Close());
        }

        public override void OnStart()
        {
        }

        void Close()
        {
            // Unlike KingChatView, this view starts the layer removal before running the OK
            // action.
            LayerManager.Instance.RemoveLayer(gameObject, closeViewAfterFinished: true);
            
            if (mOkAction != null)
                mOkAction();
        }
        
        public override void OnLayerEffectFinished(bool removing)
        {
            if (!removing)
                KingChat.StartSaying();
            else if (mOnCloseAction != null)
                mOnCloseAction();
        }
        
        protected override void OnDataPackReceived(object dataPack, KingChat kingChat)
        {
            var dp = (KingChatWithImageDatapack)dataPack;
            mOkAction = dp.OkAction;
            mOnCloseAction = dp.CloseAction;
            _strip.color = dp.StripColor;
            _image.SetSprite(dp.MapOnlyArtworkSpriteAlias);
            // The title is looked up by session and key, then upper-cased with the invariant
            // culture so its casing does not depend on the device locale.
            new Tk2dTextMeshContainer(_titleTextMesh).FormatTextMeshFollowingTemplate(LocalizationManager.GetText(dp.LocalizedSessionTitle, dp.LocalizedKeyTitle).ToUpperInvariant(), true);
            var text = LocalizationManager.GetText(dp.LocalizedSessionMessage, dp.LocalizedKeyMessage);
            kingChat.transform.parent = _kingChatAnchor.transform;
            kingChat.transform.localPosition = Vector3.zero;
            // OK is routed to Close, so the OK button and the close button behave the same.
            kingChat.Initialize(this, KingChatTextMode.TypingMachine, text, okAction: Close);
            kingChat.OkPosition = KingChatOkPositions.BottomRight;
        }

        protected override void OnEscapeKeyDownWhenNotTyping()
        {
            Close();
        }
    }
}
