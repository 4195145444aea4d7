using System.Collections;
using peldador.Utils.JSON;
using System.Collections.Generic;

namespace peldador.Cloud
{
    /// <summary>
    /// Represents settings in a JSON node.
    /// </summary>
    public class JSONSettingsObject :  IEnumerable<ISettingsObject>, ISettingsObject
    {
        /// <summary>
        /// The m json array as subobjects.
        /// </summary>
        ISettingsObject[] mCachedChildrenSettingsObject;

        /// <summary>
        /// The json node.
        /// </summary>
        JSONNode mJsonNode;

        /// <summary>
        /// The cached keyed children settings object.
        /// </summary>
        Dictionary<string, ISettingsObject> mCachedKeyedChildrenSettingsObject = new Dictionary<string, ISettingsObject>();

        /// <summary>
        /// Initializes a new instance of the <see cref="peldador.Cloud.JSONSettingsObject"/> class.
        /// </summary>
        /// <param name="jsonNode">Json node.</param>
        public JSONSettingsObject(JSONNode jsonNode)
        {
            // The node is wrapped without being parsed; values are read from it on each call.
            this.mJsonNode = jsonNode;
        }

        #region IEnumerable implementation

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Forwards to the cached generic enumerator.
            return this.GetEnumerator();
        }

        #endregion

        #region IValue implementation

        /// <summary>
        /// Gets as int.
        /// </summary>
        /// <returns>The as int.</returns>
        public int GetAsInt ()
        {
            // The conversion is done by the JSON node on every call; nothing is cached.
            return this.mJsonNode.AsInt;
        }

        /// <summary>
        /// Gets as string.
        /// </summary>
        /// <returns>The as string.</returns>
        public string GetAsString ()
        {
            // Returns the node's raw string value.
            return this.mJsonNode.Value;
        }

        /// <summary>
        /// Gets as float.
        /// </summary>
        /// <returns>The as float.</returns>
        public float GetAsFloat ()
        {
            return this.mJsonNode.AsFloat;
        }

        /// <summary>
        /// Gets as double.
        /// </summary>
        /// <returns>The as double.</returns>
        public double GetAsDouble ()
        {
            return this.mJsonNode.AsDouble;
        }

        /// <summary>
        /// Gets as bool.
        /// </summary>
        /// <returns>The as bool.</returns>
        public bool GetAsBool ()
        {
            // The node decides how text and numbers map to true and false.
            return this.mJsonNode.AsBool;
        }
        #endregion

        #region IValues implementing

        /// <summary>
        /// Gets the <see cref="peldador.Cloud.JSONSettingsObject"/> at the specified key.
        /// </summary>
        /// <param name="key">Key.</param>
        public ISettingsObject this[string key]
        {
            get
            {
                // Each key is wrapped once and the wrapper is reused, so repeated lookups return
                // the same object.
                if (!mCachedKeyedChildrenSettingsObject.ContainsKey(key))
                {
                    // Whatever the node returns for a missing key is wrapped as well; this indexer
                    // does not throw for it.
                    mCachedKeyedChildrenSettingsObject.Add(key, new JSONSettingsObject(this.mJsonNode[key]));
                }

                return mCachedKeyedChildrenSettingsObject[key];
            }
        }
        #endregion

        #region IEnumerable implementation

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<ISettingsObject> GetEnumerator()
        {
            // The array is wrapped on the first enumeration and never refreshed, so later changes
            // to the node are not seen.
            if (this.mCachedChildrenSettingsObject == null)
            {
                var jsonArray = this.mJsonNode.AsArray;
                // A node that is not an array is read through AsArray; its Count sets the number
                // of wrappers.
                this.mCachedChildrenSettingsObject = new ISettingsObject[jsonArray.Count];
                for (int i = 0; i < jsonArray.Count; i++)
                {
                    this.mCachedChildrenSettingsObject[i] = new JSONSettingsObject(jsonArray[i]);
                }
            }

            foreach (var settingsObject in this.mCachedChildrenSettingsObject)
            {
                // This is an iterator method, so the caching above runs only when the caller
                // starts enumerating.
                yield return settingsObject;
            }
        }
        #endregion
    }
}
