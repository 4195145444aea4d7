/*
 * Tags binary JSON node kinds with explicit values 1 to 7; none of them is 0.
 */
using System;

namespace peldador.Utils.JSON {
	public enum JSONBinaryTag
	{
		Array = 1,
		Class = 2,
		Value = 3,
		IntValue = 4,
		DoubleValue = 5,
		BoolValue = 6,
		FloatValue = 7
	}
}
