/*
 * Acts as the command processor for a lone AnalogDialerComponent: the component's queued messages
 * land in sent through Enqueue, and the test feeds replies back through ProcessResponse to check
 * when it counts as initialized.
 */
using System.Collections.Generic;
using System.Linq;
using MeltaNex.CCI_Support;
using MeltaNex.Components;
using MeltaNex.RALRAREX_Support;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A component's own rules, with the test as its command processor.
    /// </summary>
    public class ComponentTests : IComponentListener
    {
        readonly List<BaseMessage> sent = new List<BaseMessage>();

        public ushort ComponentListenerID { get { return 0; } }
        public void Enqueue(IMainProcessListener sender, List<BaseMessage> package) { sent.AddRange(package); }
        public void Debug(string msg) { }

        [Fact]
        public void TheAnalogDialerWaitsForEveryStatusItQueries()
        {
            AnalogDialerComponent dialer = new AnalogDialerComponent();
            dialer.Configure(Example.Site.ObjectID(0x00000B));
            dialer.RegisterComponentListener(this);
            dialer.GetInitialized();
            // Single also checks that exactly one query asks for state variable 150.
            BaseMessage ringType = sent.Single(query => query.StateVar == 150);

            // Every other query is answered, with virtual device 3 and the query's own address,
            // yet initialization still waits for 150.
            foreach (BaseMessage query in sent.Where(query => query != ringType))
                dialer.ProcessResponse(null, new Int32Message { VirtualDevice = 3, ObjectID = query.ObjectID, StateVar = query.StateVar });
            Assert.False(dialer.IsInitialized());

            dialer.ProcessResponse(null, new Int32Message { VirtualDevice = 3, ObjectID = ringType.ObjectID, StateVar = ringType.StateVar });
            Assert.True(dialer.IsInitialized());
            // Refresh is only called here, with no assertion on what it queues.
            dialer.Refresh();
        }
    }
}
