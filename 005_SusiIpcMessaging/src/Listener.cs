/*
 * Delivers messages to a process through folders. Each connected channel gets a private mailbox
 * directory under Dispatcher.Root, named after this process's id and a random id. One background
 * thread polls every mailbox for .msg files and turns each file into a Packet. ConnectChannel,
 * DisconnectChannel and the poll loop share the mailboxes dictionary and the poller field under
 * one lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Susi.Ipc.Messaging
{
    /// <summary>
    /// One message as it was sent: the channel and the text.
    /// </summary>
    public class Packet
    {
        public string Channel;
        public string Message;
    }

    public class MessageEventArgs : EventArgs
    {
        public Packet Packet;
    }

    /// <summary>
    /// Receives the messages sent on the channels it is connected to. The event runs on the
    /// thread that created the listener when that thread has a SynchronizationContext (a form's
    /// thread), otherwise on the listener's own polling thread.
    /// </summary>
    public class Listener
    {
        public delegate void MessageHandler(object sender, MessageEventArgs e);
        public event MessageHandler MessageReceived;

        /// <summary>
        /// The context is captured once, when the listener is constructed, so the thread that calls
        /// the constructor decides where handlers run.
        /// </summary>
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private readonly Dictionary<string, string> mailboxes = new Dictionary<string, string>();
        private Thread poller;

        public void ConnectChannel(string channel)
        {
            lock (mailboxes)
            {
                // Connecting twice to the same channel does nothing, so one channel never gets two
                // mailboxes.
                if (mailboxes.ContainsKey(channel))
                    return;
                string mailbox = Path.Combine(Path.Combine(Dispatcher.Root, channel),
                    Process.GetCurrentProcess().Id + "-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(mailbox);
                mailboxes.Add(channel, mailbox);
                if (poller == null)
                {
                    poller = new Thread(Poll);
                    poller.IsBackground = true;
                    poller.Start();
                }
            }
        }

        public void DisconnectChannel(string channel)
        {
            lock (mailboxes)
            {
                string mailbox;
                if (!mailboxes.TryGetValue(channel, out mailbox))
                    return;
                mailboxes.Remove(channel);
                // The folder and any unread messages are removed. An IOException during the delete
                // is ignored, so the channel counts as disconnected even if the folder lingers.
                try { Directory.Delete(mailbox, true); } catch (IOException) { }
                // The polling thread ends once no channel is left.
                if (mailboxes.Count == 0)
                    poller = null;
            }
        }

        /// <summary>
        /// The mailbox folder is named "pid-id" after the process that owns it.
        /// </summary>
        internal static bool IsOwnerAlive(string mailbox)
        {
            try
            {
                // For a mailbox named 1234-abc, the text before the first dash gives pid 1234. A
                // name that doesn't parse, or a process that no longer exists, gives false.
                int pid = Convert.ToInt32(Path.GetFileName(mailbox).Split('-')[0]);
                return !Process.GetProcessById(pid).HasExited;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void Poll()
        {
            while (true)
            {
                List<Packet> packets = new List<Packet>();
                lock (mailboxes)
                {
                    // A thread that has been dropped or replaced ends here. A later ConnectChannel
                    // then starts a fresh thread.
                    if (poller != Thread.CurrentThread)
                        return;
                    foreach (KeyValuePair<string, string> mailbox in mailboxes)
                    {
                        try
                        {
                            string[] files = Directory.GetFiles(mailbox.Value, "*.msg");
                            Array.Sort(files, StringComparer.Ordinal);
                            // Files are raised in ordinal name order and deleted right after
                            // reading, so each one is delivered once. An IOException leaves the
                            // rest of that mailbox for the next round.
                            foreach (string file in files)
                            {
                                Packet packet = new Packet();
                                packet.Channel = mailbox.Key;
                                packet.Message = File.ReadAllText(file);
                                File.Delete(file);
                                packets.Add(packet);
                            }
                        }
                        catch (IOException)
                        {
                        }
                    }
                }
                foreach (Packet packet in packets)
                    Raise(packet);
                Thread.Sleep(50);
            }
        }

        private void Raise(Packet packet)
        {
            MessageEventArgs e = new MessageEventArgs();
            e.Packet = packet;
            // With a context, the handler is posted and runs later on that thread. Without one, it
            // runs on the polling thread before the next round.
            if (context != null)
                context.Post(delegate { OnMessage(e); }, null);
            else
                OnMessage(e);
        }

        private void OnMessage(MessageEventArgs e)
        {
            MessageHandler handler = MessageReceived;
            if (handler != null)
                handler(this, e);
        }
    }
}
