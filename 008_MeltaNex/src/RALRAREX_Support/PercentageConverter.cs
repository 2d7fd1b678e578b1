namespace MeltaNex.RALRAREX_Support
{
    /// <summary>
    /// The protocol carries a percentage as a 16.16 fixed-point number, so 100 % is 100 * 65536.
    /// </summary>
    public class PercentageConverter : IConverter
    {
        private const int ONE = 65536;

        public int ToRALRAREX(int Value)
        {
            return Value * ONE;
        }

        public int FromRALRAREX(int Value)
        {
            return Value / ONE;
        }

        /// <summary>
        /// Bytes are read big-endian, as the other converters read them.
        /// </summary>
        public int FromRALRAREX(byte[] Data)
        {
            int Value = 0;
            foreach (byte Temp in Data)
            {
                Value <<= 8;
                Value |= Temp;
            }
            return FromRALRAREX(Value);
        }
    }
}
