namespace peldador.NewToyWars.Map
{
    /// <summary>
    /// Set when a finished level opened something on the map, so the map knows it has unlock work
    /// to show.
    /// </summary>
    public static class UnlockAdvisor
    {
        public static bool IsPending { get; set; }
    }
}
