using peldador.NewToyWars.Databases;
using peldador.Utils.UpdateSystem;

namespace peldador.NewToyWars
{
    /// <summary>
    /// The save's version for the update system: the saved one against the bundle's.
    /// </summary>
    public class SaveVersionFetcher : IVersionFetcher<float>
    {
        public float GetActualVersion()
        {
            // A save without a version is current; it is stored so later bundles can update it.
            if (!SaveManager.HasVersionSetted())
            {
                SaveManager.SetVersion(SaveManager.GetVersion());
            }
            return SaveManager.GetVersion();
        }

        public float GetUpdatedVersion()
        {
            return BundleIdentifierDatabase.Instance.Entries.Version;
        }

        public void SetVersion(float version)
        {
            SaveManager.SetVersion(version);
        }
    }
}
