/*
 * Configure picks the state variable, converter, commands and range; Set and each ramp step then
 * send a set-plus-subscribe bundle through the registered command processor. Matching replies and
 * subscriptions are converted back into units, stored in myCurrentValue and reported with a gauge.
 * Int16.MinValue in myCurrentValue marks a level not yet known. Ramp state is shared between the
 * CTimer thread and callers under myRampLock.
 */
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;
using MeltaNex.CCI_Support;
using MeltaNex.RALRAREX_Support;
using MeltaNex.Model;

namespace MeltaNex.Components
{
  /// <summary>
  /// Sets and follows one level, in percent or in dB, and ramps it while raise or lower is held.
  /// Each level is reported as its value plus a 0–65535 gauge value.
  /// </summary>
  public class LevelComponent : Component
	{
        #region Enum LevelTypes
        /// <summary>
        /// Any other LevelType leaves the converter, commands and range as they were, which by
        /// default are the percentage ones.
        /// </summary>
        private enum LevelTypes
        { 
            Unknown,
            Percentage,
            DB
        }
        #endregion
        
        #region Member Variables
        /// <summary>
        /// Milliseconds between the steps of a raise or lower.
        /// </summary>
        private const int RAMP_TIME = 250;

        /// <summary>
        /// Set by RegisterComponentListener; until then Enqueue and Debug drop their messages.
        /// </summary>
        private IComponentListener myCommandProcessor = null;
        
        private LevelObject myLevelObject = null;
        private IConverter myConverter = new PercentageConverter();
        
        private uint myObjectID = 0;
        private ushort myStateVariable = 0;
        
        /// <summary>
        /// The commands must match the converter: the percent commands go with PercentageConverter,
        /// and the plain commands go with the level object's dB converter.
        /// </summary>
        private byte mySubscribeCommand = ProtocolUtil.DI_SUBSCRIBESVPERCENT;
        private byte mySetCommand = ProtocolUtil.DI_SETSVPERCENT;
        
        /// <summary>
        /// IsInitialized and StartRamp test for this sentinel, and Reinitialize restores it.
        /// </summary>
        private short myCurrentValue = Int16.MinValue;
        /// <summary>
        /// Range and step are in the configured units, for example 0 to 100 percent, or +10 to -80
        /// for a dB level from LevelObjectDB.
        /// </summary>
        private short myMaxValue = 100;
        private short myMinValue = 0;
        private short myStep = 1;

        private CTimer myRampTimer = null;
        /// <summary>
        /// The level the ramp last sent, kept apart from myCurrentValue so that steps do not wait
        /// for the device's reply.
        /// </summary>
        private int myRampLevel = 0;
        private int myRampDirection = 0;
        /// <summary>
        /// Guards the ramp timer and ramp state between the timer thread and calls to Raise, Lower
        /// and Stop.
        /// </summary>
        private readonly object myRampLock = new object();
        #endregion
        
        #region Main Functions
        public void RegisterComponent(ushort CommandProcessorID)
        {
            this.CommandProcessorID = CommandProcessorID;
            
            ComponentUtil.Register(this);
        }
        
        /// <summary>
        /// Leaves the level unconfigured if the control type is not in LevelObjectDB. LevelType 1 is
        /// a percentage, 2 is dB in the level object's range; Step is in those units.
        /// </summary>
        public void Configure(ushort ControlType, ushort LevelType, ushort A_Value, ushort B_Value, ushort Step, string ObjectID)
        {
            myObjectID = ProtocolUtil.ConvertObjectID(ObjectID);
            myLevelObject = LevelObjectDB.Get(ControlType);
            myStep = (short) Step;
           
            if (myLevelObject != null)
            {
                // The state variable is only recomputed for a known control type; otherwise the
                // earlier one stays.
                myStateVariable = myLevelObject.SVCreator.StateVariable(A_Value, B_Value);
                
                if ((LevelTypes) LevelType == LevelTypes.Percentage)
                {
                	myConverter = new PercentageConverter();
                	mySetCommand = ProtocolUtil.DI_SETSVPERCENT;
                	mySubscribeCommand = ProtocolUtil.DI_SUBSCRIBESVPERCENT;
                	myMaxValue = 100;
                	myMinValue = 0;
            	}
            
            	else if ((LevelTypes) LevelType == LevelTypes.DB)
            	{
                	// In dB the level object's converter maps values to and from protocol units,
                	// and its limits become the range that Clamp enforces.
                	myConverter = myLevelObject.Converter;
                	mySetCommand = ProtocolUtil.DI_SETSV;
                	mySubscribeCommand = ProtocolUtil.DI_SUBSCRIBESV;
                	myMaxValue = (short) myLevelObject.MaxValue;
                	myMinValue = (short) myLevelObject.MinValue;
            	}
            }
        }

        /// <summary>
        /// Clamps the value to the range, then sets it and reads it back.
        /// </summary>
        public void Set(int Value)
        {
            // For example, with a range of -80 to 10, Set(15) sends 10.
            Value = Clamp(Value);

            List<BaseMessage> package = new List<BaseMessage>();
            package.Add(BuildSetMessage(Value));
            package.Add(BuildGetMessage());
            // The set and the get go as one bundle, so the reply to the get brings the new value
            // back through ProcessResponse.
            Enqueue(package);
        }

        public void Raise() { StartRamp(1); }
        public void Lower() { StartRamp(-1); }

        public void Stop()
        {
            lock (myRampLock)
            {
                // A tick that begins after this sees myRampTimer null and returns without setting.
                if (myRampTimer != null) myRampTimer.Dispose();
                myRampTimer = null;
            }
        }

        /// <summary>
        /// Steps at once and then every RAMP_TIME ms, from the last level the device reported. With
        /// no level known yet there is nothing to ramp from.
        /// </summary>
        private void StartRamp(int Direction)
        {
            // Cancels any running ramp first, so Raise during a Lower reverses direction.
            Stop();
            if (myCurrentValue == Int16.MinValue) return;

            lock (myRampLock)
            {
                // For example, with current 40, step 5 and Raise, the ticks send 45, 50 and so on
                // up to 100; the next tick finds no change and stops.
                myRampLevel = myCurrentValue;
                myRampDirection = Direction;
                myRampTimer = new CTimer(RampStep, null, 0, RAMP_TIME);
            }
        }

        /// <summary>
        /// The ramp stops by itself at either end of the range.
        /// </summary>
        private void RampStep(object userSpecific)
        {
            int level;
            lock (myRampLock)
            {
                if (myRampTimer == null) return;
                // With Step 0 the level never changes, so the first tick ends the ramp.
                level = Clamp(myRampLevel + myRampDirection * myStep);
                // No change means the end of the range is reached, so the timer is disposed and
                // nothing is sent.
                if (level == myRampLevel)
                {
                    myRampTimer.Dispose();
                    myRampTimer = null;
                    return;
                }
                myRampLevel = level;
            }
            // Set clamps again, which changes nothing for an already clamped level.
            Set(level);
        }

        private int Clamp(int Value)
        {
            return Math.Max(myMinValue, Math.Min(myMaxValue, Value));
        }

        /// <summary>
        /// Scales the current value into 0–65535, as MeterComponent does.
        /// </summary>
        private ushort GetGaugeValue()
        {
            // For example, a dB range of -80 to 10 with value -35 gives (-35 + 80) * 65535 / 90 =
            // 32767.
            return (ushort) ((myCurrentValue - myMinValue) * 65535 / (myMaxValue - myMinValue));
        }

        /// <summary>
        /// Data is in protocol units; for example, 50 percent becomes 50 * 65536 = 3276800 through
        /// PercentageConverter.
        /// </summary>
        private BaseMessage BuildSetMessage(int Value)
        {
            return new Int32Message
            {
                VirtualDevice = ProtocolUtil.AUDIO_VD,
                Command = mySetCommand,
                Data = myConverter.ToRALRAREX(Value),
                ObjectID = myObjectID,
                StateVar = myStateVariable
            };
        }
        
        private BaseMessage BuildGetMessage()
        {
            return new Int32Message
            {
                VirtualDevice = ProtocolUtil.AUDIO_VD,
                Command = mySubscribeCommand,
                Data = 0,
                ObjectID = myObjectID,
                StateVar = myStateVariable
            };
        }
        
        #region Feedback Functions
        /// <summary>
        /// Called with the value in the configured units and its 0 to 65535 gauge.
        /// </summary>
        public LevelComponentFeedback OnUpdate { get; set; }
      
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
            // Passes this as the sender so that replies to the bundle come back to
            // ProcessResponse.
            if (myCommandProcessor != null) myCommandProcessor.Enqueue(this, package);
        }
        
        public override void RegisterComponentListener(IComponentListener requester)
    	{
      		myCommandProcessor = requester;
    	} 
    
        public override void Poll()
        {
        }
		       
        public override void Reinitialize()
        {
            // Only the value is forgotten; the configuration stays, and StartRamp returns at once
            // until a new value arrives.
            myCurrentValue = Int16.MinValue;
        }  
    
    	public override void Refresh()
    	{
            // Repeats the last stored value and gauge to the handler without asking the device.
            UpdateFeedback(myCurrentValue);
    	}
    
    	public override void Dispose()
    	{
            // Ends any ramp so that its timer does not keep sending.
            Stop();
    	}
    
      	public override void GetInitialized()
      	{
            // Only a get is sent; IsInitialized turns true once a matching value comes back.
            List<BaseMessage> package = new List<BaseMessage>();
            package.Add(BuildGetMessage());
            Enqueue(package);
      	}
      
      	public override bool IsInitialized()
      	{
      		return myCurrentValue != Int16.MinValue;
      	}
              
        public override void ProcessResponse(List<BaseMessage> requestMsg, BaseMessage response)
        {            
            // Replies get the same checks as subscriptions, so a reply that does not match this
            // level is ignored.
            ProcessSubscription(response);
        }
        
        /// <summary>
        /// Only Int32 values for this object, state variable and set command are taken.
        /// </summary>
        public override void ProcessSubscription(BaseMessage msg)
        {
            if (msg is Int32Message && msg.VirtualDevice == ProtocolUtil.AUDIO_VD && myObjectID == msg.ObjectID && msg.StateVar == myStateVariable && mySetCommand == msg.Command)
            {
                // For example, a percent level that receives 3276800 stores 50; the cast to short
                // holds values from -32768 to 32767.
                myCurrentValue = (short) myConverter.FromRALRAREX(((Int32Message) msg).Data);
                UpdateFeedback(myCurrentValue);
            }
        }
        #endregion
	}
}
