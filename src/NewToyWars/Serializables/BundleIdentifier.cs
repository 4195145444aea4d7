using UnityEngine;

namespace peldador.NewToyWars.Serializables
{
    /// <summary>
    /// Serializable class for the object that describes the bundle
    /// </summary>
    public class BundleIdentifier : ScriptableObject
    {
        [SerializeField]
        [Tooltip("Digite aqui a versão atual do aplicativo")]
        private float _version;

        /// <summary>
        /// SaveManager.GetVersion falls back to this value when no version is saved.
        /// </summary>
        public float Version
        {
            get { return _version; }
        }
    }
}
