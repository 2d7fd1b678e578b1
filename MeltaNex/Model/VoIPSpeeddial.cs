using System;
using System.Collections.Generic;
using MeltaNex.RALRAREX_Support;

namespace MeltaNex.Model
{
    /// <summary>
    /// Represents a speeddial on a single VoIP Line.  Stores the relevant state variables,
    /// index, display name and speeddial number.
    /// </summary>
    public class VoIPSpeeddial
    {
        /// <summary>
        /// Speeddial index.
        /// </summary>
        public ushort ID { get; private set; }
        /// <summary>
        /// Speeddial display name state variable.
        /// </summary>
        public ushort NameSV { get; private set; }
        /// <summary>
        /// Speeddial number state variable.
        /// </summary>
        private ushort PhoneNumberSV { get; set; }

        /// <summary>
        /// Speeddial store command state variable.
        /// </summary>
        public ushort StoreSV { get; private set; }

        /// <summary>
        /// Speeddial recall command state variable.
        /// </summary>
        public ushort RecallSV { get; private set; }

        /// <summary>
        /// Speeddial display name received as feedback.
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Speeddial number received as feedback.
        /// </summary>
        public string PhoneNumber { get; private set; }

        /// <summary>
        /// Generates a feedback object given a base state variable for the root SIMPL# class, the instance's index, and the line ID.
        /// </summary>
        public VoIPSpeeddial(ushort Index, ushort Line, uint SVBase, ushort Offset)
        {
            NameSV = (ushort)((Index * 4) + SVBase + ((Line - 1) * Offset));
            PhoneNumberSV = (ushort)((Index * 4) + SVBase + ((Line - 1) * Offset) + 1);
            StoreSV = (ushort)((Index * 4) + SVBase + ((Line - 1) * Offset) + 2);
            RecallSV = (ushort)((Index * 4) + SVBase + ((Line - 1) * Offset) + 3);
            // ID is one-based while Index is zero-based.
            ID = (ushort)(Index + 1);
        }

        /// <summary>
        /// Checks if this feedback object contains an active state variable by comparing local state variables to active ones.
        /// </summary>
        public Boolean HaveSV(ushort SV)
        {
            // Only name and number are matched because store and recall are commands that get no
            // feedback.
            if (NameSV == SV)
                return true;
            else if (PhoneNumberSV == SV)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Parses feedback on the VoIP server and enters the results.
        /// </summary>
        public Boolean Parse(BaseMessage msg)
        {
            bool handled = false;
            if(msg is StringMessage)
            {
                if (HaveSV(msg.StateVar))
                {
                    handled = true;
                    if (NameSV == msg.StateVar)
                    {
                        Name = ((StringMessage)msg).Data;
                    }
                    if (PhoneNumberSV == msg.StateVar)
                    {
                        PhoneNumber = ((StringMessage)msg).Data;
                    }
                }
            }
            return handled;
        }

        public void Reinitialize()
        {
            // Null marks a value not yet received from the device.
            Name = null;
            PhoneNumber = null;
        }

        public Boolean IsInitialized()
        {
            // Both values must have arrived. An empty string from the device still counts as
            // received.
            if (Name == null)
                return false;
            else if (PhoneNumber == null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Lists the name variable first and the number variable second. Store and recall are left
        /// out because they have no state to fetch.
        /// </summary>
        public List<ushort> GetInitializeSVs()
        {
            List<ushort> list = new List<ushort>();
            list.Add(NameSV);
            list.Add(PhoneNumberSV);
            return list;
        }
    }
}
