using System.Net.Sockets;
using System.Threading.Tasks;
using CCI_Library;
using Device;
using MeltaNex;
using MeltaNex.Components;
using Xunit;

namespace Tests
{
    /// <summary>
    /// RALRAREXComm over serial: the test carries the bytes between the library and the device.
    /// </summary>
    public class SerialTests
    {
        [Fact]
        public void HeartbeatAndRepliesWorkOverSerial()
        {
            DeviceServer device = new DeviceServer { Log = line => { } };
            device.Start(0);
            using TcpClient line = new TcpClient("127.0.0.1", device.Port);
            NetworkStream wire = line.GetStream();
            RALRAREXComm comm = new RALRAREXComm();
            ushort communicating = 0, initialized = 0, state = 0;
            comm.SendData = data => { byte[] bytes = StringUtil.toByteArray(data); wire.Write(bytes, 0, bytes.Length); };
            comm.OnCommunicatingChange = value => communicating = value;
            comm.OnInitializeChange = value => initialized = value;
            Task.Run(() =>
            {
                byte[] buffer = new byte[1024];
                int count;
                while ((count = wire.Read(buffer, 0, buffer.Length)) > 0) comm.ReceiveData(StringUtil.toString(buffer, count));
            });
            StateComponent component = new StateComponent { OnUpdate = value => state = value };
            // The same 90 that comm.Configure receives below.
            component.RegisterComponent(90);
            component.Configure(1, 1, 0, Example.Site.ObjectID(0x000009));
            comm.Configure(90, 1);

            comm.Initialize(1);
            comm.StartRS232();
            // Both callbacks must report 1 before the component sends anything.
            Rig.Wait(() => communicating == 1 && initialized == 1, "the serial link");
            component.On();
            Rig.Wait(() => state == 1 && 1.Equals(device.Value(3, 0x000009, 2000)), "the state");

            // The using then closes the socket, which ends the reader task.
            comm.Disconnect();
            device.Stop();
        }
    }
}
