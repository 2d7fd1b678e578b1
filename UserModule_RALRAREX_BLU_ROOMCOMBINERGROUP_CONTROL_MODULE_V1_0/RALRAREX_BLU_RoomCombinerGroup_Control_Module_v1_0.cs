/*
 * Links a control module's signals to a RoomCombinerComponent for assigning and clearing a group.
 * LogosSimplSharpInitialize creates the component, and LogosSplusInitialize binds the inputs,
 * output and parameters and attaches the push handlers. FunctionMain then hooks the component's
 * OnUpdate callback, registers the component and configures it. A push on ASSIGNGROUP sends the
 * current GROUPVALUE to the component, and a push on UNASSIGNGROUP sends 0. Values the component
 * reports back arrive through ONUPDATE and are copied to ACTUALGROUP.
 */
using System;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;
using Amib.Threading;
using MeltaNex.Components;
namespace UserModule_RALRAREX_BLU_ROOMCOMBINERGROUP_CONTROL_MODULE_V1_0
{
    public class UserModuleClass_RALRAREX_BLU_ROOMCOMBINERGROUP_CONTROL_MODULE_V1_0 : SplusObject
    {
        /// <summary>
        /// Static, so this one lock object is shared by every instance of the module class.
        /// </summary>
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        /// <summary>
        /// Declares no fields, but LogosSplusInitialize still creates it and assigns it to NVRAM.
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ){}
        }
        
    /// <summary>
    /// Converts each bool result of CEvent into 1 or 0, so callers get integer truth values.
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
    /// Like __CEvent__, turns the bool from WaitForMutex into 1 or 0.
    /// </summary>
    public class __CMutex__ : CMutex
    {
        public __CMutex__() {}
        public new void Close() { base.Close(); }
        public new void ReleaseMutex() { base.ReleaseMutex(); }
        public new int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }


    }
        /// <summary>
        /// Gives 1 for a null reference and 0 for anything else.
        /// </summary>
        public int IsNull( object obj )
        {
            return (obj == null) ? 1 : 0;
        }
        
        /// <summary>
        /// Assigned to COMPONENT.OnUpdate in FunctionMain, so the component calls it rather than a
        /// signal event. It copies the reported value straight to the ACTUALGROUP output. It has no
        /// catch block, so an exception goes back to the caller after ObjectFinallyHandler runs.
        /// </summary>
        public void ONUPDATE ( ushort VALUE ) 
            { 
            try
            {
                SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
                
                __context__.SourceCodeLine = 118;
                ACTUALGROUP  .Value = (ushort) (VALUE) ; 
            }
            finally
            {
                ObjectFinallyHandler();
            }
            }
            
        /// <summary>
        /// GROUPVALUE is read at the moment of the push. For example, if GROUPVALUE holds 3 when
        /// ASSIGNGROUP is pushed, Set(3) is called, so the analog value must be in place before the
        /// pulse.
        /// </summary>
        private object ASSIGNGROUP_OnPush_0( Object __EventInfo__ )
        {
            try
            {
                SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 127;
                COMPONENT . Set (  (ushort) ( GROUPVALUE  .UshortValue )  ) ; 
                
            }
            catch(Exception ObjectCatchHandlerException)
            {
                ObjectCatchHandler(ObjectCatchHandlerException);
            }
            finally
            {
                ObjectFinallyHandler( __EventInfo__ );
            }
            return this;
            
        }
        
    
    /// <summary>
    /// Always sends 0 to Set, whatever GROUPVALUE holds.
    /// </summary>
    private object UNASSIGNGROUP_OnPush_1( Object __EventInfo__ )
    {
        try
        {
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            __context__.SourceCodeLine = 132;
            COMPONENT . Set (  (ushort) ( 0 )  ) ; 
            
        }
        catch(Exception ObjectCatchHandlerException)
        {
            ObjectCatchHandler(ObjectCatchHandlerException);
        }
        finally
        {
            ObjectFinallyHandler( __EventInfo__ );
        }
        return this;
        
    }
    
/// <summary>
/// The component must already exist, because LogosSimplSharpInitialize creates it.
/// </summary>
public override object FunctionMain (  object __obj__ ) 
    { 
    try
    {
        SplusExecutionContext __context__ = SplusFunctionMainStartCode();
        __context__.SourceCodeLine = 142;
        // Parameter values are read only after this wait returns.
        WaitForInitializationComplete ( ) ; 
        __context__.SourceCodeLine = 143;
        // Set before RegisterComponent and Configure, so any update the component raises from that
        // point on reaches ONUPDATE.
        COMPONENT.OnUpdate = ONUPDATE; 
        __context__.SourceCodeLine = 145;
        COMPONENT . RegisterComponent (  (ushort) ( COMMANDPROCESSORID  .Value )  ) ; 
        __context__.SourceCodeLine = 146;
        // A_VALUE is passed as a number and OBJECTID as text.
        COMPONENT . Configure (  (ushort) ( A_VALUE  .Value ), OBJECTID .ToString() ) ; 
        
        
        
    }
    catch(Exception ObjectCatchHandlerException)
    {
        ObjectCatchHandler(ObjectCatchHandlerException);
    }
    finally
    {
        ObjectFinallyHandler();
        }
    return __obj__;
    }
    
    public override void LogosSplusInitialize()
    {
        _SplusNVRAM = new SplusNVRAM( this );
        
        // Each signal is built with its index constant and added to its type's list under that
        // same index as the key.
        ASSIGNGROUP = new Crestron.Logos.SplusObjects.DigitalInput( ASSIGNGROUP__DigitalInput__, this );
        m_DigitalInputList.Add( ASSIGNGROUP__DigitalInput__, ASSIGNGROUP );
        
        UNASSIGNGROUP = new Crestron.Logos.SplusObjects.DigitalInput( UNASSIGNGROUP__DigitalInput__, this );
        m_DigitalInputList.Add( UNASSIGNGROUP__DigitalInput__, UNASSIGNGROUP );
        
        GROUPVALUE = new Crestron.Logos.SplusObjects.AnalogInput( GROUPVALUE__AnalogSerialInput__, this );
        m_AnalogInputList.Add( GROUPVALUE__AnalogSerialInput__, GROUPVALUE );
        
        ACTUALGROUP = new Crestron.Logos.SplusObjects.AnalogOutput( ACTUALGROUP__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( ACTUALGROUP__AnalogSerialOutput__, ACTUALGROUP );
        
        COMMANDPROCESSORID = new Crestron.Logos.SplusObjects.UShortParameter( COMMANDPROCESSORID__Parameter__, this );
        m_ParameterList.Add( COMMANDPROCESSORID__Parameter__, COMMANDPROCESSORID );
        
        A_VALUE = new Crestron.Logos.SplusObjects.UShortParameter( A_VALUE__Parameter__, this );
        m_ParameterList.Add( A_VALUE__Parameter__, A_VALUE );
        
        OBJECTID = new Crestron.Logos.SplusObjects.StringParameter( OBJECTID__Parameter__, this );
        m_ParameterList.Add( OBJECTID__Parameter__, OBJECTID );
        
        
        // Both handlers respond only to a push (rising edge) and not to a release.
        ASSIGNGROUP.OnDigitalPush.Add( new InputChangeHandlerWrapper( ASSIGNGROUP_OnPush_0, true ) );
        UNASSIGNGROUP.OnDigitalPush.Add( new InputChangeHandlerWrapper( UNASSIGNGROUP_OnPush_1, true ) );
        _SplusNVRAM.PopulateCustomAttributeList( true );
        NVRAM = _SplusNVRAM;
        
    }
    
    public UserModuleClass_RALRAREX_BLU_ROOMCOMBINERGROUP_CONTROL_MODULE_V1_0 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    /// <summary>
    /// Digital, analog input and analog output indices each start at 0, while the parameters use 10
    /// to 12.
    /// </summary>
    const uint ASSIGNGROUP__DigitalInput__ = 0;
    const uint UNASSIGNGROUP__DigitalInput__ = 1;
    const uint GROUPVALUE__AnalogSerialInput__ = 0;
    const uint ACTUALGROUP__AnalogSerialOutput__ = 0;
    const uint COMMANDPROCESSORID__Parameter__ = 10;
    const uint A_VALUE__Parameter__ = 11;
    const uint OBJECTID__Parameter__ = 12;
    
    DigitalInput ASSIGNGROUP;
    DigitalInput UNASSIGNGROUP;
    AnalogInput GROUPVALUE;
    AnalogOutput ACTUALGROUP;
    UShortParameter COMMANDPROCESSORID;
    UShortParameter A_VALUE;
    StringParameter OBJECTID;
    /// <summary>
    /// Stays null until LogosSimplSharpInitialize assigns it.
    /// </summary>
    RoomCombinerComponent COMPONENT;
    
    
    /// <summary>
    /// Creates the component before FunctionMain uses it or sets its callback.
    /// </summary>
    public override void LogosSimplSharpInitialize()
    {
        
        
        COMPONENT  = new RoomCombinerComponent();
        
        
    }
    
    /// <summary>
    /// Assigned in LogosSplusInitialize and then exposed through NVRAM.
    /// </summary>
    SplusNVRAM _SplusNVRAM = null;
}
}
