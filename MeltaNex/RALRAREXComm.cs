/*
 * Runs the link to one device node and serves every component registered under the same command
 * processor ID. The link is either a TCP client or RS232 text, which comes in through ReceiveData
 * and goes out through SendData. Components queue message bundles through Enqueue into a CommUtil
 * queue, which calls back SendMessage, the heartbeat and the timeout and reconnect hooks.
 * ParseData splits incoming bytes into ETX-ended frames. A frame answering the last sent bundle
 * goes to that bundle's sender, and any other frame for this node goes to all components as an
 * update. Configure must run before Connect or StartRS232.
 */
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronSockets;

using CCI_Library;
using MeltaNex.Model;
using MeltaNex.RALRAREX_Support;
using MeltaNex.CCI_Support;

namespace MeltaNex
{
    public class RALRAREXComm : ICommUtil, IMainProcess, IComponentListener
    {
        #region Main
        /// <summary>
        /// Handed to CommUtil through GetHeartbeatTime and GetResponseTime; BUFFERSIZE sizes the
        /// TCP client's receive buffer.
        /// </summary>
        private const int HEARTBEAT_TIME = 15000;
        private const int RESPONSE_TIME = 2000;
        private const int BUFFERSIZE = 1024;
    
        #region IComm Events
        private StringCallback sendDebug;
        public StringCallback SendDebug
        {
            set { sendDebug = value; }
            get { return sendDebug; }
        }
        
        private IntegerCallback clientSocketStatus;
        public IntegerCallback ClientSocketStatus
        {
            set { clientSocketStatus = value; }
            get { return clientSocketStatus; }
        }
        
        private IntegerCallback onInitializeChange;
        public IntegerCallback OnInitializeChange
        {
            set { onInitializeChange = value; }
            get { return onInitializeChange; }
        }
        
        private IntegerCallback onCommunicatingChange;
        public IntegerCallback OnCommunicatingChange
        {
            set { onCommunicatingChange = value; }
            get { return onCommunicatingChange; }
        }
        
        private StringCallback sendData;
        public StringCallback SendData
        {
            set { sendData = value; }
            get { return sendData; }
        }
        #endregion IComm Events
        
        #region Member Variables
        /// <summary>
        /// Created on the first Connect and kept afterwards; Reconnect reuses it.
        /// </summary>
        TCPClient client = null;
        private CommUtil<MessageBundle> myCommManager = null;
        
        private ByteBuffer myBuffer = null;
        /// <summary>
        /// The bundle awaiting a reply: a parsed frame counts as a response only when it matches
        /// this bundle, which is cleared once answered.
        /// </summary>
        private MessageBundle myLastSentMessage = null;
        
        private bool communicating = false;
        private bool initialized = false;
        
        private ushort myCommandProcessorID = 0;
        private ushort myNodeAddress = 0;
        /// <summary>
        /// Configure sets IsReady, which gates Connect and StartRS232. IsRS232 decides how
        /// SendMessage transmits and whether ReceiveData is processed.
        /// </summary>
        private bool IsRS232 = false;
        private bool IsReady = false;
        
        /// <summary>
        /// True between Connect or Reconnect and Disconnect; the receive callback uses it to tell a
        /// remote close from a local Disconnect.
        /// </summary>
        private bool isRunning = false;
        #endregion Member Variables
        
        public RALRAREXComm()
        {
            myCommManager = new CommUtil<MessageBundle>(this);
            myBuffer = new ByteBuffer();
        }
        
        /// <summary>
        /// Raises OnCommunicatingChange only on a real change, so repeated heartbeat replies don't
        /// repeat the callback.
        /// </summary>
        private void setIsCommunicating(bool state)
        {
            if (communicating != state)
            {
                communicating = state;
                if (OnCommunicatingChange != null) OnCommunicatingChange(CrestronSimplPlusHelper.ToCrestronBool(state));
            }
        }
        
        /// <summary>
        /// Leaving the initialized state resets every component's cached value, so fresh values
        /// must be gathered before initialized can turn true again.
        /// </summary>
        private void setIsInitialized(bool state)
        {
            if (initialized != state)
            {
                initialized = state;
                
                if (!state)
                {
                    List<Component> componentList = ComponentUtil.GetComponents(myCommandProcessorID);
                    foreach (Component component in componentList) component.Reinitialize();
                }
                
                if (OnInitializeChange != null) OnInitializeChange(CrestronSimplPlusHelper.ToCrestronBool(state));
            }
        }
        
        private void RegisterMe()
        {
            ComponentUtil.RegisterComponentListener(this);
            IsReady = true;
        }
        
        private void ProcessSubscribedMessage(BaseMessage Response)
        {
            List<Component> componentList = ComponentUtil.GetComponents(myCommandProcessorID);
            foreach (Component component in componentList) component.ProcessSubscription(Response);
        }
        
        #region Comm Functions
        /// <summary>
        /// Ignored before Configure or while already running. The address and port are used only
        /// when the client is first created; later calls reconnect to the same endpoint.
        /// </summary>
        public void Connect(string IPAddress, ushort port)
        {            
            if (IsReady)
            {
                if (!isRunning)
                {
                    isRunning = true;
                    
                    if (client == null)
                    {
                        client = new TCPClient(IPAddress, port, BUFFERSIZE);          
                        
                        //Set Local Socket Change Events
                        client.SocketStatusChange += new TCPClientSocketStatusChangeEventHandler(client_SocketStatusChange); 
                    }
                    
                    client.ConnectToServerAsync(new TCPClientConnectCallback(client_TCPClientConnectCallback));
                }
            }
        }
        
        /// <summary>
        /// isRunning is cleared first, so the zero-byte receive that follows the close does not
        /// trigger a reconnect. Resetting initialized also resets all components.
        /// </summary>
        public void Disconnect()
        {
            isRunning = false;
            if (client != null) client.DisconnectFromServer();
            myBuffer.Clear(); 
            myCommManager.Stop();
            setIsCommunicating(false);
            setIsInitialized(false);
        }
        
        public void Configure(ushort commandProcessorID, ushort nodeAddress)
        {
            myCommandProcessorID = commandProcessorID;
            myNodeAddress = nodeAddress;
            
            RegisterMe();
        }
        
        /// <summary>
        /// If the link is already communicating but not initialized, enabling auto-initialize
        /// starts initialization at once.
        /// </summary>
        public void Initialize(ushort state)
        {
            myCommManager.AutoInitialize = CrestronSimplPlusHelper.FromCrestronBool(state);
            
            if (myCommManager.AutoInitialize && communicating && !initialized) GetInitialized();
        }
        #endregion Comm Functions
        
        #region RS232 Functions
        /// <summary>
        /// Switches to RS232 mode and restarts the queue from an empty buffer, with both state
        /// flags false until a heartbeat reply and component values arrive. Strikeout uses it to
        /// restart the serial link.
        /// </summary>
        public void StartRS232()
        {
            if (IsReady)
            {
                IsRS232 = true;
                myBuffer.Clear();
                myCommManager.Start();
                setIsInitialized(false);
                setIsCommunicating(false); 
            }
        }
        
        /// <summary>
        /// Processed only in RS232 mode: the string is turned into bytes and parsed like TCP data,
        /// and any exception is logged instead of thrown.
        /// </summary>
        public void ReceiveData(string Msg)
        {
            if (IsRS232)
            {
                try
                {
                    byte[] dataBytes = StringUtil.toByteArray(Msg);
                    ParseData(dataBytes, dataBytes.Length);
                }
                catch (Exception e)
                {
                    ErrorLog.Error("RALRAREXComm.ReceiveData.Exception[ ID: {2}, Node: 0x{0:X4}, Message: {1} ]", myNodeAddress, e.Message, myCommandProcessorID);
                }
            }
        }
        
        private void SendRS232Data(byte[] Data, int Count)
        {
            if (SendData != null) SendData(StringUtil.toString(Data, Count));
        }
        #endregion RS232 Functions
        
        #region Parse and Process
        /// <summary>
        /// The lock stops concurrent calls from interleaving appends and removals. Each pass takes
        /// the bytes up to and including the first ETX as one frame and deletes them, while bytes
        /// after the last ETX stay buffered for the next call. With two complete frames and half of
        /// a third in the buffer, two frames are parsed and the half remains.
        /// </summary>
        private void ParseData(byte[] data, int count)
        {
            int ETXIndex;
            ByteBuffer tempBuffer;
            byte[] parseData;
            BaseMessage parseMsg;
            
            lock (myBuffer)
            {
                myBuffer.Append(data, count);
                ETXIndex = -1;
                
                while ((ETXIndex = myBuffer.IndexOf(ProtocolUtil.ETX)) >= 0)
                {
                    tempBuffer = myBuffer.SubByteBuffer(0, ETXIndex + 1);
                    myBuffer.Delete(0, ETXIndex + 1);
                    
                    if (tempBuffer.Length() > 0)
                    {
                        parseData = tempBuffer.ToArray();
                        parseMsg = ProtocolUtil.ParseResponse(parseData);
                        
                        // Frames that fail to parse, or that carry another node address, are
                        // dropped.
                        if (parseMsg != null && parseMsg.Node == myNodeAddress)
                        {
                            // Only the reply to the outstanding bundle releases the queue through
                            // GoodResponse. Heartbeat bundles name this class as sender, so their
                            // replies land in ProcessResponse below.
                            if (myLastSentMessage != null && ProtocolUtil.IsResponse(myLastSentMessage.package, parseMsg))
                            {
                                Debug(String.Format("RALRAREXComm.ResponseMessage[ ID: {2}, Node: 0x{0:x4}, Message: {1} ]", myNodeAddress, StringUtil.toHexString(parseData, parseData.Length), myCommandProcessorID));
                                
                                if (myLastSentMessage.sender != null) myLastSentMessage.sender.ProcessResponse(myLastSentMessage.package, parseMsg);
                                
                                myLastSentMessage = null;
                                myCommManager.GoodResponse();
                                
                                // An answered request may have supplied the last missing component
                                // value, so readiness is checked again here.
                                if (!initialized && IsInitialized()) setIsInitialized(true);
                            }
                            
                            else
                            {
                                Debug(String.Format("RALRAREXComm.SubscribedMessage[ ID: {2}, Node: 0x{0:x4}, Message: {1} ]", myNodeAddress, StringUtil.toHexString(parseData, parseData.Length), myCommandProcessorID));
                                ProcessSubscribedMessage(parseMsg);
                            }
                        }
                    }
                }
            }
        }
        #endregion Parse and Process
        
        #region CrestronSockets Functions
        /// <summary>
        /// Re-arms reception, resets the buffer and queue and clears both flags; communicating
        /// turns true only after a heartbeat reply.
        /// </summary>
        private void client_TCPClientConnectCallback(TCPClient myTCPClient)
        {   
            client.ReceiveDataAsync(new TCPClientReceiveCallback(client_TCPClientReceiveCallback));
            myBuffer.Clear();
            myCommManager.Start();
            setIsInitialized(false);
            setIsCommunicating(false);
        }
        
        /// <summary>
        /// Zero bytes means the remote side closed. While running, the link is torn down and the
        /// reconnection timer started; after a local Disconnect isRunning is false and nothing more
        /// happens.
        /// </summary>
        private void client_TCPClientReceiveCallback(TCPClient myTCPClient, int numberOfBytesReceived)
        {
            if (numberOfBytesReceived == 0)
            {
                //Client Disconnected
                if (isRunning) 
                {
                    Disconnect();
                    myCommManager.StartReconnectionTimer();
                }
            }
            
            else
            {
                try
                {
                    ParseData(myTCPClient.IncomingDataBuffer, numberOfBytesReceived);
                }
                catch (Exception e)
                {
                    ErrorLog.Error("RALRAREXComm.TCPClientReceiveCallback.Exception[ ID: {2}, Node: 0x{0:x4}, Message: {1} ]", myNodeAddress, e.Message, myCommandProcessorID);
                }
                
                finally
                {
                    // Re-armed in finally, so a frame that throws doesn't stop further reception.
                    client.ReceiveDataAsync(new TCPClientReceiveCallback(client_TCPClientReceiveCallback));
                }
            }
        }
        
        private void client_SocketStatusChange(TCPClient myTCPClient, SocketStatus clientSocketStatus)
        {
            if (ClientSocketStatus != null) ClientSocketStatus((ushort) clientSocketStatus);
            Debug(String.Format("RALRAREXComm.ClientSocketStatus[ ID: {2}, Node: 0x{0:x4}, Message: {1} ]", myNodeAddress, clientSocketStatus, myCommandProcessorID)); 
        }
        #endregion CrestronSockets Functions
        #endregion Main
        
        #region ICommUtil Members
        public int GetHeartbeatTime() { return HEARTBEAT_TIME; }
        
        /// <summary>
        /// Asks each component of this command processor to request its initial value.
        /// </summary>
        public void GetInitialized()
        {
            Debug(String.Format("RALRAREXComm.GetInitialized[ ID: {1}, Node: 0x{0:x4} ]", myNodeAddress, myCommandProcessorID));
            
            List<Component> componentList = ComponentUtil.GetComponents(myCommandProcessorID);
            foreach (Component component in componentList) component.GetInitialized();
        }
        
        public int GetResponseTime() { return RESPONSE_TIME; }
        
        /// <summary>
        /// True only while communicating and when every component reports a value; with no
        /// components registered it is true whenever communicating.
        /// </summary>
        public bool IsInitialized()
        {
            if (!communicating) return false;
            
            List<Component> componentList = ComponentUtil.GetComponents(myCommandProcessorID);
            foreach (Component component in componentList)
            {
                if (!component.IsInitialized()) return false;
            }
                
            return true;
        }
        
        /// <summary>
        /// Does nothing while running, or before any Connect has created the client.
        /// </summary>
        public void Reconnect()
        {
            if (!isRunning && client != null)
            {
                Debug(String.Format("RALRAREXComm.Reconnect[ ID: {1}, Node: 0x{0:x4} ]", myNodeAddress, myCommandProcessorID));
                isRunning = true;
                client.ConnectToServerAsync(new TCPClientConnectCallback(client_TCPClientConnectCallback));
            }
        }
        
        /// <summary>
        /// The heartbeat bundle names this class as sender, so its reply reaches ProcessResponse
        /// here and sets communicating.
        /// </summary>
        public void SendHeartbeat()
        {
            Debug(String.Format("RALRAREXComm.SendHeartbeat[ ID: {1}, Node: 0x{0:x4} ]", myNodeAddress, myCommandProcessorID));
                        
            if (myCommManager.IsReady())
            {
                List<BaseMessage> heartbeatPackage = new List<BaseMessage>();
                heartbeatPackage.Add(ProtocolUtil.Heartbeat(myNodeAddress));
                
                myCommManager.Enqueue(new MessageBundle(this, heartbeatPackage));
            }
        }
        
        /// <summary>
        /// The bundle is recorded before sending, so a reply that arrives during transmission can
        /// still be matched. Each message gets the node address when the protocol needs one and
        /// goes out over RS232 or TCP.
        /// </summary>
        public void SendMessage(object message)
        {
            if (message is MessageBundle bundle)
            {
                myLastSentMessage = bundle;
                byte[] sendData;
                            
                foreach (BaseMessage msg in bundle.package)
                {
                    if (ProtocolUtil.RequiresNodeAddress(msg)) msg.Node = myNodeAddress;
                    sendData = ProtocolUtil.CreateMessage(msg);
                    
                    Debug(String.Format("RALRAREXComm.SendMessage[ ID: {3}, Node: 0x{0:x4}, Sender: {1}, Message: {2} ]", myNodeAddress, bundle.sender, StringUtil.toHexString(sendData, sendData.Length), myCommandProcessorID));
                    
                    if (IsRS232) SendRS232Data(sendData, sendData.Length);
                    else client.SendData(sendData, sendData.Length);
                    
                    // A single message that expects no reply releases the queue at once. Without
                    // this the queue would wait for the response timeout. The bundle is read from
                    // the argument: a reply on another thread may already have cleared
                    // myLastSentMessage.
                    if (bundle.package.Count == 1 && !ProtocolUtil.ExpectResponse(msg)) myCommManager.GoodResponse();
                }
            }
        }

        /// <summary>
        /// Logs the first message of the unanswered bundle; an empty package throws on index 0, and
        /// the catch then skips the warning.
        /// </summary>
        public void FailedResponse()
        {
            if (myLastSentMessage != null && myLastSentMessage.sender != null)
            {
                try
                {
                    BaseMessage msg = myLastSentMessage.package[0];
                    ErrorLog.Warn("RALRAREXComm.FailedResponse[ ID: {4}, Sender: {0}, Node: 0x{1:x4}, ObjectID: 0x{2:x6}, StateVar: 0x{3:x4} ]", myLastSentMessage.sender, msg.Node, msg.ObjectID, msg.StateVar, myCommandProcessorID);
                }
                catch {}
            }
        }
        
        /// <summary>
        /// In RS232 mode the serial link is restarted in place; otherwise the TCP link is dropped
        /// and the reconnection timer started.
        /// </summary>
        public void Strikeout()
        {
            ErrorLog.Warn("RALRAREXComm.Strikeout[ ID: {1}, Node: 0x{0:x4} ]", myNodeAddress, myCommandProcessorID);
            if (IsRS232) StartRS232();
            else
            {
                Disconnect();
                myCommManager.StartReconnectionTimer();    
            }
        }
        
        public void sendTrace(string msg)
        {
            Debug(msg);
        }
        
        /// <summary>
        /// Only heartbeat replies are handled here: they are reported to CommUtil and set
        /// communicating.
        /// </summary>
        public void ProcessResponse(List<BaseMessage> requestMsg, BaseMessage response)
        {
            if (ProtocolUtil.IsHeartbeatResponse(response))
            {
                myCommManager.ReceivedHeartbeat();
                setIsCommunicating(true);
            }
        }
        #endregion ICommUtil Members
        
        #region IComponentListener Members
        /// <summary>
        /// Components registered under this ID are the ones GetComponents returns for this
        /// instance.
        /// </summary>
        public ushort ComponentListenerID { get { return myCommandProcessorID; } }
        #endregion IComponentListener Members
        
        #region IMainProcess Members
        /// <summary>
        /// Wraps the package with its sender, so ParseData can route the reply back to it.
        /// </summary>
        public void Enqueue(IMainProcessListener sender, List<BaseMessage> package)
        {
            myCommManager.Enqueue(new MessageBundle(sender, package));
        }
        
        public void Debug(string msg)
        {
            if (SendDebug != null) SendDebug(msg);
        }
        #endregion
    }
}
