/*
 * Builds a fixed table of two room-combiner entries once, in the static constructor, and returns
 * the first entry that matches a control type, or null.
 */
using System.Collections.Generic;
using MeltaNex.RALRAREX_Support;

namespace MeltaNex.Model
{
	public class RoomCombinerObjectDB
	{
		#region Member Variables
		private static List<RoomCombinerObject> RoomCombinerList;
		#endregion

		#region Constructor
		static RoomCombinerObjectDB()
		{
			RoomCombinerList = new List<RoomCombinerObject>();
			InitExpVol();
		}
		#endregion
	
		#region DB Functions
		public static RoomCombinerObject Get(ushort ControlType)
		{
			return RoomCombinerList.Find(x => x.ControlType == ControlType);
		}		
		#endregion
		
		#region Initializers
		private static void InitExpVol()
		{
			#region Expansion Volume Object
			// Type 1 calculates its state variable: index 2 gives 1 * 0x32 + 0xFA = 300.
			RoomCombinerList.Add(new RoomCombinerObject(1, new CalculatedSVCreator(0xFA, 0x32)));
			#endregion
			
			RoomCombinerList.Add(new RoomCombinerObject(2, new FixedSVCreator(0x59)));
		}
		#endregion
	}
}
