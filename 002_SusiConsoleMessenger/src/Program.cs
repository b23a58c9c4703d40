/*
 * Turns command-line arguments into one command sent through Dispatcher.Command, and logs through
 * Dispatcher.Log when fewer than two arguments arrive.
 */
using System;
using Susi.Ipc.Messaging;

namespace SusiConsoleMessenger
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Dispatcher.Log("SHK", "Wrong number of args!");
                return;
            }
            else if (args[0] == "-b")
            {
                // Only a first argument of exactly "-b" reaches here; any other first argument
                // ends Main without sending or logging.
                if (args[1] == "-up")
                {
                    string[] cmd = { "VCB+" };
                    Dispatcher.Command("SB", "SHK", cmd);
                    return;
                }
                else if (args[1] == "-dn")
                {
                    string[] cmd = { "VCB-" };
                    Dispatcher.Command("SB", "SHK", cmd);
                    return;
                }
                else
                {
                    // Any other second argument is sent as a value with every dash removed, so
                    // "-40" goes out as "40".
                    string[] cmd = { "VCB", args[1].Replace("-","").Trim() };
                    Dispatcher.Command("SB", "SHK", cmd);
                }
            }
        }
    }
}
