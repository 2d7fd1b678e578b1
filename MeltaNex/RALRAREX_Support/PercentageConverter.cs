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
        /// Bytes are read big-endian, as DiscreteConverter reads them.
        /// </summary>
        public int FromRALRAREX(byte[] Data)
        {
            return FromRALRAREX(new DiscreteConverter().FromRALRAREX(Data));
        }
    }
}
