namespace Crestron.Simpl.Header
{
    /// <summary>
    /// Module Property
    /// </summary>
    public class ModuleProperty : Variable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datatypeFullName"></param>
        /// <param name="datatypeName"></param>
        /// <param name="arrayType"></param>
        /// <param name="name"></param>
        /// <param name="isStatic"></param>
        public ModuleProperty(string datatypeFullName, string datatypeName, ArrayType arrayType, string name, bool isStatic)
            : base(datatypeFullName, datatypeName, arrayType, name, isStatic)
        {
        }
    }
}
