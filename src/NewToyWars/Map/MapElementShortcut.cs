using UnityEngine;

namespace peldador.NewToyWars.Map
{
    /// <summary>
    /// A map element's object, shown while the element is visible.
    /// </summary>
    public class MapElementShortcut : MonoBehaviour
    {
        [SerializeField]
        private string _identification;

        public MapElementIdentification Identification
        {
            get { return new MapElementIdentification(_identification); }
        }
    }
}
