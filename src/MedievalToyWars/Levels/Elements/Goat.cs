using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements
{
    /// <summary>
    /// A goat: the first blast kills it.
    /// </summary>
    public class Goat : StaticCharacter
    {
        protected override void OnExplode(Vector3 point, float radius)
        {
            base.OnExplode(point, radius);

            SoundController.PlayDeathSound(this);
        }
    }
}
