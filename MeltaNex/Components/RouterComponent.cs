/*
 * Drives one routing control on the device's audio virtual device and reports its current value
 * through the OnUpdate callback. Configure fixes the object ID and state variable that all
 * outgoing messages use and that incoming subscriptions must match. Messages go out through the
 * listener given to RegisterComponentListener, and they are dropped while no listener is set.
 * Route, Deroute and ToggleRoute all end in Set, which pairs a set message with a subscribe
 * message. Replies and subscription pushes store the value in myCurrentValue, which IsInitialized
 * tests.
 */
using System;
using System.Collections.Generic;
using MeltaNex.RALRAREX_Support;
using MeltaNex.Model;
using MeltaNex.CCI_Support;

namespace MeltaNex.Components
{
    public class RouterComponent : Component
    {     
        //*** Callbacks ***
        private IntegerCallback myCallback;
        public IntegerCallback OnUpdate
        {
            get { return myCallback; }
            set { myCallback = value; }
        }

       //*** Data ***
        private IComponentListener myCommandProcessor = null; 
        private ushort myControlType = 0;
        
        private RouterObject myRouterObject = null;
        private uint myObjectID = 0;
        private ushort myStateVariable = 0;

        private byte myGetCommand = ProtocolUtil.DI_SUBSCRIBESV;
        private byte mySetCommand = ProtocolUtil.DI_SETSV;

        /// <summary>
        /// Null until the first reply or matching subscription arrives, and Reinitialize sets it
        /// back to null.
        /// </summary>
        private ushort? myCurrentValue = null;

        //***** Component Methods *****
        public void RegisterComponent(ushort CommandProcessorID)
        {
            this.CommandProcessorID = CommandProcessorID;
            ComponentUtil.Register(this);
        }

        public void Configure(ushort ControlType, ushort A_Value, String ObjectID)
        {
            myControlType = ControlType;
            myObjectID = ProtocolUtil.ConvertObjectID(ObjectID);

            myRouterObject = RouterObjectDB.Get(myControlType);
            
            // If no router object exists for the control type, myStateVariable stays 0, and every
            // message then addresses state variable 0.
            if (myRouterObject != null)
                myStateVariable = myRouterObject.SVCreator.StateVariable(A_Value, 0);
        }

        public void Route(ushort Value)
        {
            Set(Value);
        }

        public void Deroute(ushort Value)
        {
            // The route is cleared only when the device reports this exact value. While
            // myCurrentValue is null, the comparison is false and nothing is sent.
            if (myCurrentValue == Value) Set(0);
        }

        public void ToggleRoute(ushort Value)
        {
            // Example: with a current value of 3, ToggleRoute(3) sends 0 and ToggleRoute(5) sends
            // 5.
            if (myCurrentValue == Value) Set(0); else Set(Value);
        }

        public void Set(ushort Value)
        {
            // The subscribe message is queued after the set, so the device reports the resulting
            // value back to ProcessResponse or ProcessSubscription.
            List<BaseMessage> package = new List<BaseMessage>();

            //messages that need sent out
            package.Add(BuildSetMessage(Value));
            package.Add(BuildGetMessage());

            Enqueue(package);
        }

        private BaseMessage BuildSetMessage(ushort Value)
        {
            return new Int32Message
            {
                VirtualDevice = ProtocolUtil.AUDIO_VD,
                Command = mySetCommand,
                Data = Value,
                ObjectID = myObjectID,
                StateVar = myStateVariable,
            };
        }

        private BaseMessage BuildGetMessage()
        {
            return new Int32Message
            {
                VirtualDevice = ProtocolUtil.AUDIO_VD,
                Command = myGetCommand,
                Data = 0,
                ObjectID = myObjectID,
                StateVar = myStateVariable,
            };
        }

        private void UpdateFeedback(UInt16 Value)
        {
            if (OnUpdate != null)
                OnUpdate(Value);
        }

        private void Debug(String msg)
        {
            if (myCommandProcessor != null)
                myCommandProcessor.Debug(msg);
        }

        private void Enqueue(List<BaseMessage> package)
        {
            if (myCommandProcessor != null)
                myCommandProcessor.Enqueue(this, package);
        }

        public override void RegisterComponentListener(IComponentListener requester)
        {
            myCommandProcessor = requester;
        }

        public override void Poll()
        {
            //no need to poll
        }

        public override void Reinitialize()
        {
            myCurrentValue = null;
        }

        public override void Refresh()
        {
            // Precondition: IsInitialized must be true, because reading Value on a null
            // myCurrentValue throws InvalidOperationException.
            UpdateFeedback(myCurrentValue.Value);
        }

        public override void Dispose()
        {

        }

        public override void GetInitialized()
        {
            List<BaseMessage> package = new List<BaseMessage>();

            package.Add(BuildGetMessage());

            Enqueue(package);
        }

        public override bool IsInitialized()
        {
            return myCurrentValue != null;
        }

        public override void ProcessResponse(List<BaseMessage> requestMsg, BaseMessage response)
        {
            if (response is Int32Message)
            {
                // The cast keeps only the low 16 bits of the reply data, so 0x10003 becomes 3.
                myCurrentValue = (ushort)((Int32Message)response).Data;
                UpdateFeedback(myCurrentValue.Value);
            }
        }

        public override void ProcessSubscription(BaseMessage msg)
        {
            if (msg is Int32Message)
            {
                // Pushes for any other virtual device, object or state variable are ignored, so
                // only this control's own address changes feedback.
                if (msg.VirtualDevice == ProtocolUtil.AUDIO_VD && myObjectID == msg.ObjectID && msg.StateVar == myStateVariable)
                {
                    myCurrentValue = (ushort)((Int32Message)msg).Data;
                    UpdateFeedback(myCurrentValue.Value);
                }
            }
        }
    }
}
