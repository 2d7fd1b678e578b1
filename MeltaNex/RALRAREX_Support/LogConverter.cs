/*
 * Converts levels between a user scale and device units. At or above -10 the scale is linear at
 * 10000 units per step. Below -10 it is logarithmic, and each tenfold drop adds 200000 units below
 * -100000.
 */
using System;

namespace MeltaNex.RALRAREX_Support
{
    //Implements a log10 level converter
    public class LogConverter : IConverter
    {

        public int ToRALRAREX(int Value)
        {
            if (Value >= -10)
            {
                return Value * 10000;
            }
            else
            {
                // Example: -100 gives -log10(10) * 200000 - 100000 = -300000. The linear branch
                // maps -10 to -100000, so the two branches meet there.
                return (int)Math.Round(-Math.Log10(Math.Abs(Value / 10.0)) * 200000.0 - 100000.0);
            }
        }

        /// <summary>
        /// This is the inverse of ToRALRAREX. -300000 gives -10 * 10^(200000 / 200000) = -100.
        /// Linear values are truncated by integer division, so -15000 gives -1.
        /// </summary>
        public int FromRALRAREX(int Value)
        {
            if (Value >= -100000)
            {
                return (Value / 10000);
            }
            else
            {

                long distance = Math.Abs(Value + 100000);
                return (int)Math.Round(-10.0 * Math.Pow(10, distance / 200000.0));
            }
        }

        public int FromRALRAREX(byte[] Data)
        {
            int val = 0x00000000;
            // Bytes are shifted in with the first byte most significant, so four bytes form a full
            // signed 32-bit value.
            foreach (byte b in Data)
            {
                val <<= 8;
                val |= b;
            }

            return FromRALRAREX(val);
        }
    }
}
