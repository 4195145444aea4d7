namespace peldador.Utils
{
  static public class ApplicationExtensions
  {
    /// <summary>
    /// Opens the app URI when one of the packages is installed, else the web page. No package can
    /// be asked for outside the phone, so the web page is opened.
    /// </summary>
    static public void MakeExternalIntent(string[] packageIdentifiers, string appUri, string webUrl)
    {
      URLOpener.OpenUrl(webUrl);
    }
  }
}
