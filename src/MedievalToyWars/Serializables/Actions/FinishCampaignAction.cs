/*
 * Queues the end-of-campaign messages for the current level. A finish-level broadcast is always
 * yielded first, and a congratulation message follows it only when _showCongratulations is set in
 * the inspector.
 */
using peldador.MedievalToyWars.Messaging;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Serializables.Actions;
using UnityEngine;

namespace peldador.MedievalToyWars.Serializables.Actions
{
    public class FinishCampaignAction : BaseAddMessageWhenUnlockLevelAction
    {
        [SerializeField]
        private bool _showCongratulations;

        protected override System.Collections.Generic.IEnumerable<BaseMessage> CreateMessage(LevelIdentification currentLevelIdentification)
        {
            yield return new FinishLevelEventBroadcasterMessage(currentLevelIdentification);
            if (_showCongratulations)
            {
                yield return new CongratulateEndGameMessage(currentLevelIdentification);
            }
        }
    }
}
