using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements
{
    /// <summary>
    /// An orc: the first blast kills it.
    /// </summary>
    public class Orc : StaticCharacter
    {
        protected override void OnExplode(Vector3 point, float radius)
        {
            base.OnExplode(point, radius);

            SoundController.PlayDeathSound(this);
        }
    }
}
