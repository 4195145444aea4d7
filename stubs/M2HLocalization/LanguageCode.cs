// Stand-in for M2H Localization: language codes; ToString is the code (N: none).
public enum LanguageCode
{
  N,
  EN,
  FR,
  DE,
  ES,
  IT
}
