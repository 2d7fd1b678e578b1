using System.Collections.Generic;
using MeltaNex.RALRAREX_Support;
using MeltaNex.CCI_Support;

namespace MeltaNex.Components
{
	/// <summary>
	/// Gets and sets a single state variable of a device object.
	/// </summary>
	public class GenericComponent : Component
	{
		#region Public / Component Callbacks

		/// <summary>
		/// Callback that gets invoked when the command processor receives a message for this component.
		/// </summary>
		public SignedLongCallback OnUpdate { get; set; }

		#endregion

		/// <summary>
		/// Registers the component with the command queue
		/// </summary>
		/// <param name="CommandProcessorID"></param>
		public void RegisterComponent(ushort CommandProcessorID)
		{
			// RegisterComponent must run before GetInitialized or Set, or Enqueue finds no command
			// processor and drops the messages.
			this.CommandProcessorID = CommandProcessorID;
			ComponentUtil.Register(this);
		}

		/// <summary>
		/// Initializes the component. 
		/// </summary>
		/// <param name="ObjectID"></param>
		/// <param name="StateVariable"></param>
		/// <param name="VirtualDevice"></param>
		public void Configure(string ObjectID, ushort StateVariable, ushort VirtualDevice)
		{
			this.myObjectID = ProtocolUtil.ConvertObjectID(ObjectID);
			this.myStateVariable = StateVariable;
			this.myVirtualDevice = (byte)VirtualDevice;
		}

		/// <summary>
		/// Sets state value
		/// </summary>
		public void Set(int Value)
		{
			var BuildQ = new List<BaseMessage>();
			BuildQ.Add(BuildSetMessage(Value));
			// The read-back after the set makes the device's accepted value, not the requested
			// one, drive OnUpdate.
			BuildQ.Add(BuildGetMessage());

			Enqueue(BuildQ);
		}

		#region Build Messages

		private BaseMessage BuildSetMessage(int Value)
		{
			return new Int32Message
			{
				VirtualDevice = myVirtualDevice,
				Command = mySetCommand,
				Data = Value,
				ObjectID = myObjectID,
				StateVar = myStateVariable
			};
		}

		private BaseMessage BuildGetMessage()
		{
			return new Int32Message
			{
				VirtualDevice = myVirtualDevice,
				Command = myGetCommand,
				Data = 0,
				ObjectID = myObjectID,
				StateVar = myStateVariable
			};
		}

		#endregion

		#region Feedback

		private void UpdateFeedback(int State)
		{
			if (OnUpdate != null)
				OnUpdate(State);
		}

		#endregion
		#region Component Methods

		private void Debug(string msg)
		{
			if (myCommandProcessor != null)
				myCommandProcessor.Debug(msg);
		}

		void Enqueue(List<BaseMessage> package)
		{
			if (myCommandProcessor != null)
				myCommandProcessor.Enqueue(this, package);
		}

		/// <summary>
		/// This gets called by the registering CommandQueue to provide a handle for the component to send its messages back.
		/// </summary>
		/// <param name="requester">A handle to the requesting CommandQueue</param>
		public override void RegisterComponentListener(IComponentListener requester)
		{
			myCommandProcessor = requester;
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
			this.myCurrentValue = null;
		}

		/// <summary>
		/// This method is called after a component is initialized or re-initialized. The component calls
		/// back to the command queue to resend any saved feedback messages so that the feedback states are
		/// reflected throughout the system.
		/// </summary>
		public override void Refresh()
		{
			// Throws if myCurrentValue is still null, so this must run only after IsInitialized
			// returns true.
			UpdateFeedback((int)myCurrentValue);
		}

		/// <summary>
		/// Informs the component to Dispose of itself.
		/// </summary>
		public override void Dispose()
		{
		
		}

		/// <summary>
		/// Sends the initialization messages to the queue for transmission. Note that generic 
		/// components use Get commands for initialization as appropriate.
		/// </summary>
		public override void GetInitialized()
		{
			var Q = new List<BaseMessage>();
			Q.Add(BuildGetMessage());
			Enqueue(Q);
		}

		/// <summary>
		/// This method should check all subscriptions 
		/// </summary>
		/// <returns>True if all initial subscription messages have been received and the component is now working.</returns>
		public override bool IsInitialized()
		{
			if (myCurrentValue != null)
				return true;

			return false;
		}

		/// <summary>
		/// Processes the incoming intial subscription responses. 
		/// </summary>
		/// <param name="requestMsg">The messages that were requested</param>
		/// <param name="response">The message to process</param>
		public override void ProcessResponse(List<BaseMessage> requestMsg, BaseMessage response)
		{
			// Unlike ProcessSubscription, responses are accepted with no device, object or state
			// variable check, relying on the queue to route only this component's replies here.
			if (response is Int32Message)
			{
				myCurrentValue = ((Int32Message)response).Data;
				UpdateFeedback((int)myCurrentValue);
			}
		}

		/// <summary>
		/// Process incoming subscription messages
		///</summary>
		/// <param name="msg">The message to process</param>
		public override void ProcessSubscription(BaseMessage msg)
		{
			// Subscriptions must match virtual device, object ID and state variable; anything else
			// is ignored.
			if (msg is Int32Message)
				if (msg.VirtualDevice == myVirtualDevice
					&& myObjectID == msg.ObjectID
					&& msg.StateVar == myStateVariable)
				{
					myCurrentValue = ((Int32Message)msg).Data;

					UpdateFeedback((int)myCurrentValue);
				}
		}

		#endregion

		#region Component Attributes

		//Handle for Communications with the Command Processor.
		private IComponentListener myCommandProcessor = null;

		//Meta Information.
		private uint myObjectID = 0;
		private ushort myStateVariable = 0;
		private byte myVirtualDevice = 0;
		/// <summary>
		/// Get and set command bytes are fixed here, whatever virtual device Configure sets.
		/// </summary>
		private byte myGetCommand = ProtocolUtil.DI_SUBSCRIBESV;
		private byte mySetCommand = ProtocolUtil.DI_SETSV;

		//Values.
		private int? myCurrentValue = null;

		#endregion
	}
}
