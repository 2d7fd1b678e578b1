using System;

namespace Crestron.Simpl.Header
{
    /// <summary>
    /// Exception raised while creating a header file
    /// </summary>
    public class SIMPLException : Exception
    {
        /// <summary>
        /// Error
        /// </summary>
        public Errors Error { get; set; } // the type of error

        /// <summary>
        /// Name the error refers to
        /// </summary>
        public string VarName { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="error"></param>
        /// <param name="varName"></param>
        public SIMPLException(Errors error, string varName)
        {
            // No base message is passed; Message is rebuilt from Error and VarName.
            this.Error = error;
            this.VarName = varName;
        }

        /// <summary>
        /// Returns a string based on the type of error that has occured
        /// </summary>
        public override string Message
        {
            get
            {
                // Error codes not listed below fall through to the base Exception message, which
                // ignores VarName.
                string errorMessage = String.Empty;
                switch (this.Error)
                {
                    case Errors.ModuleNotFound:
                        errorMessage = "Module not found";
                        break;
                    case Errors.ErrorOpeningModule:
                        errorMessage = "Error opening module";
                        break;
                    case Errors.InvalidModule:
                        errorMessage = "Invalid Module";
                        break;
                    case Errors.ErrorWritingHeaderFileNamespaces:
                        errorMessage = "Error writing Namespace(s) within header file ";
                        break;
                    case Errors.ErrorWritingHeaderFileComment:
                        errorMessage = "Error writing Comment(s) within header file ";
                        break;
                    case Errors.ErrorWritingHeaderFileStructs:
                        errorMessage = "Error writing Structure(s) within header file ";
                        break;
                    case Errors.ErrorWritingHeaderFileClassFunctions:
                        errorMessage = "Error writing Class(s) within header file ";
                        break;
                    case Errors.ErrorWritingHeaderFileVariables:
                        errorMessage = "Error writing Variable(s) within header file ";
                        break;
                    default:
                        // call the Exception's message
                        return base.Message;
                }
                // For example "Invalid Module: Foo.dll"; the writing errors end in a space before
                // the colon.
                return String.Format("{0}: {1}", errorMessage, this.VarName);
            }
        }
    }
}
