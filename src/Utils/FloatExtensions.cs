/*
 * Float helpers for equality within a tolerance, sign comparison, strict range tests and placing a
 * value within a range.
 */
using UnityEngine;

namespace peldador.Utils
{
  static public class FloatExtensions
  {
    const float EPSILON = 0.001f;

    public static bool Aproximate(this float num1, float num2, float precision = EPSILON)
    {
      return Mathf.Abs(num1 - num2) < precision;
    }

    public static int Compare(this float num1, float num2, float precision = EPSILON)
    {
      float result = num1 - num2;
      // Gives 0 when the difference is under precision, otherwise -1 or 1.
      return Mathf.Abs(result) < precision ? 0 : (int)Mathf.Sign(result);
    }

    public static bool Between(this float value, float lesser, float greater)
    {
      // True when the value lies strictly inside the range, in either bound order: for 5 between 0
      // and 10, |10 - 10| = 0 < 10, while either endpoint gives 10 < 10 and is false.
      return Mathf.Abs(value * 2 - (greater + lesser)) < Mathf.Abs(greater - lesser);
    }

    public static float GetPercentageBetween(this float value, float minimum, float maximum)
    {
      float range = maximum - minimum;
      value = Mathf.Clamp(value, minimum, maximum);

      // Equal minimum and maximum give 0/0, which is NaN.
      return (value - minimum) / range;
    }

  }
}
