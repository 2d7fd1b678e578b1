/*
 * Static lookup table from control type to StateObject, filled once by the static constructor
 * before first use. Control types 1 through 21 each appear exactly once. Their state variables
 * come either from a CalculatedSVCreator built from two numbers or from a FixedSVCreator holding
 * one number. Get is the only way in and returns the first entry with the requested control type.
 */
using System.Collections.Generic;

using MeltaNex.RALRAREX_Support;
using MeltaNex.Model;

namespace MeltaNex.Model
{
    public class StateObjectDB
    {
        /// <summary>
        /// Only the static constructor adds to this list, so after type initialization it is read
        /// but never changed.
        /// </summary>
        private static List<StateObject> StateList = null;

        static StateObjectDB()
        {
            StateList = new List<StateObject>();

            // Arguments are passed unchanged to the creators; how they become state variables is
            // decided inside CalculatedSVCreator and FixedSVCreator.
            StateList.Add(new StateObject(1    , new CalculatedSVCreator(2000,    1)));
            StateList.Add(new StateObject(2    , new CalculatedSVCreator(   7,  100)));
            StateList.Add(new StateObject(3    , new CalculatedSVCreator(   8,  100)));
            StateList.Add(new StateObject(4    , new CalculatedSVCreator(   1,  100)));
            StateList.Add(new StateObject(5    , new CalculatedSVCreator(   4,  100)));
            StateList.Add(new StateObject(6    , new CalculatedSVCreator(  40,  100)));
            StateList.Add(new StateObject(7    , new FixedSVCreator(                20001)));
            StateList.Add(new StateObject(8    , new FixedSVCreator(                20003)));
            StateList.Add(new StateObject(9    , new FixedSVCreator(                    1)));
            StateList.Add(new StateObject(10   , new CalculatedSVCreator(  32,    1)));
            #region SPEEDDIAL
            StateList.Add(new StateObject(11   , new FixedSVCreator(                   96)));
            StateList.Add(new StateObject(12   , new CalculatedSVCreator(   0,  128)));
            StateList.Add(new StateObject(13   , new CalculatedSVCreator(   0,  128)));
            #endregion
            StateList.Add(new StateObject(14   , new CalculatedSVCreator( 256,   50)));
            StateList.Add(new StateObject(15   , new CalculatedSVCreator( 258,   50)));
            StateList.Add(new StateObject(16   , new CalculatedSVCreator( 254,   50)));
            StateList.Add(new StateObject(17   , new CalculatedSVCreator(   0,    1)));
            #region ENHANCED_SPEEDDIAL
            StateList.Add(new StateObject(18   , new FixedSVCreator(                  140)));
            StateList.Add(new StateObject(19   , new FixedSVCreator(                  143)));
            #endregion
            StateList.Add(new StateObject(20   , new CalculatedSVCreator(   0,   20)));
            StateList.Add(new StateObject(21   , new CalculatedSVCreator(   4,   20)));
        }

        public static StateObject Get(ushort ControlType)
        {
            // Unknown types, such as 0 or 22, yield null, which Configure tolerates by leaving its
            // state variable unchanged.
            return StateObjectDB.StateList.Find(x => x.ControlType == ControlType);
        }
    }
}
