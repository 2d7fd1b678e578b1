/*
 * Holds one speed-dial entry whose phone number arrives as four 32-bit state-variable registers.
 * The constructor derives the register, store and recall state-variable numbers from an index.
 * Parse fills the registers from matching Int32Message updates, and PhoneNumber decodes them into
 * text once all four are set. GetInitializeSVs lists the registers to request, IsInitialized
 * reports when all have arrived, and Reinitialize clears them to start that cycle again.
 */
using MeltaNex.RALRAREX_Support;
using CCI_Library;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MeltaNex.Model
{
    public class AnalogSpeeddial
    {
        private ushort _id;
        public ushort ID { get { return _id; } private set { _id = value; } }

        private ushort _register1SV;
        private ushort Register1SV { get { return _register1SV; } set { _register1SV = value; } }

        private ushort _register2SV;
        private ushort Register2SV { get { return _register2SV; } set { _register2SV = value; } }

        private ushort _register3SV;
        private ushort Register3SV { get { return _register3SV; } set { _register3SV = value; } }

        private ushort _register4SV;
        private ushort Register4SV { get { return _register4SV; } set { _register4SV = value; } }

        private ushort _recallSV;
        public ushort RecallSV { get { return _recallSV; } private set { _recallSV = value; } }

        private ushort _storeSV;
        public ushort StoreSV { get { return _storeSV; } private set { _storeSV = value; } }

        /// <summary>
        /// Null means the register has not been received yet; it stays null until Parse sees a
        /// message for that register's state variable.
        /// </summary>
        private int? Register1 = null;
        private int? Register2 = null;
        private int? Register3 = null;
        private int? Register4 = null;

        public string PhoneNumber
        {
            get
            {
                // The nullable-to-uint casts need all four registers set, so callers should check
                // IsInitialized before reading this property.
                List<uint> NumberArray = new List<uint>();
                NumberArray.Add((uint)Register1);
                NumberArray.Add((uint)Register2);
                NumberArray.Add((uint)Register3);
                NumberArray.Add((uint)Register4);

                
                // A stack reverses push order, so the string starts with the last nibble of
                // Register4 and ends with the first nibble of Register1. For example, a first byte
                // 0x21 in Register1 pushes '1' then '2', so the string ends in "21".
                Stack<byte> number = new Stack<byte>();

                foreach(uint y in NumberArray)
                {
                    // Each register yields four bytes in BitConverter's machine byte order, and
                    // each byte packs two nibble codes, with the low nibble handled before the
                    // high one.
                    byte[] bytes = BitConverter.GetBytes(y);
                    foreach(byte b in bytes)
                    {

                        byte MSB = (byte)((b >> 4) & 0x0F);
                        byte LSB = (byte)(b & 0x0F);

                        // A 0xF nibble is padding and produces no character. Codes 10 to 13 map to
                        // '#', '*', ',' and '+', and lower values are ORed with 0x30 to become
                        // ASCII digits.
                        if (LSB != 0x0F)
                        {
                            switch (LSB)
                            {
                                case 10:
                                    number.Push(0x23);
                                    break;
                                case 11:
                                    number.Push(0x2A);
                                    break;
                                case 12:
                                    number.Push(0x2C);
                                    break;
                                case 13:
                                    number.Push(0x2B);
                                    break;
                                default:
                                    LSB = (byte)(LSB | 0x30);
                                    number.Push(LSB);
                                    break;
                            }
                        }
                        if(MSB != 0x0F)
                        {
                            switch (MSB)
                            {
                                case 10:
                                    number.Push(0x23);
                                    break;
                                case 11:
                                    number.Push(0x2A);
                                    break;
                                case 12:
                                    number.Push(0x2C);
                                    break;
                                case 13:
                                    number.Push(0x2B);
                                    break;
                                default:
                                    MSB = (byte)(MSB | 0x30);
                                    number.Push(MSB);
                                    break;
                            }
                        }
                    }
                }

                return StringUtil.toString(number.ToArray());
            }
        }

        private string _name;
        public string Name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// All six state-variable numbers are offsets from Index * SVBase, cast down to ushort. For
        /// example, Index 2 with SVBase 10 gives registers 220 to 223, store 224, recall 225 and ID
        /// 3.
        /// </summary>
        public AnalogSpeeddial(ushort Index, uint SVBase)
        {
            Register1SV = (ushort)(Index * SVBase + 200);
            Register2SV = (ushort)(Index * SVBase + 201);
            Register3SV = (ushort)(Index * SVBase + 202);
            Register4SV = (ushort)(Index * SVBase + 203);

            StoreSV = (ushort)(Index * SVBase + 204);
            RecallSV = (ushort)(Index * SVBase + 205);

            ID = (ushort)(Index + 1);
        }

        /// <summary>
        /// Only the four register state variables count; the store and recall numbers never match
        /// here.
        /// </summary>
        public bool HaveSV(ushort SV)
        {
            if (Register1SV == SV)
                return true;
            else if (Register2SV == SV)
                return true;
            else if (Register3SV == SV)
                return true;
            else if (Register4SV == SV)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns true only when Register1 or Register4 is updated. Updates to Register2 and
        /// Register3 are stored but report false. A message that is not an Int32Message, or whose
        /// state variable matches no register, changes nothing.
        /// </summary>
        public bool Parse(BaseMessage msg)
        {
            bool ret = false;
            if (msg is Int32Message)
            {
                if (HaveSV(msg.StateVar))
                {
                    if (Register4SV == msg.StateVar)
                    {
                        Register4 = ((Int32Message)msg).Data;
                        ret = true;
                    }
                    if (Register3SV == msg.StateVar)
                        Register3 = ((Int32Message)msg).Data;
                    if (Register2SV == msg.StateVar)
                        Register2 = ((Int32Message)msg).Data;
                    if (Register1SV == msg.StateVar)
                    {
                        Register1 = ((Int32Message)msg).Data;
                        ret = true;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Clearing the registers makes IsInitialized false until all four are received again. The
        /// state-variable numbers, ID and Name are kept.
        /// </summary>
        public void Reinitialize()
        {
            Register1 = null;
            Register2 = null;
            Register3 = null;
            Register4 = null;
        }

        public bool IsInitialized()
        {
            if (Register1 == null)
                return false;
            if (Register2 == null)
                return false;
            if (Register3 == null)
                return false;
            if (Register4 == null)
                return false;

            return true;
        }

        /// <summary>
        /// Lists the register state variables in order 1 to 4, leaving out the store and recall
        /// numbers, so these are the values that must arrive before IsInitialized turns true.
        /// </summary>
        public List<ushort> GetInitializeSVs()
        {
            List<ushort> ret = new List<ushort>();

            ret.Add(Register1SV);
            ret.Add(Register2SV);
            ret.Add(Register3SV);
            ret.Add(Register4SV);

            return ret;
        }
    }

}
