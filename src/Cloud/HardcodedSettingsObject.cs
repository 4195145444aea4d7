using System;
using System.Collections;
using System.Collections.Generic;

namespace peldador.Cloud
{
    /// <summary>
    /// Settings object that can be constructed and hardcoded in code.
    /// </summary>
    public class HardcodedSettingsObject : IEnumerable<ISettingsObject>, ISettingsObject
    {
        /// <summary>
        /// The m children keys.
        /// </summary>
        private Dictionary<string, ISettingsObject> mChildrenKeys = new Dictionary<string, ISettingsObject>();

        /// <summary>
        /// The m array items.
        /// </summary>
        private List<ISettingsObject> mArrayItems = new List<ISettingsObject>();

        /// <summary>
        /// The m int value.
        /// </summary>
        private int mIntValue;

        /// <summary>
        /// The m string value.
        /// </summary>
        private string mStringValue;

        /// <summary>
        /// The m float value.
        /// </summary>
        private float mFloatValue;

        /// <summary>
        /// The m double value.
        /// </summary>
        private double mDoubleValue;

        /// <summary>
        /// The m bool value.
        /// </summary>
        private bool mBoolValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="HardcodedSettingsObject"/> class.
        /// </summary>
        /// <param name="items">Items.</param>
        public HardcodedSettingsObject(IDictionary<string, ISettingsObject> items)
        {
            // Throws on a null dictionary. The child objects are shared, not copied.
            foreach (var key in items.Keys)
            {
                // The keys are unique because they come from a dictionary, so this Add cannot hit
                // a duplicate.
                this.mChildrenKeys.Add(key, items[key]);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HardcodedSettingsObject"/> class.
        /// </summary>
        /// <param name="items">Items.</param>
        public HardcodedSettingsObject(params ISettingsObject[] items)
        {
            // The items keep their order, and enumeration yields them in that order. Passing a
            // single null array throws.
            this.mArrayItems.AddRange(items);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="peldador.Cloud.HardcodedSettingsObject"/> class.
        /// </summary>
        /// <param name="intValue">Int value.</param>
        public HardcodedSettingsObject(int intValue)
        {
            // Each scalar constructor sets just one field. The other getters return their type
            // defaults: 0, null or false.
            this.mIntValue = intValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="peldador.Cloud.HardcodedSettingsObject"/> class.
        /// </summary>
        /// <param name="stringValue">String value.</param>
        public HardcodedSettingsObject(string stringValue)
        {
            // Because of overload resolution, a null literal passed to a constructor can bind to
            // this string overload or to the params overload.
            this.mStringValue = stringValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="peldador.Cloud.HardcodedSettingsObject"/> class.
        /// </summary>
        /// <param name="floatValue">Float value.</param>
        public HardcodedSettingsObject(float floatValue)
        {
            this.mFloatValue = floatValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="peldador.Cloud.HardcodedSettingsObject"/> class.
        /// </summary>
        /// <param name="doubleValue">Double value.</param>
        public HardcodedSettingsObject(double doubleValue)
        {
            this.mDoubleValue = doubleValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="peldador.Cloud.HardcodedSettingsObject"/> class.
        /// </summary>
        /// <param name="boolValue">Bool value.</param>
        public HardcodedSettingsObject(bool boolValue)
        {
            this.mBoolValue = boolValue;
        }

        #region IEnumerable implementation

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator forwards to the generic one, so both walk only the array
            // items.
            return this.GetEnumerator();
        }
        #endregion


        /// <summary>
        /// Add the specified key and settingsObject.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="settingsObject">Settings object.</param>
        public void Add(string key, HardcodedSettingsObject settingsObject)
        {
            // Throws if the key is already present. Keyed children and array items are stored
            // separately.
            this.mChildrenKeys.Add(key, settingsObject);
        }

        /// <summary>
        /// Add the specified settingsObject.
        /// </summary>
        /// <param name="settingsObject">Settings object.</param>
        public void Add(HardcodedSettingsObject settingsObject)
        {
            // Having Add and IEnumerable together allows collection-initializer syntax for arrays.
            this.mArrayItems.Add(settingsObject);
        }

        /// <summary>
        /// Gets as int.
        /// </summary>
        /// <returns>The as int.</returns>
        public int GetAsInt()
        {
            // Returns 0 unless the int constructor was used; there is no conversion from the other
            // stored values.
            return this.mIntValue;
        }

        /// <summary>
        /// Gets as string.
        /// </summary>
        /// <returns>The as string.</returns>
        public string GetAsString()
        {
            // Null unless the string constructor was used.
            return this.mStringValue;
        }

        /// <summary>
        /// Gets as float.
        /// </summary>
        /// <returns>The as float.</returns>
        public float GetAsFloat()
        {
            // A float-built object does not answer GetAsDouble; that returns 0.
            return this.mFloatValue;
        }

        /// <summary>
        /// Gets as double.
        /// </summary>
        /// <returns>The as double.</returns>
        public double GetAsDouble()
        {
            return this.mDoubleValue;
        }

        /// <summary>
        /// Gets as bool.
        /// </summary>
        /// <returns>The as bool.</returns>
        public bool GetAsBool()
        {
            return this.mBoolValue;
        }

        /// <summary>
        /// Gets the <see cref="peldador.Cloud.HardcodedSettingsObject"/> at the specified key.
        /// </summary>
        /// <param name="key">Key.</param>
        public ISettingsObject this[string key]
        {
            // A missing key throws KeyNotFoundException instead of returning a default.
            get { return this.mChildrenKeys[key]; }
        }

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<ISettingsObject> GetEnumerator()
        {
            // Enumerates only the array items; keyed children are not included.
            return this.mArrayItems.GetEnumerator();
        }
    }
}
