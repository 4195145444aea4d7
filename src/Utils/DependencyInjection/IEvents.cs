namespace peldador.Utils.DependencyInjection
{
  /// <summary>
  /// The base of every listener that a caller reports to.
  /// </summary>
  public interface IEvents
  {
  }
}
