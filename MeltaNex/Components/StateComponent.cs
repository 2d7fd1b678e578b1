/*
 * Tracks and drives one on/off state variable on the device. Configure looks up the control type
 * in StateObjectDB to get the state-variable number and converts the object ID. Set sends a set
 * message followed by a get message in one package. The reply, or a later matching subscription,
 * updates the cached value and fires OnUpdate. Reinitialize clears the cache, so IsInitialized
 * stays false until the request sent by GetInitialized is answered.
 */
using System.Collections.Generic;

using MeltaNex.Model;
using MeltaNex.RALRAREX_Support;
using MeltaNex.CCI_Support;
using CCI_Library;

namespace MeltaNex.Components
{
    public class StateComponent : Component
    {
        #region CONSTANTS
        private const ushort ON_STATE = 1;
        #endregion

        #region DELEGATE
        /// <summary>
        /// Receives the current state, converted by ToCrestronBool, whenever a response or matching
        /// subscription arrives or Refresh is called.
        /// </summary>
        public IntegerCallback OnUpdate { get; set; }
        #endregion

        #region MEMBERS
        private IComponentListener myCommandProcessor = null;

        private ushort myControlType = 0;
        private StateObject myStateObject = null;
        private uint myObjectID = 0;
        private ushort myStateVariable = 0;
        private byte myGetCommand = ProtocolUtil.DI_SUBSCRIBESV;
        private byte mySetCommand = ProtocolUtil.DI_SETSV;

        /// <summary>
        /// Null means no device value has been received since construction or the last
        /// Reinitialize.
        /// </summary>
        private bool? myCurrentValue = null;
        #endregion

        public void RegisterComponent(ushort CommandProcessorID)
        {
            this.CommandProcessorID = CommandProcessorID;
            ComponentUtil.Register(this);
        }

        public void Configure(ushort ControlType, ushort A_Value, ushort B_Value, string ObjectID)
        {
            myControlType = ControlType;
            myObjectID = ProtocolUtil.ConvertObjectID(ObjectID);
            myStateObject = StateObjectDB.Get(myControlType);
            // An unknown control type leaves the state variable at its previous value, 0 unless it
            // was configured before.
            if (myStateObject != null) myStateVariable = myStateObject.SVCreator.StateVariable(A_Value, B_Value);
        }

        public void On() { Set(true); }
        public void Off() { Set(false); }
        /// <summary>
        /// Flips the cached value, so it relies on a value having already been received; reading
        /// Value on a null bool? throws InvalidOperationException.
        /// </summary>
        public void Toggle() { Set(!myCurrentValue.Value); }

        public void Set(bool State)
        {
            List<BaseMessage> Msg = new List<BaseMessage>();
            Msg.Add(BuildSetMessage(State));
            // The get follows the set in the same package, so the state the device ends up in is
            // read back and reported through ProcessResponse.
            Msg.Add(BuildGetMessage());

            Enqueue(Msg);
        }

        #region BUILD
        private BaseMessage BuildSetMessage(bool state)
        {
            BooleanMessage Msg = new BooleanMessage();
            Msg.VirtualDevice = ProtocolUtil.AUDIO_VD;
            Msg.Command = mySetCommand;
            Msg.Data = state;
            Msg.ObjectID = myObjectID;
            Msg.StateVar = myStateVariable;
            return Msg;
        }

        private BaseMessage BuildGetMessage()
        {
            Int32Message Msg = new Int32Message();
            Msg.VirtualDevice = ProtocolUtil.AUDIO_VD;
            Msg.Command = myGetCommand;
            Msg.Data = 0;
            Msg.ObjectID = myObjectID;
            Msg.StateVar = myStateVariable;
            return Msg;
        }
        #endregion

        #region UPDATE
        private void UpdateFeedback(bool State)
        {
            if (OnUpdate != null) OnUpdate(State.ToCrestronBool());
        }
        #endregion

        private void Debug(string msg) { if (myCommandProcessor != null) myCommandProcessor.Debug(msg); }
        private void Enqueue(List<BaseMessage> package) { if (myCommandProcessor != null) myCommandProcessor.Enqueue(this, package); }

        #region COMPONENT
        public override void RegisterComponentListener(IComponentListener requester)
        {
            myCommandProcessor = requester;
        }

        public override void Poll()
        {
            // We never poll feedback.
        }

        public override void Reinitialize()
        {
            myCurrentValue = null;
        }

        public override void Refresh()
        {
            // Re-sends the cached state to OnUpdate; like Toggle, this needs a received value.
            UpdateFeedback(myCurrentValue.Value);
        }

        public override void Dispose()
        {
        }

        public override void GetInitialized()
        {
            List<BaseMessage> Msg = new List<BaseMessage>();
            Msg.Add(BuildGetMessage());
            Enqueue(Msg);
        }

        public override bool IsInitialized()
        {
            if (myCurrentValue != null) return true;
            return false;
        }

        public override void ProcessResponse(List<BaseMessage> requestMsg, BaseMessage response)
        {
            if (response is Int32Message)
            {
                // Any Int32 reply is taken, whichever request it answers; 1 maps to true and any
                // other number to false, so 2 reads as off.
                myCurrentValue = (((Int32Message)response).Data == ON_STATE);
                UpdateFeedback(myCurrentValue.Value);
            }
        }

        public override void ProcessSubscription(BaseMessage msg)
        {
            if (msg is Int32Message)
            {
                // Only a message addressed to this component's virtual device, object ID and state
                // variable updates it; all others are ignored.
                if (msg.VirtualDevice == ProtocolUtil.AUDIO_VD && myObjectID == msg.ObjectID && msg.StateVar == myStateVariable)
                {
                    myCurrentValue = (((Int32Message)msg).Data == ON_STATE);
                    UpdateFeedback(myCurrentValue.Value);
                }
            }
        }
        #endregion
    }
}
