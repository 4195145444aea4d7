/*
 * Subclasses supply Load to build a service, and Create then attaches the calling events object as
 * that service's Listener.
 */
namespace peldador.Utils.DependencyInjection
{
  public abstract class BaseDependencyInjectionFactory
  {
    protected abstract T Load<T, TEvents>() where T : ICaller<TEvents> where TEvents : IEvents;

    public T Create<T, TEvents>(TEvents caller) where T : ICaller<TEvents> where TEvents : IEvents
    {
      var service = Load<T, TEvents>();
      service.Listener = caller;

      return service;
    }
  }
}
