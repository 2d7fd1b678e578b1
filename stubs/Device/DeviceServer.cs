// Stand-in for the DSP device. It is not the device: it keeps a value per (virtual device, object
// ID, state variable) and the subscriptions of each connection, and answers the protocol's frames
// (STX ... ETX, reserved bytes escaped, XOR checksum) as the device would.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Device
{
    public class DeviceServer
    {
        public const byte STX = 0x02, ETX = 0x03, ACK = 0x06, NACK = 0x15, ESC = 0x1B;
        public const byte SET = 0x88, SUBSCRIBE = 0x89, UNSUBSCRIBE = 0x8A, VENUE_PRESET = 0x8B, PARAM_PRESET = 0x8C;
        public const byte SET_PERCENT = 0x8D, SUBSCRIBE_PERCENT = 0x8E, UNSUBSCRIBE_PERCENT = 0x8F, SET_STRING = 0x91;

        readonly Dictionary<(byte, uint, ushort), object> values = new Dictionary<(byte, uint, ushort), object>();
        readonly List<Connection> connections = new List<Connection>();
        readonly object lockit = new object();
        TcpListener listener;

        /// <summary>Every frame received and sent, decoded; the console by default.</summary>
        public Action<string> Log = Console.WriteLine;
        public int Port { get; private set; }

        /// <summary>Listens on 127.0.0.1; port 0 takes a free one.</summary>
        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            _ = Task.Run(Accept);
        }

        public void Stop()
        {
            listener.Stop();
            lock (lockit)
            {
                foreach (Connection connection in connections) connection.Client.Close();
                connections.Clear();
            }
        }

        /// <summary>The current value: a number or a string, 0 until set.</summary>
        public object Value(byte virtualDevice, uint objectID, ushort stateVar)
        {
            lock (lockit) return Get((virtualDevice, objectID, stateVar));
        }

        /// <summary>Changes a value as the device itself would, telling its subscribers.</summary>
        public void Set(byte virtualDevice, uint objectID, ushort stateVar, object value)
        {
            lock (lockit) Store((virtualDevice, objectID, stateVar), value);
        }

        async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                Connection connection = new Connection { Client = client };
                lock (lockit) connections.Add(connection);
                _ = Task.Run(() => Receive(connection));
            }
        }

        async Task Receive(Connection connection)
        {
            List<byte> frame = new List<byte>();
            byte[] buffer = new byte[1024];
            try
            {
                int count;
                while ((count = await connection.Client.GetStream().ReadAsync(buffer)) > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        if (buffer[i] == STX) frame.Clear();
                        else if (buffer[i] == ETX) { Handle(connection, Unescape(frame)); frame.Clear(); }
                        else frame.Add(buffer[i]);
                    }
                }
            }
            catch (Exception) { }
            lock (lockit) connections.Remove(connection);
            connection.Client.Close();
        }

        static List<byte> Unescape(List<byte> escaped)
        {
            List<byte> body = new List<byte>();
            for (int i = 0; i < escaped.Count; i++)
                body.Add(escaped[i] == ESC && i + 1 < escaped.Count ? (byte)(escaped[++i] & 0x7F) : escaped[i]);
            return body;
        }

        void Handle(Connection connection, List<byte> body)
        {
            byte checksum = 0;
            foreach (byte b in body) checksum ^= b;
            if (body.Count < 2 || checksum != 0) { Log("<- bad frame"); return; }
            byte command = body[0];
            if (command == VENUE_PRESET || command == PARAM_PRESET)
            {
                Log(string.Format("<- {0} preset recall {1}", command == VENUE_PRESET ? "venue" : "parameter", Int(body, 1)));
                return;
            }
            if (body.Count < 10) { Log("<- short frame"); return; }
            ushort node = (ushort)(body[1] << 8 | body[2]);
            var key = (body[3], (uint)(body[4] << 16 | body[5] << 8 | body[6]), (ushort)(body[7] << 8 | body[8]));
            lock (lockit)
            {
                switch (command)
                {
                    case SET:
                    case SET_PERCENT:
                        Log(string.Format("<- {0} {1} = {2}", command == SET ? "set" : "set percent", Name(key), Int(body, 9)));
                        Store(key, Int(body, 9));
                        break;
                    case SET_STRING:
                        string text = Encoding.Latin1.GetString(body.GetRange(11, body[9] << 8 | body[10]).ToArray());
                        Log(string.Format("<- set string {0} = {1}", Name(key), text));
                        Store(key, text);
                        break;
                    case SUBSCRIBE:
                    case SUBSCRIBE_PERCENT:
                        Log(string.Format("<- subscribe{0} {1}", command == SUBSCRIBE ? "" : " percent", Name(key)));
                        connection.Subscriptions[(key, command == SUBSCRIBE_PERCENT)] = node;
                        Send(connection, key, command == SUBSCRIBE_PERCENT, node);
                        break;
                    case UNSUBSCRIBE:
                    case UNSUBSCRIBE_PERCENT:
                        Log(string.Format("<- unsubscribe{0} {1}", command == UNSUBSCRIBE ? "" : " percent", Name(key)));
                        connection.Subscriptions.Remove((key, command == UNSUBSCRIBE_PERCENT));
                        break;
                    default:
                        Log(string.Format("<- command 0x{0:X2} {1}", command, Name(key)));
                        break;
                }
            }
        }

        static int Int(List<byte> body, int start)
        {
            return body.Count < start + 4 ? 0 : body[start] << 24 | body[start + 1] << 16 | body[start + 2] << 8 | body[start + 3];
        }

        static string Name((byte, uint, ushort) key)
        {
            return string.Format("{0} {1:X6} {2}", key.Item1, key.Item2, key.Item3);
        }

        /// <summary>
        /// Unset values are 0, but for the VoIP dialer's text state variables (dial number, caller
        /// ID, speed-dial names and numbers of either line), which the device holds as text.
        /// </summary>
        object Get((byte, uint, ushort) key)
        {
            if (values.TryGetValue(key, out object value)) return value;
            int sv = key.Item3;
            bool text = sv == 390 || sv == 394 || sv == 490 || sv == 494 || (sv >= 500 && sv < 564 || sv >= 700 && sv < 764) && sv % 4 < 2;
            return text ? (object)"" : 0;
        }

        void Store((byte, uint, ushort) key, object value)
        {
            values[key] = value;
            foreach (Connection connection in connections)
                foreach (var subscription in connection.Subscriptions)
                    if (subscription.Key.Item1 == key) Send(connection, key, subscription.Key.Item2, subscription.Value);
        }

        void Send(Connection connection, (byte, uint, ushort) key, bool percent, ushort node)
        {
            object value = Get(key);
            List<byte> body = new List<byte> { value is string ? SET_STRING : percent ? SET_PERCENT : SET, (byte)(node >> 8), (byte)node, key.Item1, (byte)(key.Item2 >> 16), (byte)(key.Item2 >> 8), (byte)key.Item2, (byte)(key.Item3 >> 8), (byte)key.Item3 };
            if (value is string text)
            {
                body.AddRange(new[] { (byte)(text.Length >> 8), (byte)text.Length });
                body.AddRange(Encoding.Latin1.GetBytes(text));
                body.Add(0);
            }
            else body.AddRange(new[] { (byte)((int)value >> 24), (byte)((int)value >> 16), (byte)((int)value >> 8), (byte)(int)value });
            Log(string.Format("-> {0} {1} = {2}", body[0] == SET_STRING ? "string" : percent ? "percent" : "value", Name(key), value));

            byte checksum = 0;
            foreach (byte b in body) checksum ^= b;
            body.Add(checksum);
            List<byte> frame = new List<byte> { STX };
            foreach (byte b in body)
            {
                if (b == STX || b == ETX || b == ACK || b == NACK || b == ESC) frame.AddRange(new[] { ESC, (byte)(b | 0x80) });
                else frame.Add(b);
            }
            frame.Add(ETX);
            try { connection.Client.GetStream().Write(frame.ToArray()); }
            catch (Exception) { }
        }

        class Connection
        {
            public TcpClient Client;
            public Dictionary<((byte, uint, ushort), bool), ushort> Subscriptions = new Dictionary<((byte, uint, ushort), bool), ushort>();
        }
    }
}
