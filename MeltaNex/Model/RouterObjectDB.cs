using System.Collections.Generic;

using MeltaNex.RALRAREX_Support;

namespace MeltaNex.Model
{
    /// <summary>
    /// Static lookup table mapping a control type code to how its state variables are made. It is
    /// filled once by the static constructor.
    /// </summary>
    public class RouterObjectDB
    {
        #region Static Members

        /// <summary>
        /// Stores the 'database' of RouterObjects.
        /// </summary>
        private static List<RouterObject> RouterList = null;

        /// <summary>
        /// Initializes the RouterObject database.
        /// </summary>
        static RouterObjectDB()
        {
            // A static constructor runs once per type, so the list is only created here.
            if (RouterList == null)
                RouterList = new List<RouterObject>();

            ///SVCreator for Switchers and/or Routers.
            RouterObject switch_router = new RouterObject(1, new CalculatedSVCreator(0, 1));
            RouterList.Add(switch_router);

            ///SVCreator for Project and/or Screen List.
            RouterObject list = new RouterObject(2, new CalculatedSVCreator(259, 50));
            RouterList.Add(list);

            ///SVCreator where the SV is fixed.
            RouterObject voter = new RouterObject(3, new FixedSVCreator(0));
            RouterList.Add(voter);
        }

        /// <summary>
        /// Returns the RouterObject registered for the ControlType that represents how the Routing-based 
        /// control set behaves.
        /// </summary>
        /// <param name="ControlType">The control type to search for.</param>
        /// <returns>The RouterObject that represents the operationality of the control type.</returns>
        public static RouterObject Get(ushort ControlType)
        {
            // Returns null when no entry has the given control type. A repeated type would return
            // the first match.
            return RouterList.Find(x => x.ControlType == ControlType);
        }

        #endregion
    }
    /// <summary>
    /// Immutable pair of a control type code and its state variable creator. Both are set only in
    /// the constructor.
    /// </summary>
    public class RouterObject
    {
        /// <summary>
        /// Defines the codes used to determine that type of ControlSet used:
        /// 
        /// 1 - Matrix Switchers and/or Routers
        /// 2 - Lists of values (i.e. Projects and Screens)
        /// 3 - Voter Control
        /// </summary>
        public ushort ControlType { get; private set; }

        /// <summary>
        /// System that handles how the state variable is translated.
        /// </summary>
        public ISVCreator SVCreator { get; private set; }

        public RouterObject(ushort ControlType, ISVCreator SVCreator)
        {
            this.ControlType = ControlType;
            this.SVCreator = SVCreator;
        }
    }
}
