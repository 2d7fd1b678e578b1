/*
 * Drives RALRAREXComm with no real port: every frame it sends is parsed back into a message and
 * queued in sent, and every reply is built by the test, encoded and handed to ReceiveData. The
 * tests check that a queued bundle waits behind one still unanswered, here the opening heartbeat.
 * They also check that unanswered bundles are given up one after another until the third in a row
 * drops communication and a fresh heartbeat goes out. xUnit builds a new instance per test, so
 * each test has its own comm, queue and list of communicating states.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using CCI_Library;
using MeltaNex;
using MeltaNex.RALRAREX_Support;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The send queue, through RALRAREXComm over serial, where the test carries the bytes.
    /// </summary>
    public class CommQueueTests : System.IDisposable
    {
        const ushort Node = 1;

        /// <summary>
        /// Filled from the comm's send callback, which may run on another thread; Next takes from
        /// it with a timeout.
        /// </summary>
        readonly BlockingCollection<BaseMessage> sent = new BlockingCollection<BaseMessage>();
        readonly List<ushort> communicating = new List<ushort>();
        readonly RALRAREXComm comm = new RALRAREXComm();

        public CommQueueTests()
        {
            comm.SendData = data => sent.Add(Parse(data));
            // The callback may run off the test thread, so writes to the list are locked.
            comm.OnCommunicatingChange = state => { lock (communicating) communicating.Add(state); };
            comm.Configure(99, Node);
        }

        public void Dispose() { comm.Disconnect(); }

        static BaseMessage Parse(string data)
        {
            // A request is parsed as a reply with the set command, so its address can be read.
            byte[] bytes = StringUtil.toByteArray(data);
            // Index 1 is the command byte, the one after the start byte, as the frames in
            // ProtocolTests show.
            bytes[1] = ProtocolUtil.DI_SETSV;
            return ProtocolUtil.ParseResponse(bytes);
        }

        BaseMessage Next(int timeout = 3000)
        {
            Assert.True(sent.TryTake(out BaseMessage message, timeout), "nothing was sent");
            return message;
        }

        void Reply(BaseMessage request)
        {
            Int32Message reply = new Int32Message { Command = ProtocolUtil.DI_SETSV, Node = Node, VirtualDevice = request.VirtualDevice, ObjectID = request.ObjectID, StateVar = request.StateVar };
            // The reply answers the request's own address, so the comm can match it to the bundle
            // in flight.
            comm.ReceiveData(StringUtil.toString(ProtocolUtil.CreateMessage(reply)));
        }

        void Subscribe(ushort stateVar)
        {
            comm.Enqueue(null, new List<BaseMessage> { new Int32Message { Command = ProtocolUtil.DI_SUBSCRIBESV, VirtualDevice = 3, ObjectID = 7, StateVar = stateVar } });
        }

        [Fact]
        public void OneBundleIsInFlightUntilItsReplyComes()
        {
            comm.StartRS232();
            BaseMessage heartbeat = Next();
            Subscribe(10);

            Assert.True(ProtocolUtil.IsHeartbeatResponse(heartbeat));
            // Nothing else is sent while the heartbeat is unanswered, so the subscription is still
            // waiting.
            Assert.Empty(sent);

            Reply(heartbeat);

            // Once the heartbeat is answered, the subscription must go out within half a second.
            Assert.Equal(10, Next(500).StateVar);
            Assert.Equal(new ushort[] { 1 }, communicating);
        }

        [Fact]
        public void TimeoutsMoveOnAndThreeInARowStrikeOut()
        {
            comm.StartRS232();
            Reply(Next());
            Subscribe(10);
            Subscribe(11);
            Subscribe(12);

            // No reply is ever given, so each subscription goes out only after the one before it
            // is given up; Next waits up to 3 s for it.
            Assert.Equal(10, Next().StateVar);
            Assert.Equal(11, Next().StateVar);
            Assert.Equal(12, Next().StateVar);
            Assert.True(ProtocolUtil.IsHeartbeatResponse(Next()), "a strikeout restarts the serial link");
            // The change to 0 may be reported after the heartbeat is sent, so the list is read a
            // little later.
            Thread.Sleep(100);
            Assert.Equal(new ushort[] { 1, 0 }, communicating);
        }
    }
}
