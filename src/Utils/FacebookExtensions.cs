/*
 * Builds the Facebook app link and the web link for one profile and passes them, with both
 * Facebook app package names, to MakeExternalIntent.
 */
namespace peldador.Utils
{
  static public class FacebookExtensions
  {
    static public void OpenProfilePage(string profileId)
    {
      ApplicationExtensions.MakeExternalIntent(new string[] { Constants.FACEBOOK_PACKAGE_IDENTIFIER, Constants.FACEBOOK_LITE_PACKAGE_IDENTIFIER },
                                               string.Format(Constants.FACEBOOK_PROFILE_INTENT_FORMAT, profileId),
                                               string.Format(Constants.FACEBOOK_PROFILE_URL_FORMAT, profileId));
    }
  }
}
