/*
 * Maps aliases to audio clips in a dictionary edited in the inspector.
 */
namespace peldador.NewToyWars.Serializables
{
    using System.Collections.Generic;
    using FullInspector;
    using UnityEngine;

    public class Musics : BaseScriptableObject
    {
        /// <summary>
        /// Key:Alias.
        /// </summary>
        [SerializeField]
        private Dictionary<string, AudioClip> _audioClips = new Dictionary<string, AudioClip>();

        public AudioClip GetAudioClip(string alias)
        {
            // Returns null instead of throwing when the alias is missing. A null alias throws
            // ArgumentNullException from ContainsKey.
            return _audioClips.ContainsKey(alias) ? _audioClips[alias] : null;
        }
    }
}
