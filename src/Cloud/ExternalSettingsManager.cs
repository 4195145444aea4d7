using System;
using System.Collections;
using peldador.Utils.JSON;
using UnityEngine;

namespace peldador.Cloud
{
    /// <summary>
    /// Singleton class for managing how the settings are accessed.
    /// </summary>
    public class ExternalSettingsManager : MonoBehaviour
    {
        /// <summary>
        /// The request URL format.
        /// </summary>
        private const string REQUEST_URL_FORMAT = "http://{0}/{1}/cloudTag";

        /// <summary>
        /// External manager stored instance.
        /// </summary>
        private static ExternalSettingsManager _sInstance;

        /// <summary>
        /// The default settings object.
        /// </summary>
        private static HardcodedSettingsObject sDefaultSettingsObject;

        /// <summary>
        /// The settings the server sent last; null until they arrive, and after an update fails.
        /// </summary>
        private JSONSettingsObject mServerSettingsObject;

        /// <summary>
        /// Gets the should update external settings after unpause handler. Handler should set global variables in order for the eventual next update to know if some
        /// condition has been met.
        /// </summary>
        /// <value>The should update external settings after unpause handler.</value>
        public static Func<bool> ShouldUpdateExternalSettingsAfterUnpauseHandler { get; set; }

        /// <summary>
        /// Gets the settings object. Will be null if no defaults were provided in the initialization methods.
        /// </summary>
        /// <value>The settings object.</value>
        public ISettingsObject SettingsObject
        {
            // The server's settings once they have arrived; until then, and after an update
            // fails, the hardcoded defaults. These are null if Initialize was given null.
            get
            {
                return mServerSettingsObject ?? (ISettingsObject)sDefaultSettingsObject;
            }
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static ExternalSettingsManager Instance
        {
            get
            {
                // Null until Initialize has run.
                return _sInstance;
            }
        }

        /// <summary>
        /// Raises the application pause event.
        /// </summary>
        /// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
        void OnApplicationPause(bool pauseStatus)
        {
            // Only the resume edge acts, when pauseStatus is false; going to the background does
            // nothing.
            if (!pauseStatus)
            {
                // With no handler installed, every resume triggers an update.
                bool shouldUpdateSettings = true;

                if (ShouldUpdateExternalSettingsAfterUnpauseHandler != null)
                {
                    // The handler decides on each resume and may record state for the next check.
                    shouldUpdateSettings = ShouldUpdateExternalSettingsAfterUnpauseHandler();
                }

                if (shouldUpdateSettings)
                {
                    // Whenever you come back to the game, it will re-initialize settings
                    UpdateFromServer();
                }
            }
        }

        /// <summary>
        /// Creates the manager instance and stores the default settings.
        /// </summary>
        public static void Initialize(HardcodedSettingsObject defaultSettingsTable)
        {
            // Each call creates a new GameObject and replaces the stored instance, so call it only
            // once.
            var gO = new GameObject(typeof(ExternalSettingsManager).Name);
            // Kept across scene loads so the pause callback keeps firing.
            DontDestroyOnLoad(gO);
            _sInstance = gO.AddComponent<ExternalSettingsManager>();
            // The defaults are static and shared; they are not tied to the component instance.
            sDefaultSettingsObject = defaultSettingsTable;
        }

        /// <summary>
        /// Requests the settings available in the cloud; the settings object answers from them
        /// once they arrive.
        /// </summary>
        public void UpdateFromServer()
        {
            string requestUrl = string.Format(REQUEST_URL_FORMAT, CloudIdentification.Host, CloudIdentification.GameId);
            StartCoroutine(ReadSettings(new WWW(requestUrl)));
        }

        /// <summary>
        /// Waits for the answer and reads it as JSON; on any error the defaults answer again.
        /// </summary>
        private IEnumerator ReadSettings(WWW request)
        {
            yield return request;
            mServerSettingsObject = null;
            string error = request.error;
            if (error == null)
            {
                try
                {
                    mServerSettingsObject = new JSONSettingsObject(JSONNode.Parse(request.text));
                }
                catch (FormatException e)
                {
                    error = e.Message;
                }
            }
            Debug.Log("ExternalSettingsManager: " + (error == null ? "settings read from " + request.url : "the defaults stay, " + error));
        }
    }
}
