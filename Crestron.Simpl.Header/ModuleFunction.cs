using System.Reflection;

namespace Crestron.Simpl.Header
{
    /// <summary>
    /// ModuleFunction class
    /// A class for holding the data for a module function
    /// </summary>
    public class ModuleFunction : Variable
    {
        /// <summary>
        /// MethodInfo
        /// </summary>
        public MethodInfo MethodInfo { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datatypeFullName"></param>
        /// <param name="datatypeName"></param>
        /// <param name="arrayType"></param>
        /// <param name="methodInfo"></param>
        /// <param name="isStatic"></param>
        public ModuleFunction(string datatypeFullName, string datatypeName, ArrayType arrayType, MethodInfo methodInfo, bool isStatic)
            : base(datatypeFullName, datatypeName, arrayType, methodInfo.Name, isStatic)
        {
            // Kept so the writer can read the parameter list later when formatting the prototype.
            this.MethodInfo = methodInfo;
        }

        /// <summary>
        /// Determines whether the methodInfo has valid parameters
        /// </summary>
        /// <param name="moduleNamespace"></param>
        /// <param name="parameterInfo"></param>
        /// <returns></returns>
        public static bool HasValidParameters(CrestronSharpModule crestronSharpModule, ModuleNamespace moduleNamespace, ParameterInfo[] parameterInfo)
        {
            // One parameter whose type cannot be converted makes the whole function unusable.
            foreach (ParameterInfo ip in parameterInfo)
            {
                bool byRef = false;
                // The byRef out flag is ignored here; only whether a conversion exists matters.
                if (string.IsNullOrEmpty(ModuleVariable.ConvertType(crestronSharpModule, moduleNamespace, ip.ParameterType.Name, ip.ParameterType.FullName, false, true, ref byRef)))
                    return false;
            }
            return true;
        }
    }    
}
