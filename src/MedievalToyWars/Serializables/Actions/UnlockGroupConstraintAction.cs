/*
 * On the exit-to-map path, tries to unlock the map elements tied to the inspector-chosen group
 * constraint and returns whether that attempt succeeded as the action's result. The current level
 * and finish result are ignored.
 */
using peldador.MedievalToyWars.Map;
using peldador.NewToyWars.Attributes;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Serializables.Actions;
using UnityEngine;

namespace peldador.MedievalToyWars.Serializables.Actions
{
    public class UnlockGroupConstraintAction : BaseExitToMapAction
    {
        [SerializeField]
        [LevelConstraint]
        private LevelIdentification _groupConstraint;

        protected override bool TryRun(LevelIdentification currentLevelIdentification, NewToyWars.LevelFinishResult levelFinishResult)
        {
            return MapUnlockerExtensions.TryUnlockAssociatedMapElements(_groupConstraint);
        }
    }
}
