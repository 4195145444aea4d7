using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements
{
    /// <summary>
    /// A grey dwarf: the first blast kills it.
    /// </summary>
    public partial class GreyDwarf : StaticCharacter
    {
        protected override void OnExplode(Vector3 point, float radius)
        {
            base.OnExplode(point, radius);

            PlayDeathSound();
        }

        /// <summary>
        /// In CharacterSounds.cs, once SoundController builds.
        /// </summary>
        partial void PlayDeathSound();
    }
}
