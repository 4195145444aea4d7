/*
 * Turns strings into encrypted form and back.
 */
namespace peldador.Utils.Security
{
	public interface ICryptoProcessor
	{
		string Decrypt (string value);
		string Encrypt (string value);
	}
}
