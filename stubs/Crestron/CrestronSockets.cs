// Stand-in for the processor's Crestron.SimplSharp.CrestronSockets runtime: a TCP client over
// System.Net.Sockets with only the members this project calls.
using System;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Crestron.SimplSharp.CrestronSockets
{
    /// <summary>
    /// Only five statuses are kept here. Crestron's SocketStatus has more, among them waiting and
    /// DNS lookup states, and its names carry a SOCKET_STATUS_ prefix.
    /// </summary>
    public enum SocketStatus
    {
        NoConnect = 0,
        Connected = 2,
        ConnectFailed = 3,
        BrokenRemotely = 4,
        BrokenLocally = 5
    }

    public delegate void TCPClientConnectCallback(TCPClient myTCPClient);
    public delegate void TCPClientReceiveCallback(TCPClient myTCPClient, int numberOfBytesReceived);
    public delegate void TCPClientSocketStatusChangeEventHandler(TCPClient myTCPClient, SocketStatus clientSocketStatus);

    public class TCPClient
    {
        private const int CONNECT_TIMEOUT = 5000;

        private readonly string address;
        private readonly int port;
        private TcpClient socket;

        public event TCPClientSocketStatusChangeEventHandler SocketStatusChange;
        public byte[] IncomingDataBuffer { get; private set; }

        public TCPClient(string address, int port, int bufferSize)
        {
            this.address = address;
            this.port = port;
            IncomingDataBuffer = new byte[bufferSize];
        }

        private bool Connected { get { TcpClient s = socket; return s != null && s.Connected; } }

        private void SetStatus(SocketStatus status)
        {
            TCPClientSocketStatusChangeEventHandler handler = SocketStatusChange;
            if (handler != null) handler(this, status);
        }

        /// <summary>Each call drops the old socket and tries a new one; the callback follows either way.</summary>
        public void ConnectToServerAsync(TCPClientConnectCallback callback)
        {
            Task.Run(() =>
            {
                Close();
                TcpClient attempt = new TcpClient();
                try
                {
                    if (!attempt.ConnectAsync(address, port).Wait(CONNECT_TIMEOUT)) throw new SocketException();
                    socket = attempt;
                    SetStatus(SocketStatus.Connected);
                }
                catch (Exception)
                {
                    attempt.Close();
                    SetStatus(SocketStatus.ConnectFailed);
                }
                callback(this);
            });
        }

        /// <summary>One read into IncomingDataBuffer; the count is 0 when closed, failed or not connected.</summary>
        public void ReceiveDataAsync(TCPClientReceiveCallback callback)
        {
            TcpClient s = socket;
            Task.Run(async () =>
            {
                int count = 0;
                try
                {
                    if (s != null && s.Connected) count = await s.GetStream().ReadAsync(IncomingDataBuffer, 0, IncomingDataBuffer.Length);
                }
                catch (Exception)
                {
                    count = 0;
                }
                if (count == 0 && s != null && s == socket) SetStatus(SocketStatus.BrokenRemotely);
                callback(this, count);
            });
        }

        /// <summary>
        /// Returns nothing in this stub, while Crestron's TCPClient.SendData returns a
        /// SocketErrorCodes value. Here a call made while not connected is dropped without any
        /// report.
        /// </summary>
        public void SendData(byte[] data, int count)
        {
            if (!Connected) return;
            try
            {
                socket.GetStream().Write(data, 0, count);
            }
            catch (Exception e)
            {
                ErrorLog.Error("TCPClient.SendData: {0}", e.Message);
            }
        }

        public void DisconnectFromServer()
        {
            if (Close()) SetStatus(SocketStatus.BrokenLocally);
        }

        private bool Close()
        {
            TcpClient s = socket;
            socket = null;
            if (s == null) return false;
            s.Close();
            return true;
        }
    }
}
