/*
 * A subclass declares its events as non-public delegate fields; the constructor indexes them by
 * field name through reflection, and RaiseEvent later looks one up by name and calls every
 * subscribed handler with the given arguments.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace peldador.Utils
{
  public abstract class EventCentral
  {
    private Dictionary<string, FieldInfo> events;
    public EventCentral()
    {
      LoadEvents();
    }

    private void LoadEvents()
    {
      events = new Dictionary<string, FieldInfo>();

      var type = GetType();
      // Private fields declared only in a base class are not returned here, so only this runtime
      // type's own non-public delegate fields become raisable.
      FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);

      foreach(var field in fields){
        if(field.FieldType.IsSubclassOf(typeof(Delegate))){
          events.Add(field.Name, field);
        }
      }
    }

    public void RaiseEvent(string eventName, params object[] parameters)
    {
      // An unknown name throws KeyNotFoundException.
      var eventToRaise = events[eventName];
      var eventDelegate = eventToRaise.GetValue(this) as MulticastDelegate;
      if (eventDelegate != null){
        foreach (var handler in eventDelegate.GetInvocationList())
        {
          // Calling through reflection means the arguments must match each handler's parameters,
          // and a handler's exception arrives wrapped in a TargetInvocationException.
          handler.Method.Invoke(handler.Target, parameters);
        }
      }
    }

  }
}
