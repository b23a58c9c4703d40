using System;
using System.IO;

namespace Susi.Ipc.Messaging
{
    /// <summary>
    /// Sends messages to the listeners of a channel on this machine, and writes log lines.
    /// The transport is a folder per channel under the temporary folder: each connected
    /// Listener owns a mailbox folder there, and a message is one file put into each mailbox.
    /// </summary>
    public static class Dispatcher
    {
        internal static readonly string Root = Path.Combine(Path.GetTempPath(), "susi-ipc");

        /// <summary>
        /// Sends "source@arg1@arg2..." on the channel to every listener connected to it. With no
        /// listener nothing is written.
        /// </summary>
        public static void Command(string channel, string source, string[] args)
        {
            string message = source;
            foreach (string arg in args)
                message += "@" + arg;

            string channelPath = Path.Combine(Root, channel);
            if (!Directory.Exists(channelPath))
                return;
            foreach (string mailbox in Directory.GetDirectories(channelPath))
            {
                // A mailbox left behind by a process that has ended is removed, not written.
                if (!Listener.IsOwnerAlive(mailbox))
                {
                    try { Directory.Delete(mailbox, true); } catch (IOException) { }
                    continue;
                }
                string name = DateTime.UtcNow.Ticks.ToString("D19") + "-" + Guid.NewGuid().ToString("N");
                string temp = Path.Combine(mailbox, name + ".tmp");
                try
                {
                    File.WriteAllText(temp, message);
                    // The listener reads only *.msg files, so it never sees a half-written one.
                    File.Move(temp, Path.Combine(mailbox, name + ".msg"));
                }
                catch (IOException)
                {
                    // The mailbox was removed by DisconnectChannel meanwhile.
                }
            }
        }

        /// <summary>
        /// Writes one line with the source and the text to standard error.
        /// </summary>
        public static void Log(string source, string text)
        {
            Console.Error.WriteLine(source + ": " + text);
        }
    }
}
