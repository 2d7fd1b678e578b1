/*
 * Loads a compiled S+ module assembly, builds an instance of each type in it that implements
 * ISplusObject with the encoding given on the command line, and reports the NVRAM size of the last
 * one built, both on the console and as the process exit code. Control runs straight through Main,
 * and SendQueryToLogic is used only as the logic-query callback assigned before Initialize. Any
 * exception reports a usage of -1, writes the exception details to a log file in the current
 * directory and exits with -1.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Linq;
using Crestron.Logos.SplusObjects;

namespace NVRamUtility
{
   class Program
   {
       static void Main(string[] args)
       {
            try
            {
                // Environment.Exit ends the process at once, so later code never indexes args with
                // a wrong argument count.
                if(args.Length != 2)
                {
                    Console.WriteLine("Usage: NVRAMUTILITY ModuleName.DLL Encoding\r\n   Encoding should be 1 for ascii or 2 for UTF16");
                    Environment.Exit(-1);
                }

                if(File.Exists(args[0]) == false)
                {
                    Console.WriteLine("File " + args[0] + " does not exist");
                    Environment.Exit(-1);
                }

                // Load DLL From File And Get Constructor:
                Assembly a = Assembly.LoadFrom(args[0]);
                SplusObject obj = null;
                Module[] moduleList = a.GetModules();
                // Only the types of the assembly's first module are searched.
                Module module = moduleList[0];
                Type[] types = module.GetTypes();
                // A non-numeric argument throws here and lands in the catch block, which reports
                // -1; numbers other than 1 or 2 are not rejected by the cast.
                CrestronStringEncoding encoding = (CrestronStringEncoding)Convert.ToUInt32(args[1]);

                // When several types implement ISplusObject, each is constructed in turn and obj
                // keeps the last, so the reported size belongs to that last type.
                foreach (Type _class in types)
                {
                    Type[] interfaces = _class.GetInterfaces();

                    if (interfaces.Contains(typeof(ISplusObject)))
                    {
                        Type[] constArgs = { typeof(string), typeof(string), typeof(CrestronStringEncoding) };
                        object[] constArgObjects = { "TempInstance", "TempReference", encoding };
                        // Only a public constructor taking exactly (string, string,
                        // CrestronStringEncoding) matches; it receives placeholder names and the
                        // parsed encoding.
                        var constructor = _class.GetConstructor(constArgs);

                        // The first implementing type without that constructor ends the run with
                        // -1, even if a later type would have matched.
                        if(constructor !=null)
                        {
                            obj = (SplusObject)constructor.Invoke(constArgObjects);
                            // Set Function To Dummy Function To Prevent Exception, There Is No Hardware On Server:
                            obj.SendLogicQuery = new SendLogicQueryFunction(SendQueryToLogic);
                            // Do NOT remove the following!!! It does something!
                            obj.Initialize(0, "FileName", "InstanceName", "ReferenceName",true);
                        }
                        else
                        {
                            Console.WriteLine("Error creating S+ object from DLL.");
                            Environment.Exit(-1);
                        }
                    }
                }

               // No implementing type, or an object without NVRAM, reports 0 and exits with 0, the
               // same code as a real zero-size result.
               if(obj == null || obj.NVRAM == null)
               {
                    Console.WriteLine("Total NVRAM Usage: 0");
                    Console.WriteLine("The file name passed in was: " + args[0]);
                    Environment.Exit(0);
               }
               else
               {
                    Console.WriteLine("Total NVRAM Usage: " + obj.NVRAM.Size);
                    Console.WriteLine("The file name passed in was: " + args[0]);
                    // The size doubles as the exit code, so a Size of 512 prints 512 and the
                    // process exits with 512.
                    Environment.Exit((int)obj.NVRAM.Size);
               }
            }
            catch (Exception e)
            {
                Console.WriteLine("Total NVRAM Usage: -1");
                Console.WriteLine("Caught unexpected error : " + e.ToString() + "\r\n");

                // log this to a file in case they are running this in some tool that will not
                // show the console output
                try
                {
                    string path = Directory.GetCurrentDirectory();
                    path = path + "\\NvramUtility.log";
                    FileStream fileStream = null;
                    // Deleting first means the log holds only this run's exception.
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    fileStream = File.Create(path);
                    if (fileStream != null)
                    {
                        // Message, source and stack trace are written back to back with no
                        // separators, and ASCII encoding turns any non-ASCII character into '?'.
                        byte[] messageArray = System.Text.Encoding.ASCII.GetBytes(e.Message);
                        fileStream.Write(messageArray, 0, messageArray.Length);

                        byte[] sourceArray = System.Text.Encoding.ASCII.GetBytes(e.Source);
                        fileStream.Write(sourceArray, 0, sourceArray.Length);

                        // A stack trace lets a caller read the failure from the log when the
                        // console output is not shown.
                        byte[] stackTraceArray = System.Text.Encoding.ASCII.GetBytes(e.StackTrace);
                        fileStream.Write(stackTraceArray, 0, stackTraceArray.Length);

                        fileStream.Close();
                        fileStream.Dispose();
                        fileStream = null;
                    }
                }
                catch (Exception) // Can't do anything about it!
                {
                }
                finally
                {
                    // Exit:
                    Environment.Exit(-1);
                }

            }
       } // End Method Main

       /// <summary>
       /// Dummy Function To Prevent Exception Since Server Doesn't Have Actual Hardware
       /// </summary>
       /// <param name="symbolNumber">Never accessed.</param>
       /// <param name="queryType">Never accessed.</param>
       /// <param name="signalType">Never accessed.</param>
       /// <param name="joinNumber">Never accessed.</param>
       public static void SendQueryToLogic(uint symbolNumber, SPLUS_INTERFACE_QUERY_TYPES_ENUM queryType, SignalType_e signalType, uint joinNumber)
       {
       } // End Method SendQueryToLogic

   }
}
