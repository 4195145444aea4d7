/*
 * Exposes a readable and writable text string.
 */
namespace peldador.Utils
{
	public interface ITextContainer
	{
		string Text { get; set; }
	}
}
