using System;
using System.Globalization;
using peldador.Utils.Security;

namespace peldador.Utils.Persistence
{
  /// <summary>
  /// Stores every value as encrypted text, and the keys too when asked. A missing value, or one that
  /// does not decrypt to its type, gives the default.
  /// </summary>
  public class SafePersistenceManagerPostProcessor : IPersistenceManagerPostProcessor
  {
    private readonly ICryptoProcessor mCryptoProcessor;
    private readonly bool mEncryptKeys;

    public SafePersistenceManagerPostProcessor(ICryptoProcessor cryptoProcessor, bool encryptKeys)
    {
      mCryptoProcessor = cryptoProcessor;
      mEncryptKeys = encryptKeys;
    }

    public object ProcessFromInterface(string key, object defaultValue, Type typeOfValue, IPersistenceFileInterface persistenceFileInterface)
    {
      if (!persistenceFileInterface.HasKey(key))
      {
        return defaultValue;
      }

      try
      {
        var text = mCryptoProcessor.Decrypt(persistenceFileInterface.GetString(key, string.Empty));
        return Convert.ChangeType(text, typeOfValue, CultureInfo.InvariantCulture);
      }
      catch (Exception)
      {
        return defaultValue;
      }
    }

    public void SaveToInterface(string key, object value, Type typeOfValue, IPersistenceFileInterface persistenceFileInterface)
    {
      persistenceFileInterface.SetString(key, mCryptoProcessor.Encrypt(Convert.ToString(value, CultureInfo.InvariantCulture)));
    }

    public string ProcessKey(string key)
    {
      return mEncryptKeys ? mCryptoProcessor.Encrypt(key) : key;
    }
  }
}
