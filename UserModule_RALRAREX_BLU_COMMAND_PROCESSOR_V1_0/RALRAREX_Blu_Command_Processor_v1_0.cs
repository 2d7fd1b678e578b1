/*
 * Links a SIMPL program's digital inputs and setup parameters to a MeltaNex RALRAREXComm object,
 * and shows two of that object's state flags on digital outputs. LogosSimplSharpInitialize creates
 * MYCOMM, and LogosSplusInitialize builds the signal and parameter objects and attaches the push
 * and release handlers. After initialization completes, FunctionMain hands MYCOMM three callbacks,
 * pauses, configures it with the processor ID and node address, and connects if CONNECT is already
 * high. Later CONNECT, DISCONNECT and INITIALIZE edges are forwarded to MYCOMM, which reports back
 * through SENDDEBUG, ONINITIALIZECHANGE and ONCOMMUNICATINGCHANGE.
 */
using System;
using Crestron.Logos.SplusObjects;
using Crestron.Logos.SplusLibrary;
using Crestron.SimplSharp;
using Amib.Threading;
using MeltaNex;

namespace UserModule_RALRAREX_BLU_COMMAND_PROCESSOR_V1_0
{
    public class UserModuleClass_RALRAREX_BLU_COMMAND_PROCESSOR_V1_0 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        
        /// <summary>
        /// Each index is passed to its signal's constructor and used as that signal's key when it
        /// is added to its input, output or parameter list in LogosSplusInitialize.
        /// </summary>
        const uint CONNECT__DigitalInput__ = 0;
        const uint DISCONNECT__DigitalInput__ = 1;
        const uint INITIALIZE__DigitalInput__ = 2;
        const uint DEBUG__DigitalInput__ = 3;
        const uint IS_COMMUNICATING__DigitalOutput__ = 0;
        const uint IS_INITIALIZED__DigitalOutput__ = 1;
        const uint COMMANDPROCESSORID__Parameter__ = 10;
        const uint NODEADDRESS__Parameter__ = 11;
        const uint IPPORT__Parameter__ = 12;
        const uint IPADDRESS__Parameter__ = 13;
        Crestron.Logos.SplusObjects.DigitalInput CONNECT;
        Crestron.Logos.SplusObjects.DigitalInput DISCONNECT;
        Crestron.Logos.SplusObjects.DigitalInput INITIALIZE;
        Crestron.Logos.SplusObjects.DigitalInput DEBUG;
        Crestron.Logos.SplusObjects.DigitalOutput IS_COMMUNICATING;
        Crestron.Logos.SplusObjects.DigitalOutput IS_INITIALIZED;
        UShortParameter COMMANDPROCESSORID;
        UShortParameter NODEADDRESS;
        UShortParameter IPPORT;
        StringParameter IPADDRESS;
        /// <summary>
        /// Set only in LogosSimplSharpInitialize, and every handler and FunctionMain call through
        /// it with no null check.
        /// </summary>
        RALRAREXComm MYCOMM;
        
        /// <summary>
        /// MYCOMM calls this through its SendDebug callback, which FunctionMain assigns. Output
        /// appears only while DEBUG is high, so dropping DEBUG silences tracing without unhooking
        /// the callback. Passing MSG as an argument to "{0}" keeps braces in the message from being
        /// read as format placeholders.
        /// </summary>
        public void SENDDEBUG( SimplSharpString MSG )
            {
            try
            {
            // Callbacks from the library start with this context call, and the finally block pairs
            // it with ObjectFinallyHandler.
            SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
            __context__.SourceCodeLine = 129;
            if ( Functions.TestForTrue  ( ( DEBUG .Value)  ) ) 
                { 
                __context__.SourceCodeLine = 130;
                Trace( "{0}", MSG ) ; 
                } 
            
            
            }
            finally
            { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Called through MYCOMM.OnInitializeChange. STATE is copied to IS_INITIALIZED with no checks,
    /// so the output follows whatever MYCOMM reports.
    /// </summary>
    public void ONINITIALIZECHANGE ( ushort STATE )
        {
        try
        {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        __context__.SourceCodeLine = 135;
        IS_INITIALIZED  .Value = (ushort) ( STATE ) ; 
        
        
        }
        finally
        { ObjectFinallyHandler(); }
        
    }
    

/// <summary>
/// Called through MYCOMM.OnCommunicatingChange. STATE is copied to IS_COMMUNICATING in the same
/// way, so that output mirrors MYCOMM's reported link state.
/// </summary>
public void ONCOMMUNICATINGCHANGE ( ushort STATE )
    {
    try
    {
    SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
    __context__.SourceCodeLine = 140;
    IS_COMMUNICATING  .Value = (ushort) ( STATE ) ; 
    
    
    }
    finally
    { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Together with the release handler below, a rising INITIALIZE edge becomes Initialize(1) and a
/// falling edge becomes Initialize(0).
/// </summary>
private object INITIALIZE_OnPush_0 ( Object __EventInfo__ )
    
    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
    __context__.SourceCodeLine = 149;
    MYCOMM . Initialize ( (ushort) ( 1 ) ) ; 
    
    
    }
    catch(Exception ObjectCatchHandlerException)
    {
    // Exceptions thrown by MYCOMM go to ObjectCatchHandler and do not escape to the signal
    // dispatcher, and the finally block still runs.
    ObjectCatchHandler(ObjectCatchHandlerException);
    }
    finally
    { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// Mirror of the push handler. Because it also fires on release, releasing INITIALIZE is passed to
/// MYCOMM as an explicit 0.
/// </summary>
private object INITIALIZE_OnRelease_1 ( Object __EventInfo__ )
    
    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
    SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
    __context__.SourceCodeLine = 153;
    MYCOMM . Initialize ( (ushort) ( 0 ) ) ; 
    
    
    }
    catch(Exception ObjectCatchHandlerException)
    {
    ObjectCatchHandler(ObjectCatchHandlerException);
    }
    finally
    { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}

/// <summary>
/// IPADDRESS and IPPORT are read at the moment of each push, and every push issues a new Connect
/// call.
/// </summary>
private object CONNECT_OnPush_2 ( Object __EventInfo__ )

{
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 158;
        MYCOMM.Connect(IPADDRESS.ToString(), IPPORT.Value);
    }
    catch (Exception ObjectCatchHandlerException)
    {
        ObjectCatchHandler(ObjectCatchHandlerException);
    }
    finally
    {
        ObjectFinallyHandler(__SignalEventArg__);
    }
    return this;
}

/// <summary>
/// Acts only on the push; releasing DISCONNECT has no handler.
/// </summary>
private object DISCONNECT_OnPush_3 ( Object __EventInfo__ )

{
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        __context__.SourceCodeLine = 163;
        MYCOMM.Disconnect();
    }
    catch (Exception ObjectCatchHandlerException)
    {
        ObjectCatchHandler(ObjectCatchHandlerException);
    }
    finally
    {
        ObjectFinallyHandler(__SignalEventArg__);
    }
    return this;
}

/// <summary>
/// The order matters. The callbacks are assigned before Configure and Connect, so state changes
/// MYCOMM reports during those calls already reach the debug trace and the two outputs.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
    try
    {
    SplusExecutionContext __context__ = SplusFunctionMainStartCode();
    __context__.SourceCodeLine = 173;
    // Blocks until the module's signals and parameters are ready, because everything below reads
    // them.
    WaitForInitializationComplete ( ) ; 
    __context__.SourceCodeLine = 175;
    MYCOMM . SendDebug = new MeltaNex.StringCallback( SENDDEBUG ) ; 
    __context__.SourceCodeLine = 176;
    MYCOMM . OnInitializeChange = new MeltaNex.IntegerCallback( ONINITIALIZECHANGE ) ; 
    __context__.SourceCodeLine = 177;
    MYCOMM . OnCommunicatingChange = new MeltaNex.IntegerCallback( ONCOMMUNICATINGCHANGE ) ; 
    __context__.SourceCodeLine = 180;
    // Pauses after the callbacks are wired and before MYCOMM is configured.
    Functions.Delay (  (int) ( 500 ) ) ; 
    __context__.SourceCodeLine = 182;
    // Both parameters are cast to ushort and passed to MYCOMM once at startup.
    MYCOMM . Configure ( (ushort)( COMMANDPROCESSORID .Value), (ushort)( NODEADDRESS.Value) ) ; 
    __context__.SourceCodeLine = 184;
    // Checks CONNECT's current level, so a CONNECT input that is already high when this runs still
    // leads to a connection after Configure.
    if ( Functions.TestForTrue  ( ( CONNECT .Value)  ) ) 
        { 
        __context__.SourceCodeLine = 185;
        // IPPORT is a ushort, so the port is always 0 to 65535.
        MYCOMM . Connect ( (string)( IPADDRESS.ToString() ), (ushort)( IPPORT.Value) ) ; 
        } 
    
    
    }
    catch(Exception ObjectCatchHandlerException)
    {
    ObjectCatchHandler(ObjectCatchHandlerException);
    }
    finally
    { ObjectFinallyHandler(); }
    return __obj__;
    }
    
/// <summary>
/// Builds every input, output and parameter object, registers each under its index constant, then
/// attaches the four edge handlers. The handlers exist only once this method has run.
/// </summary>
public override void LogosSplusInitialize()
    {
    SocketInfo __socketinfo__ = new SocketInfo( 1, this );
    InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
    _SplusNVRAM = new SplusNVRAM( this );
    
    CONNECT = new Crestron.Logos.SplusObjects.DigitalInput( CONNECT__DigitalInput__, this );
    m_DigitalInputList.Add( CONNECT__DigitalInput__, CONNECT );
    
    DISCONNECT = new Crestron.Logos.SplusObjects.DigitalInput( DISCONNECT__DigitalInput__, this );
    m_DigitalInputList.Add( DISCONNECT__DigitalInput__, DISCONNECT );
    
    INITIALIZE = new Crestron.Logos.SplusObjects.DigitalInput( INITIALIZE__DigitalInput__, this );
    m_DigitalInputList.Add( INITIALIZE__DigitalInput__, INITIALIZE );
    
    DEBUG = new Crestron.Logos.SplusObjects.DigitalInput( DEBUG__DigitalInput__, this );
    m_DigitalInputList.Add( DEBUG__DigitalInput__, DEBUG );
    
    IS_COMMUNICATING = new Crestron.Logos.SplusObjects.DigitalOutput( IS_COMMUNICATING__DigitalOutput__, this );
    m_DigitalOutputList.Add( IS_COMMUNICATING__DigitalOutput__, IS_COMMUNICATING );
    
    IS_INITIALIZED = new Crestron.Logos.SplusObjects.DigitalOutput( IS_INITIALIZED__DigitalOutput__, this );
    m_DigitalOutputList.Add( IS_INITIALIZED__DigitalOutput__, IS_INITIALIZED );
    
    COMMANDPROCESSORID = new UShortParameter( COMMANDPROCESSORID__Parameter__, this );
    m_ParameterList.Add( COMMANDPROCESSORID__Parameter__, COMMANDPROCESSORID );
    
    NODEADDRESS = new UShortParameter( NODEADDRESS__Parameter__, this );
    m_ParameterList.Add( NODEADDRESS__Parameter__, NODEADDRESS );
    
    IPPORT = new UShortParameter( IPPORT__Parameter__, this );
    m_ParameterList.Add( IPPORT__Parameter__, IPPORT );
    
    IPADDRESS = new StringParameter( IPADDRESS__Parameter__, this );
    m_ParameterList.Add( IPADDRESS__Parameter__, IPADDRESS );
    
    
    // INITIALIZE is the only input with both push and release handlers, and CONNECT and DISCONNECT
    // react only to pushes.
    INITIALIZE.OnDigitalPush.Add( new InputChangeHandlerWrapper( INITIALIZE_OnPush_0, false ) );
    INITIALIZE.OnDigitalRelease.Add( new InputChangeHandlerWrapper( INITIALIZE_OnRelease_1, false ) );
    CONNECT.OnDigitalPush.Add( new InputChangeHandlerWrapper( CONNECT_OnPush_2, false ) );
    DISCONNECT.OnDigitalPush.Add( new InputChangeHandlerWrapper( DISCONNECT_OnPush_3, false ) );
    
    // The NVRAM structure declares no fields, so this module keeps no nonvolatile values.
    _SplusNVRAM.PopulateCustomAttributeList( true );
    
    NVRAM = _SplusNVRAM;
    
    }
    
    /// <summary>
    /// Creates the single MYCOMM instance that FunctionMain and all the handlers use.
    /// </summary>
    public override void LogosSimplSharpInitialize()
    {
    MYCOMM  = new MeltaNex.RALRAREXComm();
    
    }
    
    public UserModuleClass_RALRAREX_BLU_COMMAND_PROCESSOR_V1_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    
    
    SplusNVRAM _SplusNVRAM = null;
    
    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
        public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
        
        
    }
    /// <summary>
    /// Returns 1 for null and 0 otherwise, giving an integer result in place of a bool.
    /// </summary>
    public int IsNull(object obj){ return (obj == null) ? 1 : 0; }
    
    /// <summary>
    /// Wraps CEvent so Reset, Set and Wait return 1 or 0 in place of a bool. Wait returns 1 if the
    /// event is signalled within timeOutInMs.
    /// </summary>
    public class __CEvent__ : CEvent
    {
        public __CEvent__() {}
        public new void Close() { base.Close(); }
        public new int Reset() { return base.Reset() ? 1 : 0; }
        public new int Set() { return base.Set() ? 1 : 0; }
        public new int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
    }
    /// <summary>
    /// Wraps CMutex in the same way, with WaitForMutex giving 1 on success and 0 otherwise.
    /// </summary>
    public class __CMutex__ : CMutex
    {
        public __CMutex__() {}
        public new void Close() { base.Close(); }
        public new void ReleaseMutex() { base.ReleaseMutex(); }
        public new int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
    }
}

}
