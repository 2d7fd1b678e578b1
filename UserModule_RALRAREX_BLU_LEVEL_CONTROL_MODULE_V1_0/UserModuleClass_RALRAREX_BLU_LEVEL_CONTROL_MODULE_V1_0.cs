/*
 * Connects a SIMPL+ module's digital and analog signals to a LevelComponent and reports the
 * component's feedback back out as analog values. LogosSplusInitialize builds the signal and
 * parameter objects and attaches the push, release and change handlers. LogosSimplSharpInitialize
 * creates COMPONENT. FunctionMain waits for initialization, hooks ONUPDATE as the component's
 * feedback callback, then registers and configures the component from the module parameters. After
 * that, the raise, lower and set inputs become calls on COMPONENT, and each feedback call writes
 * the level and bargraph values to the two analog outputs.
 */
using System;
using Amib.Threading.Internal;
using Crestron.SimplSharp;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using MeltaNex.Components;

namespace UserModule_RALRAREX_BLU_LEVEL_CONTROL_MODULE_V1_0
{
    /// <summary>
    /// The framework looks up signals by index in per-kind lists, so the index constants below only
    /// need to be unique within their own kind.
    /// </summary>
    public class UserModuleClass_RALRAREX_BLU_LEVEL_CONTROL_MODULE_V1_0 : SplusObject
    {
        /*******************************************************************************************
          DIGITAL, ANALOG and SERIAL INPUTS and OUTPUTS
        *******************************************************************************************/
        // Digital
        private const uint RAISELEVEL__DigitalInput__ = 0u;
        /// <summary>
        /// Digital inputs use indexes 0 to 2, in the order they appear on the module.
        /// </summary>
        private const uint LOWERLEVEL__DigitalInput__ = 1u;
        private const uint SET_NEWLEVEL__DigitalInput__ = 2u;
        // Analog
        private const uint NEWLEVEL__AnalogSerialInput__ = 0u;
        /// <summary>
        /// Output index 0 does not clash with analog input index 0 because outputs are added to
        /// m_AnalogOutputList, not m_AnalogInputList.
        /// </summary>
        private const uint ACTUALLEVEL__AnalogSerialOutput__ = 0u;
        private const uint GAUGE__AnalogSerialOutput__ = 1u;

        /*******************************************************************************************
          Parameters
        *******************************************************************************************/
        private const uint COMMANDPROCESSORID__Parameter__ = 10u;
        /// <summary>
        /// Parameter indexes run from 10 to 16 and are keyed in m_ParameterList, separate from the
        /// signal lists.
        /// </summary>
        private const uint CONTROLTYPE__Parameter__ = 11u;
        private const uint LEVELTYPE__Parameter__ = 12u;
        private const uint A_VALUE__Parameter__ = 13u;
        private const uint B_VALUE__Parameter__ = 14u;
        private const uint STEP_VALUE__Parameter__ = 15u;
        private const uint OBJECTID__Parameter__ = 16u;

        /// <summary>
        /// Every signal and parameter field stays null until LogosSplusInitialize assigns it, so no
        /// handler may run before that.
        /// </summary>
        private DigitalInput RAISELEVEL;
        private DigitalInput LOWERLEVEL;
        private DigitalInput SET_NEWLEVEL;
        private AnalogInput NEWLEVEL;
        private AnalogOutput ACTUALLEVEL;
        private AnalogOutput GAUGE;
        private UShortParameter COMMANDPROCESSORID;
        private UShortParameter CONTROLTYPE;
        private UShortParameter LEVELTYPE;
        private UShortParameter A_VALUE;
        private UShortParameter B_VALUE;
        private UShortParameter STEP_VALUE;
        private StringParameter OBJECTID;

        /*******************************************************************************************
          SNAPI Instantiation
        *******************************************************************************************/
        private LevelComponent COMPONENT;

        /// <summary>
        /// The NVRAM structure declares no fields, so nothing is kept between restarts.
        /// </summary>
        private SplusNVRAM _SplusNVRAM;

        /*******************************************************************************************
          Event Handlers
        *******************************************************************************************/
        public void ONUPDATE(short VALUE, ushort BARGRAPH)
        {
            // COMPONENT calls this through the OnUpdate delegate set in FunctionMain, so it runs
            // outside a signal event.
            try
            {
                // Uses the delegate-thread start code rather than SplusThreadStartCode because
                // there are no SignalEventArgs here.
                SplusExecutionContext context = SplusSimplSharpDelegateThreadStartCode();

                context.SourceCodeLine = 144;
                // The signed level is reinterpreted as unsigned, so negative values wrap; for
                // example, -1 is sent as 65535 and -10 as 65526.
                ACTUALLEVEL.Value = (ushort)VALUE;

                context.SourceCodeLine = 145;
                // The bargraph value is already unsigned and passes through unchanged.
                GAUGE.Value = BARGRAPH;
            }
            finally
            {
                ObjectFinallyHandler();
            }
        }

        /// <summary>
        /// Each push of RAISELEVEL makes one Raise call; the matching release handler calls Stop.
        /// </summary>
        private object RAISELEVEL_OnPush_0(object eventInfo)
        {
            SignalEventArgs args = (SignalEventArgs)eventInfo;
            try
            {
                try
                {
                    SplusExecutionContext context = SplusThreadStartCode(args);

                    context.SourceCodeLine = 154;
                    COMPONENT.Raise();
                }
                catch (Exception exception)
                {
                    // An exception from COMPONENT is handed to the framework here, so it does not
                    // leave the event thread.
                    ObjectCatchHandler(exception);
                }
            }
            finally
            {
                // Runs whether or not the call threw, so the event args are always released.
                ObjectFinallyHandler(args);
            }
            return this;
        }

        /// <summary>
        /// Mirrors the raise handler but calls Lower, and depends on the same shared release
        /// handler to call Stop.
        /// </summary>
        private object LOWERLEVEL_OnPush_1(object eventInfo)
        {
            SignalEventArgs args = (SignalEventArgs)eventInfo;
            try
            {
                try
                {
                    SplusExecutionContext context = SplusThreadStartCode(args);

                    context.SourceCodeLine = 159;
                    COMPONENT.Lower();
                }
                catch (Exception exception)
                {
                    ObjectCatchHandler(exception);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            return this;
        }

        /// <summary>
        /// Despite its name, this handler is attached to the release of both RAISELEVEL and
        /// LOWERLEVEL, so releasing either one calls Stop.
        /// </summary>
        private object RAISELEVEL_OnRelease_2(object eventInfo)
        {
            SignalEventArgs args = (SignalEventArgs)eventInfo;
            try
            {
                try
                {
                    SplusExecutionContext context = SplusThreadStartCode(args);

                    context.SourceCodeLine = 164;
                    COMPONENT.Stop();
                }
                catch (Exception exception)
                {
                    ObjectCatchHandler(exception);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            return this;
        }

        /// <summary>
        /// Sends the current NEWLEVEL value once, at the moment SET_NEWLEVEL is pushed.
        /// </summary>
        private object SET_NEWLEVEL_OnPush_3(object eventInfo)
        {
            SignalEventArgs args = (SignalEventArgs)eventInfo;
            try
            {
                try
                {
                    SplusExecutionContext context = SplusThreadStartCode(args);

                    context.SourceCodeLine = 169;
                    COMPONENT.Set(NEWLEVEL.IntValue);
                }
                catch (Exception exception)
                {
                    ObjectCatchHandler(exception);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            return this;
        }

        /// <summary>
        /// Changes to NEWLEVEL are forwarded only while SET_NEWLEVEL is held high; otherwise they
        /// are ignored, and the next push of SET_NEWLEVEL sends the latest value.
        /// </summary>
        private object NEWLEVEL_OnChange_4(object eventInfo)
        {
            SignalEventArgs args = (SignalEventArgs)eventInfo;
            try
            {
                try
                {
                    SplusExecutionContext context = SplusThreadStartCode(args);

                    context.SourceCodeLine = 174;
                    if (Functions.TestForTrue(SET_NEWLEVEL.Value))
                    {
                        context.SourceCodeLine = 176;
                        COMPONENT.Set(NEWLEVEL.IntValue);

                        context.SourceCodeLine = 177;
                        // Pauses this handler after each forwarded value, so a fast-moving analog
                        // input does not send a Set for every step.
                        Functions.Delay(30);
                    }
                }
                catch (Exception exception)
                {
                    ObjectCatchHandler(exception);
                }
            }
            finally
            {
                ObjectFinallyHandler(args);
            }
            return this;
        }

        /*******************************************************************************************
          Main()
        *******************************************************************************************/
        public override object FunctionMain(object obj)
        {
            try
            {
                try
                {
                    SplusExecutionContext context = SplusFunctionMainStartCode();

                    context.SourceCodeLine = 188;
                    // Parameter values and signal objects are only reliable after initialization
                    // has finished, so every step below waits on this call.
                    WaitForInitializationComplete();

                    context.SourceCodeLine = 189;
                    // The callback is assigned before registration and configuration, so any
                    // feedback raised from that point on reaches ONUPDATE.
                    COMPONENT.OnUpdate = new LevelComponentFeedback(ONUPDATE);

                    // Setup the component
                    context.SourceCodeLine = 191;
                    // Registration with the command processor id comes before Configure, and the
                    // calls keep that order.
                    COMPONENT.RegisterComponent(COMMANDPROCESSORID.Value);

                    context.SourceCodeLine = 192;
                    // All five numeric parameters and the object id string are passed together in
                    // a single Configure call.
                    COMPONENT.Configure(CONTROLTYPE.Value, LEVELTYPE.Value, A_VALUE.Value, B_VALUE.Value, STEP_VALUE.Value, OBJECTID.ToString());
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
            return obj;
        }

        /// <summary>
        /// Each signal is created with its index constant and added to the list keyed by that same
        /// constant; the handlers are attached only after every signal exists.
        /// </summary>
        public override void LogosSplusInitialize()
        {
            _SplusNVRAM = new SplusNVRAM(this);

            RAISELEVEL = new DigitalInput(RAISELEVEL__DigitalInput__, this);
            m_DigitalInputList.Add(RAISELEVEL__DigitalInput__, RAISELEVEL);

            LOWERLEVEL = new DigitalInput(LOWERLEVEL__DigitalInput__, this);
            m_DigitalInputList.Add(LOWERLEVEL__DigitalInput__, LOWERLEVEL);

            SET_NEWLEVEL = new DigitalInput(SET_NEWLEVEL__DigitalInput__, this);
            m_DigitalInputList.Add(SET_NEWLEVEL__DigitalInput__, SET_NEWLEVEL);

            NEWLEVEL = new AnalogInput(NEWLEVEL__AnalogSerialInput__, this);
            m_AnalogInputList.Add(NEWLEVEL__AnalogSerialInput__, NEWLEVEL);

            ACTUALLEVEL = new AnalogOutput(ACTUALLEVEL__AnalogSerialOutput__, this);
            m_AnalogOutputList.Add(ACTUALLEVEL__AnalogSerialOutput__, ACTUALLEVEL);

            GAUGE = new AnalogOutput(GAUGE__AnalogSerialOutput__, this);
            m_AnalogOutputList.Add(GAUGE__AnalogSerialOutput__, GAUGE);

            COMMANDPROCESSORID = new UShortParameter(COMMANDPROCESSORID__Parameter__, this);
            m_ParameterList.Add(COMMANDPROCESSORID__Parameter__, COMMANDPROCESSORID);

            CONTROLTYPE = new UShortParameter(CONTROLTYPE__Parameter__, this);
            m_ParameterList.Add(CONTROLTYPE__Parameter__, CONTROLTYPE);

            LEVELTYPE = new UShortParameter(LEVELTYPE__Parameter__, this);
            m_ParameterList.Add(LEVELTYPE__Parameter__, LEVELTYPE);

            A_VALUE = new UShortParameter(A_VALUE__Parameter__, this);
            m_ParameterList.Add(A_VALUE__Parameter__, A_VALUE);

            B_VALUE = new UShortParameter(B_VALUE__Parameter__, this);
            m_ParameterList.Add(B_VALUE__Parameter__, B_VALUE);

            STEP_VALUE = new UShortParameter(STEP_VALUE__Parameter__, this);
            m_ParameterList.Add(STEP_VALUE__Parameter__, STEP_VALUE);

            OBJECTID = new StringParameter(OBJECTID__Parameter__, this);
            m_ParameterList.Add(OBJECTID__Parameter__, OBJECTID);

            RAISELEVEL.OnDigitalPush.Add(new InputChangeHandlerWrapper(new SmartThreadSPLUSGLobalEventHandler(RAISELEVEL_OnPush_0), true));
            LOWERLEVEL.OnDigitalPush.Add(new InputChangeHandlerWrapper(new SmartThreadSPLUSGLobalEventHandler(LOWERLEVEL_OnPush_1), true));
            RAISELEVEL.OnDigitalRelease.Add(new InputChangeHandlerWrapper(new SmartThreadSPLUSGLobalEventHandler(RAISELEVEL_OnRelease_2), true));
            // LOWERLEVEL's release deliberately reuses the RAISELEVEL release handler, because
            // both only need to call Stop.
            LOWERLEVEL.OnDigitalRelease.Add(new InputChangeHandlerWrapper(new SmartThreadSPLUSGLobalEventHandler(RAISELEVEL_OnRelease_2), true));
            SET_NEWLEVEL.OnDigitalPush.Add(new InputChangeHandlerWrapper(new SmartThreadSPLUSGLobalEventHandler(SET_NEWLEVEL_OnPush_3), true));
            NEWLEVEL.OnAnalogChange.Add(new InputChangeHandlerWrapper(new SmartThreadSPLUSGLobalEventHandler(NEWLEVEL_OnChange_4), true));

            // The NVRAM structure is populated before it is assigned to the base NVRAM property.
            _SplusNVRAM.PopulateCustomAttributeList(true);

            NVRAM = _SplusNVRAM;
        }

        public override void LogosSimplSharpInitialize()
        {
            // COMPONENT is created here; every event handler and FunctionMain dereference it
            // without a null check.
            COMPONENT = new LevelComponent();
        }

        public UserModuleClass_RALRAREX_BLU_LEVEL_CONTROL_MODULE_V1_0(string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType)
            : base(InstanceName, ReferenceID, nEncodingType)
        {
        }

        /// <summary>
        /// Returns an integer flag in SIMPL+ style: 1 when obj is null and 0 otherwise.
        /// </summary>
        public int IsNull(object obj)
        {
            if (obj != null)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// This field is static, so one critical section is shared by every instance of the module.
        /// </summary>
        private static CCriticalSection g_criticalSection = new CCriticalSection();

        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
            public SplusNVRAM(SplusObject caller) : base(caller)
            {
            }
        }

        /// <summary>
        /// Wraps CEvent so that each boolean result is returned as an int, 1 for true and 0 for
        /// false, for callers that expect integer results.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            public __CEvent__()
            {
            }

            /// <summary>
            /// The `new` modifier hides the base member instead of overriding it, so a call through
            /// a CEvent reference reaches the base method directly.
            /// </summary>
            public new void Close()
            {
                base.Close();
            }

            public new int Reset()
            {
                if (!base.Reset())
                {
                    return 0;
                }
                return 1;
            }

            public new int Set()
            {
                if (!base.Set())
                {
                    return 0;
                }
                return 1;
            }

            /// <summary>
            /// Returns 1 if the event was signalled within timeOutInMs milliseconds and 0 if the
            /// wait failed or timed out.
            /// </summary>
            public new int Wait(int timeOutInMs)
            {
                if (!base.Wait(timeOutInMs))
                {
                    return 0;
                }
                return 1;
            }
        }

        /// <summary>
        /// Applies the same bool-to-int wrapping to CMutex; ReleaseMutex and Close return nothing
        /// and simply pass the call through.
        /// </summary>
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

            /// <summary>
            /// Returns 1 when the mutex was acquired and 0 when the base wait reports failure.
            /// </summary>
            public new int WaitForMutex()
            {
                if (!base.WaitForMutex())
                {
                    return 0;
                }
                return 1;
            }
        }
    }
}
