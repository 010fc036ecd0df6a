// A stand-in for the real unit: this file is its entry point. It opens a pseudo-terminal, prints
// the slave's name (the port the program should open), optionally links a path to it, and then
// answers the unit's serial protocol on it until killed.
using System;

namespace UnitStandIn
{
    /// <summary>
    /// Usage: UnitStandIn.exe [link-path]. Line 1 of stdout is the slave's name (e.g.
    /// "/dev/pts/3"); with a link path, line 2 is that path, now a symlink to the slave. The link
    /// is removed on Ctrl+C or a normal exit (a killed process leaves it; the next start replaces
    /// it).
    /// </summary>
    public static class Program
    {
        private static Pty pty;
        private static string strLink;

        public static int Main(string[] args)
        {
            if (args.Length > 1)
            {
                Console.Error.WriteLine("usage: UnitStandIn.exe [link-path]");
                return 2;
            }
            try
            {
                pty = Pty.Open();
                Console.WriteLine(pty.SlaveName);
                if (args.Length == 1)
                {
                    Pty.CreateLink(args[0], pty.SlaveName);
                    strLink = args[0];
                    Console.WriteLine(strLink);
                }
                Console.Out.Flush();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("UnitStandIn: " + e.Message);
                return 1;
            }

            AppDomain.CurrentDomain.ProcessExit += (sender, e) => RemoveLink();
            Console.CancelKeyPress += (sender, e) => RemoveLink();

            try
            {
                new Unit().Serve(pty);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("UnitStandIn: " + e.Message);
                RemoveLink();
                return 1;
            }
            return 0;
        }

        private static void RemoveLink()
        {
            string strPath = strLink;
            strLink = null;
            if (strPath != null)
            {
                Pty.RemoveLink(strPath, pty.SlaveName);
            }
        }
    }
}
