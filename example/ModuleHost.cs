using System.Reflection;
using Crestron.Logos.SplusObjects;

namespace Example
{
    /// <summary>
    /// What the processor does for one module instance: it gives it its parameters, runs
    /// FunctionMain, drives its inputs and passes on its outputs. Signals are found by their names
    /// in the module, with SIMPL+'s '$' for '__DOLLAR__'.
    /// </summary>
    public class ModuleHost
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        readonly Dictionary<object, string> outputNames = new Dictionary<object, string>();

        public string Name { get; }
        public SplusObject Module { get; }

        /// <summary>Raised with the instance, the output's name and its new value.</summary>
        public event Action<ModuleHost, string, string> OutputChanged;

        public ModuleHost(string name, Func<string, SplusObject> create, params (string Name, object Value)[] parameters)
        {
            Name = name;
            Module = create(name);
            Module.Initialize(0, name, name, name, true);
            foreach (var (parameter, value) in parameters)
            {
                object field = Field(parameter);
                if (field is UShortParameter number) number.Value = Convert.ToUInt16(value);
                else ((StringParameter)field).Value = value.ToString();
            }
            foreach (FieldInfo field in Module.GetType().GetFields(Fields))
            {
                object signal = field.GetValue(Module);
                if (signal is DigitalOutput || signal is AnalogOutput || signal is StringOutput) outputNames[signal] = SignalName(field.Name);
                else if (signal is InOutArray<StringOutput> array)
                    for (uint i = 1; i <= array.Length; i++) outputNames[array[i]] = SignalName(field.Name) + "[" + i + "]";
            }
            Module.OutputChanged += output => OutputChanged?.Invoke(this, outputNames[output], Value(output));
        }

        static string SignalName(string field) { return field.Replace("__DOLLAR__", "$"); }

        object Field(string name)
        {
            FieldInfo field = Module.GetType().GetField(name.Replace("$", "__DOLLAR__"), Fields) ?? throw new ArgumentException("no signal " + name);
            return field.GetValue(Module);
        }

        object Signal(string name, uint index)
        {
            object signal = Field(name);
            if (index == 0) return signal;
            return signal.GetType().GetProperty("Item").GetValue(signal, new object[] { index });
        }

        /// <summary>Runs FunctionMain on its own thread, as the processor does.</summary>
        public Thread Start()
        {
            Thread thread = new Thread(() => Module.FunctionMain(null)) { IsBackground = true };
            thread.Start();
            return thread;
        }

        /// <summary>
        /// A digital takes 1 (push) or 0 (release), and with no value a push then a release; an
        /// analog takes a number and a string the text. Index counts from 1 in an array, 0 elsewhere.
        /// </summary>
        public void Input(string name, uint index, string value)
        {
            object signal = Signal(name, index);
            if (signal is DigitalInput digital)
            {
                if (value == null) { digital.Set(1); digital.Set(0); }
                else digital.Set(ushort.Parse(value));
            }
            else if (signal is AnalogInput analog) analog.Set(ushort.Parse(value));
            else ((StringInput)signal).Set(value ?? "");
        }

        public string Output(string name, uint index = 0) { return Value(Signal(name, index)); }

        static string Value(object output)
        {
            if (output is DigitalOutput digital) return digital.Value.ToString();
            if (output is AnalogOutput analog) return analog.Value.ToString();
            return output.ToString();
        }
    }
}
