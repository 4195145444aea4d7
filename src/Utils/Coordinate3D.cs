/*
 * Flag bits X = 1, Y = 2 and Z = 4 combine, so X | Z is 5.
 */
using System;

namespace peldador.Utils
{
	[Serializable, Flags]
    public enum Coordinate3D
    {
		X = 1 << 0,
        Y = 1 << 1,
        Z = 1 << 2
    }
}
