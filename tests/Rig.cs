using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Device;
using Example;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The device stand-in in-process on a free port, and the modules as the host example joins
    /// them, on a command processor of their own.
    /// </summary>
    public class Rig : IDisposable
    {
        static int nextCommandProcessor = 100;

        readonly List<string> log = new List<string>();
        public DeviceServer Device { get; private set; } = new DeviceServer();
        public Site Site { get; }

        public Rig(bool initialize)
        {
            StartDevice(0);
            Site = new Site("127.0.0.1", (ushort)Device.Port, (ushort)Interlocked.Increment(ref nextCommandProcessor));
            Site.Start();
            if (!initialize) return;
            Site.Run("cp CONNECT 1");
            Output("cp", "IS_COMMUNICATING", "1");
            Site.Run("cp INITIALIZE 1");
            Output("cp", "IS_INITIALIZED", "1");
        }

        public void StartDevice(int port)
        {
            Device = new DeviceServer { Log = line => { lock (log) log.Add(line); } };
            Device.Start(port);
        }

        public static void Wait(Func<bool> condition, string what)
        {
            for (DateTime end = DateTime.Now.AddSeconds(10); !condition(); Thread.Sleep(20))
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
        }

        public void Output(string instance, string signal, string value, uint index = 0)
        {
            Wait(() => Site[instance].Output(signal, index) == value, instance + " " + signal + " = " + value);
        }

        /// <summary>Where the device's log stands now.</summary>
        public int Mark() { lock (log) return log.Count; }

        /// <summary>Waits for the device to log this line after the mark.</summary>
        public int Logged(string line, int mark)
        {
            int found = -1;
            Wait(() => { lock (log) return (found = log.IndexOf(line, mark)) >= 0; }, "the device to log '" + line + "'");
            return found + 1;
        }

        public void Dispose()
        {
            Site.Run("cp DISCONNECT");
            Device.Stop();
        }
    }

    /// <summary>A rig connected and initialized, shared by a collection of tests.</summary>
    public class InitializedRig : Rig
    {
        public InitializedRig() : base(true) { }
    }
}
