// Stand-in for the processor's SIMPL+ runtime (Crestron.Logos.SplusObjects): the module base class,
// its signals and parameters, with only the members the compiled modules call. The host's side (a
// program that loads modules, as the processor does) sets inputs and parameters through Set and
// Value, and hears of outputs through SplusObject.OutputChanged.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Crestron.SimplSharp;

namespace Amib.Threading.Internal
{
    public delegate object SmartThreadSPLUSGLobalEventHandler(object eventInfo);
}

namespace Crestron.Logos.SplusObjects
{
    using Amib.Threading.Internal;

    public enum CrestronStringEncoding
    {
        Ascii = 1,
        Utf16 = 2
    }

    public enum SPLUS_INTERFACE_QUERY_TYPES_ENUM
    {
    }

    public enum SignalType_e
    {
    }

    public delegate void SendLogicQueryFunction(uint symbolNumber, SPLUS_INTERFACE_QUERY_TYPES_ENUM queryType, SignalType_e signalType, uint joinNumber);

    public interface ISplusObject
    {
        object FunctionMain(object obj);
    }

    public class SplusExecutionContext
    {
        public int SourceCodeLine { get; set; }
    }

    public abstract class SplusObject : ISplusObject
    {
        private readonly ManualResetEvent initialized = new ManualResetEvent(false);

        protected Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        protected Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        protected Dictionary<uint, StringInput> m_StringInputList = new Dictionary<uint, StringInput>();
        protected Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        protected Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        protected Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        protected Dictionary<uint, object> m_ParameterList = new Dictionary<uint, object>();

        public string InstanceName { get; private set; }
        public SplusStructureBase NVRAM { get; set; }
        public SendLogicQueryFunction SendLogicQuery { get; set; }

        /// <summary>Host side: raised with the output after each update.</summary>
        public event Action<object> OutputChanged;

        protected SplusObject(string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType)
        {
            this.InstanceName = InstanceName;
        }

        public void Initialize(uint symbolNumber, string fileName, string instanceName, string referenceName, bool isNew)
        {
            LogosSplusInitialize();
            LogosSimplSharpInitialize();
            initialized.Set();
        }

        public abstract void LogosSplusInitialize();
        public virtual void LogosSimplSharpInitialize() { }
        public abstract object FunctionMain(object __obj__);

        protected void WaitForInitializationComplete() { initialized.WaitOne(); }

        protected SplusExecutionContext SplusThreadStartCode(SignalEventArgs args) { return new SplusExecutionContext(); }
        protected SplusExecutionContext SplusSimplSharpDelegateThreadStartCode() { return new SplusExecutionContext(); }
        protected SplusExecutionContext SplusFunctionMainStartCode() { return new SplusExecutionContext(); }

        protected void ObjectCatchHandler(Exception e) { ErrorLog.Error("{0}: {1}", InstanceName, e); }
        protected void ObjectFinallyHandler() { }
        protected void ObjectFinallyHandler(object eventInfo) { }

        protected void Trace(string format, params object[] args) { Console.WriteLine(format, args); }

        protected void MakeString(StringOutput output, string format, params object[] args) { output.UpdateValue(string.Format(format, args)); }

        internal void RaiseOutputChanged(object output)
        {
            Action<object> handler = OutputChanged;
            if (handler != null) handler(output);
        }
    }

    public class SignalEventArgs : EventArgs
    {
        internal SignalEventArgs(uint arrayIndex)
        {
            ArrayIndex = arrayIndex;
        }

        internal uint ArrayIndex { get; private set; }
    }

    public class InputChangeHandlerWrapper
    {
        private readonly SmartThreadSPLUSGLobalEventHandler handler;

        public InputChangeHandlerWrapper(SmartThreadSPLUSGLobalEventHandler handler, bool threadSafe)
        {
            this.handler = handler;
        }

        internal void Run(SignalEventArgs args) { handler(args); }
    }

    /// <summary>An input; the handlers run on the host's thread, in the order they were added.</summary>
    public abstract class InputSignal
    {
        private readonly uint number;
        private readonly uint arrayBase;

        protected InputSignal(uint number, uint arrayBase)
        {
            this.number = number;
            this.arrayBase = arrayBase;
        }

        protected void Run(List<InputChangeHandlerWrapper> handlers)
        {
            SignalEventArgs args = new SignalEventArgs(number - arrayBase + 1);
            // Handlers run one after another before Set returns. SIMPL+ runs each event handler as
            // its own thread, so in this stub a handler that waits holds up the host's call.
            foreach (InputChangeHandlerWrapper handler in handlers.ToArray()) handler.Run(args);
        }
    }

    public class DigitalInput : InputSignal
    {
        public DigitalInput(uint number, SplusObject owner) : this(number, number, owner) { }
        public DigitalInput(uint number, uint arrayBase, SplusObject owner) : base(number, arrayBase) { }

        public ushort Value { get; private set; }
        public List<InputChangeHandlerWrapper> OnDigitalPush { get; } = new List<InputChangeHandlerWrapper>();
        public List<InputChangeHandlerWrapper> OnDigitalRelease { get; } = new List<InputChangeHandlerWrapper>();

        /// <summary>Host side: a change from 0 to 1 runs the push handlers, 1 to 0 the release handlers.</summary>
        public void Set(ushort value)
        {
            ushort old = Value;
            Value = (ushort)(value != 0 ? 1 : 0);
            if (old == 0 && Value == 1) Run(OnDigitalPush);
            else if (old == 1 && Value == 0) Run(OnDigitalRelease);
        }
    }

    public class AnalogInput : InputSignal
    {
        public AnalogInput(uint number, SplusObject owner) : base(number, number) { }

        public ushort UshortValue { get; private set; }
        /// <summary>The 16-bit value read as signed.</summary>
        public int IntValue { get { return (short)UshortValue; } }
        public List<InputChangeHandlerWrapper> OnAnalogChange { get; } = new List<InputChangeHandlerWrapper>();

        /// <summary>Host side: every value runs the change handlers.</summary>
        public void Set(ushort value)
        {
            UshortValue = value;
            Run(OnAnalogChange);
        }
    }

    public class StringInput : InputSignal
    {
        private readonly uint maxLength;
        private string value = string.Empty;

        public StringInput(uint number, uint maxLength, SplusObject owner) : base(number, number)
        {
            this.maxLength = maxLength;
        }

        /// <summary>Host side: the text is cut to the input's maximum length.</summary>
        public void Set(string text)
        {
            // No handler runs here. In the SIMPL+ runtime, a change on a string input runs its
            // CHANGE handlers, and this stub's StringInput has no list for them.
            value = text.Length > maxLength ? text.Substring(0, (int)maxLength) : text;
        }

        public override string ToString() { return value; }
    }

    public class DigitalOutput
    {
        private readonly SplusObject owner;
        private ushort value;

        public DigitalOutput(uint number, SplusObject owner) { this.owner = owner; }

        /// <summary>Any nonzero value is stored as 1.</summary>
        public ushort Value
        {
            get { return value; }
            set { this.value = (ushort)(value != 0 ? 1 : 0); owner.RaiseOutputChanged(this); }
        }
    }

    public class AnalogOutput
    {
        private readonly SplusObject owner;
        private ushort value;

        public AnalogOutput(uint number, SplusObject owner) { this.owner = owner; }

        public ushort Value
        {
            get { return value; }
            set { this.value = value; owner.RaiseOutputChanged(this); }
        }
    }

    public class StringOutput
    {
        private readonly SplusObject owner;
        private string value = string.Empty;

        public StringOutput(uint number, SplusObject owner) { this.owner = owner; }

        public void UpdateValue(SimplSharpString text)
        {
            value = text == null ? string.Empty : text.ToString();
            owner.RaiseOutputChanged(this);
        }

        public override string ToString() { return value; }
    }

    /// <summary>An array of signals indexed from 1.</summary>
    public class InOutArray<T>
    {
        private readonly T[] items;

        public InOutArray(uint count, SplusObject owner) { items = new T[count + 1]; }

        /// <summary>Host side: the number of signals.</summary>
        public uint Length { get { return (uint)items.Length - 1; } }

        public T this[uint index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }
    }

    /// <summary>Parameters are set by the host before FunctionMain runs.</summary>
    public class UShortParameter
    {
        public UShortParameter(uint number, SplusObject owner) { }

        public ushort Value { get; set; }
    }

    public class StringParameter
    {
        public StringParameter(uint number, SplusObject owner) { }

        public string Value { get; set; } = string.Empty;

        public override string ToString() { return Value; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int size, bool isNVRAM, bool isGlobal) { }
    }

    public class SplusStructureBase
    {
        public SplusStructureBase(SplusObject caller) { }

        /// <summary>The bytes of the structure's own declared fields.</summary>
        public uint Size { get; private set; }

        public void PopulateCustomAttributeList(bool isNVRAM)
        {
            uint size = 0;
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (field.FieldType.IsPrimitive) size += (uint)Marshal.SizeOf(field.FieldType);
            Size = size;
        }
    }

    public class SocketInfo
    {
        public SocketInfo(int socketCount, SplusObject owner) { }

        /// <summary>The first address the name resolves to, or the name itself when it does not resolve.</summary>
        public string ResolveHostName(string hostName)
        {
            try { return System.Net.Dns.GetHostAddresses(hostName)[0].ToString(); }
            catch (Exception) { return hostName; }
        }
    }

    public static class InitialParametersClass
    {
        public static Func<string, string> ResolveHostName;
    }
}

namespace Crestron.Logos.SplusLibrary
{
    using Crestron.Logos.SplusObjects;

    public static class Functions
    {
        public static bool TestForTrue(int value) { return value != 0; }
        public static int BoolToInt(bool value) { return value ? 1 : 0; }
        /// <summary>Sleeps for the given hundredths of a second.</summary>
        public static void Delay(int hundredths) { Thread.Sleep(hundredths * 10); }
        /// <summary>The 1-based position, within its array, of the input that raised the event.</summary>
        public static ushort GetLastModifiedArrayIndex(SignalEventArgs args) { return (ushort)args.ArrayIndex; }
    }
}
