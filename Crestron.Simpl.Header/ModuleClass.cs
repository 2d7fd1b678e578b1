using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Crestron.Simpl.Header
{
    /// <summary>
    /// Class to hold information about a class defined in a CrestronSharp module
    /// </summary>
    public class ModuleClass
    {
        private ModuleNamespace ModuleNamespace { get; set; }

        #region Constructors

        /// <summary>
        /// ModuleClass constructor
        /// </summary>
        /// <param name="moduleNamespace"></param>
        /// <param name="type"></param>
        /// <param name="classType"></param>
        public ModuleClass(ModuleNamespace moduleNamespace, Type type, tagClassType classType)
        {
            this.ModuleNamespace = moduleNamespace;
            this.Type = type;
            this.ClassType = classType;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Type property
        /// </summary>
        public Type Type { get; set; }

        /// <summary>
        /// ClassType property
        /// </summary>
        public tagClassType ClassType { get; set; }

        /// <summary>
        /// Variables used in the S+ code defined by the class
        /// </summary>
        public List<ModuleVariable> ModuleVariables = new List<ModuleVariable>();

        /// <summary>
        /// Functions used in the S+ code defined by the class
        /// </summary>
        public List<ModuleFunction> ModuleFunctions = new List<ModuleFunction>();

        /// <summary>
        /// Properties used in the S+ code defined by the class
        /// </summary>
        public List<ModuleVariable> ModuleProperties = new List<ModuleVariable>();

        /// <summary>
        /// Events used in the S+ code defined by the class
        /// </summary>
        public List<ModuleEvent> ModuleEvents = new List<ModuleEvent>();

        /// <summary>
        /// Delegates needed in the S+ code defined by the class
        /// </summary>
        public List<string> DelegatePrototypes = new List<string>();
        #endregion  Properties

        #region Methods

        /// <summary>
        /// Method to collect the Type data of the class
        /// </summary>
        /// <param name="crestronSharpModule"></param>
        public void GetClassData(CrestronSharpModule crestronSharpModule)
        {
            // The order matters. GetClassMethods skips accessor names through IsEvent and
            // IsProperty, so events and properties must be collected before methods.
            GetClassEvents(crestronSharpModule);
            GetClassProperties(crestronSharpModule);
            GetClassMethods(crestronSharpModule);
            GetClassVariables(crestronSharpModule);
            GetClassEnums(crestronSharpModule);
        }

        /// <summary>
        /// Method to collect the properties of the System.Reflection.Type object
        /// </summary>
        /// <param name="crestronSharpModule"></param>
        private void GetClassProperties(CrestronSharpModule crestronSharpModule)
        {
            // The properties are fetched outside the try, so a FileNotFoundException thrown here
            // is not caught by the handler below.
            PropertyInfo[] properties = Type.GetProperties(BindingFlags.FlattenHierarchy | BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public);
            try
            {
                foreach (PropertyInfo propertyInfo in properties)
                {
                    // isStatic is always false for properties, even static ones.
                    ModuleVariable moduleVariable = ModuleVariable.CreateModuleVariable(crestronSharpModule, propertyInfo.PropertyType.FullName, propertyInfo.PropertyType.Name, propertyInfo.Name, false, Type.IsEnum, ModuleNamespace.ModuleClasses);
                    // A property whose type is a module class is first built as an ordinary
                    // variable and then, when CreateDelegate succeeds, replaced by the delegate
                    // form.
                    if (IsDelegateProperty(crestronSharpModule, propertyInfo.PropertyType))
                    {
                        ModuleVariable moduleDelegate = CreateDelegate(crestronSharpModule, propertyInfo);
                        if (moduleDelegate != null)
                            moduleVariable = moduleDelegate;
                    }

                    if (moduleVariable != null)
                    {
                        MethodInfo setMethod      = propertyInfo.GetSetMethod();
                        MethodInfo getMethod      = propertyInfo.GetGetMethod();
                        if (setMethod != null)
                            moduleVariable.PropertySetMethodName = setMethod.Name;
                        if (getMethod != null)
                            moduleVariable.PropertyGetMethodName = getMethod.Name;

                        // A property is recorded only when it has a public accessor. The
                        // GetGetMethod and GetSetMethod overloads used here return null for
                        // non-public accessors.
                        if (getMethod != null || setMethod != null)
                        {
                            this.ModuleProperties.Add(moduleVariable);
                        }

                        // Delegates have already been taken care of by the above call to
                        // CreateModuleVariable.  Including the following code creates a duplicate
                        // variable that results in an error being thrown.
                        if (!ModuleNamespace.ModuleClasses.ContainsKey(moduleVariable.DatatypeName) && !moduleVariable.IsDelegate)
                        {
                            // The class type is looked up by DatatypeFullName across all
                            // namespaces, although the local check above uses DatatypeName.
                            foreach (KeyValuePair<string, ModuleNamespace> moduleNamespace in crestronSharpModule.ModuleNamespaces)
                            {
                                if (moduleNamespace.Value.ModuleClasses.ContainsKey(moduleVariable.DatatypeFullName))
                                {
                                    ModuleNamespace.AddIncludedNamespaceClass(moduleVariable.DatatypeName);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.IO.FileNotFoundException fileNotFoundException)
            {
                // The assembly name is the part of FileName before the first ','. IndexOf returns
                // -1 when FileName has no comma, and Substring then throws. One missing assembly
                // aborts the loop, so the remaining properties are skipped.
                ReportMissingAssembly(crestronSharpModule, String.Format("Missing assembly {0}.dll referenced in class {1}, namespace {2}", fileNotFoundException.FileName.Substring(0, fileNotFoundException.FileName.IndexOf(',')), this.Type.Name, this.ModuleNamespace.Name));
            }
        }

        /// <summary>
        /// Method to create a ModuleVariable for a delegate, also validates that the delegate
        /// is indeed a delegate and the return type and argument types are S+ compatible
        /// </summary>
        /// <param name="crestronSharpModule"></param>
        /// <param name="propertyInfo"></param>
        /// <returns></returns>
        private ModuleVariable CreateDelegate(CrestronSharpModule crestronSharpModule, PropertyInfo propertyInfo)
        {
            try
            {
                // The variable is built before the property type is checked for null, so a null
                // type would throw here and be swallowed as a general Exception below.
                ModuleVariable moduleVariable = new ModuleVariable(propertyInfo.PropertyType.FullName, propertyInfo.PropertyType.Name, ArrayType.None, propertyInfo.Name, false);
                string returnType = String.Empty;
                if (propertyInfo.PropertyType != null)
                {
                    MethodInfo method = propertyInfo.PropertyType.GetMethod("Invoke");
                    // An invalid signature still returns the object, with IsValid set to false,
                    // rather than null.
                    moduleVariable.IsValid = IsValidMethod(crestronSharpModule, method, ref returnType);
                    moduleVariable.IsDelegate = true;
                    moduleVariable.MethodInfo = method;
                }

                return moduleVariable;
            }
            catch (System.IO.FileNotFoundException fileNotFoundException)
            {
                // FileNotFoundException must be caught before Exception, or it would be swallowed
                // without being reported.
                ReportMissingAssembly(crestronSharpModule, String.Format("Missing assembly {0}.dll referenced in class {1}, namespace {2}", fileNotFoundException.FileName.Substring(0, fileNotFoundException.FileName.IndexOf(',')), this.Type.Name, this.ModuleNamespace.Name));
                return null;
            }
            catch (Exception)
            {
                // the exception is silently ignored, the delegate won't be included
                return null;
            }
        }

        /// <summary>
        /// Method to collect the methods of the System.Reflection.Type object
        /// </summary>
        /// <param name="crestronSharpModule"></param>
        private void GetClassMethods(CrestronSharpModule crestronSharpModule)
        {
            // GetMethods() with no arguments returns public instance and static methods, inherited
            // ones included.
            MethodInfo[] methods = Type.GetMethods();
            try
            {
                foreach (MethodInfo methodInfo in methods)
                {
                    // This relies on ModuleProperties and ModuleEvents already being filled by
                    // GetClassData.
                    if (!(IsProperty(methodInfo.Name) || IsEvent(methodInfo.Name)))
                    {
                        // Overloads are dropped: only the first method with a given name is kept.
                        if (!FunctionNameExists(methodInfo.Name))
                        {
                            ModuleFunction moduleFunction = CreateModuleFunction(crestronSharpModule, this.Type.FullName, methodInfo, methodInfo.IsStatic);
                            if (moduleFunction != null)
                                ModuleFunctions.Add(moduleFunction);
                        }
                    }
                }
            }
            catch (System.IO.FileNotFoundException fileNotFoundException)
            {
                ReportMissingAssembly(crestronSharpModule, String.Format("Missing assembly {0}.dll referenced in class {1}, namespace {2}", fileNotFoundException.FileName.Substring(0, fileNotFoundException.FileName.IndexOf(',')), this.Type.Name, this.ModuleNamespace.Name));
            }
        }

        /// <summary>
        /// IsVariableAlreadyDeclared method
        /// </summary>
        /// <param name="variableName"></param>
        /// <returns></returns>
        private bool IsVariableAlreadyDeclared(string variableName)
        {
            foreach (ModuleVariable moduleVariable in ModuleVariables)
            {
                // The comparison ignores case, so fields that differ only in case count as
                // duplicates.
                if (String.Compare(moduleVariable.Name, variableName, true) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Method to collect the variables of the System.Reflection.Type object
        /// </summary>
        /// <param name="crestronSharpModule"></param>
        private void GetClassVariables(CrestronSharpModule crestronSharpModule)
        {
            // The values of an enum are collected by GetClassEnums instead.
            if (!this.Type.IsEnum)
            {
                try
                {
                    FieldInfo[] fields = Type.GetFields(BindingFlags.FlattenHierarchy | BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public);
                    foreach (FieldInfo fieldInfo in fields)
                    {
                        if (!IsVariableAlreadyDeclared(fieldInfo.Name))
                        {
                            ModuleVariable moduleVariable = ModuleVariable.CreateModuleVariable(crestronSharpModule, fieldInfo.FieldType.FullName, fieldInfo.FieldType.Name, fieldInfo.Name, fieldInfo.IsStatic, Type.IsEnum, ModuleNamespace.ModuleClasses);
                            if (moduleVariable != null)
                                ModuleVariables.Add(moduleVariable);
                        }
                    }
                }
                catch (System.IO.FileNotFoundException fileNotFoundException)
                {
                    ReportMissingAssembly(crestronSharpModule, String.Format("Missing assembly {0}.dll referenced in class {1}, namespace {2}", fileNotFoundException.FileName.Substring(0, fileNotFoundException.FileName.IndexOf(',')), this.Type.Name, this.ModuleNamespace.Name));
                }
            }
        }

        /// <summary>
        /// Method to collect the events of the System.Reflection.Type object
        /// </summary>
        /// <param name="crestronSharpModule"></param>
        private void GetClassEvents(CrestronSharpModule crestronSharpModule)
        {
            EventInfo[] events = Type.GetEvents(BindingFlags.FlattenHierarchy | BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public);
            try
            {
                foreach (EventInfo eventInfo in events)
                {
                    ModuleEvent moduleEvent = CreateModuleEvent(crestronSharpModule, eventInfo);
                    if (moduleEvent != null)
                        ModuleEvents.Add(moduleEvent);
                }
            }
            catch (System.IO.FileNotFoundException fileNotFoundException)
            {
                ReportMissingAssembly(crestronSharpModule, String.Format("Missing assembly {0}.dll referenced in class {1}, namespace {2}", fileNotFoundException.FileName.Substring(0, fileNotFoundException.FileName.IndexOf(',')), this.Type.Name, this.ModuleNamespace.Name));
            }
        }

        /// <summary>
        /// Method to collect the enum values of the System.Reflection.Type object
        /// </summary>
        /// <param name="crestronSharpModule"></param>
        private void GetClassEnums(CrestronSharpModule crestronSharpModule)
        {
            if (ClassType == tagClassType.isEnum)
            {
                try
                {
                    // Each value is declared as a static variable of the enum's underlying integer
                    // type, named by the value's name.
                    foreach (object value in Enum.GetValues(Type))
                    {
                        System.Type type = Enum.GetUnderlyingType(value.GetType());
                        if (type != null)
                        {
                            // Type.IsEnum is true in this branch, and CreateModuleVariable then
                            // accepts only the built-in types.
                            ModuleVariable moduleVariable = ModuleVariable.CreateModuleVariable(crestronSharpModule, type.FullName, type.FullName, value.ToString(), true, Type.IsEnum, ModuleNamespace.ModuleClasses);
                            if (moduleVariable != null)
                                ModuleVariables.Add(moduleVariable);
                        }
                    }
                }
                catch (System.IO.FileNotFoundException fileNotFoundException)
                {
                    ReportMissingAssembly(crestronSharpModule, String.Format("Missing assembly {0}.dll referenced in class {1}, namespace {2}", fileNotFoundException.FileName.Substring(0, fileNotFoundException.FileName.IndexOf(',')), this.Type.Name, this.ModuleNamespace.Name));
                }
            }
        }

        #region methods used by GetClassMethods

        /// <summary>
        /// FunctionNameExists method
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool FunctionNameExists(string name)
        {
            foreach (ModuleFunction moduleFunction in ModuleFunctions)
            {
                if (moduleFunction.MethodInfo.Name == name)
                    return true;
            }

            return false;
        }
        
        /// <summary>
        /// Method to get function data from a MethodInfo object
        /// </summary>
        /// <param name="crestronSharpModule"></param>
        /// <param name="fullName"></param>
        /// <param name="methodInfo"></param>
        /// <param name="isStatic"></param>
        /// <returns></returns>
        private ModuleFunction CreateModuleFunction(CrestronSharpModule crestronSharpModule, string fullName, MethodInfo methodInfo, bool isStatic)
        {
            string returnType = String.Empty;
            try
            {
                if (IsValidMethod(crestronSharpModule, methodInfo, ref returnType))
                {
                    return new ModuleFunction(String.Empty, returnType, ArrayType.None, methodInfo, isStatic);
                }

                return null;
            }
            catch (System.IO.FileNotFoundException fileNotFoundException)
            {
                ReportMissingAssembly(crestronSharpModule, String.Format("Missing assembly {0}.dll referenced in class {1}, namespace {2}", fileNotFoundException.FileName.Substring(0, fileNotFoundException.FileName.IndexOf(',')), this.Type.Name, this.ModuleNamespace.Name));
                return null;
            }
        }

        #endregion methods used by GetClassMethods

        #region methods used by GetClassEvents


        /// <summary>
        /// The event is returned even when its parameters are invalid; only IsValid is set false.
        /// Other exceptions return null and drop the event.
        /// </summary>
        private ModuleEvent CreateModuleEvent(CrestronSharpModule crestronSharpModule, EventInfo eventInfo)
        {
            try
            {
                ModuleEvent moduleEvent = new ModuleEvent(eventInfo);
                MethodInfo method = eventInfo.EventHandlerType.GetMethod("Invoke");
                moduleEvent.ParameterInfo = method.GetParameters();
                moduleEvent.IsValid = moduleEvent.HasValidParameters(crestronSharpModule, this.ModuleNamespace, eventInfo);
                return moduleEvent;
            }
            catch (System.IO.FileNotFoundException fileNotFoundException)
            {
                ReportMissingAssembly(crestronSharpModule, String.Format("Missing assembly {0}.dll referenced in class {1}, namespace {2}", fileNotFoundException.FileName.Substring(0, fileNotFoundException.FileName.IndexOf(',')), this.Type.Name, this.ModuleNamespace.Name));
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion  methods used by GetClassEvents

        #region Utility methods

        /// <summary>
        /// Method to determine whether a method has all valid parameters and sets returnType to the
        /// S+ data type associated with the method return type
        /// </summary>
        /// <param name="crestronSharpModule"></param>
        /// <param name="methodInfo"></param>
        /// <param name="returnType"></param>
        /// <returns></returns>
        private bool IsValidMethod(CrestronSharpModule crestronSharpModule, MethodInfo methodInfo, ref string returnType)
        {
            bool passByRef = false;
            // The return type is converted in function mode, so null or empty means the return
            // type is unsupported and the method is rejected.
            returnType = ModuleVariable.ConvertType(crestronSharpModule, this.ModuleNamespace, methodInfo.ReturnType.Name, methodInfo.ReturnType.FullName, true, false, ref passByRef);
            if (!String.IsNullOrEmpty(returnType) && ModuleFunction.HasValidParameters(crestronSharpModule, this.ModuleNamespace, methodInfo.GetParameters()))
                return true;

            return false;
        }

        /// <summary>
        /// Method to determine whether a property type is a class of one of the module namespaces
        /// </summary>
        /// <param name="crestronSharpModule"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private bool IsDelegateProperty(CrestronSharpModule crestronSharpModule, System.Type type)
        {
            // This is true for any module class type, not only delegates. Callers rely on
            // CreateDelegate to check the Invoke signature.
            foreach (KeyValuePair<string, ModuleClass> keyValuePair in ModuleNamespace.ModuleClasses)
            {
                if (keyValuePair.Value.Type.FullName == type.FullName)
                    return true;
            }

            foreach (KeyValuePair<string, ModuleNamespace> namespaceKeyValuePair in crestronSharpModule.ModuleNamespaces)
            {
                foreach (KeyValuePair<string, ModuleClass> classKeyValuePair in namespaceKeyValuePair.Value.ModuleClasses)
                {
                    if (classKeyValuePair.Value.Type.FullName == type.FullName)
                    {
                        // A match from another namespace records that class as included in this
                        // namespace.
                        ModuleNamespace.AddIncludedNamespaceClass(type.Name);
                        return true;
                    }
                }

            }

            return false;
        }

        /// <summary>
        /// Method to determine whether the specified function name is an event function
        /// </summary>
        /// <param name="functionName"></param>
        /// <returns></returns>
        public bool IsEvent(string functionName)
        {
            foreach (ModuleEvent moduleEvent in ModuleEvents)
            {
                if (moduleEvent.AddMethod == functionName)
                    return true;
                if (moduleEvent.RemoveMethod == functionName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Method to determine whether a function name is a property access or set function
        /// </summary>
        /// <param name="functionName"></param>
        /// <returns></returns>
        private bool IsProperty(string functionName)
        {
            foreach (ModuleVariable moduleVariable in ModuleProperties)
            {
                if (moduleVariable.PropertyGetMethodName == functionName)
                    return true;
                if (moduleVariable.PropertySetMethodName == functionName)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Method to determine whether a type is a delegate
        /// </summary>
        /// <returns></returns>
        public bool IsDelegate()
        {
            return ModuleNamespace.IsDelegate(Type);
        }

        /// <summary>
        /// Method to determine whether a class has a default constructor
        /// </summary>
        /// <returns></returns>
        public bool HasDefaultConstructor()
        {
            ConstructorInfo[] constructorInfos = Type.GetConstructors();
            foreach (ConstructorInfo constructorInfo in constructorInfos)
            {
                ParameterInfo[] parameterInfos = constructorInfo.GetParameters();
                // A public parameterless constructor counts as a default constructor.
                if (parameterInfos.Count() == 0)
                    return true;
            }

            // No public constructor also counts, since GetConstructors() returns only public ones.
            // This covers static classes and types whose constructors are all non-public.
            if (constructorInfos.Count() <= 0)
                return true;

            return false;
        }

        /// <summary>
        /// ReportMissingAssembly method
        /// </summary>
        /// <param name="crestronSharpModule"></param>
        /// <param name="message"></param>
        private void ReportMissingAssembly(CrestronSharpModule crestronSharpModule, string message)
        {
            // Duplicate messages are dropped, so each missing assembly is reported once per class
            // and namespace.
            if (crestronSharpModule.FatalErrors.IndexOf(message) < 0)
                crestronSharpModule.FatalErrors.Add(message);
        }

        #endregion Utility methods

        #endregion  Methods
    }
}
