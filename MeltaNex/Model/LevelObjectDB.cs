using System.Collections.Generic;
using MeltaNex.RALRAREX_Support;

namespace MeltaNex.Model
{
    /// <summary>
    /// Lookup table of level definitions keyed by control type. Get returns null when the type is
    /// missing, and LevelComponent.Configure then leaves the level unconfigured.
    /// </summary>
    public class LevelObjectDB
	{
		#region Member Variables
		private static List<LevelObject> LevelList;
		#endregion

		#region Constructor
		static LevelObjectDB()
		{
			LevelList = new List<LevelObject>();
			InitGain();
		}
		#endregion
	
		#region DB Functions
		public static LevelObject Get(ushort ControlType)
		{
			return LevelList.Find(x => x.ControlType == ControlType);
		}		
		#endregion
		
		#region Initializers
		private static void InitGain()
		{
            // The control types and state variables of MeterObjectDB, each a gain in dB from +10
            // down to -80 through the log converter.
            LevelList.Add(new LevelObject(1, new LogConverter(), new FixedSVCreator(0x0000), 10, -80));
            LevelList.Add(new LevelObject(2, new LogConverter(), new FixedSVCreator(0x008E), 10, -80));
            LevelList.Add(new LevelObject(3, new LogConverter(), new FixedSVCreator(0x0091), 10, -80));
            LevelList.Add(new LevelObject(4, new LogConverter(), new CalculatedSVCreator(0x0002, 0x14), 10, -80));
            LevelList.Add(new LevelObject(5, new LogConverter(), new CalculatedSVCreator(0x0006, 0x14), 10, -80));
		}
		#endregion
	}
}
