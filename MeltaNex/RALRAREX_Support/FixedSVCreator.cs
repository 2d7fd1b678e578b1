/*
 * Returns the state variable given at construction for every request, ignoring both values passed
 * in.
 */
namespace MeltaNex.RALRAREX_Support
{
    //Always generates the same state variable
    public class FixedSVCreator : ISVCreator
    {
        ushort BaseValue;

        public FixedSVCreator(ushort BaseValue)
        {
            this.BaseValue = BaseValue;
        }

        ushort ISVCreator.StateVariable(ushort A_Value, ushort B_Value)
        {
            return BaseValue;
        }
    }
}
