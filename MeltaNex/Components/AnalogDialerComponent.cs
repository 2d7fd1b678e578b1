using System;
using System.Collections.Generic;
using System.Text;

using MeltaNex.RALRAREX_Support;
using CCI_Library;
using MeltaNex.Model;

namespace MeltaNex.Components
{
    /// <summary>
    /// Drives one analog dialer block, addressed by the object ID given to Configure. Outgoing
    /// commands go through the registered command processor. Incoming feedback is cached in
    /// nullable fields and pushed to the SIMPL+ callbacks. Configure must run before any speeddial
    /// call, ParseMessage, Reinitialize, Refresh or GetInitialized, because those use
    /// mySpeeddialList without a null check.
    /// </summary>
    public class AnalogDialerComponent : MeltaNex.CCI_Support.Component
    {
        #region   Variables

        /// <summary>
        /// Stores the Command Processor Component that registers this component.
        /// </summary>
        private CCI_Support.IComponentListener myCommandProcessor = null;

        /// <summary>
        /// Defines the target OBJECT ID to be used in the serial commands.
        /// </summary>
        private uint myObjectID = 0;

        /// <summary>
        /// Stores the Offhook status specified in SM-1293.
        /// </summary>
        private bool? myOffhookStatus = null;

        /// <summary>
        /// Stores the Ringing status specified in SM-1293.
        /// </summary>
        private bool? myRingingStatus = null;

        /// <summary>
        /// Ring type is kept as a bool, so any value other than 1 reads back as false.
        /// </summary>
        private bool? myRingTypeStatus = null;

        /// <summary>
        /// Stores the Auto-Answer rings option specified in SM-1293.
        /// </summary>
        private int? myAutoAnswerStatus = null;

        

        /// <summary>
        /// Stores the 18-Digit Phone Number specified in SM-1293.
        /// </summary>
        private int? myPhoneNumberReg1 = null;

        /// <summary>
        /// Stores the 4 Prefix and the first 4 Digits of the 18-Digit String.
        /// </summary>
        private int? myPhoneNumberReg2 = null;

        /// <summary>
        /// Stores the detailed 18-Digit phone number
        /// </summary>
        private int? myPhoneNumberReg3 = null;

        /// <summary>
        /// Stores the final 4 digits of the phone number and DTMF tones if any.
        /// </summary>
        private int? myPhoneNumberReg4 = null;

        /// <summary>
        /// Stores the Keypad Phone Number.
        /// </summary>
        private string myKeypadPhoneNumber = string.Empty;

        /// <summary>
        /// Represents a fixed list of SMD1293 Speeddials.
        /// </summary>
        private AnalogSpeeddialList mySpeeddialList = null;

        #endregion //Variables

        #region   Constants

        /// <summary>
        /// Stores the ON state represented as 1.
        /// </summary>
        private const ushort ON_STATE = 1;

        /// <summary>
        /// Stores the OFF state represented as 0.
        /// </summary>
        private const ushort OFF_STATE = 0;

        /// <summary>
        /// Stores the Max Number of SMD1293 Speeddials.
        /// </summary>
        private const ushort MAX_SPEEDDIALS = 16;

        

        #region  Prestored State_Variables
        /// <summary>
        /// Represents the Redial command module SV.
        /// </summary>
        private const ushort SV_Redial = 120;

        /// <summary>
        /// Represents the Flash command module SV.
        /// </summary>
        private const ushort SV_Flash = 121;

        /// <summary>
        /// One state variable serves both pickup and hangup: ON takes the line off hook and OFF
        /// hangs up. It differs from SV_HookStatus, which is where hook feedback is parsed from.
        /// </summary>
        private const ushort SV_DiscretePickupHangup = 127;

        /// <summary>
        /// Represents the Hook Status module SV.
        /// </summary>
        private const ushort SV_HookStatus = 126;

        /// <summary>
        /// Represents the Ringing Status module SV.
        /// </summary>
        private const ushort SV_Ringing = 122;

        /// <summary>
        /// Represents the Auto-Answer rings module SV.
        /// </summary>
        private const ushort SV_AutoAnswer = 124;

        /// <summary>
        /// Represents the Ring Type module SV.
        /// </summary>
        private const ushort SV_RingType = 150;

        /// <summary>
        /// Represents the Phone Number Register 1 module SV where
        /// it holds data for the first 4 digits of 18.
        /// </summary>
        private const ushort SV_PhoneNumberReg1 = 100;

        /// <summary>
        /// Represents the Phone Number Register 2 module SV where
        /// it holds data for the second 4 digits of 18.
        /// </summary>
        private const ushort SV_PhoneNumberReg2 = 101;

        /// <summary>
        /// Represents the Phone Number Register 3 module SV where
        /// it holds data for the third 4 digits of 18.
        /// </summary>
        private const ushort SV_PhoneNumberReg3 = 102;

        /// <summary>
        /// Represents the Phone Number Register 4 module SV where
        /// it holds data for the last 4 digits of 18.
        /// </summary>
        private const ushort SV_PhoneNumberReg4 = 103;
        #endregion

        /// <summary>
        /// Callbacks are optional. Each feedback method checks for null, so an unassigned callback
        /// just drops that update.
        /// </summary>
        private IntegerCallback myOnRingingChange = null;
        private IntegerCallback myOnRingTypeChange = null;
        private IntegerCallback myOnAutoAnswerChange = null;
        private IntegerCallback myOnHookStatusChange = null;

        private StringCallback myOnKeypadTextChange = null;


        /// <summary>
        /// Raised only for speeddial entries whose IsInitialized returns true.
        /// </summary>
        private SpeedDialCallback myOnSpeeddialEntryChange = null;

        #endregion //Constants

        #region Register_to_Smart_Objects

        public IntegerCallback OnRingingChange
        {
            get { return myOnRingingChange; }
            set { myOnRingingChange = value; }
        }

        public IntegerCallback OnRingTypeChange
        {
            get { return myOnRingTypeChange; }
            set { myOnRingTypeChange = value; }
        }

        public IntegerCallback OnAutoAnswerChange
        {
            get { return myOnAutoAnswerChange; }
            set { myOnAutoAnswerChange = value; }
        }

        public IntegerCallback OnHookStatusChange
        {
            get { return myOnHookStatusChange; }
            set { myOnHookStatusChange = value; }
        }

        public StringCallback OnKeypadTextChange
        {
            get { return myOnKeypadTextChange; }
            set { myOnKeypadTextChange = value; }
        }

        public SpeedDialCallback OnSpeeddialEntryChange
        {
            get { return myOnSpeeddialEntryChange; }
            set { myOnSpeeddialEntryChange = value; }
        }

        /// <summary>
        /// The method used by Command Processor registering this component into its inner component registry.
        /// </summary>
        /// <param name="CommandProcessorID"></param>
        public void RegisterComponent(ushort CommandProcessorID)
        {
            //Register
            this.CommandProcessorID = CommandProcessorID;
            ComponentUtil.Register(this);
        }

        #endregion //Register_to_Smart_Objects

        #region   Create_Callable_Functions

        /// <summary>
        /// Configures the Object ID to be used in the RALRAREX commands.
        /// </summary>
        /// <param name="ObjectID">The target OBJECT ID to be used in all future serial commands in
        /// string format or otherwise called as Hex format.</param>
        public void Configure(String ObjectID)
        {
            //Convert the target Object ID from the Hex format to integer format.
            myObjectID = ProtocolUtil.ConvertObjectID(ObjectID);

            // Creating the list here means a second Configure call discards all cached speeddial
            // data.
            mySpeeddialList = new AnalogSpeeddialList(MAX_SPEEDDIALS);
        }

        #region CONTROL - KEYPAD functions

        /// <summary>
        /// Sends a Keypad button press to the target SMD1293 OBJECT ID.
        /// </summary>
        /// <param name="key">The Keypad button pressed.</param>
        public void Keypad(KeypadKeys key)
        {
            // Momentary buttons are sent as a press and release pair (ON then OFF), followed by a
            // GET. The readback makes the device report the resting state, so the feedback does
            // not stay latched on.
            List<BaseMessage> msgList = new List<BaseMessage>();

            //Convert the Keypad key to ushort.
            ushort stateVar = (ushort)key;

            //Build the serial message to set the state to ON.
            msgList.Add(BuildSetMessage(stateVar, ON_STATE));

            //Builds the serial message to set the state to OFF.
            msgList.Add(BuildSetMessage(stateVar, OFF_STATE));

            //Builds the serial message to get the state from the device.
            msgList.Add(BuildGetMessage(stateVar));

            //Enqueue to Command Processor.
            Enqueue(msgList);
        }

        #endregion

        #region CONTROL - MODULE Related Functions

        #region Redial Functions

        /// <summary>
        /// Initiates the redial on the analog dialer.
        /// </summary>
        public void Redial()
        {
            // Same press, release and readback pattern as Keypad.
            List<BaseMessage> msgList = new List<BaseMessage>();

            //Build the serial message to set the state to ON.
            msgList.Add(BuildSetMessage(SV_Redial, ON_STATE));

            //Build the serial message to set the state to OFF.
            msgList.Add(BuildSetMessage(SV_Redial, OFF_STATE));

            //Build the serial message to get the state from the device.
            msgList.Add(BuildGetMessage(SV_Redial));

            //Enqueue to Command Processor.
            Enqueue(msgList);
        }

        #endregion

        #region Flash Functions

        /// <summary>
        /// Initiates a quick hookflash. Generally used for making telephone system features work.
        /// </summary>
        public void Flash()
        {
            // Same press, release and readback pattern as Keypad, on the state variable after
            // Redial's.
            List<BaseMessage> msgList = new List<BaseMessage>();

            //Build the serial message to set the state to ON.
            msgList.Add(BuildSetMessage(SV_Flash, ON_STATE));

            //Build the serial message to set the state to OFF.
            msgList.Add(BuildSetMessage(SV_Flash, OFF_STATE));

            //Build the serial message to get the state from the device.
            msgList.Add(BuildGetMessage(SV_Flash));

            //Enqueue to Command Processor.
            Enqueue(msgList);
        }

        #endregion

        #region Hook Status Functions
        /// <summary>
        /// Sets the Phone ONHook. This command physically hangsup the phone.
        /// </summary>
        public void OnHook()
        {
            // No press and release pulse here. The hook state must stay OFF for the line to remain
            // hung up.
            List<BaseMessage> msgList = new List<BaseMessage>();


            // OFF on the pickup and hangup variable puts the phone on hook.
            msgList.Add(BuildSetMessage(SV_DiscretePickupHangup, OFF_STATE));

            //Build the serial message to get the state from the device.
            msgList.Add(BuildGetMessage(SV_DiscretePickupHangup));

            //Enqueue to Command Processor.
            Enqueue(msgList);
        }

        /// <summary>
        /// Sets the Phone OFFHook. Commonly used when Hangup and Answering Incoming Calls.
        /// </summary>
        public void OffHook()
        {
            // ON is left latched so the line stays off hook until OnHook sends OFF.
            List<BaseMessage> msgList = new List<BaseMessage>();

            //Build the serial message to set the state to ON.
            msgList.Add(BuildSetMessage(SV_DiscretePickupHangup, ON_STATE));

            //Build the serial message to get the state from the device.
            msgList.Add(BuildGetMessage(SV_DiscretePickupHangup));

            //Enqueue to Command Processor.
            Enqueue(msgList);
        }
        #endregion

        #region Auto-Answer Functions
        /// <summary>
        /// Sets the number of rings before the connection answers.
        /// </summary>
        /// <param name="Rings">The number of rings before the phone answers. Value is set between 1 to 5.</param>
        public void AutoAnswer(ushort Rings)
        {
            // Rings is sent unchecked. Range limits, if any, are up to the device. In
            // ParseMessage, a readback of 0 is what lets ringing feedback through.
            List<BaseMessage> msgList = new List<BaseMessage>();

            //Build the serial message to set the number of rings.
            msgList.Add(BuildSetMessage(SV_AutoAnswer, Rings));

            //Build the serial message to get the state from the device.
            msgList.Add(BuildGetMessage(SV_AutoAnswer));

            //Enqueue to command processor.
            Enqueue(msgList);
        }
        #endregion

        /// <summary>
        /// Sets the ring type value and reads it back. The feedback is reduced to a bool (1 or not
        /// 1).
        /// </summary>
        public void RingType(ushort State)
        {
            List<BaseMessage> msgList = new List<BaseMessage>();

            //Build the serial message to set the ring type.
            msgList.Add(BuildSetMessage(SV_RingType, State));

            //Build the serial message to get the state from the device.
            msgList.Add(BuildGetMessage(SV_RingType));

            //Enqueue to command processor.
            Enqueue(msgList);
        }

        #region Speeddial Functions

        /// <summary>
        /// index is 1-based (1..list count). 0 or out-of-range values are silently ignored. The
        /// store variable is pulsed ON then OFF and read back.
        /// </summary>
        public void StoreSpeeddial(ushort index)
        {
            // The unsigned index can never be negative, so index > 0 rejects only 0.
            if (index > 0 && index <= mySpeeddialList.SpeeddialList.Count)
            {
                // Converts to the list's 0-based position. For example, index 1 maps to entry 0.
                AnalogSpeeddial spd = mySpeeddialList.Get((ushort)(index - 1));

                if (spd != null)
                {
                    List<BaseMessage> msgList = new List<BaseMessage>();

                    //Build the serial message to store this speeddial.
                    msgList.Add(BuildSetMessage(spd.StoreSV, ON_STATE));
                    msgList.Add(BuildSetMessage(spd.StoreSV, OFF_STATE));

                    //Build the serial message to get the state from the device.
                    msgList.Add(BuildGetMessage(spd.StoreSV));

                    Enqueue(msgList);
                }
            }
        }

        /// <summary>
        /// Same 1-based range rule and pulse pattern as StoreSpeeddial, but on the recall variable.
        /// </summary>
        public void RecallSpeeddial(ushort index)
        {
            if (index > 0 && index <= mySpeeddialList.SpeeddialList.Count)
            {
                AnalogSpeeddial spd = mySpeeddialList.Get((ushort)(index - 1));

                if (spd != null)
                {
                    List<BaseMessage> msgList = new List<BaseMessage>();

                    //Build the serial message to recall this speeddial.
                    msgList.Add(BuildSetMessage(spd.RecallSV, ON_STATE));
                    msgList.Add(BuildSetMessage(spd.RecallSV, OFF_STATE));

                    //Build the serial message to get the state from the device.
                    msgList.Add(BuildGetMessage(spd.RecallSV));

                    Enqueue(msgList);
                }
            }
        }

        #endregion


        #endregion

        #endregion

        #region   Internal_Functions

        #region BUILD_MESSAGES

        /// <summary>
        /// Method used to build a serial command message to SET a data/value to the target RALRAREX OBJECT ID state variable.
        /// </summary>
        /// <param name="StateVariable">The target state variable number.</param>
        /// <param name="Value">The assigned data/value to be set for the state variable.</param>
        /// <returns>Message string containing the serial command</returns>
        private BaseMessage BuildSetMessage(ushort StateVariable, int Value)
        {
            //Instantiate the serial command to SET a value to the target state variable.
            Int32Message msg = new Int32Message();

            //Assign a RALRAREX protocol value for the Analog Dialer device.
            msg.VirtualDevice = ProtocolUtil.AUDIO_VD;

            //Assign a RALRAREX protocol value to SET.
            msg.Command = ProtocolUtil.DI_SETSV;

            //Assign the passed parameter which is the 16-bit module ID or State Variable.
            msg.Data = Value;

            //Assign the target RALRAREX device with the passed parameter which is the OBJECTID.
            msg.ObjectID = myObjectID;

            //Assign the passed SV code.
            msg.StateVar = StateVariable;

            //Return the serial command message.
            return msg;
        }

        /// <summary>
        /// Method used to build a serial command message to GET a data/value from the target RALRAREX OBJECT ID state variable.
        /// </summary>
        /// <param name="StateVariable">The target state variable number.</param>
        /// <returns>Message string containing the serial command</returns>
        private BaseMessage BuildGetMessage(ushort StateVariable)
        {
            //Instantiate the serial command to GET a value from the target state variable.
            Int32Message msg = new Int32Message();

            //Assign a RALRAREX protocol value for the Analog Dialer device.
            msg.VirtualDevice = ProtocolUtil.AUDIO_VD;

            //Assign a RALRAREX protocol value to GET.
            msg.Command = ProtocolUtil.DI_SUBSCRIBESV;

            //Assign the passed parameter which is the 16-bit module ID or State Variable.
            msg.Data = 0;

            //Assign the target RALRAREX device with the passed parameter which is the OBJECTID.
            msg.ObjectID = myObjectID;

            //Assign the passed SV code.
            msg.StateVar = StateVariable;

            //Return the serial command message.
            return msg;
        }

        #endregion

        #region RALRAREX DATA PARSING
        /// <summary>
        /// Method used to construct the Keypad phone number from the Phone Number Register 1-4.
        /// </summary>
        /// <returns></returns>
        private string ConstructKeypadText()
        {
            // All four registers must hold values: casting a null int? to uint throws.
            // GetInitialized requests registers 4, 3 and 2 before 1, so register 1, the one that
            // triggers this rebuild, normally arrives last.
            return ConstructPhoneNumber(myPhoneNumberReg1, myPhoneNumberReg2, myPhoneNumberReg3, myPhoneNumberReg4);
        }

        /// <summary>
        /// Constructs the string from the organized 4 Register values.
        /// </summary>
        /// <param name="Register1"></param>
        /// <param name="Register2"></param>
        /// <param name="Register3"></param>
        /// <param name="Register4"></param>
        /// <returns></returns>
        private string ConstructPhoneNumber(int? Register1, int? Register2, int? Register3, int? Register4)
        {
            // Turns four 32-bit registers of packed nibbles into text. Each nibble 0-9 becomes
            // '0'-'9' (OR 0x30). A becomes '#', B '*', C ',' and D '+'. F is padding and is
            // dropped.
            List<uint> num = new List<uint>();
            num.Add((UInt32)Register1);
            num.Add((UInt32)Register2);
            num.Add((UInt32)Register3);
            num.Add((UInt32)Register4);

            // The stack reverses push order. Register 1 is pushed first, so register 4's digits
            // come out first. Within a register the most significant nibble comes first. Example:
            // register 4 = 0x5551FFFF with the others 0xFFFFFFFF gives "5551".
            Stack<byte> st = new Stack<byte>();

            foreach (uint n in num)
            {
                // GetBytes returns platform byte order. The reversal above relies on the least
                // significant byte coming first.
                byte[] ar = BitConverter.GetBytes(n);

                foreach (byte b in ar)
                {
                    // The low nibble is pushed before the high one, so after the stack reverses,
                    // the high nibble reads first within each byte.
                    byte first = (byte)((b >> 4) & 0x0f);
                    byte second = (byte)(b & 0x0f);

                    if (second != 15)//Do not push value F into stack.
                    {
                        switch (second)
                        {
                            case 10:
                                st.Push(0x23);
                                break;
                            case 11:
                                st.Push(0x2A);
                                break;
                            case 12:
                                st.Push(0x2C);
                                break;
                            case 13:
                                st.Push(0x2B);
                                break;
                            default:
                                second |= 0x30;
                                st.Push(second);
                                break;
                        }
                    }

                    if (first != 15)//Do not push value F into stack.
                    {
                        switch (first)
                        {
                            case 10:
                                st.Push(0x23);
                                break;
                            case 11:
                                st.Push(0x2A);
                                break;
                            case 12:
                                st.Push(0x2C);
                                break;
                            case 13:
                                st.Push(0x2B);
                                break;
                            default:
                                first |= 0x30;
                                st.Push(first);
                                break;
                        }
                    }
                }
            }
            // ToArray on a Stack yields items from the most recently pushed, which is what puts
            // the digits in reading order.
            return StringUtil.toString(st.ToArray());
        }

        /// <summary>
        /// Main Parsing method.
        /// It parses the received module feedback.
        /// </summary>
        /// <param name="msg">A great RALRAREX message.</param>
        private void ParseMessage(BaseMessage msg)
        {
            //Make sure the received RALRAREX Message is of the right type.
            if (msg is Int32Message)
            {
                //Make sure the target device has the right Object ID.
                if (myObjectID == msg.ObjectID)
                {
                    //Handle parsing based on the module or the State Variable Number in the RALRAREX message.
                    switch (msg.StateVar)
                    {
                        ///Parse the Auto-Answer option feedback.
                        case SV_AutoAnswer:
                            // Stored raw. The same value gates ringing feedback, which is only
                            // reported while this is 0.
                            myAutoAnswerStatus = ((Int32Message)msg).Data;
                            OnAutoAnswerChangeFeedback();
                            break;

                        ///Parse the Hook status feedback.
                        case SV_HookStatus:
                            // Only an exact 1 means off hook. Any other value reads as on hook.
                            myOffhookStatus = (((Int32Message)msg).Data == 1);
                            OnHookStatusChangeFeedback();
                            break;

                        ///Parse the Ringing status feedback.
                        case SV_Ringing:
                            myRingingStatus = (((Int32Message)msg).Data == 1);
                            OnRingingChangeFeedback();
                            break;

                        ///Parse the Ring Type status feedback.
                        case SV_RingType:
                            myRingTypeStatus = (((Int32Message)msg).Data == 1);
                            OnRingTypeChangeFeedback();
                            break;

                        ///Parse the Phone Number Register 1 value.
                        case SV_PhoneNumberReg1:
                            // Only register 1 rebuilds the number and raises feedback. Registers
                            // 2-4 are just cached, so the text updates only when register 1
                            // arrives.
                            myPhoneNumberReg1 = ((Int32Message)msg).Data;
                            myKeypadPhoneNumber = ConstructKeypadText();
                            OnKeypadTextChangeFeedback();
                            break;

                        ///Parse the Phone Number Register 2 value.
                        case SV_PhoneNumberReg2:
                            myPhoneNumberReg2 = ((Int32Message)msg).Data;
                            break;

                        ///Parse the Phone Number Register 3 value.
                        case SV_PhoneNumberReg3:
                            myPhoneNumberReg3 = ((Int32Message)msg).Data;
                            break;

                        ///Parse the Phone Number Register 4 value.
                        case SV_PhoneNumberReg4:
                            myPhoneNumberReg4 = ((Int32Message)msg).Data;
                            break;

                        // Any other state variable is offered to the speeddial list. Feedback is
                        // raised only when an entry claims the message and Parse reports a change.
                        default:
                            {
                                if (mySpeeddialList.MessageIsMine(msg))
                                {
                                    AnalogSpeeddial spd = mySpeeddialList.Find(msg);

                                    if (spd != null)
                                    {
                                        if (spd.Parse(msg))
                                        {
                                            OnSpeeddialEntryChangeFeedback(spd);
                                        }
                                    }
                                }
                                break;
                            }
                    }
                }
            }
        }

        #region Event_Trigger_Functions
        /// <summary>
        /// Nothing is raised while auto-answer is unknown (null) or non-zero, because null == 0 is
        /// false for int?. Value throws if ringing status has not been received yet.
        /// </summary>
        private void OnRingingChangeFeedback()
        {
            if (OnRingingChange != null && myAutoAnswerStatus == 0)
                OnRingingChange(CrestronSimplPlusHelper.ToCrestronBool(myRingingStatus.Value));
        }

        /// <summary>
        /// Value throws if no ring type feedback has arrived yet.
        /// </summary>
        private void OnRingTypeChangeFeedback()
        {
            if (OnRingTypeChange != null)
                OnRingTypeChange(CrestronSimplPlusHelper.ToCrestronBool(myRingTypeStatus.Value));
        }

        /// <summary>
        /// The cast assumes a non-negative value. Value throws before the first auto-answer
        /// feedback.
        /// </summary>
        private void OnAutoAnswerChangeFeedback()
        {
            if (OnAutoAnswerChange != null)
                OnAutoAnswerChange((ushort) myAutoAnswerStatus.Value);
        }

        /// <summary>
        /// Value throws if hook status has not been received yet.
        /// </summary>
        private void OnHookStatusChangeFeedback()
        {
            if (OnHookStatusChange != null)
                OnHookStatusChange(CrestronSimplPlusHelper.ToCrestronBool(myOffhookStatus.Value));
        }

        private void OnKeypadTextChangeFeedback()
        {
            if (OnKeypadTextChange != null)
                OnKeypadTextChange(myKeypadPhoneNumber);
        }

        /// <summary>
        /// The third callback argument is always an empty string.
        /// </summary>
        private void OnSpeeddialEntryChangeFeedback(AnalogSpeeddial sd)
        {
            if (OnSpeeddialEntryChange != null)
            {
                if(sd != null && sd.IsInitialized())
                    OnSpeeddialEntryChange(sd.ID, sd.PhoneNumber, "");
            }
        }
        #endregion

        #endregion

        #region COMMUNICATION FUNCTIONS

        /// <summary>
        /// Sends a message to Virtual COM Component of Command Processor.
        /// </summary>
        /// <param name="msg">The clear message string to send to the debugger.</param>
        private void Debug(String msg)
        {
            // Messages are dropped until a listener is registered.
            if (myCommandProcessor != null)
                myCommandProcessor.Debug(msg);
        }

        /// <summary>
        /// Enqueues the message to the Command Processor.
        /// </summary>
        /// <param name="package">The serial command messages formatted in RALRAREX format.</param>
        private void Enqueue(List<BaseMessage> package)
        {
            // Commands issued before RegisterComponentListener are dropped, not buffered.
            if (myCommandProcessor != null)
                myCommandProcessor.Enqueue(this, package);
        }

        /// <summary>
        /// Registers who the component responds to.
        /// </summary>
        /// <param name="requester"></param>
        public override void RegisterComponentListener(CCI_Support.IComponentListener requester)
        {
            // Only one listener is kept. A later call replaces the earlier one.
            myCommandProcessor = requester;
        }

        #endregion

        #endregion

        #region   Abstract Class Members

        /// <summary>
        /// Intentionally empty. Status arrives through responses and subscriptions, not polling.
        /// </summary>
        public override void Poll()
        {

        }

        /// <summary>
        /// Clears every cache so IsInitialized returns false until fresh feedback arrives. The
        /// keypad text ends as an empty string, not null.
        /// </summary>
        public override void Reinitialize()
        {
            //Reinitialize Main Status.
            myOffhookStatus = null;
            myRingingStatus = null;
            myRingTypeStatus = null;
            myAutoAnswerStatus = null;
            myKeypadPhoneNumber = null;

            myPhoneNumberReg1 = null;
            myPhoneNumberReg2 = null;
            myPhoneNumberReg3 = null;
            myPhoneNumberReg4 = null;

            myKeypadPhoneNumber = String.Empty;

            //Reinitialize the Speeddial List.
            foreach (AnalogSpeeddial spd in mySpeeddialList.SpeeddialList)
            {
                // Entries are reset in place. The list itself and its size are kept.
                spd.Reinitialize();
            }
        }

        /// <summary>
        /// Pushes every cached value to the callbacks. Call it only after the status fields hold
        /// values, since the feedback methods read .Value on them.
        /// </summary>
        public override void Refresh()
        {
            OnRingingChangeFeedback();
            OnRingTypeChangeFeedback();
            OnAutoAnswerChangeFeedback();
            OnHookStatusChangeFeedback();
            OnKeypadTextChangeFeedback();

            foreach (AnalogSpeeddial spd in mySpeeddialList.SpeeddialList)
            {
                OnSpeeddialEntryChangeFeedback(spd);
            }
        }

        public override void Dispose()
        {

        }

        /// <summary>
        /// Each GET is queued as its own package, so responses are handled one at a time. The phone
        /// registers go 4 to 1 so register 1 completes the number.
        /// </summary>
        public override void GetInitialized()
        {
            List<BaseMessage> package = null;

            package = new List<BaseMessage>();
            package.Add(BuildGetMessage(SV_HookStatus));
            Enqueue(package);

            package = new List<BaseMessage>();
            package.Add(BuildGetMessage(SV_AutoAnswer));
            Enqueue(package);

            package = new List<BaseMessage>();
            package.Add(BuildGetMessage(SV_Ringing));
            Enqueue(package);

            package = new List<BaseMessage>();
            package.Add(BuildGetMessage(SV_RingType));
            Enqueue(package);

            package = new List<BaseMessage>();
            package.Add(BuildGetMessage(SV_PhoneNumberReg4));
            Enqueue(package);

            package = new List<BaseMessage>();
            package.Add(BuildGetMessage(SV_PhoneNumberReg3));
            Enqueue(package);

            package = new List<BaseMessage>();
            package.Add(BuildGetMessage(SV_PhoneNumberReg2));
            Enqueue(package);

            package = new List<BaseMessage>();
            package.Add(BuildGetMessage(SV_PhoneNumberReg1));
            Enqueue(package);

            // The speeddial list decides which state variables it needs to read.
            foreach (ushort sv in mySpeeddialList.GetInitializeSVs())
            {
                package = new List<BaseMessage>();
                package.Add(BuildGetMessage(sv));
                Enqueue(package);
            }
        }

        public override bool IsInitialized()
        {
            if (!myAutoAnswerStatus.HasValue)
                return false;

            else if (!myRingTypeStatus.HasValue)
                return false;

            else if (!myOffhookStatus.HasValue)
                return false;

            else if (!myRingingStatus.HasValue)
                return false;

            else if (!myPhoneNumberReg1.HasValue)
                return false;

            else if (!myPhoneNumberReg2.HasValue)
                return false;

            else if (!myPhoneNumberReg3.HasValue)
                return false;

            else if (!myPhoneNumberReg4.HasValue)
                return false;

            else if (!mySpeeddialList.IsInitialized())
                return false;

            else return true;
        }

        /// <summary>
        /// The request list is ignored. Responses and subscriptions go through the same parser.
        /// </summary>
        public override void ProcessResponse(List<BaseMessage> requestMsg, BaseMessage response)
        {
            ParseMessage(response);
        }

        public override void ProcessSubscription(BaseMessage msg)
        {
            ParseMessage(msg);
        }

        #endregion  //Abstract Class Members
    }
}
