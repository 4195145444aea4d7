// Stand-in for M2H Localization: the settings asset, the sheets and the default language code.
using UnityEngine;

public class LocalizationSettings : ScriptableObject
{
  public string[] sheetTitles = new string[0];
  public string defaultLangCode = "EN";
}
