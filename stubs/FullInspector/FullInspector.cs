// Stand-in for Full Inspector: the serialized asset base and the inspector layout attributes.
using System;
using UnityEngine;

namespace FullInspector
{
  public class BaseScriptableObject : ScriptableObject
  {
  }

  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
  public class InspectorMarginAttribute : Attribute
  {
    public InspectorMarginAttribute(int margin)
    {
    }
  }

  [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
  public class InspectorHeaderAttribute : Attribute
  {
    public InspectorHeaderAttribute(string header)
    {
    }
  }
}
