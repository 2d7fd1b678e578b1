/*
 * Encodes outgoing messages into framed byte packets and decodes incoming packets, with helpers
 * for heartbeats and matching replies to requests. CreateMessage writes the fields big-endian
 * through GetBytes. BuildMessage then appends an XOR checksum, escapes the framing bytes and wraps
 * the result in STX and ETX. ParseResponse reverses this: UnescapeMsg strips framing and escapes,
 * then the fields are read at fixed offsets.
 */
using System;
using System.Collections.Generic;
using CCI_Library;

namespace MeltaNex.RALRAREX_Support
{
    public class ProtocolUtil
    {
        public const byte NUL = 0x00;
        public const byte STX = 0x02;
        public const byte ETX = 0x03;
        public const byte ACK = 0x06;
        public const byte NACK = 0x15;
        public const byte ESC = 0x1B;
        public const byte OFFSET = 0x80;

        public const byte GENERAL_VD = 0x00;

        public const byte STATE_VD = 0x02;

        public const byte AUDIO_VD = 0x03;

        public const byte DI_SETSV = 0x88;
        public const byte DI_SUBSCRIBESV = 0x89;
        public const byte DI_UNSUBSCRIBESV = 0x8A;
        public const byte DI_VENUE_PRESET_RECALL = 0x8B;
        public const byte DI_PARAM_PRESET_RECALL = 0x8C;
        public const byte DI_SETSVPERCENT = 0x8D;

        public const byte DI_SUBSCRIBESVPERCENT = 0x8E;
        public const byte DI_UNSUBSCRIBESVPERCENT = 0x8F;
        public const byte DI_BUMPSVPERCENT = 0x90;
        public const byte DI_SETSTRINGSV = 0x91;

        /// <summary>
        /// Each framing byte is replaced by ESC followed by the byte with its top bit set, so 0x02
        /// becomes 0x1B 0x82. STX and ETX therefore appear only at packet boundaries.
        /// </summary>
        private static byte[] EscapeMsg(byte[] body)
        {
            List<byte> buffer = new List<byte>();

            foreach (byte b in body)
            {
                switch (b)
                {
                    case ESC:
                    case STX:
                    case ETX:
                    case NACK:
                    case ACK:
                        buffer.Add(ESC);
                        buffer.Add((byte)(OFFSET | b));
                        break;
                    default:
                        buffer.Add(b);
                        break;
                }
            }

            return buffer.ToArray();
        }

        private static List<byte> UnescapeMsg(byte[] buffer)
        {
            List<byte> msg = new List<byte>();

            bool escaped = false;

            // STX, ETX, ACK and NACK are dropped, and ESC only sets a flag. The next byte then
            // loses its top bit if that bit is set, so 0x1B 0x86 yields 0x06.
            foreach (byte b in buffer)
            {
                switch (b)
                {
                    case STX:
                    case ETX:
                    case ACK:
                    case NACK:
                        escaped = false;
                        break;

                    case ESC:
                        escaped = true;
                        break;

                    default:
                        byte val = b;
                        if (escaped && ((b & OFFSET) == OFFSET))
                            val = (byte)(b ^ OFFSET);
                        msg.Add(val);
                        escaped = false;
                        break;
                }

            }

            return msg;
        }

        private static byte[] CalculateChecksum(byte[] body)
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(body);

            // Example: a body of 0x88 0x03 gets the checksum 0x8B, and an empty body gets 0.
            byte checksum = 0;
            foreach (byte b in body)
                checksum = (byte)(checksum ^ b);

            buffer.Add(checksum);

            return buffer.ToArray();
        }

        private static byte[] BuildMessage(byte[] body)
        {
            List<byte> buffer = new List<byte>();

            //add start tag
            buffer.Add(STX);

            //checksum, then, extremely important,
            //escape all protocol characters after checksum
            buffer.AddRange(EscapeMsg(CalculateChecksum(body)));

            //add ending tag
            buffer.Add(ETX);

            return buffer.ToArray();
        }

        /// <summary>
        /// Returns the low BitCount/8 bytes of item, most significant first. On a little-endian
        /// machine, 0x123456 with 24 bits gives the bytes 56 34 12 00 ..., which are trimmed to 56
        /// 34 12 and reversed to 12 34 56. A BitCount of 12 rounds down to one byte.
        /// </summary>
        private static byte[] GetBytes(long item, byte BitCount)
        {
            List<byte> buffer = new List<byte>();

            byte byteCount = (byte)(BitCount / 8);

            buffer.AddRange(BitConverter.GetBytes(item));

            //remove unneccessary bytes
            while (buffer.Count > byteCount)
            {
                buffer.RemoveAt(buffer.Count - 1);
            }

            byte[] itemBytes = buffer.ToArray();

            if (BitConverter.IsLittleEndian)
                Array.Reverse(itemBytes);

            return itemBytes;
        }

        public static byte[] CreateMessage(BaseMessage Msg)
        {
            List<byte> buffer = new List<byte>();

            // Preset messages carry only the command and a 4-byte value, with no node or address
            // fields.
            if (Msg is PresetMessage)
            {
                //build message 
                buffer.AddRange(GetBytes(Msg.Command, 8));
                buffer.AddRange(GetBytes(((PresetMessage)Msg).Data, 32));
                return BuildMessage(buffer.ToArray());
            }

            // Layout: command 1 byte, node 2, virtual device 1, object ID 3 and state variable 2,
            // so the payload starts at offset 9, as ParseResponse expects. An object ID wider than
            // 24 bits loses its high byte.
            buffer.AddRange(GetBytes(Msg.Command, 8));
            buffer.AddRange(GetBytes(Msg.Node, 16));
            buffer.AddRange(GetBytes(Msg.VirtualDevice, 8));
            buffer.AddRange(GetBytes(Msg.ObjectID, 24));
            buffer.AddRange(GetBytes(Msg.StateVar, 16));

            if (Msg is Int32Message)
            {
                // A negative Data value is sign-extended to long and its low four bytes are kept,
                // so -1 is sent as FF FF FF FF.
                buffer.AddRange(GetBytes(((Int32Message)Msg).Data, 32));
            }
            else if (Msg is BooleanMessage)
            {
                BooleanMessage message = (BooleanMessage)Msg;
                uint val = (uint)(message.Data ? 1 : 0);
                buffer.AddRange(GetBytes(val, 32));
            }
            else if (Msg is StringMessage)
            {
                StringMessage message = (StringMessage)Msg;

                // The 16-bit length counts characters, one byte each as ParseResponse reads them,
                // and is followed by a NUL terminator.
                buffer.AddRange(GetBytes(message.Data.Length, 16));
                buffer.AddRange(StringUtil.toByteArray(message.Data));
                buffer.Add(NUL);
            }

            return BuildMessage(buffer.ToArray());
        }

        public static BaseMessage ParseResponse(byte[] buffer)
        {
            // The unescaped list still ends with the checksum byte. Fields are read at fixed
            // offsets from the start, so that byte is not used.
            List<byte> msg = UnescapeMsg(buffer);

            BaseMessage retVal = new BaseMessage();

            // 13 bytes are needed for the 9-byte header plus a 4-byte value. Shorter input returns
            // a BaseMessage with none of its fields set here.
            if (msg.Count > 12)
            {
                if (msg[0] == DI_SETSV || msg[0] == DI_SETSVPERCENT)
                {
                    retVal = new Int32Message();
                    ((Int32Message)retVal).Data = msg[9] << 24 | msg[10] << 16 | msg[11] << 8 | msg[12];
                }
                else if (msg[0] == DI_SETSTRINGSV)
                {
                    retVal = new StringMessage();
                    int len = msg[9] << 8 | msg[10];
                    // The text starts at offset 11. The check requires len + 13 bytes, which
                    // covers the text, its NUL terminator and the checksum; otherwise Data stays
                    // unset.
                    if (msg.Count > len + 12)
                    {
                        List<byte> temp = msg.GetRange(11, len);
                        ((StringMessage)retVal).Data = StringUtil.toString(temp.ToArray(), temp.Count);
                    }
                }

                // The header is read for every packet of 13 or more bytes, so other commands yield
                // a BaseMessage with only the command and address filled.
                retVal.Command = msg[0];
                retVal.Node = (ushort)(msg[1] << 8 | msg[2]);
                retVal.VirtualDevice = msg[3];
                retVal.ObjectID = (uint)msg[4] << 16 | (uint)msg[5] << 8 | msg[6];
                retVal.StateVar = (ushort)(msg[7] << 8 | msg[8]);
            }
            return retVal;
        }

        public static bool IsHeartbeatResponse(BaseMessage msg)
        {
            // The node is not compared, so a reply from any node to the Heartbeat address counts.
            return (msg.ObjectID == 0 && msg.VirtualDevice == GENERAL_VD && msg.StateVar == 2002);
        }

        /// <summary>
        /// Bytes from StringUtil.toByteArray are shifted in with the first byte most significant.
        /// Beyond four bytes, only the last four remain.
        /// </summary>
        public static UInt32 ConvertObjectID(String id)
        {
            UInt32 val = 0;
            byte[] bytes = StringUtil.toByteArray(id);
            foreach (byte b in bytes)
            {
                val <<= 8;
                val |= b;
            }
            return val;
        }

        public static BaseMessage Heartbeat(ushort nodeAddress)
        {
            // Subscribes to state variable 2002 of object 0 on the general virtual device, which
            // is the address IsHeartbeatResponse checks for.
            return new Int32Message
            {
                Command = DI_SUBSCRIBESV,
                Node = nodeAddress,
                VirtualDevice = GENERAL_VD,
                ObjectID = 0,
                StateVar = 2002,
                Data = 0
            };
        }

        /// <summary>
        /// A reply matches when any non-null sent message has its address.
        /// </summary>
        public static bool IsResponse(List<BaseMessage> SentMsg, BaseMessage ReceivedMsg)
        {
            foreach (BaseMessage baseMsg in SentMsg)
            {
                // The command is not compared, so a DI_SETSV reply matches a DI_SUBSCRIBESV
                // request for the same address.
                if (baseMsg != null && ReceivedMsg != null && baseMsg.ObjectID == ReceivedMsg.ObjectID && baseMsg.StateVar == ReceivedMsg.StateVar && baseMsg.Node == ReceivedMsg.Node && baseMsg.VirtualDevice == ReceivedMsg.VirtualDevice)
                    return true;
            }
            return false;
        }

        public static bool ExpectResponse(BaseMessage msg)
        {
            if (msg != null)
            {
                // Only the two subscribe commands wait for a reply. Every other command and a null
                // message return false.
                switch (msg.Command)
                {
                    case DI_SUBSCRIBESV:
                    case DI_SUBSCRIBESVPERCENT:
                        return true;
                }
            }
            return false;
        }

        public static bool RequiresNodeAddress(BaseMessage msg)
        {
            if (msg != null)
            {
                switch (msg.Command)
                {
                    case DI_VENUE_PRESET_RECALL:
                    case DI_PARAM_PRESET_RECALL:
                        return false;
                }
            }
            return true;
        }
    }
}
