// Stand-in for the DSP device: starts the server and takes typed lines that change a value as the
// device itself would.
using System.Globalization;

namespace Device
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            DeviceServer device = new DeviceServer();
            device.Start(args.Length > 0 ? int.Parse(args[0]) : 1023);
            Console.WriteLine("Device stand-in on 127.0.0.1:{0}. Type: set <vd> <object hex> <sv> <number> | setstring <vd> <object hex> <sv> <text> | quit", device.Port);

            string line;
            while ((line = Console.ReadLine()) != null && line != "quit")
            {
                string[] words = line.Split(' ', 5);
                try
                {
                    byte virtualDevice = byte.Parse(words[1]);
                    uint objectID = uint.Parse(words[2], NumberStyles.HexNumber);
                    ushort stateVar = ushort.Parse(words[3]);
                    if (words[0] == "set") device.Set(virtualDevice, objectID, stateVar, words[4].StartsWith("0x") ? (int)uint.Parse(words[4][2..], NumberStyles.HexNumber) : int.Parse(words[4]));
                    else if (words[0] == "setstring") device.Set(virtualDevice, objectID, stateVar, words.Length > 4 ? words[4] : "");
                    else Console.WriteLine("?");
                }
                catch (Exception) { Console.WriteLine("?"); }
            }
            // With no console to read (run in the background), it serves until it is killed.
            if (line == null) Thread.Sleep(Timeout.Infinite);
            device.Stop();
        }
    }
}
