using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.IO;

namespace Crestron.Simpl.Header
{
    /// <summary>
    /// CrestronSharpModule class.
    /// Serializable as it is passed to a separate AppDomain for the callback.
    /// </summary>
    [Serializable]
    public class CrestronSharpModule 
    {
        /// <summary>
        /// Runs inside the separate domain, after every file has been reflected.
        /// </summary>
        private void WriteHeaderFile(CrestronSharpModule crestronSharpModule)
        {
            try
            {
                // CreateText overwrites any existing output file; if a write then fails, a partly
                // written file may be left behind.
                using (StreamWriter output = File.CreateText(OutputFile))
                {
                    // Fatal errors go first so they sit at the top of the header.
                    WriteGlobalFatalErrors(output, crestronSharpModule);

                    foreach (KeyValuePair<string, ModuleNamespace> moduleNamespace in ModuleNamespaces)
                    {
                        WriteModuleNamespace(output, crestronSharpModule, moduleNamespace.Value);
                    }
                }
            }
            catch (SIMPLException)
            {
                // Both handlers rethrow unchanged, keeping the original stack trace.
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes a namespace
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="moduleNamespace"></param>
        private void WriteModuleNamespace(StreamWriter sw, CrestronSharpModule crestronSharpModule, ModuleNamespace moduleNamespace)
        {
            try
            {
                // skip the internal namespace holding types declared without a namespace
                if (moduleNamespace.Name.CompareTo("__InternalSPlusNamespace__") == 0)
                    return;

                // The namespace line is written for both file kinds; only .API output then wraps
                // the body in braces.
                sw.WriteLine("namespace {0};", moduleNamespace.Name);
                
                if (GenerateAPI)
                    sw.WriteLine("{");

                // classdeclarations is stuff SIMPL normally doesn't like, so we 
                // don't write it for .API files
                if (!GenerateAPI)
                {
                    WriteComment(sw, "class declarations", false);
                    WriteModuleClassDeclarations(sw, moduleNamespace);
                }

                // Classes are written in dictionary insertion order, which is the order the types
                // were reflected.
                WriteModuleClasses(sw, crestronSharpModule, moduleNamespace, moduleNamespace.ModuleClasses);

                if (GenerateAPI)
                    sw.WriteLine("}");
                sw.WriteLine();
            }
            catch (Exception)
            {
                // Every failure inside is reported as a namespace error naming the file being
                // processed; the inner error code is lost.
                throw new SIMPLException(Errors.ErrorWritingHeaderFileNamespaces, this.CurrFileName);
            }
        }
        /// <summary>
        /// Writes enums, delegates, classes
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="moduleNamespace"></param>
        /// <param name="classes"></param>
        /// <returns>Number of classes successfully written</returns>
        private int WriteModuleClasses(StreamWriter sw, CrestronSharpModule crestronSharpModule, ModuleNamespace moduleNamespace, Dictionary<string, ModuleClass> classes)
        {
            // We need to keep track of the number of
            // successfully writen classes to know when/where to
            // write line feeds
            int successfullyWrittenClasses = 0;
            foreach (KeyValuePair<string, ModuleClass> moduleClass in classes)
            {
                // delegates are not written as classes
                if((!moduleClass.Value.IsDelegate()) && (moduleClass.Value.HasDefaultConstructor()))
                {
                    // A blank line goes only between written classes, never before the first one.
                    if (successfullyWrittenClasses > 0)
                        sw.WriteLine();
                    successfullyWrittenClasses++;

                    // figure out if class is static 
                    bool isStatic = (((moduleClass.Value.Type.IsAbstract) && (moduleClass.Value.Type.IsSealed)) || (moduleClass.Value.Type.IsEnum));

                    // if .API and is an enum, different formatting is needed:
                    //      enum <name>
                    //      {
                    //          value1,
                    //          value2,
                    //      };
                    // if .H, enums are treated as classes:
                    //      class <name> // enum
                    //      {
                    //          static int value1;    
                    //          static int value2;
                    //      }

                    if ((GenerateAPI) && (moduleClass.Value.Type.IsEnum))
                        sw.WriteLine(String.Format("{0}enum {1}", Tab(), moduleClass.Value.Type.Name));
                    else
                        sw.WriteLine(String.Format("{0}{1} class {2} {3}", Tab(), ((isStatic) ? "static": ""), moduleClass.Value.Type.Name, ((moduleClass.Value.ClassType == tagClassType.isEnum) ? "// enum" : "")));
                    
                    sw.WriteLine(String.Format("{0}{1}", Tab(), "{"));
                    // Records the short name so an included class with the same name is not
                    // declared again.
                    AddOutputtedClass(moduleClass.Value.Type.FullName, moduleClass.Value.Type.Name);

                    // Enums get only their values; all other sections are skipped.
                    if (moduleClass.Value.ClassType == tagClassType.isEnum)
                    {
                        // class is an enum
                        WriteModuleClassEnums(sw, moduleNamespace, moduleClass.Value);
                    }
                    else
                    {
                        // class is not an enum
                        WriteComment(sw, "class delegates", false);
                        // Delegates are written before events and functions that may use them as
                        // types.
                        WriteModuleClassDelegates(sw, crestronSharpModule, moduleNamespace, moduleClass.Value);

                        WriteComment(sw, "class events", true);
                        WriteModuleClassEvents(sw, moduleNamespace, moduleClass.Value);

                        WriteComment(sw, "class functions", true);
                        WriteModuleClassFunctions(sw, crestronSharpModule, moduleNamespace, moduleClass.Value);

                        WriteComment(sw, "class variables", true);
                        WriteModuleClassVariables(sw, moduleNamespace, moduleClass.Value);

                        WriteComment(sw, "class properties", true);
                        WriteModuleClassProperties(sw, moduleNamespace, moduleClass.Value);
                    }
                    sw.WriteLine(String.Format("{0}{1}", Tab(), "};"));
                }
            }
            // Callers may use the count; zero means nothing was written for this namespace.
            return successfullyWrittenClasses;
        }
        /// <summary>
        /// Writes Tab path of 4 spaces
        /// </summary>
        /// <returns></returns>
        private string Tab()
        {
            // Four spaces per level; most members use two levels.
            return "    ";
        }
        /// <summary>
        /// Writes a comment followed by a tab line feed
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="comment"></param>
        /// <param name="linefeed"></param>
        private void WriteComment(StreamWriter sw, string comment, bool linefeed)
        {
            try
            {
                if (linefeed)
                    sw.WriteLine();
                // For example "        // class events".
                sw.WriteLine(String.Format("{0}{1}// {2}", Tab(), Tab(), comment));
            }
            catch (Exception)
            {
                // Output errors surface as a comment-writing error naming the current file.
                throw new SIMPLException(Errors.ErrorWritingHeaderFileComment, this.CurrFileName);
            }
        }
        /// <summary>
        /// Writes module class functions.
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="moduleNamespace"></param>
        /// <param name="moduleClass"></param>
        private void WriteModuleClassFunctions(StreamWriter sw, CrestronSharpModule crestronSharpModule, ModuleNamespace moduleNamespace, ModuleClass moduleClass)
        {
            try
            {
                // Functions are written in the order ModuleClass gathered them.
                foreach (ModuleFunction moduleFunction in moduleClass.ModuleFunctions)
                {
                    // Do not write functions that are the same name as events
                    if (!moduleNamespace.IsEventFunction(moduleFunction.Name))
                    {
                        StringBuilder sbParameters = new StringBuilder();
                        ParameterInfo[] mpi = moduleFunction.MethodInfo.GetParameters();
                        foreach (ParameterInfo pi in mpi)
                        {
                            bool byRef = false;
                            // Parameters whose type cannot be converted are dropped silently, so
                            // the written signature can have fewer parameters than the method.
                            string Parameter = ModuleVariable.ConvertType(crestronSharpModule, moduleNamespace, pi.ParameterType.Name, pi.ParameterType.FullName, false, false, ref byRef);
                            if (!string.IsNullOrEmpty(Parameter))
                            {
                                if (sbParameters.Length > 0)
                                    sbParameters.Append(",");

                                string paramName = pi.Name;
                                // A parameter named like its function is renamed, for example
                                // "Open" becomes "Open__1__".
                                if (paramName == moduleFunction.Name)
                                    paramName = paramName + "__1__";

                                // For example " BYREF STRING name " with brackets appended for
                                // array types.
                                sbParameters.Append(String.Format(" {0}{1} {2}{3} ", 
                                    (byRef ? "BYREF " : ""), 
                                    Parameter, 
                                    paramName, 
                                    ModuleVariable.ReformatArrayBrackets(pi.ParameterType.FullName)));
                            }
                        }
                        sw.WriteLine(String.Format("{0}{1}{2}{3} {4} ({5});", Tab(), Tab(), 
                            ((moduleFunction.IsStatic) ? "static " : ""), 
                            moduleFunction.DatatypeName, 
                            moduleFunction.Name,
                            sbParameters));
                    }
                }
            }
            catch (Exception)
            {
                throw new SIMPLException(Errors.ErrorWritingHeaderFileClassFunctions, this.CurrFileName);
            }
        }
        /// <summary>
        /// Writes enums
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="moduleNamespace"></param>
        /// <param name="moduleClass"></param>
        private void WriteModuleClassEnums(StreamWriter sw, ModuleNamespace moduleNamespace, ModuleClass moduleClass)
        {
            try
            {
                // Guards against non-enum classes, since variables would otherwise be written as
                // enum values.
                if (moduleClass.ClassType != tagClassType.isEnum)
                    return;

                foreach (ModuleVariable v in moduleClass.ModuleVariables)
                {
                    if (GenerateAPI)
                        sw.WriteLine(String.Format("{0}{1}{2},", Tab(), Tab(), v.Name));
                    else
                        sw.WriteLine(String.Format("{0}{1}{2}{3} {4}{5};", 
                            Tab(), Tab(), 
                            (v.IsStatic ? "static " : ""), // write static variables as static
                            v.DatatypeName,
                            v.Name,
                            v.GetArrayBrackets()));
                }

                // in case there are no enum variables for this class,
                // write this for .h files
                if ((!GenerateAPI) && (moduleClass.ModuleVariables.Count == 0))
                {
                    sw.WriteLine(String.Format("{0}{1}{2} {3};",
                        Tab(), Tab(),
                        "INTEGER",
                        "__class_id__"));
                }
            }
            catch(Exception)
            {
                throw new SIMPLException(Errors.ErrorWritingHeaderFileVariables, this.CurrFileName);
            }
        }
        /// <summary>
        /// Writes variables
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="moduleNamespace"></param>
        /// <param name="moduleClass"></param>
        private void WriteModuleClassVariables(StreamWriter sw,  ModuleNamespace moduleNamespace, ModuleClass moduleClass)
        {
            try
            {
                // Enum values were already written by WriteModuleClassEnums.
                if (moduleClass.ClassType == tagClassType.isEnum)
                    return;

                foreach (ModuleVariable v in moduleClass.ModuleVariables)
                {
                    string[] className = v.DatatypeFullName.Split('.');
                    // A datatype whose full name has exactly two dot parts, like "System.String",
                    // uses the short name; any other non-empty full name is written fully
                    // qualified.
                    string instanceClassName = ((!string.IsNullOrEmpty(v.DatatypeFullName)) && (className.Count() != 2)) ? v.DatatypeFullName : v.DatatypeName;

                    sw.WriteLine(String.Format("{0}{1}{2}{3} {4}{5};", 
                        Tab(), Tab(), 
                        (v.IsStatic ? "static " : ""), // write static variables as static
                        instanceClassName,
                        v.Name,
                        v.GetArrayBrackets()));
                }
                // in case there are no variables,
                // write a placeholder
                if (moduleClass.ModuleVariables.Count == 0)
                {
                    sw.WriteLine(String.Format("{0}{1}{2} {3};",
                        Tab(), Tab(),
                        "INTEGER",
                        "__class_id__"));
                }
            }
            catch (Exception)
            {
                throw new SIMPLException(Errors.ErrorWritingHeaderFileVariables, this.CurrFileName);
            }
        }
        /// <summary>
        /// Gets the class declarations (on one line)
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="moduleNamespace"></param>
        private void WriteModuleClassDeclarations(StreamWriter sw, ModuleNamespace moduleNamespace)
        {
            try
            {
                // Every non-delegate class is forward-declared, even one later skipped for lacking
                // a default constructor.
                foreach (KeyValuePair<string, ModuleClass> moduleClass in moduleNamespace.ModuleClasses)
                {
                    if (!moduleClass.Value.IsDelegate())
                    {
                        sw.WriteLine(String.Format("{0}{1} class {2};", Tab(), Tab(), moduleClass.Value.Type.Name));
                        AddOutputtedClass(moduleClass.Value.Type.FullName, moduleClass.Value.Type.Name);
                    }
                }

                // Classes from other namespaces are declared only if no class of that short name
                // was already declared.
                foreach (string className in moduleNamespace.IncludedNamespaceClasses)
                {
                    if (!ClassesOutputted.Contains(className))
                    {
                        AddOutputtedClass(className, className);
                        sw.WriteLine(String.Format("{0}{1}   class {2};", Tab(), Tab(), className));
                    }
                }
            }
            catch (Exception)
            {
                // Reported under the properties error code.
                throw new SIMPLException(Errors.ErrorWritingHeaderFileProperties, this.CurrFileName);
            }
        }
        /// <summary>
        /// Writes delegates
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="moduleNamespace"></param>
        /// <param name="moduleClass"></param>
        private void WriteModuleClassDelegates(StreamWriter sw, CrestronSharpModule crestronSharpModule, ModuleNamespace moduleNamespace, ModuleClass moduleClass)
        {
            try
            {
                // Delegates come from the class's properties; only valid delegate-typed ones give
                // a prototype.
                foreach (ModuleVariable moduleVariable in moduleClass.ModuleProperties)
                {
                    if ((moduleVariable.IsValid) && (moduleVariable.IsDelegate))
                        WriteModuleClassDelegates(crestronSharpModule, moduleNamespace, moduleClass, sw, moduleVariable);
                }
            }
            catch (Exception)
            {
                throw new SIMPLException(Errors.ErrorWritingHeaderFileProperties, this.CurrFileName);
            }
        }
        /// <summary>
        /// Writes properties
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="moduleNamespace"></param>
        /// <param name="moduleClass"></param>
        private void WriteModuleClassProperties(StreamWriter sw, ModuleNamespace moduleNamespace, ModuleClass moduleClass)
        {
            try
            {
                // Each property is written once, even if its delegate prototype was also written
                // above.
                foreach (ModuleVariable moduleVariable in moduleClass.ModuleProperties)
                {
                    if (moduleVariable.IsValid)
                    {
                        if (moduleVariable.IsDelegate)
                        {
                            // Delegate-typed properties use the DelegateProperty keyword followed
                            // by the delegate's type name.
                            sw.WriteLine(String.Format("{0}{1}DelegateProperty {2} {3}{4};",
                                Tab(), Tab(),
                                moduleVariable.DatatypeName,
                                moduleVariable.Name,
                                moduleVariable.GetArrayBrackets()));
                        }
                        else
                        {
                            sw.WriteLine(String.Format("{0}{1}{2} {3}{4};", Tab(), Tab(),
                                    moduleVariable.DatatypeName,
                                    moduleVariable.Name,
                                    moduleVariable.GetArrayBrackets()));
                        }
                    }                       
                }
            }
            catch (Exception)
            {
                throw new SIMPLException(Errors.ErrorWritingHeaderFileProperties, this.CurrFileName);
            }
        }

        /// <summary>
        /// Writes events
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="moduleNamespace"></param>
        /// <param name="moduleClass"></param>
        private void WriteModuleClassEvents(StreamWriter sw, ModuleNamespace moduleNamespace, ModuleClass moduleClass)
        {
            try
            {
                foreach (ModuleEvent moduleEvent in moduleClass.ModuleEvents)
                {
                    if (moduleEvent.IsValid)
                    {
                        // For example "        static EventHandler Changed ( ".
                        string functionParams = String.Format(@"{0}{1}{2}EventHandler {3} ( ", Tab(), Tab(), (moduleEvent.IsStatic) ? "static " : "",  moduleEvent.Name);
                        int paramCount = 0;
                        foreach (ParameterInfo parameter in moduleEvent.ParameterInfo)
                        {
                            // An object sender in the first position is renamed to the declaring
                            // class's type.
                            if ((paramCount == 0) && parameter.ParameterType.FullName == "System.Object")
                            {
                                functionParams += String.Format("{0} sender", moduleClass.Type.Name);
                                // ", " follows every parameter but the last.
                                if (moduleEvent.ParameterInfo.Count() > paramCount + 1)
                                    functionParams += ", ";
                            }
                            else
                                functionParams += string.Format("{0} {1}{2}", moduleEvent.ParameterInfo[paramCount].ParameterType.Name, moduleEvent.ParameterInfo[paramCount].Name, (moduleEvent.ParameterInfo.Count() > paramCount + 1) ? ", " : "");
                            paramCount++;
                        }

                        functionParams += " );";
                        sw.WriteLine(functionParams);
                    }
                }
            }
            catch (Exception)
            {
                throw new SIMPLException(Errors.ErrorWritingHeaderFileEvents, this.CurrFileName);
            }
        }

        /// <summary>
        /// Writes the module class delegates
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="moduleNamespace"></param>
        /// <param name="moduleClass"></param>
        /// <param name="moduleVariable"></param>
        /// <returns></returns>
        private bool WriteModuleClassDelegates(CrestronSharpModule crestronSharpModule, ModuleNamespace moduleNamespace, ModuleClass moduleClass, StreamWriter sw, ModuleVariable moduleVariable)
        {
            try
            {
                StringBuilder sbParameters = new StringBuilder();

                // Variables with no MethodInfo write nothing and return false.
                if (moduleVariable.MethodInfo != null)
                {
                    // this is critical to avoid duplicates
                    if (moduleClass.DelegatePrototypes.Contains(moduleVariable.DatatypeName))
                        return true;

                    moduleClass.DelegatePrototypes.Add(moduleVariable.DatatypeName);

                    bool AbstractDelegate = false;
                    // The byRef flag is passed but never read here.
                    string returnType = ModuleVariable.ConvertType(crestronSharpModule, moduleNamespace, moduleVariable.MethodInfo.ReturnType.Name, moduleVariable.MethodInfo.ReturnType.FullName, true, false, ref AbstractDelegate);
                    sbParameters.Append(String.Format("{0}{1}delegate {2} {3} (", 
                        Tab(), Tab(), 
                        returnType,
                        moduleVariable.DatatypeName));

                    int paramCount = 0;
                    ParameterInfo[] parameters = moduleVariable.MethodInfo.GetParameters();
                    foreach (ParameterInfo pi in parameters)
                    {
                        if (paramCount > 0)
                            sbParameters.Append(String.Format(" ,"));

                        string Parameter = ModuleVariable.ConvertType(crestronSharpModule, moduleNamespace, pi.ParameterType.Name, pi.ParameterType.FullName, false, false, ref AbstractDelegate);
                        // Array brackets come from the short type name here, while functions use
                        // the full name.
                        sbParameters.Append(String.Format(" {0} {1}{2}", Parameter, pi.Name, ModuleVariable.ReformatArrayBrackets(pi.ParameterType.Name)));
                        paramCount++;
                    }

                    sbParameters.Append(" );");
                    sw.WriteLine(sbParameters);
                    return true;
                }
            }
            catch (Exception)
            {
                throw new SIMPLException(Errors.ErrorWritingHeaderFileDelegates, this.CurrFileName);
            }
            return false;
        }

        public void AddOutputtedClass(string fullName, string name)
        {
            // Deduplicated by short name; the full name is not used.
            if (!ClassesOutputted.Contains(name))
                ClassesOutputted.Add(name);
        }

        /// <summary>
        /// Writes the fatal errors global to the SIMPL module header file
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="crestronSharpModule"></param>
        private void WriteGlobalFatalErrors(StreamWriter sw, CrestronSharpModule crestronSharpModule)
        {
            // Each fatal error becomes a comment line at the head of the file.
            if (crestronSharpModule.FatalErrors.Count > 0)
            {
                foreach (string str in crestronSharpModule.FatalErrors)
                {
                    sw.WriteLine("// FATAL ERROR: {0}! Contact Crestron for more information.", str);
                }
            }
        }

        /// <summary>
        /// File names being passed in
        /// </summary>
 	    public string[] FileNames { get; set; }
        /// <summary>
        /// Current file name being processed
        /// </summary>
        public string CurrFileName { get; set; }
        /// <summary>
        /// Output file
        /// </summary>
        public string OutputFile { get; set; }
        /// <summary>
        /// Whether or not to generate an API file or a .h file
        /// </summary>
        public bool GenerateAPI { get; set; }

        /// <summary>
        /// List of classes outputted
        /// </summary>
        List<string> ClassesOutputted = new List<string>();

        /// <summary>
        /// ModuleNamespace dictionary
        /// </summary>
        public Dictionary<string, ModuleNamespace> ModuleNamespaces = new Dictionary<string, ModuleNamespace>();
        /// <summary>
        /// List of Fatal errors to be outputted in the header file so it cannot be used.
        /// </summary>
        public List<string> FatalErrors = new List<string>();

        /// <summary>
        /// Tracks namespaces whose class data was already gathered, so GetClassInfo runs each
        /// namespace once.
        /// </summary>
        List<ModuleNamespace> namespacesUsed = new List<ModuleNamespace>();

        /// <summary>
        /// Creates the header file 
        /// </summary>
        /// <param name="srcFile"></param>
        /// <param name="outputFile"></param>
        public void CreateHeaderFile(string srcFile, string outputFile)
        {
            // An empty source path fails at once with ModuleNotFound and an empty name.
            if (string.IsNullOrEmpty(srcFile))
                throw new SIMPLException(Errors.ModuleNotFound, string.IsNullOrEmpty(srcFile) ? "" : srcFile);

            // Several assemblies may be passed as one argument separated by '|'; later names
            // resolve against the first name's folder.
            FileNames = srcFile.Split('|');

            // The output kind follows its extension: ".api" (any case) gives API format, anything
            // else gives header format.
            GenerateAPI = (Path.GetExtension(outputFile)?.ToLower() == ".api");
            // With no output path, the header goes beside the first assembly with a .h extension.
            OutputFile = (string.IsNullOrEmpty(outputFile)) ? Path.ChangeExtension(FileNames[0], ".h") : outputFile;

            AppDomain remoteDomain = null;
            try
            {
                remoteDomain = AppDomain.CreateDomain("SplusHeaderAppDomain");
                // DoCallBack needs a serializable target, so this object is copied into the new
                // domain and LoadAssembly runs on the copy.
                remoteDomain.DoCallBack(LoadAssembly);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Unloading also releases the loaded assemblies, which cannot be unloaded from the
                // default domain.
                if (remoteDomain != null)
                    AppDomain.Unload(remoteDomain);
            }
        }

        /// <summary>
        /// Public Callback
        /// </summary>
        public void LoadAssembly()
        {
            foreach (string fileName in FileNames)// check all the files while we're in this domain
            {
                try
                {
                    // Each name is combined with the first file's directory; an absolute later
                    // name overrides it through Path.Combine.
                    CurrFileName = Path.Combine(Path.GetDirectoryName(FileNames[0]), fileName);
                    // Missing files and files that fail to load are skipped, so the header can end
                    // up describing fewer assemblies.
                    if (File.Exists(CurrFileName))
                        ReflectAssembly();
                }
                catch
                {
                    // we do this in lieu of doing a message box - just means this assembly is left out.
                }
            }

            // write the file to disk.
            WriteHeaderFile(this);
        }

        /// <summary>
        /// Loads the current file and reflects its public types
        /// </summary>
        public void ReflectAssembly()
        {
            try
            {
                Assembly dll = Assembly.LoadFrom(CurrFileName);

                // Keeps public types and drops private nested classes.
                Type[] types = dll.GetTypes().Where<Type>(delegate(Type type)
                {
                    if (type.IsNotPublic)
                        return false;
                    return true;
                }).Where<Type>(delegate(Type type)
                {
                    if (type.IsClass)
                    {
                        if (type.IsNestedPrivate)
                            return false;
                    }

                    return true;
                }).ToArray();

                // All types are registered first so that, when class data is gathered, parameter
                // types from any namespace in this assembly can be found.
                foreach (Type type in types)
                    ReflectType(type);

                // Namespace data is gathered only once, even though this runs per type.
                foreach (Type type in types)
                    GetClassInfo(type);

            }
            catch (ReflectionTypeLoadException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Determines whether the type passed in is a base datatype, enum, delegate or class
        /// and adds it to the correct place in the dictionary
        /// </summary>
        /// <param name="type"></param>
        private void ReflectType(Type type)
        {
            // if the type is a generic type, (these are compiler created) skip it
            if (type.IsGenericType)
                return;

            // Types with no base type, such as interfaces, are never recorded.
            if (type.BaseType != null)
            {
                switch (type.BaseType.Name)
                {
                    // anything else is treated as a class
                    default:
                        CreateModuleNamespace(type, tagClassType.isClass);
                        break;

                    // check to see if it's an enum
                    case "Enum":
                        {
                            // Nested enums must be public at their own level.
                            if ((type.IsNested) && (!type.IsNestedPublic))
                                return;
                            if ((!type.IsNested) && (!type.IsPublic))
                                return;
                            this.CreateModuleNamespace(type, tagClassType.isEnum);
                        }
                        break;

                    // check to see if it's a struct or other base datatype
                    // and if so, create a module namespace for it.
                    case "ValueType":
                        {
                            // Only top-level structs are recorded; nested ones are skipped.
                            if(type.DeclaringType == null)
                                this.CreateModuleNamespace(type, tagClassType.isStruct);
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Creates a namespace struct
        /// </summary>
        /// <param name="type"></param>
        private void CreateNamespaceStruct(System.Type type)
        {
            // add to the namespaces
            ModuleNamespace moduleNamespace = GetModuleNamespace(type.Namespace);
            if (moduleNamespace == null)
                moduleNamespace = AddModuleNamespace(type.Namespace);
        }

        /// <summary>
        /// Creates a namespace
        /// </summary>
        /// <param name="type"></param>
        /// <param name="classType"></param>
        private void CreateModuleNamespace(Type type, tagClassType classType)
        {
            // Types without a namespace are skipped here, even though AddModuleNamespace has a
            // fallback for them.
            if (type.Namespace == null)
                return;

            // skip compiler generated types whose names start with '<'
            if ((type.Name[0] == '<'))
                return;

            ModuleNamespace moduleReflected = AddModuleNamespace(type.Namespace);

            // add to the classes
            moduleReflected.GetClassInfo(type, classType);
        }

        /// <summary>
        /// Gets the class data of all classes within the type's namespace
        /// </summary>
        /// <param name="type"></param>
        public void GetClassInfo(Type type)
        {
            // A null namespace maps to the internal namespace, which is created even though no
            // classes are added to it.
            ModuleNamespace moduleNamespace = AddModuleNamespace(type.Namespace);
            if (!namespacesUsed.Contains(moduleNamespace))
            {
                namespacesUsed.Add(moduleNamespace);

                foreach (KeyValuePair<string, ModuleClass> modClass in moduleNamespace.ModuleClasses)
                {
                    // Class data is gathered only for classes already registered in this
                    // namespace.
                    modClass.Value.GetClassData(this);
                }
            }
        }

        /// <summary>
        /// Gets a ModuleNamespace object
        /// </summary>
        /// <param name="moduleNamespace"></param>
        /// <returns></returns>
        private ModuleNamespace GetModuleNamespace(string moduleNamespace)
        {
            // Returns null when absent; ContainsKey throws on a null name.
            if (ModuleNamespaces.ContainsKey(moduleNamespace))
                return ModuleNamespaces[moduleNamespace];
            return null;
        }
        /// <summary>
        /// Adds a new Module Namespace dictionary entry if there is not already
        /// one for this namespace
        /// </summary>
        /// <param name="moduleNamespace"></param>
        private ModuleNamespace AddModuleNamespace(string moduleNamespace)
        {
            // Empty or null names share the internal namespace, which is never written.
            if (string.IsNullOrEmpty(moduleNamespace))
                moduleNamespace = "__InternalSPlusNamespace__";
            if (!ModuleNamespaces.ContainsKey(moduleNamespace))
                ModuleNamespaces.Add(moduleNamespace, new ModuleNamespace(moduleNamespace));
            return ModuleNamespaces[moduleNamespace];
        }
    }
}
