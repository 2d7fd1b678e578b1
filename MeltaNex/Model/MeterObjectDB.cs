/*
 * Holds a fixed table of meter entries, built once by the static constructor before first use, and
 * looks entries up by control type. Each entry pairs a control type with a percentage converter, a
 * state-variable creator and the range values 100 and 0.
 */
using System.Collections.Generic;
using MeltaNex.RALRAREX_Support;

namespace MeltaNex.Model
{
    public class MeterObjectDB
	{
		#region Member Variables
		private static List<MeterObject> MeterList;
		#endregion

		#region Constructor
		static MeterObjectDB()
		{
			MeterList = new List<MeterObject>();
			InitMeterList();
		}
		#endregion
	
		#region DB Functions
		/// <summary>
		/// Returns the first entry whose control type matches, or null when none does; control
		/// types 1 to 5 are defined.
		/// </summary>
		public static MeterObject Get(ushort ControlType)
		{
			return MeterList.Find(x => x.ControlType == ControlType);
		}		
		#endregion
		
		#region Initializers
		private static void InitMeterList()
		{
            #region All Audio
            MeterList.Add(new MeterObject(1, new PercentageConverter(), new FixedSVCreator(0x0000), 100, 0));
			#endregion
			
			#region All Audio Lo Cut
			MeterList.Add(new MeterObject(2, new PercentageConverter(), new FixedSVCreator(0x008E), 100, 0));
			#endregion
			
			#region All Audio Lo Cut
			MeterList.Add(new MeterObject(3, new PercentageConverter(), new FixedSVCreator(0x0091), 100, 0));
			#endregion
			
			#region All Audio Bass
			MeterList.Add(new MeterObject(4, new PercentageConverter(), new CalculatedSVCreator(0x0002, 0x14), 100, 0));
			#endregion
			
			#region All Audio Treble
			MeterList.Add(new MeterObject(5, new PercentageConverter(), new CalculatedSVCreator(0x0006, 0x14), 100, 0));
			#endregion
		}
		#endregion
	}
}
