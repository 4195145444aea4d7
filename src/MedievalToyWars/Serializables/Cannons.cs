/*
 * Concrete skin collection that closes the generic Skins type over CannonSkin.
 */
using peldador.MedievalToyWars.Skins;

namespace peldador.MedievalToyWars.Serializables
{
    public class Cannons : Skins<CannonSkin>
    {
    }
}
