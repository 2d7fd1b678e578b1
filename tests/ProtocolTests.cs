/*
 * Checks ProtocolUtil's framing both ways on fixed bytes: a message is written between 0x02 and
 * 0x03 with reserved bytes escaped and an XOR checksum, and a framed reply is parsed back into a
 * typed message.
 */
using System.Collections.Generic;
using MeltaNex.RALRAREX_Support;
using Xunit;

namespace Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void ReservedBytesAreEscapedAndTheChecksumIsTheXorOfTheBody()
        {
            Int32Message message = new Int32Message { Command = 0x88, Node = 0x0001, VirtualDevice = 0x03, ObjectID = 0x00001B, StateVar = 0x0002, Data = 1 };

            byte[] frame = ProtocolUtil.CreateMessage(message);

            // Body 88 00 01 03 00 00 1B 00 02 00 00 00 01: the bytes 03, 1B and 02 each become 1B
            // followed by the byte plus 0x80, and the checksum XORs the unescaped body,
            // 88^01^03^1B^02^01 = 0x92.
            Assert.Equal(new byte[] { 0x02, 0x88, 0x00, 0x01, 0x1B, 0x83, 0x00, 0x00, 0x1B, 0x9B, 0x00, 0x1B, 0x82, 0x00, 0x00, 0x00, 0x01, 0x92, 0x03 }, frame);
        }

        [Fact]
        public void AChecksumThatIsAReservedByteIsEscapedToo()
        {
            Int32Message message = new Int32Message { Command = 0x88, Data = 0x8B };

            byte[] frame = ProtocolUtil.CreateMessage(message);

            // Only Command and Data are nonzero, so the checksum is 0x88 ^ 0x8B = 0x03, written
            // escaped before the end byte.
            Assert.Equal(new byte[] { 0x1B, 0x83, 0x03 }, frame[^3..]);
        }

        [Fact]
        public void AFramedReplyIsParsed()
        {
            // The frame above with data FF FF FF FE, read big-endian as −2; those bytes XOR to 01,
            // as 00 00 00 01 did, so the checksum stays 0x92.
            byte[] frame = { 0x02, 0x88, 0x00, 0x01, 0x1B, 0x83, 0x00, 0x00, 0x1B, 0x9B, 0x00, 0x1B, 0x82, 0xFF, 0xFF, 0xFF, 0xFE, 0x92, 0x03 };

            Int32Message reply = Assert.IsType<Int32Message>(ProtocolUtil.ParseResponse(frame));

            Assert.Equal((0x88, 1, 3, 0x1Bu, 2, -2), (reply.Command, reply.Node, reply.VirtualDevice, reply.ObjectID, reply.StateVar, reply.Data));
        }

        [Fact]
        public void AReplyAnswersAnyMessageOfTheBundle()
        {
            List<BaseMessage> bundle = new List<BaseMessage> { new Int32Message { Command = 0x88, StateVar = 10 }, new Int32Message { Command = 0x89, StateVar = 11 } };

            // The reply's command belongs to the first message and its state variable to the
            // second, yet it counts as a response; state variable 12 matches neither.
            Assert.True(ProtocolUtil.IsResponse(bundle, new Int32Message { Command = 0x88, StateVar = 11 }));
            Assert.False(ProtocolUtil.IsResponse(bundle, new Int32Message { Command = 0x88, StateVar = 12 }));
        }

        [Fact]
        public void AStringReplyCarriesItsText()
        {
            byte[] frame = ProtocolUtil.CreateMessage(new StringMessage { Command = 0x91, Node = 1, VirtualDevice = 3, ObjectID = 6, StateVar = 394, Data = "5551234" });

            // The frame built from a StringMessage parses back as one, with its text and state
            // variable intact.
            StringMessage reply = Assert.IsType<StringMessage>(ProtocolUtil.ParseResponse(frame));

            Assert.Equal(("5551234", 394), (reply.Data, reply.StateVar));
        }
    }
}
