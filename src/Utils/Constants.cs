/*
 * Shared values for the utility code: path separators and folder names, the two time scales, names
 * of the scheduler and menu objects, the zero count that marks an endless schedule, sizes for
 * editor gizmos, social-app identifiers and link formats, a combined character set, and two char
 * values filled in by the static constructor.
 */
using UnityEngine;

namespace peldador.Utils
{
  internal static class Constants
  {
    /// <summary>
    /// Asset paths here are joined with a backslash, while resource paths use a forward slash.
    /// </summary>
    internal const string ASSET_DIRECTORY_SEPARATOR = "\\";
    internal const string RESOURCE_DIRECTORY_SEPARATOR = "/";
    /// <summary>
    /// Joins a name and an extension, so "{0}.{1}" with "Level" and "asset" gives "Level.asset".
    /// </summary>
    internal const string FILE_NAME_WITH_EXTENSION_FORMAT = "{0}.{1}";
    internal const string DOT = ".";
    internal const string ASSETS_FOLDER_NAME = "Assets";
    internal const string RESOURCES_FOLDER_NAME = "Resources";
    internal const string CLEAR_ARRAY_TITLE = "Clear array";
    internal const string ARRAY_PROPERTY_PATH = "Array";

    /// <summary>
    /// A time scale of 0 stops time from advancing; 1 is real-time speed.
    /// </summary>
    internal const float PAUSED_TIME_SCALE = 0.0f;
    internal const float NORMAL_TIME_SCALE = 1.0f;

    internal const string SCHEDULER_OBJECT_NAME = "GameScheduler";
    internal const string NEXT_FRAME_SCHEDULER_NAME = "NextFrameScheduler";
    internal const string MENU_MANAGER_OBJECT_NAME = "MenuManager";

    /// <summary>
    /// SchedulePayload treats a count of zero as repeat forever, so zero can never mean call no
    /// times.
    /// </summary>
    internal const uint INFINITY_NUMBER_OF_TIMES_TO_CALL = 0;

    internal const string ASSET_FILE_NAME_FORMAT = "asset";

    internal const int LEFT_MOUSE_BUTTON_INDEX = 0; // 0 for left mouse button

    /// <summary>
    /// Where and how big the editor gizmo marks a movement's limits.
    /// </summary>
    internal const float LINEAR_MOVEMENT_CUBE_Z_POSITION = 0f;
    internal static readonly Vector3 LINEAR_MOVEMENT_CUBE_SIZE = new Vector3(0.2f, 0.2f, 0.2f);

    internal const string LOCALE_FOLDER_NAME = "Locale";

    internal const string UNITY_3D_PACKAGE_IDENTIFIER = "com.unity3d.player.UnityPlayer";

    internal const string FACEBOOK_PROFILE_INTENT_FORMAT = "fb://profile/{0}";
    internal const string FACEBOOK_PROFILE_URL_FORMAT = "http://www.facebook.com/{0}";
    internal const string FACEBOOK_PACKAGE_IDENTIFIER = "com.facebook.katana";
    internal const string FACEBOOK_LITE_PACKAGE_IDENTIFIER = "com.facebook.lite";

    internal const string TWITTER_PROFILE_INTENT_FORMAT = "twitter://user?screen_name={0}";
    internal const string TWITTER_PROFILE_URL_FORMAT = "https://twitter.com/{0}";
    internal const string TWITTER_PACKAGE_IDENTIFIER = "com.twitter.android";

    internal const string AMAZON_IDENTIFIER_STRING = "AMAZON";

    internal const string LOWER_CASE_NORMAL_CHARACTERS = "abcdefghijklmnopqrstuvwxyzß";
    internal const string UPPER_CASE_NORMAL_CHARACTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    internal const string LOWER_CASE_ACCENTUADED_CHARACTERS = "äàáâãçéêíöóôõüúñ";
    internal const string UPPER_CASE_ACCENTUADED_CHARACTERS = "ÄÀÁÂÃÇÉÊÍÖÓÔÕÜÚ";
    /// <summary>
    /// The "\\" escape adds a single backslash character to this set.
    /// </summary>
    internal const string SPACE_ACCENTS_SYMBOLS_AND_MARKS = " !'(),-.:;?¿¡\\/$";
    internal const string NUMBERS = "0123456789";

    /// <summary>
    /// All parts are constants, so the concatenation is done at compile time and the result is
    /// itself a const; its order is lower plain, upper plain, lower accented, upper accented,
    /// symbols, digits.
    /// </summary>
    internal const string CHARACTERS_STRING = LOWER_CASE_NORMAL_CHARACTERS +
      UPPER_CASE_NORMAL_CHARACTERS + LOWER_CASE_ACCENTUADED_CHARACTERS +
      UPPER_CASE_ACCENTUADED_CHARACTERS + SPACE_ACCENTS_SYMBOLS_AND_MARKS + NUMBERS;

    /// <summary>
    /// Each parse reads a one-character string into a char.
    /// </summary>
    static Constants()
    {
      char.TryParse("\n", out _sNewLine);
      char.TryParse(" ", out _sBlank);
    }

    //The following fields are not constant because the precompiler complains about not being a valid primitive type.
    private static char _sNewLine;

    /// <summary>
    /// Holds the '\n' character once the static constructor has run.
    /// </summary>
    internal static char NewLine
    {
      get { return _sNewLine; }
    }

    private static char _sBlank;

    /// <summary>
    /// Holds the space character.
    /// </summary>
    internal static char Blank
    {
      get { return _sBlank; }
    }

  }
}
