using System;
using System.Linq;


namespace Crestron.Simpl.Header
{
    /// <summary>
    /// Program class
    /// </summary>
    class Program
    {
        /// <summary>
        /// Entry point
        /// </summary>
        /// <param name="args"></param>
        static void Main(string[] args)
        {
            // With no arguments the tool does nothing; the second argument, when given, is the
            // output file.
            if (args.Count() > 0)
            {
                try
                {
                    CrestronSharpModule csm = new CrestronSharpModule();
                    // Any failure is swallowed, so the process gives no error output and a normal
                    // exit code.
                    csm.CreateHeaderFile(args[0], ((args.Count() > 1) ? args[1] : String.Empty));
                }
                catch
                {
                    // we do this in lieu of doing a message box
                }
            }
        }
    }
}
