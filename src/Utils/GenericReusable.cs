using System;

namespace peldador.Utils
{
  /// <summary>
  /// Holds one pooled object. It is taken when created and free again once disposed; Destroy
  /// drops it for good.
  /// </summary>
  public class GenericReusable<T> : IReusable
  {
    private readonly T _mObject;
    private bool _mAvailable;

    public event EventHandler<EventArgs> Destroyed;

    public GenericReusable(T obj)
    {
      _mObject = obj;
    }

    public T Object
    {
      get { return _mObject; }
    }

    public bool Available
    {
      get { return _mAvailable; }
    }

    public void Destroy()
    {
      _mAvailable = false;
      if (Destroyed != null)
      {
        Destroyed(this, EventArgs.Empty);
      }
    }

    public void Dispose()
    {
      _mAvailable = true;
    }
  }
}
