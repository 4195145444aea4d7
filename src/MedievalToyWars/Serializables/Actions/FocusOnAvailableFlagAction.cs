/*
 * Yields exactly one message asking the map to focus on an available flag, built from the level
 * that triggered the action; the class has no configurable fields.
 */
using peldador.MedievalToyWars.Messaging;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Messaging;
using peldador.NewToyWars.Serializables.Actions;

namespace peldador.MedievalToyWars.Serializables.Actions
{
    public class FocusOnAvailableFlagAction : BaseAddMessageWhenUnlockLevelAction
    {
        protected override System.Collections.Generic.IEnumerable<BaseMessage> CreateMessage(LevelIdentification currentLevelIdentification)
        {
            yield return new FocusOnAvailableFlagMessage(currentLevelIdentification);
        }
    }
}
