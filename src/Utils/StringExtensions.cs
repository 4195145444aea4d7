namespace peldador.Utils
{
  static public class StringExtensions
  {
    /// <summary>
    /// Cuts the text at its last dot: "bell.wav" gives "bell"; a text without a dot stays whole.
    /// </summary>
    static public string RemoveExtension(this string fileName)
    {
      int dotIndex = fileName.LastIndexOf(Constants.DOT);
      return dotIndex < 0 ? fileName : fileName.Substring(0, dotIndex);
    }

    static public string ConcatenateWithLineBreaks(this string first, string second)
    {
      return first + Constants.NewLine + second;
    }
  }
}
