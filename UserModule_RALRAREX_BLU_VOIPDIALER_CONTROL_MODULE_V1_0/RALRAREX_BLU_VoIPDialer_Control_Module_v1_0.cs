/*
 * Connects a Crestron SIMPL+ module's signals to a VoIPDialerComponent. Pushes on the keypad and
 * call-control inputs become calls on COMPONENT, and callbacks from COMPONENT drive the feedback
 * outputs. LogosSplusInitialize builds every input, output and parameter and hooks up their
 * handlers, LogosSimplSharpInitialize creates COMPONENT, and FunctionMain then waits for
 * initialization, attaches the callbacks, and registers and configures the component from the
 * module parameters. Most button handlers write a key value to the shared KEYPADKEY field and pass
 * it to COMPONENT.Keypad, while the three 16-element speed-dial arrays pass the 1-based index of
 * the pushed element. The dial and hang-up handlers read IS_OFFHOOK_FB, so their behaviour depends
 * on hook-status callbacks already received from the component.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusObjects;
using Crestron.Logos.SplusLibrary;
using MeltaNex.Components;
using MeltaNex.Model;

namespace UserModule_RALRAREX_BLU_VOIPDIALER_CONTROL_MODULE_V1_0
{
    /// <summary>
    /// Module object whose SplusObject base owns the signal lists filled in LogosSplusInitialize;
    /// every signal handler and component callback below runs against the fields of one instance.
    /// </summary>
    public class UserModuleClass_RALRAREX_BLU_VOIPDIALER_CONTROL_MODULE_V1_0 : SplusObject
    {

        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        /// <summary>
        /// Digital input indices. Each single input is registered under its number. Each speed-dial
        /// array starts at its base and takes 16 consecutive numbers, so store-keypad covers 22 to
        /// 37, recall covers 38 to 53 and store-name covers 54 to 69.
        /// </summary>
        const uint KEY_0__DigitalInput__ = 0;
        const uint KEY_1__DigitalInput__ = 1;
        const uint KEY_2__DigitalInput__ = 2;
        const uint KEY_3__DigitalInput__ = 3;
        const uint KEY_4__DigitalInput__ = 4;
        const uint KEY_5__DigitalInput__ = 5;
        const uint KEY_6__DigitalInput__ = 6;
        const uint KEY_7__DigitalInput__ = 7;
        const uint KEY_8__DigitalInput__ = 8;
        const uint KEY_9__DigitalInput__ = 9;
        const uint KEY_POUND__DigitalInput__ = 10;
        const uint KEY_STAR__DigitalInput__ = 11;
        const uint KEY_COMMA__DigitalInput__ = 12;
        const uint BACKSPACE__DigitalInput__ = 13;
        const uint CLEAR__DigitalInput__ = 14;
        const uint HANGUP__DigitalInput__ = 15;
        const uint DIAL_PICKUP__DigitalInput__ = 16;
        const uint REDIAL__DigitalInput__ = 17;
        const uint HOLD__DigitalInput__ = 18;
        const uint REJECT__DigitalInput__ = 19;
        const uint AUTOANSWERTOGGLE__DigitalInput__ = 20;
        const uint SILENTRINGINGTOGGLE__DigitalInput__ = 21;
        const uint STOREKEYPADTEXT_AS_SPEEDDIAL__DigitalInput__ = 22;
        const uint RECALL_SPEEDDIAL__DigitalInput__ = 38;
        const uint STORENAMETEXT_TO_SPEEDDIAL__DigitalInput__ = 54;
        /// <summary>
        /// Analog and string inputs share one numbering: the ring-count analog is 0 and the name
        /// text string is 1.
        /// </summary>
        const uint AUTOANSWERRINGCOUNT__AnalogSerialInput__ = 0;
        const uint NAMETEXT__DOLLAR____AnalogSerialInput__ = 1;
        /// <summary>
        /// Digital output indices 0 to 5, written only by the component callbacks below.
        /// </summary>
        const uint IS_OFFHOOK_FB__DigitalOutput__ = 0;
        const uint IS_RINGING_FB__DigitalOutput__ = 1;
        const uint IS_AUTOANSWER_FB__DigitalOutput__ = 2;
        const uint IS_ONHOLD_FB__DigitalOutput__ = 3;
        const uint LINESTATUS_FB__DigitalOutput__ = 4;
        const uint IS_SILENTRINGING_FB__DigitalOutput__ = 5;
        /// <summary>
        /// Analog and string outputs share one numbering: ring-count feedback is 0, keypad text is
        /// 1, caller ID is 2, the 16 phone-number outputs run from 3 to 18 and the 16 name outputs
        /// run from 19 to 34.
        /// </summary>
        const uint AUTOANSWERRINGCOUNT_FB__AnalogSerialOutput__ = 0;
        const uint KEYPAD_TEXT__DOLLAR____AnalogSerialOutput__ = 1;
        const uint CALLID_TEXT__DOLLAR____AnalogSerialOutput__ = 2;
        const uint PHONENUM_SPEEDDIAL__DOLLAR____AnalogSerialOutput__ = 3;
        const uint NAME_SPEEDDIAL__DOLLAR____AnalogSerialOutput__ = 19;
        /// <summary>
        /// Parameter indices 10 to 12. FunctionMain reads these to register and configure
        /// COMPONENT.
        /// </summary>
        const uint COMMANDPROCESSORID__Parameter__ = 10;
        const uint LINE__Parameter__ = 11;
        const uint OBJECTID__Parameter__ = 12;
        
        Crestron.Logos.SplusObjects.DigitalInput KEY_0;
        Crestron.Logos.SplusObjects.DigitalInput KEY_1;
        Crestron.Logos.SplusObjects.DigitalInput KEY_2;
        Crestron.Logos.SplusObjects.DigitalInput KEY_3;
        Crestron.Logos.SplusObjects.DigitalInput KEY_4;
        Crestron.Logos.SplusObjects.DigitalInput KEY_5;
        Crestron.Logos.SplusObjects.DigitalInput KEY_6;
        Crestron.Logos.SplusObjects.DigitalInput KEY_7;
        Crestron.Logos.SplusObjects.DigitalInput KEY_8;
        Crestron.Logos.SplusObjects.DigitalInput KEY_9;
        Crestron.Logos.SplusObjects.DigitalInput KEY_POUND;
        Crestron.Logos.SplusObjects.DigitalInput KEY_STAR;
        Crestron.Logos.SplusObjects.DigitalInput KEY_COMMA;
        Crestron.Logos.SplusObjects.DigitalInput BACKSPACE;
        Crestron.Logos.SplusObjects.DigitalInput CLEAR;
        Crestron.Logos.SplusObjects.DigitalInput HANGUP;
        Crestron.Logos.SplusObjects.DigitalInput DIAL_PICKUP;
        Crestron.Logos.SplusObjects.DigitalInput REDIAL;
        Crestron.Logos.SplusObjects.DigitalInput HOLD;
        Crestron.Logos.SplusObjects.DigitalInput REJECT;
        Crestron.Logos.SplusObjects.DigitalInput AUTOANSWERTOGGLE;
        Crestron.Logos.SplusObjects.DigitalInput SILENTRINGINGTOGGLE;
        /// <summary>
        /// Speed-dial input arrays are indexed from 1 to 16, because the initialization loops fill
        /// element i+1 for i from 0 to 15.
        /// </summary>
        InOutArray<DigitalInput> STOREKEYPADTEXT_AS_SPEEDDIAL;
        InOutArray<DigitalInput> RECALL_SPEEDDIAL;
        InOutArray<DigitalInput> STORENAMETEXT_TO_SPEEDDIAL;
        Crestron.Logos.SplusObjects.AnalogInput AUTOANSWERRINGCOUNT;
        /// <summary>
        /// Name text read at push time by the store-name handler; its constructor caps it at 32
        /// characters.
        /// </summary>
        Crestron.Logos.SplusObjects.StringInput NAMETEXT__DOLLAR__;
        Crestron.Logos.SplusObjects.DigitalOutput IS_OFFHOOK_FB;
        Crestron.Logos.SplusObjects.DigitalOutput IS_RINGING_FB;
        Crestron.Logos.SplusObjects.DigitalOutput IS_AUTOANSWER_FB;
        Crestron.Logos.SplusObjects.DigitalOutput IS_ONHOLD_FB;
        Crestron.Logos.SplusObjects.DigitalOutput LINESTATUS_FB;
        Crestron.Logos.SplusObjects.DigitalOutput IS_SILENTRINGING_FB;
        Crestron.Logos.SplusObjects.AnalogOutput AUTOANSWERRINGCOUNT_FB;
        Crestron.Logos.SplusObjects.StringOutput KEYPAD_TEXT__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput CALLID_TEXT__DOLLAR__;
        /// <summary>
        /// Per-slot speed-dial outputs, filled from ONSPEEDDIALENTRYCHANGE using the slot index the
        /// component reports, 1 to 16.
        /// </summary>
        InOutArray<StringOutput> PHONENUM_SPEEDDIAL__DOLLAR__;
        InOutArray<StringOutput> NAME_SPEEDDIAL__DOLLAR__;
        UShortParameter COMMANDPROCESSORID;
        UShortParameter LINE;
        StringParameter OBJECTID;
        /// <summary>
        /// Created in LogosSimplSharpInitialize and used by every handler and by FunctionMain, so
        /// it must exist before any signal event is handled.
        /// </summary>
        MeltaNex.Components.VoIPDialerComponent COMPONENT;
        /// <summary>
        /// Scratch value written by each key handler just before it is passed to COMPONENT.Keypad;
        /// nothing else reads it. Initialized to Key_0.
        /// </summary>
        MeltaNex.Model.VoIPKeypadKeys KEYPADKEY;
        
        
        
        //********************************************************
        //********************************** Callbacks ***********************************
        //********************************************************
        
        public void ONRINGINGCHANGE (ushort STATE)
        {
    // Component callback for ringing state: the value is cast and copied directly to IS_RINGING_FB
    // with no mapping.
    try
    {
    // Sets up the module's execution context for code entered from a component callback rather
    // than from a signal event. The finally block's ObjectFinallyHandler closes that context. No
    // catch is present, so an exception here reaches the component that made the call.
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    __context__.SourceCodeLine = 139;
        IS_RINGING_FB  .Value = (ushort) ( STATE ) ; 
    
    }
    finally { ObjectFinallyHandler (); }
    }
    
/// <summary>
/// Copies the component's auto-answer state to IS_AUTOANSWER_FB. AUTOANSWERTOGGLE reads that output
/// to decide which state to request next, so the toggle only flips correctly after this callback
/// has reported the current state.
/// </summary>
public void ONAUTOANSWERCHANGE (ushort STATE)
        {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    __context__.SourceCodeLine = 144;
        IS_AUTOANSWER_FB  .Value = (ushort) ( STATE ) ; 
    
    }
    finally { ObjectFinallyHandler (); }
    }
    
/// <summary>
/// Echoes the ring count reported by the component, rather than the raw AUTOANSWERRINGCOUNT input,
/// so the feedback shows what the component accepted.
/// </summary>
public void ONAUTOANSWERRINGCOUNTCHANGE (ushort RINGCOUNT)
        {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    __context__.SourceCodeLine = 149;
        AUTOANSWERRINGCOUNT_FB  .Value = (ushort) ( RINGCOUNT ) ; 
    
    }
    finally { ObjectFinallyHandler (); }
    }
    
/// <summary>
/// Copies hook status to IS_OFFHOOK_FB. That output gates DIAL_PICKUP, which acts only when it
/// reads 0, and HANGUP, which acts only when it reads 1.
/// </summary>
public void ONHOOKSTATUSCHANGE (ushort STATE)
        {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    __context__.SourceCodeLine = 154;
        IS_OFFHOOK_FB  .Value = (ushort) ( STATE ) ; 
    
    }
    finally { ObjectFinallyHandler (); }
    }
    
/// <summary>
/// Copies hold status to IS_ONHOLD_FB. The HOLD handler does not read this output; it sends
/// Key_Hold every time.
/// </summary>
public void ONHOLDSTATUSCHANGE (ushort STATE)
        {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    __context__.SourceCodeLine = 159;
        IS_ONHOLD_FB  .Value = (ushort) ( STATE ) ; 
    
    }
    finally { ObjectFinallyHandler (); }
    }
    
/// <summary>
/// Copies line status straight to LINESTATUS_FB.
/// </summary>
public void ONLINESTATUSCHANGE (ushort STATE)
        {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    __context__.SourceCodeLine = 164;
        LINESTATUS_FB  .Value = (ushort) ( STATE ) ; 
    
    }
    finally { ObjectFinallyHandler (); }
    }
    
/// <summary>
/// Inverts the ring-type state into IS_SILENTRINGING_FB. State 0 gives 1, and any other value, for
/// example 1 or 2, gives 0. SILENTRINGINGTOGGLE reads this output when choosing its argument.
/// </summary>
public void ONRINGTYPECHANGE (ushort STATE)
        {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    __context__.SourceCodeLine = 169;
        IS_SILENTRINGING_FB  .Value = (ushort) ( Functions.BoolToInt( STATE == 0 ) ) ; 
    
    }
    finally { ObjectFinallyHandler (); }
    }
    
/// <summary>
/// Passes the component's current dialing text to the keypad text output. Key presses change this
/// text only through the component, which reports it back here.
/// </summary>
public void ONKEYPADTEXTCHANGE (SimplSharpString KEYPADTEXT)
        {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    __context__.SourceCodeLine = 174;
        KEYPAD_TEXT__DOLLAR__  .UpdateValue ( KEYPADTEXT  ) ; 
    
    }
    finally { ObjectFinallyHandler (); }
    }
    
/// <summary>
/// Passes caller ID text from the component straight to CALLID_TEXT$.
/// </summary>
public void ONCALLERIDTEXTCHANGE (SimplSharpString CALLERID)
        {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    __context__.SourceCodeLine = 179;
        CALLID_TEXT__DOLLAR__  .UpdateValue ( CALLERID  ) ; 
    
    }
    finally { ObjectFinallyHandler (); }
    }
    
/// <summary>
/// Updates one speed-dial slot's number and name outputs from a component report. The slot index is
/// 1-based to match the output arrays.
/// </summary>
public void ONSPEEDDIALENTRYCHANGE (ushort INDEX, SimplSharpString PHONENUMBER, SimplSharpString NAME)
        {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    __context__.SourceCodeLine = 184;
        // Accepts only indices 1 to 16, the size of the output arrays. A report for 0 or 17
        // changes no output instead of indexing outside an array.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue( Functions.BoolToInt(INDEX > 0)) && Functions.TestForTrue( Functions.BoolToInt(INDEX <= 16)) )))  ) 
            { 
            __context__.SourceCodeLine = 186;
            // The phone number is written even when it is empty, so a cleared slot also clears its
            // number output.
            PHONENUM_SPEEDDIAL__DOLLAR__[ INDEX ]  .UpdateValue ( PHONENUMBER  ) ; 
            __context__.SourceCodeLine = 188;
            // A blank name is replaced by a generated label: INDEX 7 with name "" shows "SPD 7". A
            // nonblank name is shown exactly as given.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( NAME.ToString() == "" ))  ) ) 
                { 
                __context__.SourceCodeLine = 189;
                MakeString ( NAME_SPEEDDIAL__DOLLAR__ [ INDEX], "SPD {0:d}", (short)INDEX) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 192;
                NAME_SPEEDDIAL__DOLLAR__ [ INDEX]  .UpdateValue ( NAME  ) ; 
                } 
            
            } 
        
        
    
    
    }
    finally { ObjectFinallyHandler (); }
    }
    
/// <summary>
/// Handler for KEY_0. Like every key handler below, it stores the key in KEYPADKEY and sends it
/// through COMPONENT.Keypad; the component then reports the new dialing text through
/// ONKEYPADTEXTCHANGE.
/// </summary>
object KEY_0_OnPush_0 ( Object __EventInfo__ )

    {
    // The framework passes the event as an object; the cast gives the signal arguments that the
    // start, finally and array-index calls need.
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        // Opens the execution context for this signal event. The finally block hands the same
        // event argument back to ObjectFinallyHandler.
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 202;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_0 ) ; 
            __context__.SourceCodeLine = 203;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    // The handler wrapper expects an object result; returning the module instance satisfies that
    // signature.
    return this;
    
}

/// <summary>
/// Sends Key_1 through the same store-then-Keypad sequence as KEY_0.
/// </summary>
object KEY_1_OnPush_1 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 208;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_1 ) ; 
            __context__.SourceCodeLine = 209;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Sends Key_2.
/// </summary>
object KEY_2_OnPush_2 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 214;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_2 ) ; 
            __context__.SourceCodeLine = 215;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Sends Key_3.
/// </summary>
object KEY_3_OnPush_3 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 220;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_3 ) ; 
            __context__.SourceCodeLine = 221;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Sends Key_4.
/// </summary>
object KEY_4_OnPush_4 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 226;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_4 ) ; 
            __context__.SourceCodeLine = 227;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Sends Key_5.
/// </summary>
object KEY_5_OnPush_5 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 232;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_5 ) ; 
            __context__.SourceCodeLine = 233;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Sends Key_6.
/// </summary>
object KEY_6_OnPush_6 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 238;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_6 ) ; 
            __context__.SourceCodeLine = 239;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Sends Key_7.
/// </summary>
object KEY_7_OnPush_7 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 244;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_7 ) ; 
            __context__.SourceCodeLine = 245;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Sends Key_8.
/// </summary>
object KEY_8_OnPush_8 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 250;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_8 ) ; 
            __context__.SourceCodeLine = 251;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Sends Key_9.
/// </summary>
object KEY_9_OnPush_9 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 256;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_9 ) ; 
            __context__.SourceCodeLine = 257;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Sends Key_Pound through the keypad path, like a digit.
/// </summary>
object KEY_POUND_OnPush_10 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 262;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_Pound ) ; 
            __context__.SourceCodeLine = 263;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Sends Key_Star through the keypad path.
/// </summary>
object KEY_STAR_OnPush_11 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 268;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_Star ) ; 
            __context__.SourceCodeLine = 269;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Sends Key_Comma through the keypad path. Any meaning the comma has in the dialing text is left
/// to the component.
/// </summary>
object KEY_COMMA_OnPush_12 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 274;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_Comma ) ; 
            __context__.SourceCodeLine = 275;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Reject is sent as a keypad key, Key_Reject, through the same Keypad method rather than a
/// separate component call. It is handler 13 even though its input index is 19.
/// </summary>
object REJECT_OnPush_13 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 280;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_Reject ) ; 
            __context__.SourceCodeLine = 281;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// BACKSPACE maps to Key_Delete. The edited text comes back through ONKEYPADTEXTCHANGE.
/// </summary>
object BACKSPACE_OnPush_14 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 286;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_Delete ) ; 
            __context__.SourceCodeLine = 287;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// CLEAR maps to Key_Clear and goes through the same Keypad call.
/// </summary>
object CLEAR_OnPush_15 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 292;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_Clear ) ; 
            __context__.SourceCodeLine = 293;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// DIAL_PICKUP and HANGUP both send Key_PickupHangUp. Each is guarded by IS_OFFHOOK_FB so that one
/// button only goes off hook and the other only goes on hook.
/// </summary>
object DIAL_PICKUP_OnPush_16 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 298;
            // Acts only while the last reported hook status is 0. When already off hook, the push
            // does nothing instead of sending the shared key, which would hang up.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( IS_OFFHOOK_FB  .Value == 0 ))  ) ) 
                { 
                __context__.SourceCodeLine = 300;
                KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_PickupHangUp ) ; 
                __context__.SourceCodeLine = 301;
                COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
                } 
            
            
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// The mirror of DIAL_PICKUP: the shared Key_PickupHangUp is sent only while IS_OFFHOOK_FB reads 1,
/// so pushing hang-up while on hook cannot start a call.
/// </summary>
object HANGUP_OnPush_17 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 307;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( IS_OFFHOOK_FB  .Value == 1 ))  ) ) 
                { 
                __context__.SourceCodeLine = 309;
                KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_PickupHangUp ) ; 
                __context__.SourceCodeLine = 310;
                COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
                } 
            
            
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Sends Key_Redial with no hook-status check.
/// </summary>
object REDIAL_OnPush_18 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 316;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_Redial ) ; 
            __context__.SourceCodeLine = 317;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Sends Key_Hold on every push without consulting IS_ONHOLD_FB. The resulting state is reported
/// back through ONHOLDSTATUSCHANGE.
/// </summary>
object HOLD_OnPush_19 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 322;
            KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_Hold ) ; 
            __context__.SourceCodeLine = 323;
            COMPONENT . Keypad ( (MeltaNex.Model.VoIPKeypadKeys)KEYPADKEY) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Toggles auto-answer by requesting the opposite of the last reported state: feedback 1 sends
/// AutoAnswerEnable(0) and feedback 0 sends AutoAnswerEnable(1). Two quick pushes before the
/// callback updates the feedback send the same request twice.
/// </summary>
object AUTOANSWERTOGGLE_OnPush_20 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 328;
            if ( Functions.TestForTrue  ( ( IS_AUTOANSWER_FB  .Value)  ) ) 
                {__context__.SourceCodeLine = 329;
                COMPONENT . AutoAnswerEnable ( (ushort)( 0 )) ; }
            
            else 
                {__context__.SourceCodeLine = 331;
                COMPONENT . AutoAnswerEnable ( (ushort)( 1 )) ; }
            
            
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Runs on every analog change and passes the new ring count to the component unchanged. There is
/// no range check here, and the confirmed value returns through ONAUTOANSWERRINGCOUNTCHANGE.
/// </summary>
object AUTOANSWERRINGCOUNT_OnChange_21 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 336;
            COMPONENT . AutoAnswerRingCount ( (ushort) ( AUTOANSWERRINGCOUNT  .UshortValue )) ; 
            __context__.SourceCodeLine = 337;
            // Functions.Delay pauses this event thread after the value has already been sent, so
            // the pause does not hold back the component call.
            Functions.Delay ( (int) ( 30 ) ) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Chooses the SilentRingingEnable argument from IS_SILENTRINGING_FB, which ONRINGTYPECHANGE sets
/// as the inverse of the component's ring-type state.
/// </summary>
object SILENTRINGINGTOGGLE_OnPush_22 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 342;
            if ( Functions.TestForTrue  ( ( IS_SILENTRINGING_FB  .Value)  ) ) 
                {__context__.SourceCodeLine = 343;
                COMPONENT . SilentRingingEnable ( (ushort)( 1 )) ; }
            
            else 
                {__context__.SourceCodeLine = 345;
                COMPONENT . SilentRingingEnable ( (ushort)( 0 )) ; }
            
            
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// One handler serves all 16 store-keypad inputs. GetLastModifiedArrayIndex gives the 1-based
/// element that was pushed, so pushing element 4 (signal 25) calls StoreSpeeddial(4). Only the
/// index is passed, so the text stored comes from the component's own keypad state.
/// </summary>
object STOREKEYPADTEXT_AS_SPEEDDIAL_OnPush_23 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 350;
            COMPONENT . StoreSpeeddial ( (ushort)( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) )) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Recalls the slot matching the pushed element, 1 to 16, using the same index lookup as the store
/// handler.
/// </summary>
object RECALL_SPEEDDIAL_OnPush_24 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 355;
            COMPONENT . RecallSpeeddial ( (ushort)( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) )) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Stores the current NAMETEXT$ value, up to 32 characters, as the name of the pushed slot. The
/// name is read at push time, so it must be set before the button is pressed. An empty string is
/// passed as is, and if the component reports it back, ONSPEEDDIALENTRYCHANGE displays the "SPD n"
/// label.
/// </summary>
object STORENAMETEXT_TO_SPEEDDIAL_OnPush_25 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
            __context__.SourceCodeLine = 360;
            COMPONENT . StoreSpeeddialName ( (ushort)( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ), (string)( NAMETEXT__DOLLAR__.ToString() )) ; 
        
        
    
    }
    catch(System.Exception ErrorInEvent)
    { ObjectCatchHandler(ErrorInEvent); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Startup sequence. It runs once after the signal and component initializers, so COMPONENT and all
/// outputs the callbacks write already exist.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusFunctionMainStartCode();
        
        __context__.SourceCodeLine = 370;
        // Blocks until the framework finishes initialization, so the parameter values read below
        // are available.
        WaitForInitializationComplete ( ) ; 
        __context__.SourceCodeLine = 371;
        // All callbacks are attached before RegisterComponent and Configure. Any state the
        // component reports during registration or configuration therefore already has a handler
        // that updates the outputs.
        COMPONENT . OnRingingChange = new MeltaNex . IntegerCallback ( ONRINGINGCHANGE ) ; 
        __context__.SourceCodeLine = 372;
        COMPONENT . OnAutoAnswerChange = new MeltaNex . IntegerCallback ( ONAUTOANSWERCHANGE ) ; 
        __context__.SourceCodeLine = 373;
        COMPONENT . OnAutoAnswerRingCountChange = new MeltaNex . IntegerCallback ( ONAUTOANSWERRINGCOUNTCHANGE ) ; 
        __context__.SourceCodeLine = 374;
        COMPONENT . OnHookStatusChange = new MeltaNex . IntegerCallback ( ONHOOKSTATUSCHANGE ) ; 
        __context__.SourceCodeLine = 375;
        COMPONENT . OnHoldStatusChange = new MeltaNex . IntegerCallback ( ONHOLDSTATUSCHANGE ) ; 
        __context__.SourceCodeLine = 376;
        COMPONENT . OnLineStatusChange = new MeltaNex . IntegerCallback ( ONLINESTATUSCHANGE ) ; 
        __context__.SourceCodeLine = 377;
        COMPONENT . OnRingTypeChange = new MeltaNex . IntegerCallback ( ONRINGTYPECHANGE ) ; 
        __context__.SourceCodeLine = 378;
        COMPONENT . OnKeypadTextChange = new MeltaNex . StringCallback ( ONKEYPADTEXTCHANGE ) ; 
        __context__.SourceCodeLine = 379;
        COMPONENT . OnCallerIDTextChange = new MeltaNex . StringCallback ( ONCALLERIDTEXTCHANGE ) ; 
        __context__.SourceCodeLine = 380;
        // The speed-dial callback uses its own delegate type because it carries an index and two
        // strings.
        COMPONENT . OnSpeeddialEntryChange = new MeltaNex . Components . SpeedDialCallback ( ONSPEEDDIALENTRYCHANGE ) ; 
        __context__.SourceCodeLine = 382;
        // Registers with the command processor named by COMMANDPROCESSORID, then configures the
        // component with OBJECTID and LINE. Configure comes second, after registration.
        COMPONENT . RegisterComponent ( (ushort) ( COMMANDPROCESSORID  .Value )) ; 
        __context__.SourceCodeLine = 383;
        COMPONENT . Configure ( (string) ( OBJECTID.ToString() ) , (ushort) ( LINE  .Value )) ; 
        
        
    }
    catch(System.Exception ErrorInMain)
    { ObjectCatchHandler(ErrorInMain); }
    finally { ObjectFinallyHandler(); }
    return __obj__; 
    }
    
/// <summary>
/// Builds each signal object and adds it to the base class list under its index, so the framework
/// can route each physical signal to the right field. Handlers are attached only after every signal
/// exists.
/// </summary>
public override void LogosSplusInitialize()
    {
        // The NVRAM structure has no fields, so no values persist across restarts.
        _SplusNVRAM = new SplusNVRAM( this );
        
        // Each single signal is constructed with its index and added to the list under that same
        // index.
        KEY_0 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_0__DigitalInput__, this );
        m_DigitalInputList.Add( KEY_0__DigitalInput__, KEY_0 );
        
        KEY_1 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_1__DigitalInput__, this );
        m_DigitalInputList.Add( KEY_1__DigitalInput__, KEY_1 );
        
        KEY_2 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_2__DigitalInput__, this );
        m_DigitalInputList.Add( KEY_2__DigitalInput__, KEY_2 );
        
        KEY_3 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_3__DigitalInput__, this );
        m_DigitalInputList.Add( KEY_3__DigitalInput__, KEY_3 );
        
        KEY_4 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_4__DigitalInput__, this );
        m_DigitalInputList.Add( KEY_4__DigitalInput__, KEY_4 );
        
        KEY_5 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_5__DigitalInput__, this );
        m_DigitalInputList.Add( KEY_5__DigitalInput__, KEY_5 );
        
        KEY_6 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_6__DigitalInput__, this );
        m_DigitalInputList.Add( KEY_6__DigitalInput__, KEY_6 );
        
        KEY_7 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_7__DigitalInput__, this );
        m_DigitalInputList.Add( KEY_7__DigitalInput__, KEY_7 );
        
        KEY_8 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_8__DigitalInput__, this );
        m_DigitalInputList.Add( KEY_8__DigitalInput__, KEY_8 );
        
        KEY_9 = new Crestron.Logos.SplusObjects.DigitalInput( KEY_9__DigitalInput__, this );
        m_DigitalInputList.Add( KEY_9__DigitalInput__, KEY_9 );
        
        KEY_POUND = new Crestron.Logos.SplusObjects.DigitalInput( KEY_POUND__DigitalInput__, this );
        m_DigitalInputList.Add( KEY_POUND__DigitalInput__, KEY_POUND );
        
        KEY_STAR = new Crestron.Logos.SplusObjects.DigitalInput( KEY_STAR__DigitalInput__, this );
        m_DigitalInputList.Add( KEY_STAR__DigitalInput__, KEY_STAR );
        
        KEY_COMMA = new Crestron.Logos.SplusObjects.DigitalInput( KEY_COMMA__DigitalInput__, this );
        m_DigitalInputList.Add( KEY_COMMA__DigitalInput__, KEY_COMMA );
        
        BACKSPACE = new Crestron.Logos.SplusObjects.DigitalInput( BACKSPACE__DigitalInput__, this );
        m_DigitalInputList.Add( BACKSPACE__DigitalInput__, BACKSPACE );
        
        CLEAR = new Crestron.Logos.SplusObjects.DigitalInput( CLEAR__DigitalInput__, this );
        m_DigitalInputList.Add( CLEAR__DigitalInput__, CLEAR );
        
        HANGUP = new Crestron.Logos.SplusObjects.DigitalInput( HANGUP__DigitalInput__, this );
        m_DigitalInputList.Add( HANGUP__DigitalInput__, HANGUP );
        
        DIAL_PICKUP = new Crestron.Logos.SplusObjects.DigitalInput( DIAL_PICKUP__DigitalInput__, this );
        m_DigitalInputList.Add( DIAL_PICKUP__DigitalInput__, DIAL_PICKUP );
        
        REDIAL = new Crestron.Logos.SplusObjects.DigitalInput( REDIAL__DigitalInput__, this );
        m_DigitalInputList.Add( REDIAL__DigitalInput__, REDIAL );
        
        HOLD = new Crestron.Logos.SplusObjects.DigitalInput( HOLD__DigitalInput__, this );
        m_DigitalInputList.Add( HOLD__DigitalInput__, HOLD );
        
        REJECT = new Crestron.Logos.SplusObjects.DigitalInput( REJECT__DigitalInput__, this );
        m_DigitalInputList.Add( REJECT__DigitalInput__, REJECT );
        
        AUTOANSWERTOGGLE = new Crestron.Logos.SplusObjects.DigitalInput( AUTOANSWERTOGGLE__DigitalInput__, this );
        m_DigitalInputList.Add( AUTOANSWERTOGGLE__DigitalInput__, AUTOANSWERTOGGLE );
        
        SILENTRINGINGTOGGLE = new Crestron.Logos.SplusObjects.DigitalInput( SILENTRINGINGTOGGLE__DigitalInput__, this );
        m_DigitalInputList.Add( SILENTRINGINGTOGGLE__DigitalInput__, SILENTRINGINGTOGGLE );
        
        // The array is sized by the value 16, and element i+1 gets signal 22+i, so element 1 is 22
        // and element 16 is 37. The second constructor argument is the array's base index, which
        // lets the handler recover the element number.
        STOREKEYPADTEXT_AS_SPEEDDIAL = new InOutArray<DigitalInput>( DIAL_PICKUP__DigitalInput__, this );
        for( uint i = 0; i < DIAL_PICKUP__DigitalInput__; i++ )
        {
            STOREKEYPADTEXT_AS_SPEEDDIAL[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( STOREKEYPADTEXT_AS_SPEEDDIAL__DigitalInput__ + i, STOREKEYPADTEXT_AS_SPEEDDIAL__DigitalInput__, this );
            m_DigitalInputList.Add( STOREKEYPADTEXT_AS_SPEEDDIAL__DigitalInput__ + i, STOREKEYPADTEXT_AS_SPEEDDIAL[i+1] );
        }
        
        // Recall inputs: element 1 is signal 38 and element 16 is signal 53.
        RECALL_SPEEDDIAL = new InOutArray<DigitalInput>( DIAL_PICKUP__DigitalInput__, this );
        for( uint i = 0; i < DIAL_PICKUP__DigitalInput__; i++ )
        {
            RECALL_SPEEDDIAL[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( RECALL_SPEEDDIAL__DigitalInput__ + i, RECALL_SPEEDDIAL__DigitalInput__, this );
            m_DigitalInputList.Add( RECALL_SPEEDDIAL__DigitalInput__ + i, RECALL_SPEEDDIAL[i+1] );
        }
        
        // Store-name inputs: element 1 is signal 54 and element 16 is signal 69.
        STORENAMETEXT_TO_SPEEDDIAL = new InOutArray<DigitalInput>( DIAL_PICKUP__DigitalInput__, this );
        for( uint i = 0; i < DIAL_PICKUP__DigitalInput__; i++ )
        {
            STORENAMETEXT_TO_SPEEDDIAL[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( STORENAMETEXT_TO_SPEEDDIAL__DigitalInput__ + i, STORENAMETEXT_TO_SPEEDDIAL__DigitalInput__, this );
            m_DigitalInputList.Add( STORENAMETEXT_TO_SPEEDDIAL__DigitalInput__ + i, STORENAMETEXT_TO_SPEEDDIAL[i+1] );
        }
        
        IS_OFFHOOK_FB = new Crestron.Logos.SplusObjects.DigitalOutput( IS_OFFHOOK_FB__DigitalOutput__, this );
        m_DigitalOutputList.Add( IS_OFFHOOK_FB__DigitalOutput__, IS_OFFHOOK_FB );
        
        IS_RINGING_FB = new Crestron.Logos.SplusObjects.DigitalOutput( IS_RINGING_FB__DigitalOutput__, this );
        m_DigitalOutputList.Add( IS_RINGING_FB__DigitalOutput__, IS_RINGING_FB );
        
        IS_AUTOANSWER_FB = new Crestron.Logos.SplusObjects.DigitalOutput( IS_AUTOANSWER_FB__DigitalOutput__, this );
        m_DigitalOutputList.Add( IS_AUTOANSWER_FB__DigitalOutput__, IS_AUTOANSWER_FB );
        
        IS_ONHOLD_FB = new Crestron.Logos.SplusObjects.DigitalOutput( IS_ONHOLD_FB__DigitalOutput__, this );
        m_DigitalOutputList.Add( IS_ONHOLD_FB__DigitalOutput__, IS_ONHOLD_FB );
        
        LINESTATUS_FB = new Crestron.Logos.SplusObjects.DigitalOutput( LINESTATUS_FB__DigitalOutput__, this );
        m_DigitalOutputList.Add( LINESTATUS_FB__DigitalOutput__, LINESTATUS_FB );
        
        IS_SILENTRINGING_FB = new Crestron.Logos.SplusObjects.DigitalOutput( IS_SILENTRINGING_FB__DigitalOutput__, this );
        m_DigitalOutputList.Add( IS_SILENTRINGING_FB__DigitalOutput__, IS_SILENTRINGING_FB );
        
        AUTOANSWERRINGCOUNT = new Crestron.Logos.SplusObjects.AnalogInput( AUTOANSWERRINGCOUNT__AnalogSerialInput__, this );
        m_AnalogInputList.Add( AUTOANSWERRINGCOUNT__AnalogSerialInput__, AUTOANSWERRINGCOUNT );
        
        AUTOANSWERRINGCOUNT_FB = new Crestron.Logos.SplusObjects.AnalogOutput( AUTOANSWERRINGCOUNT_FB__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( AUTOANSWERRINGCOUNT_FB__AnalogSerialOutput__, AUTOANSWERRINGCOUNT_FB );
        
        // The argument 32 is the maximum length of the name text input.
        NAMETEXT__DOLLAR__ = new Crestron.Logos.SplusObjects.StringInput( NAMETEXT__DOLLAR____AnalogSerialInput__, 32, this );
        m_StringInputList.Add( NAMETEXT__DOLLAR____AnalogSerialInput__, NAMETEXT__DOLLAR__ );
        
        KEYPAD_TEXT__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( KEYPAD_TEXT__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( KEYPAD_TEXT__DOLLAR____AnalogSerialOutput__, KEYPAD_TEXT__DOLLAR__ );
        
        CALLID_TEXT__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( CALLID_TEXT__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( CALLID_TEXT__DOLLAR____AnalogSerialOutput__, CALLID_TEXT__DOLLAR__ );
        
        // Phone-number outputs: element i+1 is string output 3+i, giving 3 to 18.
        PHONENUM_SPEEDDIAL__DOLLAR__ = new InOutArray<StringOutput>( DIAL_PICKUP__DigitalInput__, this );
        for( uint i = 0; i < DIAL_PICKUP__DigitalInput__; i++ )
        {
            PHONENUM_SPEEDDIAL__DOLLAR__[i+1] = new Crestron.Logos.SplusObjects.StringOutput( PHONENUM_SPEEDDIAL__DOLLAR____AnalogSerialOutput__ + i, this );
            m_StringOutputList.Add( PHONENUM_SPEEDDIAL__DOLLAR____AnalogSerialOutput__ + i, PHONENUM_SPEEDDIAL__DOLLAR__[i+1] );
        }
        
        // Name outputs: element i+1 is string output 19+i, giving 19 to 34.
        NAME_SPEEDDIAL__DOLLAR__ = new InOutArray<StringOutput>( DIAL_PICKUP__DigitalInput__, this );
        for( uint i = 0; i < DIAL_PICKUP__DigitalInput__; i++ )
        {
            NAME_SPEEDDIAL__DOLLAR__[i+1] = new Crestron.Logos.SplusObjects.StringOutput( NAME_SPEEDDIAL__DOLLAR____AnalogSerialOutput__ + i, this );
            m_StringOutputList.Add( NAME_SPEEDDIAL__DOLLAR____AnalogSerialOutput__ + i, NAME_SPEEDDIAL__DOLLAR__[i+1] );
        }
        
        // Parameters are registered like signals, under indices 10 to 12, and read once in
        // FunctionMain.
        COMMANDPROCESSORID = new Crestron.Logos.SplusObjects.UShortParameter( COMMANDPROCESSORID__Parameter__, this );
        m_ParameterList.Add( COMMANDPROCESSORID__Parameter__, COMMANDPROCESSORID );
        
        LINE = new Crestron.Logos.SplusObjects.UShortParameter( LINE__Parameter__, this );
        m_ParameterList.Add( LINE__Parameter__, LINE );
        
        OBJECTID = new Crestron.Logos.SplusObjects.StringParameter( OBJECTID__Parameter__, this );
        m_ParameterList.Add( OBJECTID__Parameter__, OBJECTID );
        
        
        // Keys and call controls fire on push only; releases are not handled. The ring count is
        // the only input handled on every change.
        KEY_0.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_0_OnPush_0, true ) );
        KEY_1.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_1_OnPush_1, true ) );
        KEY_2.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_2_OnPush_2, true ) );
        KEY_3.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_3_OnPush_3, true ) );
        KEY_4.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_4_OnPush_4, true ) );
        KEY_5.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_5_OnPush_5, true ) );
        KEY_6.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_6_OnPush_6, true ) );
        KEY_7.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_7_OnPush_7, true ) );
        KEY_8.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_8_OnPush_8, true ) );
        KEY_9.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_9_OnPush_9, true ) );
        KEY_POUND.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_POUND_OnPush_10, true ) );
        KEY_STAR.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_STAR_OnPush_11, true ) );
        KEY_COMMA.OnDigitalPush.Add( new InputChangeHandlerWrapper( KEY_COMMA_OnPush_12, true ) );
        REJECT.OnDigitalPush.Add( new InputChangeHandlerWrapper( REJECT_OnPush_13, true ) );
        BACKSPACE.OnDigitalPush.Add( new InputChangeHandlerWrapper( BACKSPACE_OnPush_14, true ) );
        CLEAR.OnDigitalPush.Add( new InputChangeHandlerWrapper( CLEAR_OnPush_15, true ) );
        DIAL_PICKUP.OnDigitalPush.Add( new InputChangeHandlerWrapper( DIAL_PICKUP_OnPush_16, true ) );
        HANGUP.OnDigitalPush.Add( new InputChangeHandlerWrapper( HANGUP_OnPush_17, true ) );
        REDIAL.OnDigitalPush.Add( new InputChangeHandlerWrapper( REDIAL_OnPush_18, true ) );
        HOLD.OnDigitalPush.Add( new InputChangeHandlerWrapper( HOLD_OnPush_19, true ) );
        AUTOANSWERTOGGLE.OnDigitalPush.Add( new InputChangeHandlerWrapper( AUTOANSWERTOGGLE_OnPush_20, true ) );
        AUTOANSWERRINGCOUNT.OnAnalogChange.Add( new InputChangeHandlerWrapper( AUTOANSWERRINGCOUNT_OnChange_21, true ) );
        SILENTRINGINGTOGGLE.OnDigitalPush.Add( new InputChangeHandlerWrapper( SILENTRINGINGTOGGLE_OnPush_22, true ) );
        // Every element of an array gets a separate wrapper around the same handler, which tells
        // elements apart through GetLastModifiedArrayIndex.
        for( uint i = 0; i < DIAL_PICKUP__DigitalInput__; i++ )
            STOREKEYPADTEXT_AS_SPEEDDIAL[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( STOREKEYPADTEXT_AS_SPEEDDIAL_OnPush_23, true ) );
            
        for( uint i = 0; i < DIAL_PICKUP__DigitalInput__; i++ )
            RECALL_SPEEDDIAL[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( RECALL_SPEEDDIAL_OnPush_24, true ) );
            
        for( uint i = 0; i < DIAL_PICKUP__DigitalInput__; i++ )
            STORENAMETEXT_TO_SPEEDDIAL[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( STORENAMETEXT_TO_SPEEDDIAL_OnPush_25, true ) );
            
        // Builds the NVRAM attribute list before the structure is handed to the base class.
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        
    }
    
    /// <summary>
    /// Creates the component that all handlers and FunctionMain use, and gives KEYPADKEY its
    /// starting value.
    /// </summary>
    public override void LogosSimplSharpInitialize()
    {
        COMPONENT  = new MeltaNex.Components.VoIPDialerComponent();
        KEYPADKEY = (MeltaNex.Model.VoIPKeypadKeys) ( MeltaNex.Model.VoIPKeypadKeys.Key_0 ) ;
        
        
    }
    
    /// <summary>
    /// Passes the instance name, reference ID and string encoding to the SplusObject base; signal
    /// setup happens in the initializer overrides.
    /// </summary>
    public UserModuleClass_RALRAREX_BLU_VOIPDIALER_CONTROL_MODULE_V1_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    /// <summary>
    /// Empty NVRAM structure required by the base class; adding fields here would make them
    /// persistent.
    /// </summary>
    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
        public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
        
        
    }
    
    SplusNVRAM _SplusNVRAM = null;
    
    /// <summary>
    /// Wraps CEvent so callers get 1 or 0 instead of bool results.
    /// </summary>
    public class __CEvent__ : CEvent
    {
        public __CEvent__() : base() {}
        public new void Close() { base.Close(); }
        public new int Reset() { if (!base.Reset()) return 0; return 1; }
        public new int Set() { if (!base.Set()) return 0; return 1; }
        /// <summary>
        /// Returns 1 if the event was signalled within timeOutInMs milliseconds and 0 otherwise.
        /// </summary>
        public new int Wait( int timeOutInMs ) { if (!base.Wait( timeOutInMs )) return 0; return 1; }
    }
            
    /// <summary>
    /// Wraps CMutex so WaitForMutex reports success as 1 or 0.
    /// </summary>
    public class __CMutex__ : CMutex
    {
        public __CMutex__() : base() {}
        public new void Close() { base.Close(); }
        public new void ReleaseMutex() { base.ReleaseMutex(); }
        public new int WaitForMutex() { if (!base.WaitForMutex()) return 0; return 1; }
    }
    
        /// <summary>
        /// Returns 1 for a null reference and 0 otherwise, in the same integer style as the
        /// wrappers above.
        /// </summary>
        public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }
    
}

}
