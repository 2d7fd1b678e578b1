/*
 * Reads one audio level from the device as a meter and reports it through OnUpdate. Configure
 * resolves the object ID, picks the meter entry by control type and derives the state variable and
 * command set. RegisterComponent and RegisterComponentListener connect the meter to the command
 * processor that queues its messages. GetInitialized sends a subscribe request carrying the rate.
 * Values come back as the reply (ProcessResponse) or as later updates (ProcessSubscription), and
 * both paths convert the raw data, store it and raise feedback. When no subscription was asked
 * for, each received value is followed by an unsubscribe, so the request acts as a one-time read.
 */
using System;
using System.Collections.Generic;
using CCI_Library;
using MeltaNex.CCI_Support;
using MeltaNex.RALRAREX_Support;
using MeltaNex.Model;

namespace MeltaNex.Components
{
  public class MeterComponent : Component
	{
        #region Enum MeterTypes
        private enum MeterTypes
        { 
            Unknown,
            Percentage,
            DB
        }
        #endregion
        
        #region Member Variables
        /// <summary>
        /// Receives queued messages and debug text; until RegisterComponentListener sets it,
        /// Enqueue and Debug do nothing.
        /// </summary>
        private IComponentListener myCommandProcessor = null;
        
        private ushort myControlType = 0;
    	private MeterTypes myMeterType = MeterTypes.Unknown;
        private MeterObject myMeterObject = null;
        private IConverter myConverter = new PercentageConverter();
        
        private uint myObjectID = 0;
        private ushort myStateVariable = 0;
        
        /// <summary>
        /// The commands default to the percentage set and Configure may replace them. mySetCommand
        /// is also the command an incoming update must carry to be accepted.
        /// </summary>
        private byte mySubscribeCommand = ProtocolUtil.DI_SUBSCRIBESVPERCENT;
        private byte myUnsubscribeCommand = ProtocolUtil.DI_UNSUBSCRIBESVPERCENT;
        private byte mySetCommand = ProtocolUtil.DI_SETSVPERCENT;
        
        /// <summary>
        /// Int16.MinValue marks that no value has arrived yet: IsInitialized tests for it and
        /// Reinitialize restores it.
        /// </summary>
        private short myCurrentValue = Int16.MinValue;
        /// <summary>
        /// Range used to scale the stored value onto the 0 to 65535 gauge output.
        /// </summary>
        private short myMaxValue = 100;
        private short myMinValue = 0;
        
        /// <summary>
        /// Sent as the data of the subscribe message; SetRate keeps it a multiple of 50 between 50
        /// and 2000.
        /// </summary>
        private ushort myRate = 500;
        /// <summary>
        /// Records whether the caller wants live updates; while false, every received value
        /// triggers an unsubscribe.
        /// </summary>
        private bool mySubscribeStatus = false;
        #endregion
        
        #region public MeterComponent() constructor
        public MeterComponent()
        {
        }
        #endregion
        
        #region Main Functions
        /// <summary>
        /// The ID groups this meter with the RALRAREXComm configured with the same command
        /// processor ID, which finds its components by that ID.
        /// </summary>
        public void RegisterComponent(ushort CommandProcessorID)
        {
            this.CommandProcessorID = CommandProcessorID;
            
            ComponentUtil.Register(this);
        }
        
        /// <summary>
        /// Without a meter entry for ControlType, the state variable stays 0 and the percentage
        /// defaults remain. A_Value goes to the entry's state-variable creator with a second value
        /// of 0; for control type 4 (base 0x0002, offset 0x14) and A_Value 3 that gives 2 * 20 + 2
        /// = 42.
        /// </summary>
        public void Configure(ushort ControlType, ushort A_Value, string ObjectID)
        {
        	myControlType = ControlType;
            myMeterType = MeterTypes.Percentage;
            myObjectID = ProtocolUtil.ConvertObjectID(ObjectID);
            myMeterObject = MeterObjectDB.Get(myControlType);
           
            if (myMeterObject != null)
            {
                myStateVariable = myMeterObject.SVCreator.StateVariable(A_Value, 0);
                
                // Percentage meters use a fixed range of 0 to 100 and the percentage commands,
                // whatever range the meter entry holds.
                if (myMeterType == MeterTypes.Percentage || myMeterObject.Converter is PercentageConverter)
                {
                	myConverter = new PercentageConverter();
                	mySetCommand = ProtocolUtil.DI_SETSVPERCENT;
                	mySubscribeCommand = ProtocolUtil.DI_SUBSCRIBESVPERCENT;
                	myUnsubscribeCommand = ProtocolUtil.DI_UNSUBSCRIBESVPERCENT;
                	myMaxValue = 100;
                	myMinValue = 0;
            	}
            
            	else if (myMeterType == MeterTypes.DB)
            	{
                	myConverter = myMeterObject.Converter;
                	mySetCommand = ProtocolUtil.DI_SETSV;
                	mySubscribeCommand = ProtocolUtil.DI_SUBSCRIBESV;
                	myUnsubscribeCommand = ProtocolUtil.DI_UNSUBSCRIBESV;
                	myMaxValue = (short) myMeterObject.MaxValue;
                	myMinValue = (short) myMeterObject.MinValue;
            	}
            }
        }
        
        /// <summary>
        /// Rates outside the rule are ignored and the previous rate is kept: 150 is accepted, while
        /// 125 and 2050 are not. A new rate reaches the device only with the next subscribe
        /// message.
        /// </summary>
        public void SetRate(ushort Rate)
        {
            if (Rate >= 50 && Rate <= 2000 && Rate % 50 == 0) myRate = Rate;
        }
        
        /// <summary>
        /// The flag is set before sending, so values arriving afterwards keep the subscription
        /// instead of cancelling it.
        /// </summary>
        public void Subscribe()
        {
            mySubscribeStatus = true;
            
            List<BaseMessage> package = new List<BaseMessage>();
            package.Add(BuildSubscribeMessage());
            
            Enqueue(package);
        }
        
        public void Unsubscribe()
        {
            mySubscribeStatus = false;
            
            List<BaseMessage> package = new List<BaseMessage>();
            package.Add(BuildUnsubscribeMessage());
            Enqueue(package);
        }

        /// <summary>
        /// Scales the stored value linearly onto 0 to 65535: with the range 0 to 100, a value of 50
        /// gives 50 * 65535 / 100 = 32767 after integer division.
        /// </summary>
        private ushort GetGaugeValue()
        {
            return (ushort) ((myCurrentValue - myMinValue) * 65535 / (myMaxValue - myMinValue));
        }
        
        /// <summary>
        /// The object ID and state variable address the level on the audio virtual device; they are
        /// the same fields ProcessSubscription compares.
        /// </summary>
        private BaseMessage BuildSubscribeMessage()
        {
            Int32Message msg = new Int32Message();
            msg.VirtualDevice = ProtocolUtil.AUDIO_VD;
            msg.Command = mySubscribeCommand;
            msg.Data = myRate;
            msg.ObjectID = myObjectID;
            msg.StateVar = myStateVariable;
      
            return msg;
        }
        
        /// <summary>
        /// Uses the same addressing as the subscribe message, with data 0.
        /// </summary>
        private BaseMessage BuildUnsubscribeMessage()
        {
            Int32Message msg = new Int32Message();
            msg.VirtualDevice = ProtocolUtil.AUDIO_VD;
            msg.Command = myUnsubscribeCommand;
            msg.Data = 0;
            msg.ObjectID = myObjectID;
            msg.StateVar = myStateVariable;

            return msg;
        }
        
        #region Feedback Functions
        public MeterComponentFeedback OnUpdate { get; set; }
      
    	/// <summary>
    	/// Passes both the converted value and its gauge scaling; with no handler set, nothing
    	/// happens.
    	/// </summary>
    	private void UpdateFeedback(short Value)
        {
            if (OnUpdate != null) OnUpdate(Value, GetGaugeValue());
        }
        #endregion Feedback Functions
        #endregion Main Functions
        
        #region Component Members
        private void Debug(string msg)
        {
            if (myCommandProcessor != null) myCommandProcessor.Debug(msg);
        }
        
        private void Enqueue(List<BaseMessage> package)
        {
            if (myCommandProcessor != null) myCommandProcessor.Enqueue(this, package);
        }
        
        public override void RegisterComponentListener(IComponentListener requester)
    	{
      		myCommandProcessor = requester;
    	} 
    
        public override void Poll()
        {
        }
		       
        /// <summary>
        /// Called by the communication class when it leaves the initialized state, so IsInitialized
        /// reports false until a new value arrives.
        /// </summary>
        public override void Reinitialize()
        {
            myCurrentValue = Int16.MinValue;
        }  
    
    	/// <summary>
    	/// Re-sends the stored value, which is still Int16.MinValue if none has arrived.
    	/// </summary>
    	public override void Refresh()
    	{
            UpdateFeedback(myCurrentValue);
    	}
    
    	public override void Dispose()
    	{
    	}
    
      	/// <summary>
      	/// Subscribes first, which makes the device send the current value; if no subscription was
      	/// requested, an unsubscribe is queued right after.
      	/// </summary>
      	public override void GetInitialized()
      	{
            List<BaseMessage> package = new List<BaseMessage>();
            package.Add(BuildSubscribeMessage());
            Enqueue(package);
            
            if (!mySubscribeStatus) Unsubscribe();
      	}
      
      	public override bool IsInitialized()
      	{
      		if (myCurrentValue != Int16.MinValue) return true;
            
            return false;
      	}
              
        /// <summary>
        /// Any Int32Message reply is taken as this meter's value, because the communication class
        /// routes replies to the sender of the request. The unsubscribe keeps a one-time read from
        /// becoming a lasting subscription.
        /// </summary>
        public override void ProcessResponse(List<BaseMessage> requestMsg, BaseMessage response)
        {            
            if (response is Int32Message)
            {
                myCurrentValue = (short) myConverter.FromRALRAREX(((Int32Message) response).Data);
                if (!mySubscribeStatus) Unsubscribe();
                UpdateFeedback(myCurrentValue);
            }
        }
        
        /// <summary>
        /// Accepts only updates on the audio virtual device whose object ID, state variable and
        /// command all match this meter. Every registered component is offered the same message and
        /// filters it the same way.
        /// </summary>
        public override void ProcessSubscription(BaseMessage msg)
        {
            if (msg is Int32Message) 
            {
                if (msg.VirtualDevice == ProtocolUtil.AUDIO_VD && myObjectID == msg.ObjectID && msg.StateVar == myStateVariable && mySetCommand == msg.Command)
                {
                    myCurrentValue = (short) myConverter.FromRALRAREX(((Int32Message) msg).Data);
                    if (!mySubscribeStatus) Unsubscribe();
                    UpdateFeedback(myCurrentValue);
                }
            }            
        }
        #endregion
	}
}
