/*
 * Concrete skin collection that closes the generic Skins type over HatSkin.
 */
using peldador.MedievalToyWars.Skins;

namespace peldador.MedievalToyWars.Serializables
{
    public class Hats : Skins<HatSkin>
    {
    }
}
