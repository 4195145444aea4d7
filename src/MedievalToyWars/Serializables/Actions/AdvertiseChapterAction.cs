/*
 * Chooses which map message to queue for this action: when the configured chapter constraint is
 * free or will be, the map may be asked to focus on an available flag, and otherwise the chapter
 * is advertised with the chosen campaign text type.
 */
using peldador.MedievalToyWars.Map;
using peldador.MedievalToyWars.Messaging;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars.Attributes;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Serializables.Actions;
using UnityEngine;

namespace peldador.MedievalToyWars.Serializables.Actions
{
    public class AdvertiseChapterAction : BaseAddMessageWhenUnlockLevelAction
    {
        [LevelConstraint]
        [SerializeField]
        private LevelIdentification _constraint;
        [SerializeField]
        private bool _focusOnNextAvailableLevel;
        [SerializeField]
        private CampaignAdvertisingTextType _campaignType;

        protected override System.Collections.Generic.IEnumerable<BaseMessage> CreateMessage(LevelIdentification currentLevelIdentification)
        {
            // CreateMessage is an iterator, so this check runs only when the caller enumerates the
            // result, not when CreateMessage is called; at most one message is yielded.
            if (_constraint.IsGroupConstraintFreeOrWillBeFree())
            {
                if (_focusOnNextAvailableLevel)
                {
                    yield return new FocusOnAvailableFlagMessage(currentLevelIdentification);
                }
            }
            else
            {
                yield return new AdvertiseChapterMessage(_constraint, _campaignType);
            }
        }
    }
}
