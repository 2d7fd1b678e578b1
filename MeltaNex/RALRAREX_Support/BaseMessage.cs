/*
 * Addressing fields shared by BooleanMessage and Int32Message: command, node, virtual device,
 * object ID and state variable. Each subclass adds its own typed Data value.
 */
using System;
using System.Linq;
using System.Text;

using MeltaNex.CCI_Support;

namespace MeltaNex.RALRAREX_Support
{
    public class BaseMessage
    {
        #region PROPERTIES
        public byte Command { get; set; }
        public ushort Node { get; set; }
        public byte VirtualDevice { get; set; }
        public uint ObjectID { get; set; }
        public ushort StateVar { get; set; }
        #endregion

        /// <summary>
        /// Produces one hex line per field, each ending in CRLF; ObjectID is padded to at least six
        /// digits, so 0x1A becomes 0x00001A.
        /// </summary>
        public override string ToString()
        {
            StringBuilder Buffer = new StringBuilder();
            Buffer.Append(String.Format("Command: 0x{0:X2}\r\n", Command));
            Buffer.Append(String.Format("Node: 0x{0:X4}\r\n", Node));
            Buffer.Append(String.Format("VirtualDevice: 0x{0:X2}\r\n", VirtualDevice));
            Buffer.Append(String.Format("ObjectID: 0x{0:X6}\r\n", ObjectID));
            Buffer.Append(String.Format("StateVar: 0x{0:X4}\r\n", StateVar));
            return Buffer.ToString();
        }
    }
}
