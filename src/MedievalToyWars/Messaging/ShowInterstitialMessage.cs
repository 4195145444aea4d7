using peldador.NewToyWars.Messaging;

namespace peldador.MedievalToyWars.Messaging
{
    /// <summary>
    /// Asks the map to show an interstitial ad.
    /// </summary>
    public class ShowInterstitialMessage : BaseMessage
    {
    }
}
