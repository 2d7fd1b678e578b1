/*
 * Pairs a room-combiner control type with the state-variable creator that turns indexes into state
 * variable numbers; both are fixed at construction.
 */
using MeltaNex.RALRAREX_Support;

namespace MeltaNex.Model
{
	public class RoomCombinerObject
	{
        #region RoomCombinerObject Properties
		public ushort ControlType
        {
            private set;
            get;
        }

        public ISVCreator SVCreator
        {
            private set;
            get;
        }
        #endregion
        
        #region public RoomCombinerObject() 
        public RoomCombinerObject(ushort ControlType, ISVCreator SVCreator)
        {	
            this.ControlType = ControlType;
            this.SVCreator = SVCreator;
        }
        #endregion
	}
}
