using System;
using System.Diagnostics;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Paths of the built parts, and running the two Windows tools with mono.
    /// </summary>
    static class Tools
    {
#if DEBUG
        const string Configuration = "Debug";
#else
        const string Configuration = "Release";
#endif

        public static readonly string Root = FindRoot();

        static string FindRoot()
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "MeltaNex.sln"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        public static string Output(string project, string framework, string file)
        {
            return Path.Combine(Root, project, "bin", Configuration, framework, file);
        }

        public static (int ExitCode, string Output) Mono(string exe, params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono") { RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(exe);
            foreach (string arg in args) start.ArgumentList.Add(arg);
            using Process process = Process.Start(start);
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return (process.ExitCode, output);
        }
    }
}
