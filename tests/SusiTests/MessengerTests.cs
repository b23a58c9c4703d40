/*
 * Runs the console messenger as a separate mono process and checks which messages a Listener hears
 * for each command line. Run starts the process and returns everything it wrote to standard error.
 * Heard connects the listener to the channel before Run, so messages sent while the process runs
 * are caught, and waits half a second after it exits. It then disconnects and returns each message
 * as channel:message. The listener event is raised on its own thread, so the collected list is
 * locked and the counter is incremented atomically.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Threading;
using Susi.Ipc.Messaging;
using Xunit;

namespace SusiTests
{
    /// <summary>
    /// The console messenger run as its own process, heard by a Listener on channel "SB".
    /// </summary>
    public class MessengerTests
    {
        /// <summary>
        /// Standard error is read to the end before WaitForExit, so the child cannot block on a
        /// full pipe. The arguments are joined with single spaces after the executable path taken
        /// from the test's base directory.
        /// </summary>
        static string Run(params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SusiConsoleMessenger.exe") + " " + string.Join(" ", args));
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            Process process = Process.Start(start);
            string error = process.StandardError.ReadToEnd();
            process.WaitForExit();
            return error;
        }

        /// <summary>
        /// Returns only what arrived between ConnectChannel and DisconnectChannel, in order of
        /// arrival. An empty list means nothing was heard on that channel.
        /// </summary>
        static List<string> Heard(string channel, params string[] args)
        {
            // Without a context the listener raises its event on its own thread.
            SynchronizationContext.SetSynchronizationContext(null);
            List<string> heard = new List<string>();
            Listener listener = new Listener();
            // Each entry is the packet's channel, a colon and the message, e.g. "SB:SHK@VCB+". The
            // lock guards against the handler running on the listener thread while the list is
            // being filled.
            listener.MessageReceived += (sender, e) => { lock (heard) heard.Add(e.Packet.Channel + ":" + e.Packet.Message); };
            listener.ConnectChannel(channel);
            Run(args);
            // Gives messages still on their way after the process exits time to arrive before the
            // channel is closed.
            Thread.Sleep(500);
            listener.DisconnectChannel(channel);
            return heard;
        }

        /// <summary>
        /// "-b" followed by -up, -dn or a number is expected to produce exactly one message on SB.
        /// For example, "-50" becomes SHK@VCB@50.
        /// </summary>
        [Theory]
        [InlineData("-up", "SB:SHK@VCB+")]
        [InlineData("-dn", "SB:SHK@VCB-")]
        [InlineData("-50", "SB:SHK@VCB@50")]
        public void BrightnessFlagSendsOneMessageOnSB(string value, string expected)
        {
            Assert.Equal(new[] { expected }, Heard("SB", "-b", value));
        }

        [Fact]
        public void TooFewArgumentsLogAndSendNothing()
        {
            // Same setup as Heard, but only counting, because this test also needs the error text
            // returned by Run.
            SynchronizationContext.SetSynchronizationContext(null);
            Listener listener = new Listener();
            int count = 0;
            listener.MessageReceived += (sender, e) => Interlocked.Increment(ref count);
            listener.ConnectChannel("SB");
            // Both "-b" alone and no arguments at all must write the complaint to standard error,
            // which Run returns.
            Assert.Contains("Wrong number of args!", Run("-b"));
            Assert.Contains("Wrong number of args!", Run());
            Thread.Sleep(300);
            listener.DisconnectChannel("SB");
            // Zero after the wait means neither bad command line sent anything on SB.
            Assert.Equal(0, count);
        }

        [Fact]
        public void OtherFirstArgumentSendsNothing()
        {
            // A first argument other than "-b" must send nothing, even when a valid value follows.
            Assert.Empty(Heard("SB", "-x", "-up"));
        }
    }
}
