/*
 * Holds a fixed number of analog speed-dial entries and routes device messages to them by state
 * variable. It also reports whether every entry has been initialized and which state variables
 * must be requested to initialize them all.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MeltaNex.RALRAREX_Support;
using MeltaNex.Model;

namespace MeltaNex.Model
{
    public class AnalogSpeeddialList
    {
        public List<AnalogSpeeddial> SpeeddialList { get; private set; }

        public AnalogSpeeddialList(ushort Count)
        {
            SpeeddialList = new List<AnalogSpeeddial>();
            // Each entry gets its position i as index plus the constant 7, passed unchanged to
            // AnalogSpeeddial.
            for (ushort i = 0; i < Count; i++) SpeeddialList.Add(new AnalogSpeeddial(i, 7));
        }

        public AnalogSpeeddial Find(BaseMessage msg)
        {
            if (msg == null) return null;
            // Returns the first entry whose HaveSV accepts the state variable, or null when none
            // does.
            return SpeeddialList.Find(x => x.HaveSV(msg.StateVar));
        }

        public bool MessageIsMine(BaseMessage msg)
        {
            if (msg == null) return false;
            return SpeeddialList.Exists(x => x.HaveSV(msg.StateVar));
        }

        public AnalogSpeeddial Get(ushort Index)
        {
            if (Index >= 0 && Index < SpeeddialList.Count) return SpeeddialList[Index];
            return null;
        }

        public bool IsInitialized()
        {
            // An empty list counts as initialized because there is nothing to wait for.
            foreach (AnalogSpeeddial o in SpeeddialList) if (!o.IsInitialized()) return false;
            return true;
        }

        public List<ushort> GetInitializeSVs()
        {
            List<ushort> Temp = new List<ushort>();
            foreach (AnalogSpeeddial o in SpeeddialList) Temp.AddRange(o.GetInitializeSVs());
            return Temp;
        }
    }
}
