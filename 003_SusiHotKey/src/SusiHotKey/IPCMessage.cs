/*
 * Listens on IPC channel "SHK" and acts on messages of the form "SS@command". "Gotu" shows the
 * tray icon, "Close" exits the application, and "Show" does nothing. The constructor connects the
 * channel and Close disconnects it.
 */
using System;
using System.Windows.Forms;

namespace SusiHotKey
{
  	public class IPCMessage
	{
    	private Susi.Ipc.Messaging.Listener listener;
        
        public IPCMessage() 
        {
            if (listener == null)
			{
				listener = new Susi.Ipc.Messaging.Listener();
				
                this.listener.MessageReceived +=
				new Susi.Ipc.Messaging.Listener.MessageHandler(this.listener_CommandReceived);
				
                this.listener.ConnectChannel("SHK");
			} // if
		} // ()

        /// <summary>
        /// A second call does nothing because the listener is already null.
        /// </summary>
        public void Close()
		{
			if (listener != null) 
			{
				this.listener.DisconnectChannel("SHK");
				this.listener = null;
			} //if
		} // Close()

        private void listener_CommandReceived(object sender, Susi.Ipc.Messaging.MessageEventArgs e)
        {
            if (e.Packet.Channel == "SHK")
            {
                // Fields are separated by "@": "SS@Close" gives "SS" and "Close"; a bare "SS" has
                // no second field and is treated as "", which matches no case.
                string[] fields = e.Packet.Message.Split(new string[] { "@" }, StringSplitOptions.None);
                switch (fields[0])
                {
                    case "SS":
                        switch (fields.Length > 1 ? fields[1] : "")
                        {
                            case "Gotu":
                                SusiHotKeys.itself.Tray.Visible = true;
                                break;
                            case "Show":
                                break;
                            case "Close":
                                Application.Exit();
                                break;
                        } // switch
                        break;
                    default:
                        break;
                } // switch fields[0]
            } // if Channel
        } // listener_CommandReceived()
	} // IPCMessage
} // namespace
