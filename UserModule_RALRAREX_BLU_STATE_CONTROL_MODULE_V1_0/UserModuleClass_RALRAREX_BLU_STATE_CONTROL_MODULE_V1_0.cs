/*
 * Connects three push inputs and one digital output of a SIMPL+ module to a state component object
 * held in COMPONENT. LogosSimplSharpInitialize creates the component, and LogosSplusInitialize
 * builds the signals and parameters and attaches the push handlers. FunctionMain then waits for
 * system initialization, installs ONUPDATE as the component's update callback, and registers and
 * configures the component from the parameter values. Afterwards a push on STATEON, STATEOFF or
 * STATETOGGLE calls On, Off or Toggle on the component, and any value the component hands to
 * ONUPDATE is written to ACTUALSTATE.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusObjects;

namespace UserModule_RALRAREX_BLU_STATE_CONTROL_MODULE_V1_0
{
    public class UserModuleClass_RALRAREX_BLU_STATE_CONTROL_MODULE_V1_0 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        /// <summary>
        /// Each index constant is used twice: once to construct its signal or parameter, and once
        /// as that object's key in the matching list. Inputs use 0 to 2, the output uses 0 and the
        /// parameters use 10 to 14, so each list has unique keys.
        /// </summary>
        private const uint STATEON__DigitalInput__ = 0;
        private const uint STATEOFF__DigitalInput__ = 1;
        private const uint STATETOGGLE__DigitalInput__ = 2;
        private const uint ACTUALSTATE__DigitalOutput__ = 0;
        private const uint COMMANDPROCESSORID__Parameter__ = 10;
        private const uint CONTROLTYPE__Parameter__ = 11;
        private const uint A_VALUE__Parameter__ = 12;
        private const uint B_VALUE__Parameter__ = 13;
        private const uint OBJECTID__Parameter__ = 14;
        
        Crestron.Logos.SplusObjects.DigitalInput STATEON;
        Crestron.Logos.SplusObjects.DigitalInput STATEOFF;
        Crestron.Logos.SplusObjects.DigitalInput STATETOGGLE;
        Crestron.Logos.SplusObjects.DigitalOutput ACTUALSTATE;
        Crestron.Logos.SplusObjects.UShortParameter COMMANDPROCESSORID;
        Crestron.Logos.SplusObjects.UShortParameter CONTROLTYPE;
        Crestron.Logos.SplusObjects.UShortParameter A_VALUE;
        Crestron.Logos.SplusObjects.UShortParameter B_VALUE;
        Crestron.Logos.SplusObjects.StringParameter OBJECTID;
        /// <summary>
        /// Null until LogosSimplSharpInitialize runs. The push handlers and FunctionMain
        /// dereference it without a check.
        /// </summary>
        MeltaNex.Components.StateComponent COMPONENT;
        SplusNVRAM _SplusNVRAM;

        /// <summary>
        /// FunctionMain installs this as COMPONENT.OnUpdate, so it runs when the component calls
        /// back rather than on a signal event. That is why it starts with the delegate-thread start
        /// code and takes no event argument. It has no catch block, so an exception goes back to
        /// the component after the finally handler runs.
        /// </summary>
        public void ONUPDATE(ushort STATE)
        {
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                
                __context__.SourceCodeLine = 125;
                // Copies the component's value straight to the output: a STATE of 1 drives
                // ACTUALSTATE high and 0 drives it low.
                ACTUALSTATE  .Value = (ushort) ( STATE ) ; 
                
                
            }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Fires on each rising edge of STATEON. The event argument is passed to the thread start code
    /// and the finally handler so both work on the signal that triggered it.
    /// </summary>
    object STATEON_OnPush_0 ( Object __SignalEventArg__ ) 
        { 
            SignalEventArgs __eInfo__ = (SignalEventArgs) __SignalEventArg__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__);
                
                
                __context__.SourceCodeLine = 134;
                COMPONENT . On ( ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__SignalEventArg__); }
            return this; // required for delegates
        }
        
    /// <summary>
    /// Same pattern as the STATEON handler, but calls Off.
    /// </summary>
    object STATEOFF_OnPush_1 ( Object __SignalEventArg__ ) 
        { 
            SignalEventArgs __eInfo__ = (SignalEventArgs) __SignalEventArg__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__);
                
                
                __context__.SourceCodeLine = 139;
                COMPONENT . Off ( ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__SignalEventArg__); }
            return this; // required for delegates
        }
        
    /// <summary>
    /// Same pattern as the STATEON handler. Toggle is sent to the component, so the new state comes
    /// back only through ONUPDATE and not from this module.
    /// </summary>
    object STATETOGGLE_OnPush_2 ( Object __SignalEventArg__ ) 
        { 
            SignalEventArgs __eInfo__ = (SignalEventArgs) __SignalEventArg__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__);
                
                
                __context__.SourceCodeLine = 144;
                COMPONENT . Toggle ( ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__SignalEventArg__); }
            return this; // required for delegates
        }
        
    /// <summary>
    /// The steps run in a fixed order. Parameters are read only after the wait. The callback is
    /// installed before RegisterComponent and Configure, so an update raised during either call
    /// already reaches ACTUALSTATE.
    /// </summary>
    public override object FunctionMain (  object __obj__ ) 
        { 
            try
            {
                SplusExecutionContext __context__ = SplusFunctionMainStartCode();
                
                __context__.SourceCodeLine = 154;
                WaitForInitializationComplete ( ) ; 
                __context__.SourceCodeLine = 155;
                COMPONENT . OnUpdate = ONUPDATE; 
                __context__.SourceCodeLine = 157;
                COMPONENT . RegisterComponent ( COMMANDPROCESSORID  .Value ) ; 
                __context__.SourceCodeLine = 158;
                // The parameter values are already ushort, so the casts do not change them.
                // OBJECTID.ToString() passes the text of the string parameter.
                COMPONENT . Configure ( (ushort)( CONTROLTYPE  .Value ) , (ushort)( A_VALUE  .Value ) , (ushort)( B_VALUE  .Value ) , (string)( OBJECTID .ToString() ) ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler();}
            return __obj__; 
            
        }
        
    /// <summary>
    /// Runs before FunctionMain. It creates every input, output and parameter and attaches the
    /// three push handlers, so pushes before FunctionMain finishes reach a component that is not
    /// yet registered or configured.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        _SplusNVRAM = new SplusNVRAM( this );
        
        STATEON  = new Crestron.Logos.SplusObjects.DigitalInput( STATEON__DigitalInput__, this );
        m_DigitalInputList.Add( STATEON__DigitalInput__, STATEON );
        
        STATEOFF  = new Crestron.Logos.SplusObjects.DigitalInput( STATEOFF__DigitalInput__, this );
        m_DigitalInputList.Add( STATEOFF__DigitalInput__, STATEOFF );
        
        STATETOGGLE  = new Crestron.Logos.SplusObjects.DigitalInput( STATETOGGLE__DigitalInput__, this );
        m_DigitalInputList.Add( STATETOGGLE__DigitalInput__, STATETOGGLE );
        
        ACTUALSTATE  = new Crestron.Logos.SplusObjects.DigitalOutput( ACTUALSTATE__DigitalOutput__, this );
        m_DigitalOutputList.Add( ACTUALSTATE__DigitalOutput__, ACTUALSTATE );
        
        COMMANDPROCESSORID  = new Crestron.Logos.SplusObjects.UShortParameter( COMMANDPROCESSORID__Parameter__, this );
        m_ParameterList.Add( COMMANDPROCESSORID__Parameter__, COMMANDPROCESSORID );
        
        CONTROLTYPE  = new Crestron.Logos.SplusObjects.UShortParameter( CONTROLTYPE__Parameter__, this );
        m_ParameterList.Add( CONTROLTYPE__Parameter__, CONTROLTYPE );
        
        A_VALUE  = new Crestron.Logos.SplusObjects.UShortParameter( A_VALUE__Parameter__, this );
        m_ParameterList.Add( A_VALUE__Parameter__, A_VALUE );
        
        B_VALUE  = new Crestron.Logos.SplusObjects.UShortParameter( B_VALUE__Parameter__, this );
        m_ParameterList.Add( B_VALUE__Parameter__, B_VALUE );
        
        OBJECTID  = new Crestron.Logos.SplusObjects.StringParameter( OBJECTID__Parameter__, this );
        m_ParameterList.Add( OBJECTID__Parameter__, OBJECTID );
        
        
        STATEON.OnDigitalPush.Add( new InputChangeHandlerWrapper( STATEON_OnPush_0, true ) );
        STATEOFF.OnDigitalPush.Add( new InputChangeHandlerWrapper( STATEOFF_OnPush_1, true ) );
        STATETOGGLE.OnDigitalPush.Add( new InputChangeHandlerWrapper( STATETOGGLE_OnPush_2, true ) );
        
        // SplusNVRAM declares no fields, so the attribute list it builds holds no persistent
        // values.
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        
    }
    
    /// <summary>
    /// Creates the single component instance that every handler and FunctionMain share.
    /// </summary>
    public override void LogosSimplSharpInitialize()
    {
        COMPONENT = new MeltaNex.Components.StateComponent();
        
    }
    
    public UserModuleClass_RALRAREX_BLU_STATE_CONTROL_MODULE_V1_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    /// <summary>
    /// Returns 1 for null and 0 otherwise, giving SIMPL+-style integer truth values.
    /// </summary>
    public int IsNull(object obj)
    {
        if (obj == null) 
            return 1;
        else
            return 0;
    }
    
    /// <summary>
    /// Wraps CEvent so that each boolean result from Reset, Set and Wait comes back as 1 or 0.
    /// </summary>
    public class __CEvent__ : CEvent
    {
        public __CEvent__() {}
        public  void Close() { base.Close(); }
        public  int Reset() { return (base.Reset() ? 1 : 0); }
        public  int Set() { return (base.Set() ? 1 : 0); }
        public  int Wait( int timeOutInMs ) { return (base.Wait( timeOutInMs ) ? 1 : 0); }
    }
    
    /// <summary>
    /// Wraps CMutex so that WaitForMutex returns 1 or 0 instead of a boolean.
    /// </summary>
    public class __CMutex__ : CMutex
    {
        public __CMutex__() {}
        public void Close() { base.Close(); }
        public void ReleaseMutex() { base.ReleaseMutex(); }
        public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
    }
    
    /// <summary>
    /// This structure is empty, so no variables survive a restart.
    /// </summary>
    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
        public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
        
    }
    
    
}
}
