using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Collections.Generic;
using System.Linq;

namespace Crestron.Simpl.Header
{
    /// <summary>
    /// ModuleNamespace class
    /// </summary>
    [Serializable]
    public class ModuleNamespace
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// ModuleClass Dictionary
        /// </summary>
        public Dictionary<string, ModuleClass> ModuleClasses  = new Dictionary<string, ModuleClass>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        public ModuleNamespace(string name)
        {
            // The name is also the key this namespace is stored under in the module's namespace
            // dictionary, and it is written out unchanged as the namespace line.
            this.Name = name;
        }

        /// <summary>
        /// Get Class info
        /// </summary>
        /// <param name="type"></param>
        public void GetClassInfo(Type type, tagClassType classType)
        {
            // Adding is idempotent per full type name, so calling this twice for the same type
            // keeps the first entry and its original class type.
            AddClass(type, classType);
        }

        /// <summary>
        /// Gets a class by moduleClass
        /// </summary>
        /// <param name="moduleClass"></param>
        /// <returns></returns>
        public ModuleClass GetClass(string moduleClass)
        {
            // Returns null rather than throwing when the class is unknown, so callers must check
            // the result.
            if (ModuleClasses.ContainsKey(moduleClass))
                return ModuleClasses[moduleClass];
            return null;
        }

        /// <summary>
        /// Adds a class to the ModuleClasses
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private ModuleClass AddClass(Type type, tagClassType classType)
        {
            // Keyed by FullName, so nested types (which contain '+') and same-named types in other
            // namespaces stay distinct.
            if (!ModuleClasses.ContainsKey(type.FullName))
            {
                ModuleClasses.Add(type.FullName, new ModuleClass(this, type, classType));
            }
            return ModuleClasses[type.FullName];
        }

        /// <summary>
        /// Determines whether the function passed in has an event of that same name
        /// </summary>
        /// <param name="functionName"></param>
        /// <returns></returns>
        public bool IsEventFunction(string functionName)
        {
            // Scans every class in the namespace, not only the caller's class, so a function is
            // hidden if any class here has an event of that name.
            foreach(KeyValuePair<string, ModuleClass> moduleClass in ModuleClasses)
            {
                if (moduleClass.Value.IsEvent(functionName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether the type is a delegate
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsDelegate(Type type)
        {
            // Checks the base type rather than the type itself, so a null BaseType (an interface
            // or System.Object) returns false without throwing.
            return typeof(MulticastDelegate).IsAssignableFrom(type.BaseType);
        }

        /// <summary>
        /// List of namespace's class's used
        /// </summary>
        public List<string> IncludedNamespaceClasses = new List<string>();

        /// <summary>
        /// Add a namespace class used by another class
        /// </summary>
        /// <param name="className"></param>
        public void AddIncludedNamespaceClass(string className)
        {
            // Linear search keeps the list free of duplicates; order of first use is kept and
            // drives the order of the declarations written.
            if (!IncludedNamespaceClasses.Contains(className))
                IncludedNamespaceClasses.Add(className);
        }
    }
}
