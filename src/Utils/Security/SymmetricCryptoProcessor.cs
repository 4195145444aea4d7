using System;
using System.Security.Cryptography;
using System.Text;

namespace peldador.Utils.Security
{
  /// <summary>
  /// AES with the UTF-8 bytes of the key (16, 24 or 32) and of the vector (16); the cipher text is
  /// Base64.
  /// </summary>
  public class SymmetricCryptoProcessor : ICryptoProcessor
  {
    private readonly byte[] mKey;
    private readonly byte[] mVector;

    public SymmetricCryptoProcessor(string key, string vector)
    {
      mKey = Encoding.UTF8.GetBytes(key);
      mVector = Encoding.UTF8.GetBytes(vector);
    }

    public string Encrypt(string value)
    {
      using (var aes = CreateAes())
      {
        return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(value), mVector));
      }
    }

    public string Decrypt(string value)
    {
      using (var aes = CreateAes())
      {
        return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(value), mVector));
      }
    }

    private Aes CreateAes()
    {
      var aes = Aes.Create();
      aes.Key = mKey;
      return aes;
    }
  }
}
