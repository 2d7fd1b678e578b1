using System;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The command processor module, the connection: each test has a device and a site of its own.
    /// </summary>
    public class CommandProcessorTests
    {
        [Fact]
        public void ConnectInitializeAndDisconnect()
        {
            using Rig rig = new Rig(false);

            rig.Site.Run("cp CONNECT 1");
            rig.Output("cp", "IS_COMMUNICATING", "1");
            // Connecting alone does not initialize; this value is read once, not waited for.
            Assert.Equal("0", rig.Site["cp"].Output("IS_INITIALIZED"));
            rig.Site.Run("cp INITIALIZE 1");
            rig.Output("cp", "IS_INITIALIZED", "1");

            rig.Site.Run("cp DISCONNECT");
            rig.Output("cp", "IS_COMMUNICATING", "0");
            rig.Output("cp", "IS_INITIALIZED", "0");
        }

        [Fact]
        public void TheLinkComesBackWhenTheDeviceDoes()
        {
            using Rig rig = new Rig(true);
            int port = rig.Device.Port;

            rig.Device.Stop();
            rig.Output("cp", "IS_COMMUNICATING", "0");
            rig.Output("cp", "IS_INITIALIZED", "0");

            // Restarted on the same port; both flags come back with no further command.
            rig.StartDevice(port);
            rig.Output("cp", "IS_COMMUNICATING", "1");
            rig.Output("cp", "IS_INITIALIZED", "1");
        }

        [Fact]
        public void DebugTracesTheTraffic()
        {
            using Rig rig = new Rig(false);
            StringWriter console = new StringWriter();
            TextWriter standard = Console.Out;
            Console.SetOut(console);
            try
            {
                rig.Site.Run("cp DEBUG 1");
                rig.Site.Run("cp CONNECT 1");
                rig.Output("cp", "IS_COMMUNICATING", "1");
            }
            finally { Console.SetOut(standard); }

            Assert.Contains("RALRAREXComm.ResponseMessage", console.ToString());
        }
    }
}
