using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements
{
    /// <summary>
    /// A grey dwarf's statue: the first blast kills it.
    /// </summary>
    public class GreyDwarfStatue : StaticCharacter
    {
        protected override void OnExplode(Vector3 point, float radius)
        {
            base.OnExplode(point, radius);

            SoundController.PlayDeathSound(this);
        }
    }
}
