using System.Collections.Generic;

using MeltaNex.RALRAREX_Support;
using MeltaNex.Model;

namespace MeltaNex.Model
{
    /// <summary>
    /// Lookup table from a control type number to the creator that yields its state variable. The
    /// static constructor fills it once, before first use.
    /// </summary>
    public class StateObjectDB
    {
        private static List<StateObject> StateList = null;

        static StateObjectDB()
        {
            // Control types must stay unique; Get returns only the first entry whose ControlType
            // matches.
            StateList = new List<StateObject>();

            StateObject o = null;
            // Calculated entries take two constructor numbers, fixed entries one; how they combine
            // with the A and B values is up to the creator classes.
            o = new StateObject((ushort)1    , new CalculatedSVCreator(2000,    1)); StateList.Add(o);
            o = new StateObject((ushort)2    , new CalculatedSVCreator(   7,  100)); StateList.Add(o);
            o = new StateObject((ushort)3    , new CalculatedSVCreator(   8,  100)); StateList.Add(o);
            o = new StateObject((ushort)4    , new CalculatedSVCreator(   1,  100)); StateList.Add(o);
            o = new StateObject((ushort)5    , new CalculatedSVCreator(   4,  100)); StateList.Add(o);
            o = new StateObject((ushort)6    , new CalculatedSVCreator(  40,  100)); StateList.Add(o);
            o = new StateObject((ushort)7    , new FixedSVCreator(                20001)); StateList.Add(o);
            o = new StateObject((ushort)8    , new FixedSVCreator(                20003)); StateList.Add(o);
            o = new StateObject((ushort)9    , new FixedSVCreator(                    1)); StateList.Add(o);
            o = new StateObject((ushort)10   , new CalculatedSVCreator(  32,    1)); StateList.Add(o);
            #region SPEEDDIAL
            // Types 11 to 13 serve the speed-dial entries.
            o = new StateObject((ushort)11   , new FixedSVCreator(                   96)); StateList.Add(o);
            o = new StateObject((ushort)12   , new CalculatedSVCreator(   0,  128)); StateList.Add(o);
            o = new StateObject((ushort)13   , new CalculatedSVCreator(   0,  128)); StateList.Add(o);
            #endregion
            o = new StateObject((ushort)14   , new CalculatedSVCreator( 256,   50)); StateList.Add(o);
            o = new StateObject((ushort)15   , new CalculatedSVCreator( 258,   50)); StateList.Add(o);
            o = new StateObject((ushort)16   , new CalculatedSVCreator( 254,   50)); StateList.Add(o);
            o = new StateObject((ushort)17   , new CalculatedSVCreator(   0,    1)); StateList.Add(o);
            #region ENHANCED_SPEEDDIAL
            // Types 18 and 19 serve the enhanced speed-dial entries.
            o = new StateObject((ushort)18   , new FixedSVCreator(                  140)); StateList.Add(o);
            o = new StateObject((ushort)19   , new FixedSVCreator(                  143)); StateList.Add(o);
            #endregion
            o = new StateObject((ushort)20   , new CalculatedSVCreator(   0,   20)); StateList.Add(o);
            o = new StateObject((ushort)21   , new CalculatedSVCreator(   4,   20)); StateList.Add(o);
        }

        /// <summary>
        /// Returns null for an unlisted control type, so callers must check before using SVCreator.
        /// </summary>
        public static StateObject Get(ushort ControlType)
        {
            return StateObjectDB.StateList.Find(x => x.ControlType == ControlType);
        }
    }
}
