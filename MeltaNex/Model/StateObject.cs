/*
 * Associates a state control type with the ISVCreator that computes its state-variable number;
 * StateComponent.Configure reads it through StateObjectDB.
 */
using MeltaNex.RALRAREX_Support;

namespace MeltaNex.Model
{
    public class StateObject
    {
        #region PROPERTIES
        public ushort ControlType { get; private set; }
        public ISVCreator SVCreator { get; private set; }
        #endregion

        public StateObject(ushort ControlType, ISVCreator SVCreator)
        {
            this.ControlType = ControlType;
            this.SVCreator = SVCreator;
        }
    }
}
