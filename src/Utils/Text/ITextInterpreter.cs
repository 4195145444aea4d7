/*
 * Starts on a text, reports its size and yields successive fragments to write.
 */
namespace peldador.Utils.Text
{
	public interface ITextInterpreter
	{
		void Begin (string text);
		int GetTextSize ();
		string GetNextFragmentToWrite ();
	}
}
