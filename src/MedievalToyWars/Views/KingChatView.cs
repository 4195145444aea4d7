/*
 * Hosts a king chat that types out the datapack's text and closes on OK. The datapack arrives
 * first: it stores the OK action and docks the chat under the anchor. The chat starts typing only
 * after the layer's show effect finishes. OK, or Escape while no text is being typed, runs
 * OkOnClick.
 */
using peldador.MedievalToyWars.InterfaceElements;
using peldador.NewToyWars.Attributes;
using peldador.Utils.LayerSystem;
using UnityEngine;
using System;

namespace peldador.MedievalToyWars.Views
{
    [RestrictNumberOfUsedCollections]
	public class KingChatView : BaseKingChatView
    {
        #region UnityInspectorFields
        [SerializeField]
        private GameObject _kingChatAnchor;
        #endregion

        #region MemberVariables
        private Action mOkAction;
        #endregion


        public override void OnStart()
        {
            
        }

        /// <summary>
        /// Runs the datapack's OK action first, then removes the layer; a null action is skipped.
        /// </summary>
        void OkOnClick()
        {
            if (mOkAction != null)
                mOkAction();
            
            LayerManager.Instance.RemoveLayer(gameObject, closeViewAfterFinished: true);
        }


        /// <summary>
        /// removing is false when the show effect ends and true when the removal effect ends, and
        /// only the first case starts typing.
        /// </summary>
        public override void OnLayerEffectFinished(bool removing)
        {
            if (!removing)
                KingChat.StartSaying();
        }
        
        protected override void OnDataPackReceived(object dataPack, KingChat kingChat)
        {
            var dp = (KingChatDatapack)dataPack;
            mOkAction = dp.OkAction;

            // Reparenting the chat and then zeroing its local position places it exactly on the
            // anchor.
            kingChat.transform.parent = _kingChatAnchor.transform;
            kingChat.transform.localPosition = Vector3.zero;
            // The OK button is routed to OkOnClick, so OK and Escape share one closing path.
            kingChat.Initialize(this, KingChatTextMode.TypingMachine, dp.Text, okAction: OkOnClick);
            kingChat.OkPosition = KingChatOkPositions.BottomCenter;
        }

        protected override void OnEscapeKeyDownWhenNotTyping()
        {
            OkOnClick();
        }
    }
}
