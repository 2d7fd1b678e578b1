using System;


namespace Crestron.Simpl.Header
{
    /// <summary>
    /// Variable Class
    /// </summary>
    public class Variable
    {
        /// <summary>
        /// Datatype Name
        /// </summary>
        public string DatatypeName { get; set; }
        /// <summary>
        /// Datatype Full Name
        /// </summary>
        public string DatatypeFullName { get; set; }
        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Array Type
        /// </summary>
        public ArrayType ArrayType { get; set; }
        /// <summary>
        /// Is Static
        /// </summary>
        public bool IsStatic { get; set; }
        /// <summary>
        /// Is Delegate
        /// </summary> 
        public bool IsDelegate { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datatypeFullName"></param>
        /// <param name="datatypeName"></param>
        /// <param name="arrayType"></param>
        /// <param name="name"></param>
        /// <param name="isStatic"></param>
        public Variable(string datatypeFullName, string datatypeName, ArrayType arrayType, string name, bool isStatic)
        {
            // Only the outer type survives: "A.B+C" becomes "A.B", so a nested type is recorded
            // under its declaring type's full name.
            string [] splitClassName = datatypeFullName.Split('+');
            
            this.DatatypeFullName = splitClassName[0];
            this.DatatypeName = datatypeName;
            this.ArrayType = arrayType;
            this.Name = name;
            this.IsStatic = isStatic;
        }

        /// <summary>
        /// Formats a Dot datatype to a Simpl datatype
        /// </summary>
        /// <param name="datatype"></param>
        /// <returns></returns>
        public static string FormatDatatype(Datatypes datatype)
        {
            // Only these seven datatypes map; any other value yields null, which callers treat as
            // unsupported.
            switch (datatype)
            {
                case Datatypes.String:
                    return "STRING";
                case Datatypes.SimplSharpString:
                    return "SIMPLSHARPSTRING";
                case Datatypes.Void:
                    // Void maps to FUNCTION, the return keyword for a function with no value in
                    // the target syntax.
                    return "FUNCTION";
                case Datatypes.Short:
                    return "SIGNED_INTEGER";
                case Datatypes.UShort:
                    return "INTEGER";
                case Datatypes.Int:
                    return "SIGNED_LONG_INTEGER";
                case Datatypes.UInt:
                    return "LONG_INTEGER";
            }
            return null;
        }
    }
}
