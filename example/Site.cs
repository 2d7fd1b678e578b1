/*
 * Sets up, for one command processor ID, a command processor module that holds the device's
 * address and port, one instance of each control module (the level module twice, with different
 * parameters), and the library's meter, preset and router components. The constructor stores each
 * module host in Instances under a short name such as "cp" or "level". Start then starts every
 * host and blocks until all of them have ended. Run parses one typed line and sends it either to a
 * component call or, by its first word, to a named host's Input, so a line can only reach names
 * the constructor added.
 */
using MeltaNex.Components;
using UserModule_RALRAREX_BLU_ANALOGDIALER_CONTROL_MODULE_V1_0;
using UserModule_RALRAREX_BLU_COMMAND_PROCESSOR_V1_0;
using UserModule_RALRAREX_BLU_GENERIC_CONTROL_MODULE_V1_0;
using UserModule_RALRAREX_BLU_LEVEL_CONTROL_MODULE_V1_0;
using UserModule_RALRAREX_BLU_ROOMCOMBINERGROUP_CONTROL_MODULE_V1_0;
using UserModule_RALRAREX_BLU_STATE_CONTROL_MODULE_V1_0;
using UserModule_RALRAREX_BLU_VOIPDIALER_CONTROL_MODULE_V1_0;
using Encoding = Crestron.Logos.SplusObjects.CrestronStringEncoding;

namespace Example
{
    /// <summary>
    /// One instance of each module on one command processor, as a processor program joins them,
    /// and the library's own components that no module wraps.
    /// </summary>
    public class Site
    {
        /// <summary>
        /// Passed only to the command processor module's NODEADDRESS parameter.
        /// </summary>
        public const ushort NodeAddress = 1;
        /// <summary>
        /// Each ID has to fit in three bytes, because ObjectID keeps only the low 24 bits:
        /// ObjectID(RoomCombiner) gives the characters 0, 0 and 10. Meter and Router go to the
        /// library components, not to modules.
        /// </summary>
        public const uint AnalogDialer = 0x000001, Generic = 0x000002, State = 0x000003, Meter = 0x000004, Router = 0x000005, VoIPDialer = 0x000006, Level = 0x000007, PercentLevel = 0x000008, RoomCombiner = 0x00000A;

        /// <summary>
        /// Keyed by each host's Name, which Run matches against the first word of a typed line.
        /// </summary>
        public Dictionary<string, ModuleHost> Instances { get; } = new Dictionary<string, ModuleHost>();
        public MeterComponent MeterComponent { get; } = new MeterComponent();
        public PresetComponent PresetComponent { get; } = new PresetComponent();
        public RouterComponent RouterComponent { get; } = new RouterComponent();

        /// <summary>A module's object ID parameter holds the ID's three bytes.</summary>
        public static string ObjectID(uint id) { return new string(new[] { (char)(id >> 16 & 0xFF), (char)(id >> 8 & 0xFF), (char)(id & 0xFF) }); }

        /// <summary>
        /// Every module and component receives the same commandProcessorID as the "cp" instance,
        /// and only that instance gets the address and port.
        /// </summary>
        public Site(string address, ushort port, ushort commandProcessorID = 1)
        {
            Add(new ModuleHost("cp", name => new UserModuleClass_RALRAREX_BLU_COMMAND_PROCESSOR_V1_0(name, name, Encoding.Ascii),
                ("COMMANDPROCESSORID", commandProcessorID), ("NODEADDRESS", NodeAddress), ("IPPORT", port), ("IPADDRESS", address)));
            Add(new ModuleHost("analog", name => new UserModuleClass_RALRAREX_BLU_ANALOGDIALER_CONTROL_MODULE_V1_0(name, name, Encoding.Ascii),
                ("COMMANDPROCESSORID", commandProcessorID), ("OBJECTID", ObjectID(AnalogDialer))));
            // Only the generic module is given VIRTUALDEVICE and STATEVARIABLE parameters.
            Add(new ModuleHost("generic", name => new UserModuleClass_RALRAREX_BLU_GENERIC_CONTROL_MODULE_V1_0(name, name, Encoding.Ascii),
                ("COMMANDPROCESSORID", commandProcessorID), ("VIRTUALDEVICE", 3), ("STATEVARIABLE", 5), ("OBJECTID", ObjectID(Generic))));
            Add(new ModuleHost("level", name => new UserModuleClass_RALRAREX_BLU_LEVEL_CONTROL_MODULE_V1_0(name, name, Encoding.Ascii),
                ("COMMANDPROCESSORID", commandProcessorID), ("CONTROLTYPE", 1), ("LEVELTYPE", 2), ("A_VALUE", 1), ("B_VALUE", 0), ("STEP_VALUE", 1), ("OBJECTID", ObjectID(Level))));
            // A second instance of the level module class. It differs from "level" in CONTROLTYPE,
            // LEVELTYPE, STEP_VALUE and object ID.
            Add(new ModuleHost("percent", name => new UserModuleClass_RALRAREX_BLU_LEVEL_CONTROL_MODULE_V1_0(name, name, Encoding.Ascii),
                ("COMMANDPROCESSORID", commandProcessorID), ("CONTROLTYPE", 4), ("LEVELTYPE", 1), ("A_VALUE", 1), ("B_VALUE", 0), ("STEP_VALUE", 5), ("OBJECTID", ObjectID(PercentLevel))));
            Add(new ModuleHost("room", name => new UserModuleClass_RALRAREX_BLU_ROOMCOMBINERGROUP_CONTROL_MODULE_V1_0(name, name, Encoding.Ascii),
                ("COMMANDPROCESSORID", commandProcessorID), ("A_VALUE", 2), ("OBJECTID", ObjectID(RoomCombiner))));
            Add(new ModuleHost("state", name => new UserModuleClass_RALRAREX_BLU_STATE_CONTROL_MODULE_V1_0(name, name, Encoding.Ascii),
                ("COMMANDPROCESSORID", commandProcessorID), ("CONTROLTYPE", 1), ("A_VALUE", 1), ("B_VALUE", 0), ("OBJECTID", ObjectID(State))));
            Add(new ModuleHost("voip", name => new UserModuleClass_RALRAREX_BLU_VOIPDIALER_CONTROL_MODULE_V1_0(name, name, Encoding.Ascii),
                ("COMMANDPROCESSORID", commandProcessorID), ("LINE", 1), ("OBJECTID", ObjectID(VoIPDialer))));

            // The components are registered with the same ID as the modules. Meter and router also
            // get object IDs through ObjectID, while the preset component gets no Configure call.
            MeterComponent.RegisterComponent(commandProcessorID);
            MeterComponent.Configure(1, 1, ObjectID(Meter));
            PresetComponent.RegisterComponent(commandProcessorID);
            RouterComponent.RegisterComponent(commandProcessorID);
            RouterComponent.Configure(1, 1, ObjectID(Router));
        }

        /// <summary>
        /// A host whose name is already present replaces the earlier one instead of throwing,
        /// because the dictionary indexer overwrites.
        /// </summary>
        void Add(ModuleHost host) { Instances[host.Name] = host; }

        /// <summary>
        /// An unknown name throws KeyNotFoundException.
        /// </summary>
        public ModuleHost this[string name] { get { return Instances[name]; } }

        /// <summary>Runs every FunctionMain, each on its own thread, and waits for them to end.</summary>
        public void Start()
        {
            // ToList makes every host.Start run before the first Join. With the lazy Select alone,
            // each Join would wait on one host's thread before the next Start is even called.
            foreach (Thread thread in Instances.Values.Select(host => host.Start()).ToList()) thread.Join();
        }

        /// <summary>
        /// Takes one typed line: "&lt;instance&gt; &lt;SIGNAL&gt;[&lt;n&gt;] [value]", or one for the
        /// library's components: "meter subscribe|unsubscribe|rate &lt;ms&gt;", "preset &lt;n&gt;",
        /// "router route|deroute|toggle &lt;n&gt;".
        /// </summary>
        public void Run(string line)
        {
            // The split gives at most three words, and the third keeps its inner spaces, so "voip
            // X a b" gives the value "a b". An empty or all-space line gives no words, and
            // words[0] then throws IndexOutOfRangeException.
            string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            // This is null when the line has only two words. The meter rate and router branches
            // then pass null to ushort.Parse, which throws.
            string value = words.Length > 2 ? words[2] : null;
            switch (words[0])
            {
                case "meter":
                    // Any second word other than subscribe or unsubscribe is taken as a rate, so
                    // "meter rate 500" sets 500 ms.
                    if (words[1] == "subscribe") MeterComponent.Subscribe();
                    else if (words[1] == "unsubscribe") MeterComponent.Unsubscribe();
                    else MeterComponent.SetRate(ushort.Parse(value));
                    break;
                case "preset":
                    // The preset number is the second word, so "preset 3" recalls preset 3 and any
                    // third word is ignored.
                    PresetComponent.RecallPreset(ushort.Parse(words[1]));
                    break;
                case "router":
                    // The output is parsed before the verb is checked, so every router line needs
                    // a number. Any verb other than route or deroute toggles.
                    ushort output = ushort.Parse(value);
                    if (words[1] == "route") RouterComponent.Route(output);
                    else if (words[1] == "deroute") RouterComponent.Deroute(output);
                    else RouterComponent.ToggleRoute(output);
                    break;
                // Any other first word names a module host, and an unknown name throws
                // KeyNotFoundException at the lookup below.
                default:
                    string signal = words[1];
                    uint index = 0;
                    // A bracket at position 0 is not taken as an index, and a signal without a
                    // bracket keeps index 0. For "LEVEL[3]", bracket is 5, the slice from 6 up to
                    // the last character gives "3", and signal becomes "LEVEL"; the closing
                    // character is dropped without being checked.
                    int bracket = signal.IndexOf('[');
                    if (bracket > 0)
                    {
                        index = uint.Parse(signal[(bracket + 1)..^1]);
                        signal = signal[..bracket];
                    }
                    // For a two-word line, Input receives a null value.
                    Instances[words[0]].Input(signal, index, value);
                    break;
            }
        }
    }
}
