namespace peldador.NewToyWars.Messaging
{
    /// <summary>
    /// A message queued for the map, played when the map opens.
    /// </summary>
    public abstract class BaseMessage
    {
    }
}
