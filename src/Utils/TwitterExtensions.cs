namespace peldador.Utils
{
	public static class TwitterExtensions
	{
		public static void OpenProfilePage(string profileName)
		{
			// The package name, app URI and web URL are passed to MakeExternalIntent, and the
			// profile name is put into both without escaping.
			ApplicationExtensions.MakeExternalIntent(new string[] { "com.twitter.android"}, 
			                                         string.Format("twitter://user?screen_name={0}", profileName),
			                                         string.Format("https://twitter.com/{0}", profileName));
		}
	}
}
