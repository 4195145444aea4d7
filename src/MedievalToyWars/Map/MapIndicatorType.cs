namespace peldador.MedievalToyWars.Map
{
    /// <summary>
    /// The icons of a map indicator, its sprite names.
    /// </summary>
    public enum MapIndicatorType
    {
        Swords
    }
}
