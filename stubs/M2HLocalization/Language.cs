// Stand-in for M2H Localization: the language sheets, read from Resources/Languages/{CODE}_{SHEET}.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

// A sheet is <entries><entry name="KEY">text</entry>...</entries>; the settings asset
// Languages/LocalizationSettings lists the sheets and the default language code.
public static class Language
{
  private const string kFolder = "Languages";

  private static LocalizationSettings sSettings;
  private static Dictionary<string, Dictionary<string, string>> sSheets = new Dictionary<string, Dictionary<string, string>>();

  public static LocalizationSettings settings
  {
    get
    {
      if (sSettings == null) sSettings = Resources.Load<LocalizationSettings>(kFolder + "/LocalizationSettings");
      return sSettings;
    }
  }

  public static LanguageCode LanguageNameToCode(SystemLanguage name)
  {
    switch (name)
    {
      case SystemLanguage.English: return LanguageCode.EN;
      case SystemLanguage.French: return LanguageCode.FR;
      case SystemLanguage.German: return LanguageCode.DE;
      case SystemLanguage.Spanish: return LanguageCode.ES;
      case SystemLanguage.Italian: return LanguageCode.IT;
      // Only five languages map to a code here; the M2H package maps many more system languages,
      // which in this stub all fall to LanguageCode.N.
      default: return LanguageCode.N;
    }
  }

  // The codes that have the first sheet.
  public static string[] GetLanguages()
  {
    List<string> codes = new List<string>();
    string[] sheets = settings.sheetTitles;
    foreach (LanguageCode code in Enum.GetValues(typeof(LanguageCode)))
    {
      if (sheets.Length > 0 && File.Exists(SheetPath(code.ToString(), sheets[0]))) codes.Add(code.ToString());
    }
    return codes.ToArray();
  }

  // Loads every sheet of the language; false when it has none.
  public static bool SwitchLanguage(string code)
  {
    Dictionary<string, Dictionary<string, string>> sheets = new Dictionary<string, Dictionary<string, string>>();
    foreach (string title in settings.sheetTitles)
    {
      string path = SheetPath(code, title);
      if (!File.Exists(path)) continue;
      Dictionary<string, string> entries = new Dictionary<string, string>();
      XmlDocument document = new XmlDocument();
      document.Load(path);
      foreach (XmlElement entry in document.GetElementsByTagName("entry"))
      {
        entries[entry.GetAttribute("name")] = entry.InnerText;
      }
      sheets[title] = entries;
    }
    if (sheets.Count == 0) return false;
    sSheets = sheets;
    Debug.Log("Language: " + code);
    return true;
  }

  // The text, or "" (with a warning) when the sheet has no such key.
  public static string Get(string key, string sheet)
  {
    Dictionary<string, string> entries;
    string text;
    if (key != null && sSheets.TryGetValue(sheet ?? "", out entries) && entries.TryGetValue(key, out text)) return text;
    Debug.LogWarning("Language: no " + key + " in " + sheet);
    return "";
  }

  public static bool HasSheet(string sheet)
  {
    return sheet != null && sSheets.ContainsKey(sheet);
  }

  public static bool Has(string key, string sheet)
  {
    return key != null && HasSheet(sheet) && sSheets[sheet].ContainsKey(key);
  }

  private static string SheetPath(string code, string sheet)
  {
    return Path.Combine(Engine.ResourcesPath, kFolder, code + "_" + sheet + ".xml");
  }
}
