using System;
using System.Collections;
using UnityEngine;
using System.Text;
using peldador.Utils.JSON;
using peldador.Analytics;

namespace peldador.Analytics
{
    /// <summary>
    /// Remote JSON plugin.
    /// </summary>
    public class RemoteJSONPlugin : BaseJSONPlugin
    {
        /// <summary>
        /// The device model key.
        /// </summary>
        private const string DEVICE_MODEL_KEY = "deviceModel";
        /// <summary>
        /// Form field name for the operating system string sent with each event.
        /// </summary>
        private const string DEVICE_OPERATING_SYSTEM = "deviceOS";
        /// <summary>
        /// The device unique identifier key.
        /// </summary>
        private const string DEVICE_UNIQUE_IDENTIFIER_KEY = "deviceUniqueIdentifier";
        /// <summary>
        /// The app version key.
        /// </summary>
        private const string APP_VERSION_KEY = "appVersion";
        /// <summary>
        /// The json object key.
        /// </summary>
        private const string JSON_OBJECT_KEY = "jsonObject";
        /// <summary>
        /// The has parameters key.
        /// </summary>
        private const string HAS_PARAMETERS_KEY = "hasParameters";

        /// <summary>
        /// Delegate that is used to communicate errors.
        /// </summary>
        /// <param name="error">Error.</param>
        public delegate void ErrorHandler(string error);

        /// <summary>
        /// Called when an error occurs.
        /// </summary>
        public event ErrorHandler OnError;
        /// <summary>
        /// Delegate that is used to build the coroutines.
        /// </summary>
        /// <returns>The coroutine.</returns>
        /// <param name="request">Request.</param>
        public delegate Coroutine CoroutineBuilder(IEnumerator request);
        /// <summary>
        /// The URL.
        /// </summary>
        private string mUrl;
        /// <summary>
        /// The version of the application.
        /// </summary>
        private Nullable<float> mAppVersion;
        /// <summary>
        /// The coroutine builder.
        /// </summary>
        private CoroutineBuilder mCoroutineBuilder;

        /// <summary>
        /// Initializes a new instance of the <see cref="peldador.Analytics.RemoteJSONPlugin"/> class.
        /// </summary>
        /// <param name="url">URL.</param>
        /// <param name="coroutineBuilder">Coroutine builder.</param>
        /// <param name="appVersion">App version.</param>
        public RemoteJSONPlugin(string url, CoroutineBuilder coroutineBuilder, Nullable<float> appVersion)
        {
            // The URL and app version are fixed for the plugin's lifetime; every event posts to
            // this same URL.
            this.mUrl = url;
            // A null version means the appVersion field is left out of every request.
            this.mAppVersion = appVersion;
            // The caller supplies the coroutine runner because this class is not a MonoBehaviour
            // and cannot start coroutines itself.
            this.mCoroutineBuilder = coroutineBuilder;
        }

        /// <summary>
        /// Raises the event parsed event.
        /// </summary>
        /// <param name="jsonObject">Json object.</param>
        /// <param name="hasParameters">If set to <c>true</c> has parameters.</param>
        protected override void OnEventParsed (JSONClass jsonObject, bool hasParameters)
        {
            // Each parsed event gets its own coroutine and request, so several posts can be in
            // flight at once and may finish in any order.
            mCoroutineBuilder(this.BuildRequest(jsonObject, hasParameters));
        }
            
        /// <summary>
        /// Builds the request.
        /// </summary>
        /// <returns>The request.</returns>
        /// <param name="jsonObject">Json object.</param>
        /// <param name="hasParameters">If set to <c>true</c> has parameters.</param>
        private IEnumerator BuildRequest(JSONClass jsonObject, bool hasParameters)
        {
            // The fields are sent as a form body rather than raw JSON; the event JSON travels as
            // one text field beside the device fields.
            var parametersForm = new WWWForm();
            parametersForm.AddField(DEVICE_MODEL_KEY, SystemInfo.deviceModel, Encoding.UTF8);
            parametersForm.AddField(DEVICE_OPERATING_SYSTEM, SystemInfo.operatingSystem, Encoding.UTF8);
            parametersForm.AddField(DEVICE_UNIQUE_IDENTIFIER_KEY, SystemInfo.deviceUniqueIdentifier, Encoding.UTF8);
            // Sent as 1 or 0 instead of true or false, so the receiver reads a numeric flag.
            parametersForm.AddField(HAS_PARAMETERS_KEY, hasParameters ? 1 : 0);
            // The whole event is serialized to a single string here, so the receiver has to parse
            // it again.
            parametersForm.AddField(JSON_OBJECT_KEY, jsonObject.ToString(), Encoding.UTF8);

            if (mAppVersion != null)
            {
                // Uses the float's default ToString, so the text follows the current culture and
                // drops trailing zeros, for example 1.10 becomes "1.1".
                parametersForm.AddField(APP_VERSION_KEY, mAppVersion.Value.ToString());
            }

            // Passing form data makes this a POST request.
            var request = new WWW(mUrl, parametersForm.data);
            // The coroutine pauses here until the request finishes or fails; nothing after this
            // line runs before then.
            yield return request;

            var errorMessage = request.error;
            // An error is only reported when it has text and someone has subscribed; otherwise it
            // is dropped silently.
            if (!string.IsNullOrEmpty(errorMessage) && this.OnError != null)
            {
                this.OnError(errorMessage);
            }
            request.Dispose();
        }
    }
}
