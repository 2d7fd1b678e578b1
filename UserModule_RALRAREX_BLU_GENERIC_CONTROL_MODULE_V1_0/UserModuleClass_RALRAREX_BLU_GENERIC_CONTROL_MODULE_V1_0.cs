/*
 * Bridges a 32-bit signed value held by a GenericComponent to two 16-bit analog signals, in both
 * directions. A push on SETVALUE joins VALUE_HIGH and VALUE_LOW into one int and passes it to
 * COMPONENT.Set. Updates coming back through the OnUpdate callback are split into VALUE_HIGH_FB
 * and VALUE_LOW_FB. LogosSimplSharpInitialize creates the component and LogosSplusInitialize binds
 * signals and parameters to their indices. FunctionMain then attaches the callback, and registers
 * and configures the component from the four parameters.
 */
using System;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;
using MeltaNex.Components;

namespace UserModule_RALRAREX_BLU_GENERIC_CONTROL_MODULE_V1_0
{
    public class UserModuleClass_RALRAREX_BLU_GENERIC_CONTROL_MODULE_V1_0 : SplusObject
    {
        /// <summary>
        /// Digital inputs, analog inputs and analog outputs are each numbered from zero in their
        /// own list, so reusing 0 and 1 across kinds does not collide; parameters take indices 10
        /// through 13.
        /// </summary>
        private const uint SETVALUE__DigitalInput__ = 0u;
        private const uint VALUE_HIGH__AnalogSerialInput__ = 0u;
        private const uint VALUE_LOW__AnalogSerialInput__ = 1u;
        private const uint VALUE_HIGH_FB__AnalogSerialOutput__ = 0u;
        private const uint VALUE_LOW_FB__AnalogSerialOutput__ = 1u;
        private const uint COMMANDPROCESSORID__Parameter__ = 10u;
        private const uint VIRTUALDEVICE__Parameter__ = 11u;
        private const uint STATEVARIABLE__Parameter__ = 12u;
        private const uint OBJECTID__Parameter__ = 13u;

        private DigitalInput SETVALUE;
        private AnalogInput VALUE_HIGH;
        private AnalogInput VALUE_LOW;
        private AnalogOutput VALUE_HIGH_FB;
        private AnalogOutput VALUE_LOW_FB;
        private UShortParameter COMMANDPROCESSORID;
        private UShortParameter VIRTUALDEVICE;
        private UShortParameter STATEVARIABLE;
        private StringParameter OBJECTID;
        /// <summary>
        /// Created in LogosSimplSharpInitialize and used by FunctionMain, by the push handler and,
        /// through OnUpdate, by ONUPDATE.
        /// </summary>
        private GenericComponent COMPONENT;
        private SplusNVRAM _SplusNVRAM;

        /// <summary>
        /// The arithmetic shift keeps the sign, but masking with 65535 leaves each half in
        /// 0..65535: 74565 gives high 1 and low 9029, and -1 gives 65535 for both. There is no
        /// catch block, so an exception leaves this method after ObjectFinallyHandler runs.
        /// </summary>
        public void ONUPDATE(int VALUE)
        {
            try
            {
                SplusExecutionContext context = SplusSimplSharpDelegateThreadStartCode();
                context.SourceCodeLine = 125;
                VALUE_HIGH_FB.Value = (ushort)(VALUE >> 16 & 65535);
                context.SourceCodeLine = 126;
                VALUE_LOW_FB.Value = (ushort)(VALUE & 65535);
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        private object SETVALUE_OnPush_0(object __EventInfo__)
        {
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                try
                {
                    SplusExecutionContext context = SplusThreadStartCode(args);
                    int value = 0;
                    context.SourceCodeLine = 137;
                    // Reverses ONUPDATE when both inputs lie in 0..65535: high 1 with low 9029
                    // gives 65536 | 9029 = 74565, and high 65535 with low 65535 gives -65536 |
                    // 65535 = -1, so the sign comes from the top bit of VALUE_HIGH.
                    value = VALUE_HIGH.IntValue << 16 | VALUE_LOW.IntValue;
                    context.SourceCodeLine = 139;
                    COMPONENT.Set(value);
                }
                catch (Exception exception)
                {
                    // Any failure, including one from COMPONENT.Set, goes to ObjectCatchHandler
                    // instead of leaving the handler.
                    ObjectCatchHandler(exception);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            return this;
        }

        public override object FunctionMain(object __obj__)
        {
            try
            {
                try
                {
                    SplusExecutionContext context = SplusFunctionMainStartCode();
                    context.SourceCodeLine = 148;
                    // The parameters read below are used only after initialization has completed.
                    WaitForInitializationComplete();
                    context.SourceCodeLine = 149;
                    // The callback is attached before registering and configuring, so it is in
                    // place once the component is set up.
                    COMPONENT.OnUpdate = new SignedLongCallback(ONUPDATE);
                    context.SourceCodeLine = 151;
                    COMPONENT.RegisterComponent(COMMANDPROCESSORID.Value);
                    context.SourceCodeLine = 152;
                    // These values come from parameters rather than signals, so they are applied
                    // once, when FunctionMain runs.
                    COMPONENT.Configure(OBJECTID.ToString(), STATEVARIABLE.Value, VIRTUALDEVICE.Value);
                }
                catch (Exception exception)
                {
                    ObjectCatchHandler(exception);
                }
            }
            finally
            {
                ObjectFinallyHandler();
            }
            return __obj__;
        }

        public override void LogosSplusInitialize()
        {
            _SplusNVRAM = new SplusNVRAM(this);

            SETVALUE = new DigitalInput(SETVALUE__DigitalInput__, this);
            m_DigitalInputList.Add(SETVALUE__DigitalInput__, SETVALUE);

            VALUE_HIGH = new AnalogInput(VALUE_HIGH__AnalogSerialInput__, this);
            m_AnalogInputList.Add(VALUE_HIGH__AnalogSerialInput__, VALUE_HIGH);

            VALUE_LOW = new AnalogInput(VALUE_LOW__AnalogSerialInput__, this);
            m_AnalogInputList.Add(VALUE_LOW__AnalogSerialInput__, VALUE_LOW);

            VALUE_HIGH_FB = new AnalogOutput(VALUE_HIGH_FB__AnalogSerialOutput__, this);
            m_AnalogOutputList.Add(VALUE_HIGH_FB__AnalogSerialOutput__, VALUE_HIGH_FB);

            VALUE_LOW_FB = new AnalogOutput(VALUE_LOW_FB__AnalogSerialOutput__, this);
            m_AnalogOutputList.Add(VALUE_LOW_FB__AnalogSerialOutput__, VALUE_LOW_FB);

            COMMANDPROCESSORID = new UShortParameter(COMMANDPROCESSORID__Parameter__, this);
            m_ParameterList.Add(COMMANDPROCESSORID__Parameter__, COMMANDPROCESSORID);

            VIRTUALDEVICE = new UShortParameter(VIRTUALDEVICE__Parameter__, this);
            m_ParameterList.Add(VIRTUALDEVICE__Parameter__, VIRTUALDEVICE);

            STATEVARIABLE = new UShortParameter(STATEVARIABLE__Parameter__, this);
            m_ParameterList.Add(STATEVARIABLE__Parameter__, STATEVARIABLE);

            OBJECTID = new StringParameter(OBJECTID__Parameter__, this);
            m_ParameterList.Add(OBJECTID__Parameter__, OBJECTID);

            // Only a push on SETVALUE sends a value; changing VALUE_HIGH or VALUE_LOW alone sends
            // nothing, since no handlers are attached to them.
            SETVALUE.OnDigitalPush.Add(new InputChangeHandlerWrapper(new Amib.Threading.Internal.SmartThreadSPLUSGLobalEventHandler(SETVALUE_OnPush_0), true));

            // SplusNVRAM declares no fields, so the structure handed to NVRAM holds nothing of its
            // own.
            _SplusNVRAM.PopulateCustomAttributeList(true);
            NVRAM = _SplusNVRAM;
        }

        public override void LogosSimplSharpInitialize()
        {
            COMPONENT = new GenericComponent();
        }

        public UserModuleClass_RALRAREX_BLU_GENERIC_CONTROL_MODULE_V1_0(string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType)
            : base(InstanceName, ReferenceID, nEncodingType)
        {
        }

        /// <summary>
        /// Returns 1 for null and 0 otherwise, giving an integer result instead of a bool.
        /// </summary>
        public int IsNull(object obj)
        {
            return obj == null ? 1 : 0;
        }

        private static CCriticalSection g_criticalSection = new CCriticalSection();

        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
            public SplusNVRAM(SplusObject __caller__) : base(__caller__)
            {
            }
        }

        public class __CEvent__ : CEvent
        {
            public __CEvent__()
            {
            }

            public new void Close()
            {
                base.Close();
            }

            public new int Reset()
            {
                // Like Set and Wait, this maps the base bool to 1 for true and 0 for false, so
                // callers get integer results.
                return base.Reset() ? 1 : 0;
            }

            public new int Set()
            {
                return base.Set() ? 1 : 0;
            }

            public new int Wait(int timeOutInMs)
            {
                return base.Wait(timeOutInMs) ? 1 : 0;
            }
        }

        public class __CMutex__ : CMutex
        {
            public __CMutex__()
            {
            }

            public new void Close()
            {
                base.Close();
            }

            public new void ReleaseMutex()
            {
                base.ReleaseMutex();
            }

            public new int WaitForMutex()
            {
                // Returns 1 when the base call returns true, otherwise 0.
                return base.WaitForMutex() ? 1 : 0;
            }
        }
    }
}
