/*
 * Opens a profile by formatting the name into an intent string and a URL, then passing both with
 * the package identifier to MakeExternalIntent.
 */
namespace peldador.Utils
{
	public static class TwitterExtensions
	{
		public static void OpenProfilePage(string profileName)
		{
			ApplicationExtensions.MakeExternalIntent(new string[] { Constants.TWITTER_PACKAGE_IDENTIFIER }, 
			                                         string.Format(Constants.TWITTER_PROFILE_INTENT_FORMAT, profileName),
			                                         string.Format(Constants.TWITTER_PROFILE_URL_FORMAT, profileName));
		}
	}
}
