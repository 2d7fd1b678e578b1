using MeltaNex.RALRAREX_Support;
using MeltaNex.CCI_Support;
using MeltaNex.Model;
using CCI_Library;
using Crestron.SimplSharp;
using System;
using System.Collections.Generic;

namespace MeltaNex.Components
{
	/// <summary>
	/// Implements the component to interact with the VoIP Dialer Control object operating on the device RALRAREX Audio Soundweb DP-88
	/// </summary>
	public class VoIPDialerComponent : Component
	{
		private const ushort ON_STATE = 1;
		private const ushort OFF_STATE = 0;

		/// <summary>
		/// Upper bound on speed dial entries built per line; StoreSpeeddial, StoreSpeeddialName and
		/// RecallSpeeddial reject any 1-based index above the list's actual count.
		/// </summary>
		private const ushort MAX_SPEEDDIALS = 16;

		#region Public / Component Callbacks
		/// <summary>
		/// Callback that gets invoked when the Ringing state changes.
		/// </summary>
		public IntegerCallback OnRingingChange { get; set; }

		/// <summary>
		/// Callback that gets invoked when the Auto-Answer state changes.
		/// </summary>
		public IntegerCallback OnAutoAnswerChange { get; set; }

		/// <summary>
		/// Callback that gets invoked when the Auto-Answer Ring Count state changes.
		/// </summary>
		public IntegerCallback OnAutoAnswerRingCountChange { get; set; }

		/// <summary>
		/// Callback that gets invoked when the Hook Status state changes.
		/// </summary>
		public IntegerCallback OnHookStatusChange { get; set; }

		/// <summary>
		/// Callback that gets invoked when the "On Hold" state changes.
		/// </summary>
		public IntegerCallback OnHoldStatusChange { get; set; }

		/// <summary>
		/// Callback that gets invoked when the Line Status state changes.
		/// </summary>
		public IntegerCallback OnLineStatusChange { get; set; }

		/// <summary>
		/// Callback that gets invoked when the Ring Type changes. 
		/// </summary>
		public IntegerCallback OnRingTypeChange { get; set; }

		/// <summary>
		/// Callback that gets invoked when the Phone Number state changes.
		/// </summary>
		public StringCallback OnKeypadTextChange { get; set; }

		/// <summary>
		/// Callback that gets invoked when the Caller ID state changes.
		/// </summary>
		public StringCallback OnCallerIDTextChange { get; set; }

		/// <summary>
		/// Callback that gets invoked when a Speed Dial entry changes.
		/// </summary>
		public SpeedDialCallback OnSpeeddialEntryChange { get; set; }
		#endregion

		/// <summary>
		/// Registers the component with the requested Command Processor.
		/// This needs to be done prior to attempting to subscribe, checking whether the component is initialized, or a query.
		/// </summary>
		/// <param name="CommandProcessorID">Command Processor to register with.</param>
		public void RegisterComponent(ushort CommandProcessorID)
		{
			this.CommandProcessorID = CommandProcessorID;
			ComponentUtil.Register(this);
		}

		/// <summary>
		/// Configures this Component for use.
		/// Must be invoked before any interactions.
		/// </summary>
		/// <param name="ObjectID">Object ID of the VoIP Dialer Control Object to interact with.</param>
		/// <param name="Line">The module's line to build commands for.</param>
		public void Configure(string ObjectID, ushort Line)
		{
			// Configure must run before any command or feedback, since myLine and mySpeeddialList
			// are used by every builder and by ParseMessage; calling it again replaces the speed
			// dial list and drops its cached entries.
			this.myObjectID = ProtocolUtil.ConvertObjectID(ObjectID);
			// Line is narrowed to a byte, so values above 255 wrap, for example 257 becomes 1.
			this.myLine = (byte)Line;
			this.mySpeeddialList = new VoIPSpeeddialList(MAX_SPEEDDIALS, myLine);
		}

		/// <summary>
		/// Alters the VoIP Dialer Control Object's Keypad. 
		/// Assuming Config has already occurred and the Component is registered with Control Processers.
		/// </summary>
		/// <param name="Key">Key to press.</param>
		public void Keypad(VoIPKeypadKeys Key)
		{
			// Every command method sends its set and query messages as one list in one Enqueue
			// call so the press, release and read-back stay together in order.
			var BuildQ = new List<BaseMessage>();

			//Means to build the StateVar (SV) ID for buildining a message to be sent to the module.
			var KeyToPress = VoIPSVUtil.GetKey(Key, myLine);

			//Build message to Press the Key. Always need to press a key, this might act as the OffHook.
			BuildQ.Add(BuildSetMessage(KeyToPress.SV, ON_STATE));

			//If the Key needs to be released, build that message.
			if (KeyToPress.DoRelease)
				BuildQ.Add(BuildSetMessage(KeyToPress.SV, OFF_STATE));

			//Tack on a status query. (Query Key State).
			BuildQ.Add(BuildGetMessage(KeyToPress.SV));

			//Send the Key Commands and their query.
			Enqueue(BuildQ);
		}

		/// <summary>
		/// Alters the VoIP Dialer Control Object's AutoAnswer Enable setting.
		/// Assuming Config has already occurred and the Component is registered with Control Processers.
		/// </summary>
		/// <param name="State">State to transition the Enable state to.</param>
		public void AutoAnswerEnable(ushort State)
		{
			var BuildQ = new List<BaseMessage>();

			//Means to build the StateVar (SV) ID for buildining a message to be sent to the module.
			var AutoAnswerEnableSV = VoIPSVUtil.GetAutoAnswerEnableSV(myLine);

			//AutoAnswer Enable Command.
			BuildQ.Add(BuildSetMessage(AutoAnswerEnableSV, State));

			//Include a query back.
			BuildQ.Add(BuildGetMessage(AutoAnswerEnableSV));

			//Send out the Messages.
			Enqueue(BuildQ);
		}

		/// <summary>
		/// Alters the VoIP Dialer Control Object's AutoAnswer Ring Count setting.
		/// Assuming Config has already occurred and the Component is registered with Control Processers.
		/// </summary>
		/// <param name="Count">Number of rings before the call is answered.</param>
		public void AutoAnswerRingCount(ushort Count)
		{
			var BuildQ = new List<BaseMessage>();

			//Means to build the StateVar (SV) ID for buildining a message to be sent to the module.
			var AutoAnswerRingCountSV = VoIPSVUtil.GetAutoAnswerRingCountSV(myLine);

			// Count is passed through unchecked; any range limit is left to the device.
			BuildQ.Add(BuildSetMessage(AutoAnswerRingCountSV, Count));

			//Include a query back.
			BuildQ.Add(BuildGetMessage(AutoAnswerRingCountSV));

			//Send out the Messages.
			Enqueue(BuildQ);
		}

		/// <summary>
		/// Alters the VoIP Dialer Control Object's Silent Ringing state.
		/// (A defunct API).
		/// Assuming Config has already occurred and the Component is registered with Control Processers.
		/// </summary>
		/// <param name="State">State to transition the Ringer Type to.</param>
		public void SilentRingingEnable(ushort State)
		{
			var BuildQ = new List<BaseMessage>();

			//Means to build the StateVar (SV) ID for buildining a message to be sent to the module.
			var RingerTypeSV = VoIPSVUtil.GetRingerTypeSV(myLine);

			// The State value is written straight into the ringer type state variable, so feedback
			// comes back through OnRingTypeChange, not as a separate silent-ringing state.
			BuildQ.Add(BuildSetMessage(RingerTypeSV, State));

			//Include a query back.
			BuildQ.Add(BuildGetMessage(RingerTypeSV));

			//Send out the Messages.
			Enqueue(BuildQ);
		}

		/// <summary>
		/// Instructs the VoIP Dialer Control Object to store the current DialNumber into the specified SpeedDial.
		/// Assuming Config has already occurred and the Component is registered with Control Processers.
		/// </summary>
		public void StoreSpeeddial(ushort index)
		{
			// Callers use 1-based indexes; 0 and anything past the list count are ignored with no
			// message sent.
			if (index > 0 && index <= mySpeeddialList.SpeeddialList.Count)
			{
				// Converts the 1-based index to the list's 0-based position, for example index 1
				// reads entry 0.
				var SD = mySpeeddialList.Get((ushort)(index - 1));

				if (SD != null)
				{
					var BuildQ = new List<BaseMessage>();

					//Inform Control object that we want to store the Number into the SpeedDial entry.
					BuildQ.Add(BuildSetMessage(SD.StoreSV, ON_STATE));

					//Release the Store State so we can use it again in the future.
					BuildQ.Add(BuildSetMessage(SD.StoreSV, OFF_STATE));

					//Query for Speeddial Number.
					BuildQ.Add(BuildGetMessage(SD.StoreSV));
					//We do not query for the Name since we do not pull in the name from Control.

					//Send out the Messages.
					Enqueue(BuildQ);
				}
			}
		}

		/// <summary>
		/// Instructs the VoIP Dialer Control Object to set the name of the given SpeedDial index.
		/// Assuming Config has already occurred and the Component is registered with Control Processers.
		/// </summary>
		public void StoreSpeeddialName(ushort index, string Name)
		{
			if (index > 0 && index <= mySpeeddialList.SpeeddialList.Count)
			{
				var SD = mySpeeddialList.Get((ushort)(index - 1));

				if (SD != null)
				{
					var BuildQ = new List<BaseMessage>();

					//Assign the Name.
					BuildQ.Add(BuildSetStringMessage(SD.NameSV, Name));

					//Query for Speeddial Name.
					//We do not query for the number because we learned in SIMPL that it actually overwrote the Speeddial. Unclear if this is haat is supposed to happen, but we won't be doing it here.
					BuildQ.Add(BuildGetMessage(SD.NameSV));

					//Send out the Messages.
					Enqueue(BuildQ);
				}
			}
		}

		/// <summary>
		/// Instructs the VoIP Dialer Control Object to Dial the stored Speeddial Number that is stored in the specified Speeddial.
		/// Assuming Config has already occurred and the Component is registered with Control Processers.
		/// </summary>
		public void RecallSpeeddial(ushort index)
		{
			if (index > 0 && index <= mySpeeddialList.SpeeddialList.Count)
			{
				var SD = mySpeeddialList.Get((ushort)(index - 1));

				if (SD != null)
				{
					var BuildQ = new List<BaseMessage>();

					//Comamnd SpeedDial.
					BuildQ.Add(BuildSetMessage(SD.RecallSV, ON_STATE));

					//Release SpeedDial.
					BuildQ.Add(BuildSetMessage(SD.RecallSV, OFF_STATE));

					//Get Current Number.
					BuildQ.Add(BuildGetMessage(SD.RecallSV));

					//Send out the Messages.
					Enqueue(BuildQ);
				}
			}
		}

		#region Feedback

		/// <summary>
		/// The feedback helpers below cast nullable state with .Value, so calling one before its
		/// state has arrived throws; Refresh relies on IsInitialized having passed first.
		/// </summary>
		private void OnAutoAnswerChangeFB()
		{
			if (OnAutoAnswerChange != null)
				OnAutoAnswerChange(CrestronSimplPlusHelper.ToCrestronBool(myAutoAnswerEnableState.Value));
		}

		private void OnAutoAnswerRingCountChangeFB()
		{
			// Narrowing to ushort wraps negative or large counts, for example -1 is reported as
			// 65535.
			if (OnAutoAnswerRingCountChange != null)
				OnAutoAnswerRingCountChange((ushort)myAutoAnswerRingCountState);
		}

		private void OnHookStatusChangeFB()
		{
			if (OnHookStatusChange != null)
				OnHookStatusChange(CrestronSimplPlusHelper.ToCrestronBool(myOffHookState.Value));
		}

		private void OnHoldStatusChangeFB()
		{
			if (OnHoldStatusChange != null)
				OnHoldStatusChange(CrestronSimplPlusHelper.ToCrestronBool(myOnHoldState.Value));
		}

		private void OnLineStatusChangeFB()
		{
			if (OnLineStatusChange != null)
				OnLineStatusChange(CrestronSimplPlusHelper.ToCrestronBool(myLineStatusState.Value));
		}

		private void OnKeypadTextChangeFB()
		{
			if (OnKeypadTextChange != null)
				OnKeypadTextChange(myPhoneNumberState);
		}

		private void OnCallerIDTextChangeFB()
		{
			if (OnCallerIDTextChange != null)
				OnCallerIDTextChange(myCallerIDState);
		}

		/// <summary>
		/// While auto-answer is enabled, ringing is never raised to OnRingingChange, but the caller
		/// ID query still starts or stops.
		/// </summary>
		private void OnRingingChangeFB()
		{
			var RingState = myIncomingCallState.Value;

			//Enforcing that Ringing cannot be pulled up in AutoAnswer mode.
			if (OnRingingChange != null
				&& myAutoAnswerEnableState == false)
				OnRingingChange(CrestronSimplPlusHelper.ToCrestronBool(RingState));

			// Ringing starting requests caller ID with a 500 value and ringing ending sends End on
			// the same state variable, so each ring edge pairs one start with one stop.
			var BuildQ = new List<BaseMessage>();
			//If Ringing Begins, go get the Caller ID.
			if (RingState == true)
				BuildQ.Add(BuildGetCallerIDMessage());
			//Else Ringing is over, so end the query.
			else
				BuildQ.Add(BuildEndCallerIDMessage());

			Enqueue(BuildQ);
		}

		private void OnRingTypeChangeFB()
		{
			if (OnRingTypeChange != null)
				OnRingTypeChange((ushort)myRingerType);
		}

		/// <summary>
		/// Entries not yet fully read are skipped, so callers only see complete number and name
		/// pairs.
		/// </summary>
		private void OnSpeeddialEntryChangeFeedback(VoIPSpeeddial sd)
		{
			if (OnSpeeddialEntryChange != null)
				if (sd != null
					&& sd.IsInitialized())
					OnSpeeddialEntryChange(sd.ID ,sd.PhoneNumber, sd.Name);
		}

		#endregion
		#region Build Messages

		private BaseMessage BuildSetMessage(ushort StateVariable, int Value)
		{
			return new Int32Message
			{
				VirtualDevice = (byte)Devices.VoIP,
				Command = (byte)Commands.Set,
				Data = Value,
				ObjectID = myObjectID,
				StateVar = StateVariable
			};
		}

		private BaseMessage BuildGetMessage(ushort StateVariable)
		{
			return new Int32Message
			{
				VirtualDevice = (byte)Devices.VoIP,
				Command = (byte)Commands.Get,
				Data = 0,
				ObjectID = myObjectID,
				StateVar = StateVariable
			};
		}

		private BaseMessage BuildSetStringMessage(ushort StateVariable, string Value)
		{
			return new StringMessage
			{
				VirtualDevice = (byte)Devices.VoIP,
				Command = (byte)Commands.SetString,
				Data = Value,
				ObjectID = myObjectID,
				StateVar = StateVariable
			};
		}

		private BaseMessage BuildGetCallerIDMessage()
		{
			return new Int32Message
			{
				VirtualDevice = (byte)Devices.VoIP,
				Command = (byte)Commands.Get,
				Data = 500, //Per API ".5 seconds".
				ObjectID = myObjectID,
				StateVar = VoIPSVUtil.GetCallerIDSV(myLine)
			};
		}

		private BaseMessage BuildEndCallerIDMessage()
		{
			return new Int32Message
			{
				VirtualDevice = (byte)Devices.VoIP,
				Command = (byte)Commands.End,
				Data = 0,
				ObjectID = myObjectID,
				StateVar = VoIPSVUtil.GetCallerIDSV(myLine)
			};
		}

		#endregion
		#region Message Handling

		//Handles any message passing to Child objects.
		private void ParseMessage(BaseMessage msg)
		{
			// Messages for other objects are dropped here as well as in ProcessSubscription,
			// because ProcessResponse calls this without checking the object ID.
			if (msg != null
				&& myObjectID == msg.ObjectID)
			{
				//AutoAnswer Enable State.
				if (msg.StateVar == VoIPSVUtil.GetAutoAnswerEnableSV(myLine))
				{
					// Each state variable only takes the message type it expects; a type mismatch
					// is ignored and the state stays as it was.
					if (msg is Int32Message)
					{
						// Only an exact 1 counts as on; any other value, 2 included, is stored as
						// false.
						myAutoAnswerEnableState = ((Int32Message)msg).Data == ON_STATE;
						OnAutoAnswerChangeFB();
					}
				}

				//AutoAnswer RingCount State.
				else if (msg.StateVar == VoIPSVUtil.GetAutoAnswerRingCountSV(myLine))
				{
					if (msg is Int32Message)
					{
						myAutoAnswerRingCountState = ((Int32Message)msg).Data;
						OnAutoAnswerRingCountChangeFB();
					}
				}

				//Caller ID State.
				else if (msg.StateVar == VoIPSVUtil.GetCallerIDSV(myLine))
				{
					if (msg is StringMessage)
					{
						myCallerIDState = ((StringMessage)msg).Data;
						OnCallerIDTextChangeFB();
					}
				}

				//Phone Number State.
				else if (msg.StateVar == VoIPSVUtil.GetDialNumberSV(myLine))
				{
					if (msg is StringMessage)
					{
						myPhoneNumberState = ((StringMessage)msg).Data;
						OnKeypadTextChangeFB();
					}
				}

				//Line Status State.
				else if (msg.StateVar == VoIPSVUtil.GetLineStatusSV(myLine))
				{
					if (msg is Int32Message)
					{
						myLineStatusState = ((Int32Message)msg).Data == ON_STATE;
						OnLineStatusChangeFB();
					}
				}

				//Off-Hook State. 
				else if (msg.StateVar == VoIPSVUtil.GetOffHookSV(myLine))
				{
					if (msg is Int32Message)
					{
						myOffHookState = ((Int32Message)msg).Data == ON_STATE;
						OnHookStatusChangeFB();
					}
				}

				//Call On Hold State. 
				else if (msg.StateVar == VoIPSVUtil.GetOnHoldSV(myLine))
				{
					if (msg is Int32Message)
					{
						myOnHoldState = ((Int32Message)msg).Data == ON_STATE;
						OnHoldStatusChangeFB();
					}
				}

				//Ringer Type State.
				else if (msg.StateVar == VoIPSVUtil.GetRingerTypeSV(myLine))
				{
					if (msg is Int32Message)
					{
						myRingerType = ((Int32Message)msg).Data;
						OnRingTypeChangeFB();
					}
				}

				//Ringing State. This State is pulled out of the VoIP State even though it exists in the Line within the module.
				else if (msg.StateVar == VoIPSVUtil.GetRingingSV(myLine))
				{
					if (msg is Int32Message)
					{
						myIncomingCallState = ((Int32Message)msg).Data == ON_STATE;
						OnRingingChangeFB();
					}
				}

				//Otherwise, Check the InitList to see if this a speeddial-related message.
				else
				{
					// Anything not matched above is passed to the speed dial list; a message it
					// does not claim is dropped quietly.
					if (mySpeeddialList.MessageIsMine(msg))
					{
						var Speeddial = mySpeeddialList.Find(msg);
						if (Speeddial != null)
						{
							Speeddial.Parse(msg);
							OnSpeeddialEntryChangeFeedback(Speeddial);
						}
					}
				}
			}
		}

		#endregion
		#region Comms Related

		private void Debug(string msg)
		{
			if (myCommandProcessor != null)
				myCommandProcessor.Debug(msg);
		}

		private void Enqueue(List<BaseMessage> package)
		{
			// Before RegisterComponentListener has run, outgoing messages are discarded rather
			// than queued.
			if (myCommandProcessor != null)
				myCommandProcessor.Enqueue(this, package);
		}

		#endregion
		#region Component Methods

		/// <summary>
		/// This gets called by the registering CommandQueue to provide a handle for the component to send its messages back.
		/// </summary>
		/// <param name="requester">A handle to the requesting CommandQueue</param>
		public override void RegisterComponentListener(IComponentListener requester)
		{
			this.myCommandProcessor = requester;
		}

		/// <summary>
		/// This method is called after the EndOfLine string has been added to the message.
		/// This can be useful for implementing polling strategies to pull back information that 
		/// is not subscribed to.
		/// </summary>
		public override void Poll()
		{
		}

		/// <summary>
		/// This method is called the to wipe out all data for the component in the case
		/// where the communication didn't happen for a specified amount of time and the component
		/// needs to be placed in a reinitializing mode. 
		/// </summary>
		public override void Reinitialize()
		{
			// Setting every state back to null makes IsInitialized false until GetInitialized's
			// queries are answered again.
			myCallerIDState = null;
			myPhoneNumberState = null;
			myIncomingCallState = null;
			myOffHookState = null;
			myOnHoldState = null;
			myLineStatusState = null;
			myRingerType = null;
			myAutoAnswerEnableState = null;
			myAutoAnswerRingCountState = null;

			foreach (var item in mySpeeddialList.SpeeddialList)
			{
				item.Reinitialize();
			}
		}

		/// <summary>
		/// This method is called after a component is initialized or re-initialized. The component calls
		/// back to the command queue to resend any saved feedback messages so that the feedback states are
		/// reflected throughout the system.
		/// </summary>
		public override void Refresh()
		{
			//Update AutoAnswer Enable Feedback.
			OnAutoAnswerChangeFB();

			//Update AutoAnswer RingCount Feedback.
			OnAutoAnswerRingCountChangeFB();

			//Update Hook Status.
			OnHookStatusChangeFB();

			//Update OnHold State.
			OnHoldStatusChangeFB();
			// Raises the hold callback a second time with the same value.
			OnHoldStatusChangeFB();

			//Update the Line Status. This might be globally useful across the module.
			OnLineStatusChangeFB();

			//Update Phone Number Feedback.
			OnKeypadTextChangeFB();

			//Update Ringer Status.
			OnRingingChangeFB();

			//Update Ringer Type (Silent? Doesn't seem to work).
			OnRingTypeChangeFB();

			//Update all Speeddials.
			foreach (var item in mySpeeddialList.SpeeddialList)
			{
				OnSpeeddialEntryChangeFeedback(item);
			}
		}

		/// <summary>
		/// Informs the component to Dispose of itself.
		/// </summary>
		public override void Dispose()
		{
		
		}

		/// <summary>
		/// Generates the Get messages to be sent to the DSP to retrieve the Module's current settings.
		/// </summary>
		public override void GetInitialized()
		{
			// Each query goes in its own list so every state variable is requested and answered as
			// a separate transaction.
			var Q = new List<BaseMessage>();
			Q.Add(BuildGetMessage(VoIPSVUtil.GetAutoAnswerEnableSV(myLine)));
			Enqueue(Q);

			Q = new List<BaseMessage>();
			Q.Add(BuildGetMessage(VoIPSVUtil.GetAutoAnswerRingCountSV(myLine)));
			Enqueue(Q);

			Q = new List<BaseMessage>();
			Q.Add(BuildGetMessage(VoIPSVUtil.GetDialNumberSV(myLine)));
			Enqueue(Q);

			Q = new List<BaseMessage>();
			Q.Add(BuildGetMessage(VoIPSVUtil.GetLineStatusSV(myLine)));
			Enqueue(Q);

			Q = new List<BaseMessage>();
			Q.Add(BuildGetMessage(VoIPSVUtil.GetOffHookSV(myLine)));
			Enqueue(Q);

			Q = new List<BaseMessage>();
			Q.Add(BuildGetMessage(VoIPSVUtil.GetOnHoldSV(myLine)));
			Enqueue(Q);

			Q = new List<BaseMessage>();
			Q.Add(BuildGetMessage(VoIPSVUtil.GetRingerTypeSV(myLine)));
			Enqueue(Q);

			Q = new List<BaseMessage>();
			Q.Add(BuildGetMessage(VoIPSVUtil.GetRingingSV(myLine)));
			Enqueue(Q);

			foreach (var item in mySpeeddialList.GetInitializeSVs())
			{
				Q = new List<BaseMessage>();
				Q.Add(BuildGetMessage(item));
				Enqueue(Q);
			}
		}

		/// <summary>
		/// This method should check all subscriptions 
		/// </summary>
		/// <returns>True if all initial subscription messages have been received and the component is now working.</returns>
		public override bool IsInitialized()
		{
			// Caller ID is not checked because it is only read while ringing, so an idle line can
			// still count as initialized.
			if (myAutoAnswerEnableState == null)
				return false;
			if (myAutoAnswerRingCountState == null)
				return false;
			if (myIncomingCallState == null)
				return false;
			if (myLineStatusState == null)
				return false;
			if (myOffHookState == null)
				return false;
			if (myOnHoldState == null)
				return false;
			if (myPhoneNumberState == null)
				return false;
			if (myRingerType == null)
				return false;
			if (mySpeeddialList.IsInitialized() == false)
				return false;

			return true;
		}

		/// <summary>
		/// Processes the incoming intial subscription responses.
		/// </summary>
		/// <param name="requestMsg">The messages that were requested</param>
		/// <param name="response">The message to process</param>
		public override void ProcessResponse(List<BaseMessage> requestMsg, BaseMessage response)
		{
			if (response != null)
			{
				ParseMessage(response);
			}
		}

		/// <summary>
		/// Process incoming subscription messages
		/// </summary>
		/// <param name="msg">The message to process</param>
		public override void ProcessSubscription(BaseMessage msg)
		{
			if (msg != null
				&& msg.ObjectID == myObjectID)
			{
				ParseMessage(msg);
			}
		}

		#endregion

		//Data Members for Feedback. Will use NULL <=> Not yet Initialized.
		#region Component Attributes

		//Handle for Communications with the Command Processor.
		private IComponentListener myCommandProcessor = null;

		//The Object ID of the VoIP Dialer Object in Control this Component controls.
		private uint myObjectID = 0;

		#region Feedback Members

		//Caller ID Text.
		private string myCallerIDState = null;

		//Phone Number Text.
		private string myPhoneNumberState = null;

		//Incoming Ringing State.
		private bool? myIncomingCallState = null;

		//Off Hook State.
		private bool? myOffHookState = null;

		//On Hold State.
		private bool? myOnHoldState = null;

		//Line Status State.
		private bool? myLineStatusState = null;

		//Ringer State (Silence).
		private int? myRingerType = null;

		//AutoAnswer Enabled State.
		private bool? myAutoAnswerEnableState = null;

		//AutoAnswer Ring Count State.
		private int? myAutoAnswerRingCountState = null;

		//Encapsulates DialerList.
		private VoIPSpeeddialList mySpeeddialList = null;

		#endregion

		//Represents the module's line we need to build commands for.
		private byte myLine = 0;

		#endregion
	}
}
