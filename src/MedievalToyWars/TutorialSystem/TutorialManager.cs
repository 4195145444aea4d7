using peldador.NewToyWars;

namespace peldador.MedievalToyWars.TutorialSystem
{
    /// <summary>
    /// Keeps, in the saves, whether each tutorial is still to be played; every one is until cleared.
    /// </summary>
    public static class TutorialManager
    {
        private const string NEEDS_TO_PLAY_TUTORIAL_KEY_FORMAT = "NeedsToPlayTutorial{0}";

        public static bool NeedsToPlayTutorial(Tutorials tutorial)
        {
            return PersistenceBridge.PersistenceManager.GetInt32(string.Format(NEEDS_TO_PLAY_TUTORIAL_KEY_FORMAT, tutorial), 1) == 1;
        }

        public static void SetNeedsToPlayTutorial(Tutorials tutorial, bool needsToPlay)
        {
            PersistenceBridge.PersistenceManager.SetInt32(string.Format(NEEDS_TO_PLAY_TUTORIAL_KEY_FORMAT, tutorial), needsToPlay ? 1 : 0);
        }
    }
}
