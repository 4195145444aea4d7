/*
 * Makes the configured map element visible without unlocking it, ignoring the finish result. The
 * exit request is exactly the boolean that MapUnlocker.SetIsMapElementVisible returns.
 */
using UnityEngine;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Map;

namespace peldador.NewToyWars.Serializables.Actions
{
    public class ShowMapElementAction : BaseExitToMapAction
    {
        [SerializeField]
        private MapElementIdentification _mapElementToShow;

        public MapElementIdentification MapElementToShow
        {
            get { return _mapElementToShow; }
        }

        protected override bool TryRun(LevelIdentification currentLevelIdentification, LevelFinishResult levelFinishResult)
        {
            return MapUnlocker.SetIsMapElementVisible(_mapElementToShow, true);
        }
    }
}
