/*
 * Identity converter: integer values pass both ways unchanged.
 */
namespace MeltaNex.RALRAREX_Support
{
    public class DiscreteConverter : IConverter
    {
        public int ToRALRAREX(int Value)
        {
            return Value;
        }

        public int FromRALRAREX(int Value)
        {
            return Value;
        }

        /// <summary>
        /// Reads bytes most significant first, so {0x01, 0x02} gives 258 and an empty array gives
        /// 0.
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
