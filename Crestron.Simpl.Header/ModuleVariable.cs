/*
 * Maps .NET reflection type names onto the S+ type data used when writing a module header.
 * CreateModuleVariable turns a field or property type into a ModuleVariable: a fixed set of
 * built-in integer and string types is matched by exact full name, and anything else is looked up
 * through CreateVariable, first in the caller's class dictionary and then in each namespace's
 * ModuleClasses. ConvertType does the same for method return and parameter types, producing an S+
 * keyword string, a bare class name, or null when the type cannot be expressed. Both lookups call
 * AddIncludedNamespaceClass when a type is found in another namespace, and the bracket helpers
 * strip array suffixes so names match dictionary keys.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Crestron.Simpl.Header
{
    /// <summary>
    /// Class to hold information about a variable defined in a CrestronSharp module
    /// </summary>
    public class ModuleVariable : Variable
    {
        #region Constructors

        /// <summary>
        /// ModuleVariable constructor
        /// </summary>
        /// <param name="datatypeFullName"></param>
        /// <param name="datatypeName"></param>
        /// <param name="arrayType"></param>
        /// <param name="name"></param>
        /// <param name="isStatic"></param>
        public ModuleVariable(string datatypeFullName, string datatypeName, ArrayType arrayType, string name, bool isStatic)
            : base(datatypeFullName, datatypeName, arrayType, name, isStatic)
        {
            // Every variable starts out valid; ModuleClass.CreateDelegate overwrites this with the
            // result of IsValidMethod for delegate-typed properties.
            this.IsValid = true;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// PropertyGetMethodName property
        /// </summary>
        public string PropertyGetMethodName { get; set; }

        /// <summary>
        /// PropertySetMethodName property
        /// </summary>
        public string PropertySetMethodName { get; set; }

        /// <summary>
        /// MethodInfo property
        /// </summary>
        public MethodInfo MethodInfo { get; set; }

        /// <summary>
        /// IsValid property
        /// </summary>
        public bool IsValid { get; set; }

        #endregion  Properties

        #region Methods

        /// <summary>
        /// Method to return the brackets that correspond to the ArrayType property
        /// </summary>
        /// <returns></returns>
        public string GetArrayBrackets()
        {
            if (this.ArrayType == ArrayType.OneD)
                return "[]";

            if (this.ArrayType == ArrayType.TwoD)
                return "[][]";

            // None falls through to an empty string, so a scalar gets no suffix.
            return String.Empty;
        }

        /// <summary>
        /// Method to reformat 'fancy' array brackets i.e. "[,]" instead of "[][]"
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string ReformatArrayBrackets(string name)
        {
            // The order of checks matters: "[][]" also contains "[]", so testing "[]" first would
            // report a jagged array as one-dimensional. For example "Int32[,]" and "Int32[][]"
            // give "[][]", "Int32[]" gives "[]", and "Int32" gives null.
            if (name.Contains("[,]"))
                return "[][]";
            if (name.Contains("[][]"))
                return "[][]";
            if (name.Contains("[]"))
                return "[]";

            // Callers only compare the result with "[][]", so null simply reads as not
            // two-dimensional.
            return null;
        }

        /// <summary>
        /// Method to remove "[]" and "]" characters from a struct name
        /// </summary>
        /// <param name="structName"></param>
        /// <returns></returns>
        public static string TrimStructName(string structName)
        {
            // Trims every trailing bracket and comma, so "Foo[]", "Foo[][]" and "Foo[,]" all
            // become "Foo".
            structName = structName.TrimEnd(']', ',', '[');
            return structName;
        }

        /// <summary>
        /// Method to create a ModuleVariable object for a module struct
        /// </summary>
        /// <param name="fieldInfo"></param>
        /// <returns></returns>
        public static ModuleVariable CreateModuleStruct(FieldInfo fieldInfo)
        {
            // Multi-dimensional and jagged array fields are recorded as TwoD, other arrays as OneD.
            string datatypeName = ModuleVariable.TrimStructName(fieldInfo.FieldType.Name);
            // Both names lose their bracket suffix, so an array field records its element type,
            // e.g. "MyNs.Point[]" becomes "MyNs.Point", and the array kind is carried separately
            // in ArrayType.
            string datatypeFullName = ModuleVariable.TrimStructName(fieldInfo.FieldType.FullName);

            // For an array field, Name "Point[,]" or "Point[][]" reformats to "[][]" and gives
            // TwoD, while "Point[]" reformats to "[]" and gives OneD; a non-array field gives
            // None.
            return new ModuleVariable(
                datatypeFullName,
                datatypeName,
                fieldInfo.FieldType.IsArray ? (ModuleVariable.ReformatArrayBrackets(fieldInfo.FieldType.Name) == "[][]" ? ArrayType.TwoD : ArrayType.OneD) : ArrayType.None,
                fieldInfo.Name,
                fieldInfo.IsStatic);
        }

        /// <summary>
        /// Method to create a ModuleVariable object
        /// </summary>
        /// <param name="typeFullName"></param>
        /// <param name="typeName"></param>
        /// <param name="variableName"></param>
        /// <param name="isStatic"></param>
        /// <param name="isEnum"></param>
        /// <param name="crestronSharpModule"></param>
        /// <param name="moduleClasses"></param>
        public static ModuleVariable CreateModuleVariable(CrestronSharpModule crestronSharpModule, string typeFullName, string typeName, string variableName, bool isStatic, bool isEnum, Dictionary<string, ModuleClass> moduleClasses)
        {
            ModuleVariable moduleVariable;

            // Only these exact full names are treated as built-ins. Strings are recorded one array
            // level deeper than their .NET form (String is OneD, String[] is TwoD), while integer
            // scalars are None and integer arrays OneD or TwoD. Enum values reach this switch with
            // their underlying type, e.g. System.Int32, so they are created here before isEnum is
            // ever checked. Any other name, such as String[][] or Int64, falls through to the
            // class lookup below.
            switch (typeFullName)
            {
                case "Crestron.SimplSharp.SimplSharpString":
                    return new ModuleVariable(String.Empty, Variable.FormatDatatype(Datatypes.SimplSharpString), ArrayType.OneD, variableName, isStatic);
                case "Crestron.SimplSharp.SimplSharpString[]":
                    return new ModuleVariable(String.Empty, Variable.FormatDatatype(Datatypes.SimplSharpString), ArrayType.TwoD, variableName, isStatic);
                case "System.String":
                    return new ModuleVariable(String.Empty, Variable.FormatDatatype(Datatypes.String), ArrayType.OneD, variableName, isStatic);
                case "System.String[]":
                    return new ModuleVariable(String.Empty, Variable.FormatDatatype(Datatypes.String), ArrayType.TwoD, variableName, isStatic);
                case "System.Int16":
                    return new ModuleVariable(String.Empty, Variable.FormatDatatype(Datatypes.Short), ArrayType.None, variableName, isStatic);
                case "System.UInt16":
                    return new ModuleVariable(String.Empty, Variable.FormatDatatype(Datatypes.UShort), ArrayType.None, variableName, isStatic);
                case "System.Int32":
                    return new ModuleVariable(String.Empty, Variable.FormatDatatype(Datatypes.Int), ArrayType.None, variableName, isStatic);
                case "System.UInt32":
                    return new ModuleVariable(String.Empty, Variable.FormatDatatype(Datatypes.UInt), ArrayType.None, variableName, isStatic);
                case "System.Int16[]":
                    return new ModuleVariable(String.Empty, Variable.FormatDatatype(Datatypes.Short), ArrayType.OneD, variableName, isStatic);
                case "System.UInt16[]":
                    return new ModuleVariable(String.Empty, Variable.FormatDatatype(Datatypes.UShort), ArrayType.OneD, variableName, isStatic);
                case "System.Int32[]":
                    return new ModuleVariable(String.Empty, Variable.FormatDatatype(Datatypes.Int), ArrayType.OneD, variableName, isStatic);
                case "System.UInt32[]":
                    return new ModuleVariable(String.Empty, Variable.FormatDatatype(Datatypes.UInt), ArrayType.OneD, variableName, isStatic);
                case "System.Int16[,]":
                case "System.Int16[][]":
                    return new ModuleVariable(String.Empty, Variable.FormatDatatype(Datatypes.Short), ArrayType.TwoD, variableName, isStatic);
                case "System.UInt16[,]":
                case "System.UInt16[][]":
                    return new ModuleVariable(String.Empty, Variable.FormatDatatype(Datatypes.UShort), ArrayType.TwoD, variableName, isStatic);
                case "System.Int32[,]":
                case "System.Int32[][]":
                    return new ModuleVariable(String.Empty, Variable.FormatDatatype(Datatypes.Int), ArrayType.TwoD, variableName, isStatic);
                case "System.UInt32[,]":
                case "System.UInt32[][]":
                    return new ModuleVariable(String.Empty, Variable.FormatDatatype(Datatypes.UInt), ArrayType.TwoD, variableName, isStatic);
            }

            // The caller's own namespace is tried first. CreateVariable trims both names by
            // reference only when it finds the class, so each search reads the array kind.
            moduleVariable = ModuleVariable.CreateVariable(ref typeFullName, ref typeName, variableName, isStatic, isEnum, moduleClasses);
            // A null here means the caller's dictionary has no such class, or it has one that is a
            // delegate, or isEnum was passed.
            if (moduleVariable == null)
            {
                // Namespaces are tried in dictionary order, and the loop stops at the first one
                // that yields a variable.
                foreach (KeyValuePair<string, ModuleNamespace> moduleNamespace in crestronSharpModule.ModuleNamespaces)
                {
                    moduleVariable = ModuleVariable.CreateVariable(ref typeFullName, ref typeName, variableName, isStatic, isEnum, moduleNamespace.Value.ModuleClasses);
                    if (moduleVariable != null)
                    {
                        // The caller's namespace records the type as an included class.
                        foreach (ModuleNamespace caller in crestronSharpModule.ModuleNamespaces.Values)
                            if (caller.ModuleClasses == moduleClasses) caller.AddIncludedNamespaceClass(typeName);
                        // Stopping here means a class with the same full name in a later namespace
                        // is never consulted.
                        break;
                    }
                }
            }

            // A null result means no namespace holds the type as a usable class; the ModuleClass
            // callers skip null results.
            return moduleVariable;
        }

        /// <summary>
        /// Method to create a module variable
        /// </summary>
        /// <param name="typeFullName"></param>
        /// <param name="typeName"></param>
        /// <param name="variableName"></param>
        /// <param name="isStatic"></param>
        /// <param name="isEnum"></param>
        /// <param name="moduleClasses"></param>
        /// <returns></returns>
        private static ModuleVariable CreateVariable(ref string typeFullName, ref string typeName, string variableName, bool isStatic, bool isEnum, Dictionary<string, ModuleClass> moduleClasses)
        {
            // The array kind is read from the short name before any trimming: "Point[][]" and
            // "Point[,]" give TwoD through ReformatArrayBrackets, "Point[]" gives OneD through
            // EndsWith, and "Point" gives None.
            ArrayType arrayType = ArrayType.None;
            if (ModuleVariable.ReformatArrayBrackets(typeName) == "[][]")
                arrayType = ArrayType.TwoD;
            else if (typeName.EndsWith("[]"))
                arrayType = ArrayType.OneD;

            // Dictionary keys are matched against the full name without brackets, so
            // "MyNs.Point[]" is looked up as "MyNs.Point".
            string trimmedFullName = ModuleVariable.TrimStructName(typeFullName);

            if (moduleClasses.ContainsKey(trimmedFullName))
            {
                // The trimmed names are written back through ref, so CreateModuleVariable passes
                // "Point" rather than "Point[]" to AddIncludedNamespaceClass.
                typeFullName = trimmedFullName;
                typeName     = ModuleVariable.TrimStructName(typeName);
                ModuleClass moduleClass = moduleClasses[typeFullName];
                // Delegate classes, and any class-typed member asked for while an enum is being
                // scanned, yield null even though the class exists. By this point the ref names
                // have already been trimmed.
                if (moduleClass.IsDelegate() || isEnum)
                    return null;

                return new ModuleVariable(typeFullName, typeName, arrayType, variableName, isStatic);
            }

            // When the class is not found, the ref names are left as they came in.
            return null;
        }

        /// <summary>
        /// Method that converts CrestronSharp data types into S+ data types.
        /// Note structs and classes use the type name as is.
        /// </summary>
        /// <param name="crestronSharpModule"></param>
        /// <param name="moduleNamespace"></param>
        /// <param name="name"></param>
        /// <param name="fullName"></param>
        /// <param name="function"></param>
        /// <param name="parameter"></param>
        /// <param name="passByRef"></param>
        /// <returns></returns>
        public static string ConvertType(CrestronSharpModule crestronSharpModule, ModuleNamespace moduleNamespace, string name, string fullName, bool function, bool parameter, ref bool passByRef)
        {
            // A null name yields null, which IsValidMethod treats as an invalid type through
            // String.IsNullOrEmpty.
            if (name == null || fullName == null)
                return null;

            // By-ref parameter types carry a trailing "&". The flag is always overwritten, and the
            // marker is stripped so the switch can match; for example "UInt16&" sets passByRef
            // and, as a parameter, yields "INTEGER".
            passByRef = name.EndsWith("&");
            name = name.TrimEnd('&');
            fullName = fullName.TrimEnd('&');

            // With function true, scalar types get the _FUNCTION keyword and every array type
            // gives null, so array return types are rejected. As parameters or variables, arrays
            // give their element keyword, and the array kind is not encoded in the result.
            switch (fullName)
            {
                // Void maps to "FUNCTION" whatever the function flag is.
                case "System.Void":
                    return "FUNCTION";
                case "System.Int16":
                    return function ? "SIGNED_INTEGER_FUNCTION" : "SIGNED_INTEGER";
                case "System.Int16[]":
                case "System.Int16[,]":
                case "System.Int16[][]":
                    return function ? null : "SIGNED_INTEGER";
                case "System.UInt16":
                    return function ? "INTEGER_FUNCTION" : "INTEGER";
                case "System.UInt16[]":
                case "System.UInt16[,]":
                case "System.UInt16[][]":
                    return function ? null : "INTEGER";
                case "System.Int32":
                    return function ? "SIGNED_LONG_INTEGER_FUNCTION" : "SIGNED_LONG_INTEGER";
                case "System.Int32[]":
                case "System.Int32[,]":
                case "System.Int32[][]":
                    return function ? null : "SIGNED_LONG_INTEGER";
                case "System.UInt32":
                    return function ? "LONG_INTEGER_FUNCTION" : "LONG_INTEGER";
                case "System.UInt32[]":
                case "System.UInt32[,]":
                case "System.UInt32[][]":
                    return function ? null : "LONG_INTEGER";
                case "System.String":
                    return function ? "STRING_FUNCTION" : "STRING";
                case "System.String[]":
                    // String[] is rejected both as a return type and as a parameter, unlike the
                    // integer and SimplSharpString arrays, which are accepted as parameters; only
                    // a plain variable use gets "STRING".
                    return function || parameter ? null : "STRING";
                case "Crestron.SimplSharp.SimplSharpString":
                    return function ? "SIMPLSHARPSTRING_FUNCTION" : "SIMPLSHARPSTRING";
                case "Crestron.SimplSharp.SimplSharpString[]":
                    return function ? null : "SIMPLSHARPSTRING";
                default:
                    // Any return type outside the built-ins, including module classes and structs,
                    // gives null, so IsValidMethod marks such a method invalid.
                    if (function)
                        return null;

                    // TrimStructName is applied twice; the second pass finds nothing left to trim.
                    string fullNameAsString = ModuleVariable.TrimStructName(fullName);
                    fullName = ModuleVariable.TrimStructName(fullNameAsString);

                    string nameAsString = ModuleVariable.TrimStructName(name);
                    name = ModuleVariable.TrimStructName(nameAsString);
                    
                    // The caller's namespace is checked first and the bare trimmed name is
                    // returned; for example the full name "MyNs.Point[]" is looked up as
                    // "MyNs.Point", and the result is "Point".
                    if (moduleNamespace.ModuleClasses.ContainsKey(fullName))
                        return name;

                    // A match in any namespace records the short name as an included class on the
                    // namespace that was passed in, then returns that name.
                    foreach (KeyValuePair<string, ModuleNamespace> pair in crestronSharpModule.ModuleNamespaces)
                    {
                        if (pair.Value.ModuleClasses.ContainsKey(fullName))
                        {
                            moduleNamespace.AddIncludedNamespaceClass(name);
                            return name;
                        }
                    }

                    // A type that is neither a built-in nor a class of any namespace cannot be
                    // expressed, so the result is null.
                    return null;
            }
        }

        #endregion Methods
    }
}
