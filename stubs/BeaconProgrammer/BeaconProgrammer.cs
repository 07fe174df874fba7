// Stand-in for the Beacon Programmer, an outside program we don't have. It takes the port the
// configuration program hands it (/PORT=<port>), reports it on its output and in
// BeaconProgrammer.log in its working directory, and exits.
using System;
using System.IO;
using System.Linq;

namespace BeaconProgrammer
{
    static class Program
    {
        static int Main(string[] args)
        {
            string port = args.Where(a => a.StartsWith("/PORT=", StringComparison.OrdinalIgnoreCase))
                              .Select(a => a.Substring("/PORT=".Length)).FirstOrDefault();
            string report = port == null ? "Beacon Programmer: no /PORT= given" : "Beacon Programmer: port " + port;

            Console.WriteLine(report);
            File.AppendAllText("BeaconProgrammer.log", report + Environment.NewLine);
            return port == null ? 1 : 0;
        }
    }
}
