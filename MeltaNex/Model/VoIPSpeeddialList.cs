/*
 * Holds a fixed number of VoIP speed-dial entries for one line and routes device messages to them
 * by state variable. It also reports whether all entries are initialized and which state variables
 * initialization needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MeltaNex.RALRAREX_Support;
using MeltaNex.Model;

namespace MeltaNex.Model
{
    public class VoIPSpeeddialList
    {
        #region PROPERTIES
        public List<VoIPSpeeddial> SpeeddialList { get; private set; }
        #endregion

        public VoIPSpeeddialList(ushort Count, ushort Line)
        {
            SpeeddialList = new List<VoIPSpeeddial>();
            // Every entry shares the same line and the constants 500 and 200; entries differ only
            // in their position i.
            for (ushort i = 0; i < Count; i++) SpeeddialList.Add(new VoIPSpeeddial(i, Line, 500, 200));
        }

        public VoIPSpeeddial Find(BaseMessage msg)
        {
            if (msg == null) return null;
            return SpeeddialList.Find(x => x.HaveSV(msg.StateVar));
        }

        public bool MessageIsMine(BaseMessage msg)
        {
            if (msg == null) return false;
            return SpeeddialList.Exists(x => x.HaveSV(msg.StateVar));
        }

        public VoIPSpeeddial Get(ushort Index)
        {
            if (Index >= 0 && Index < SpeeddialList.Count) return SpeeddialList[Index];
            return null;
        }

        public bool IsInitialized()
        {
            // An empty list counts as initialized because there is nothing to wait for.
            foreach (VoIPSpeeddial o in SpeeddialList) if (!o.IsInitialized()) return false;
            return true;
        }

        public List<ushort> GetInitializeSVs()
        {
            List<ushort> Temp = new List<ushort>();
            // Lists are concatenated in entry order without removing duplicates.
            foreach (VoIPSpeeddial o in SpeeddialList) Temp.AddRange(o.GetInitializeSVs());
            return Temp;
        }
    }
}
