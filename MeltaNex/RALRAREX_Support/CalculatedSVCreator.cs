/*
 * Computes a state variable number from a one-based index A_Value and an optional one-based
 * sub-index B_Value, laid out as blocks of OffSet numbers starting at BaseValue.
 */
namespace MeltaNex.RALRAREX_Support
{
    public class CalculatedSVCreator : ISVCreator
    {
        #region Member Variables
        private ushort BaseValue { get; set; }
        private ushort OffSet { get; set; }
        #endregion
        
        #region public CalculatedSVCreator() constructor

        public CalculatedSVCreator(ushort BaseValue, ushort OffSet)
        {
            this.BaseValue = BaseValue;
            this.OffSet = OffSet;
        }
        #endregion
        
		#region Main Functions
        /// <summary>
        /// With base 0x0002 and offset 0x14, A 3 and B 0 give 2 * 20 + 2 = 42, and B 2 gives 42 + 1
        /// = 43. The arithmetic is done in int and the cast wraps: A 0 gives -20 + 2 = -18, which
        /// becomes 65518.
        /// </summary>
        public ushort StateVariable(ushort A_Value, ushort B_Value)
        {
            if (B_Value > 0) return (ushort) (((A_Value - 1) * OffSet) + (BaseValue + (B_Value - 1)));
            return (ushort) (((A_Value - 1) * OffSet) + BaseValue);
        }
		#endregion
    }
}
