/*
 * Reads the current and updated comparable versions and stores a version.
 */
namespace peldador.Utils.UpdateSystem
{
	public interface IVersionFetcher<TVersion> where TVersion:System.IComparable
	{
		TVersion GetActualVersion ();
		TVersion GetUpdatedVersion ();
		void SetVersion (TVersion version);
	}
}
