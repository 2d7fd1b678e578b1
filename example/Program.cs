/*
 * Wires console output to every module output and to the meter and router components, starts the
 * site, then hands each typed line to Site.Run until input ends or quit is typed.
 */
namespace Example
{
    /// <summary>
    /// The host's part: loads every module as the processor does, then takes typed lines and
    /// prints every output change.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Site site = new Site(args.Length > 0 ? args[0] : "127.0.0.1", args.Length > 1 ? ushort.Parse(args[1]) : (ushort)1023);
            foreach (ModuleHost host in site.Instances.Values)
                host.OutputChanged += (instance, signal, value) => Console.WriteLine("{0} {1} = {2}", instance.Name, signal, value);
            site.MeterComponent.OnUpdate = (value, gauge) => Console.WriteLine("meter = {0} (gauge {1})", value, gauge);
            site.RouterComponent.OnUpdate = value => Console.WriteLine("router = {0}", value);
            site.Start();
            Console.WriteLine("Ready. Type: <instance> <SIGNAL>[<n>] [value] | meter subscribe|unsubscribe|rate <ms> | preset <n> | router route|deroute|toggle <n> | quit");

            string line;
            while ((line = Console.ReadLine()) != null && line != "quit")
            {
                // Blank lines are skipped, and an error from Run is printed after a question mark
                // while the loop goes on.
                if (line.Trim().Length == 0) continue;
                try { site.Run(line); }
                catch (Exception e) { Console.WriteLine("? " + e.Message); }
            }
        }
    }
}
