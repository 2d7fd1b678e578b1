using System.Reflection;
using System;
using System.Collections.Generic;

namespace Crestron.Simpl.Header
{
    /// <summary>
    /// Module Event
    /// </summary>
    public class ModuleEvent
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Parameter Info
        /// </summary>
        public ParameterInfo[] ParameterInfo { get; set; }
        /// <summary>
        /// Is Static
        /// </summary>
        public bool IsStatic { get; set; }
        /// <summary>
        /// Add Method
        /// </summary>
        public string AddMethod { get; set; }
        /// <summary>
        /// Remove Method
        /// </summary>
        public string RemoveMethod { get; set; }
        /// <summary>
        /// Is Valid
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eventInfo"></param>
        public ModuleEvent(EventInfo eventInfo)
        {
            Name = eventInfo.Name;
            // Static-ness is taken from the add accessor; an event with no public add accessor
            // makes this throw.
            IsStatic = eventInfo.GetAddMethod().IsStatic;
            // Starts valid; HasValidParameters is the separate check a caller uses to decide
            // otherwise.
            IsValid = true;
            AddMethod = eventInfo.GetAddMethod().Name;
            // Accessor names are usually "add_X" and "remove_X", kept so they can be matched
            // against reflected methods.
            RemoveMethod = eventInfo.GetRemoveMethod().Name;
        }

        /// <summary>
        /// Makes sure we have valid parameters
        /// </summary>
        /// <param name="moduleNamespace"></param>
        /// <param name="eventInfo"></param>
        /// <returns></returns>
        public bool HasValidParameters(CrestronSharpModule crestronSharpModule, ModuleNamespace moduleNamespace, EventInfo eventInfo)
        {
            // The event will contain an Object sender parameter unless it is an EventHandler
            // type of event and the event is static, meaning the user has not declared it with one.
            int paramCount = ((this.IsStatic) && (eventInfo.EventHandlerType.Name != "EventHandler")) ? 1 : 2;

            // Parameter positions are 1-based here, so position 1 is the sender slot checked in
            // IsValidParameter.
            int i = 1;
            foreach (ParameterInfo parameter in ParameterInfo)
            {
                // Any unsupported parameter type rejects the whole event before the count is
                // compared.
                if (!IsValidParameter(crestronSharpModule, moduleNamespace, parameter.ParameterType.Name, parameter.ParameterType.FullName, this.IsStatic, i, eventInfo))
                    return false;
                i++;
            }
            // The count must match exactly: for example an instance event (sender, args) needs 2,
            // a static custom-delegate event (args) needs 1.
            return ((ParameterInfo.Length == paramCount));
        }

        /// <summary>
        /// Makes sure we have a valid parameter
        /// </summary>
        /// <param name="name"></param>
        /// <param name="fullName"></param>
        /// <param name="isStatic"></param>
        /// <param name="paramNum"></param>
        /// <param name="eventInfo"></param>
        /// <returns></returns>
        private bool IsValidParameter(CrestronSharpModule crestronSharpModule, ModuleNamespace moduleNamespace, string name, string fullName, bool isStatic, int paramNum, EventInfo eventInfo)
        {
            // Instance events must have an object sender first.
            if ((!isStatic) && (paramNum == 1))
                return (fullName == "System.Object");

            // EventHandler-typed events always carry an object sender first, even when static.
            if ((eventInfo.EventHandlerType.Name == "EventHandler") && (paramNum == 1))
                return (fullName == "System.Object");

            switch (fullName)
            {
                case "System.EventArgs":
                    return true;
            }

            // Types in the same namespace are accepted without any include being recorded.
            if (moduleNamespace.ModuleClasses.ContainsKey(fullName))
                return true;


            // We're checking to see if the classname being passed in resides
            // within a different namespace
            foreach (KeyValuePair<string, ModuleNamespace> namespaceEntry in crestronSharpModule.ModuleNamespaces)
            {
                if (namespaceEntry.Value.ModuleClasses.ContainsKey(fullName))
                {
                    // Records the short name so the header later forward-declares it as a class
                    // from another namespace.
                    moduleNamespace.AddIncludedNamespaceClass(name);
                    return true;
                }

            }

            return false;
        }
    }
}
