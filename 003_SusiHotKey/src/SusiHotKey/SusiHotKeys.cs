/*
 * A hidden tray form that loads a hardware library, routes registered hotkeys to the programs they
 * launch, and opens the hotkey list window from its tray menu. Load runs checkConfig to create the
 * library object and a GPIO monitor when a GPIO hotkey type is set, then registers hotkeys against
 * this window's handle. Pressed keyboard hotkeys arrive in WndProc. Closing the form runs
 * UnInitialize, which releases the monitor, library and IPC message held in shared static fields.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;


using Susi.Ipc.Messaging;

using static Susi.Collections.Config.Settings.HotkeyManager;


using System.Security.Principal; 

using Susi.Utility.Lib;
using Susi.Collections.Config;
using Susi.Collections.API;

#endregion


namespace SusiHotKey
{
	//----------------------------------------------
	//----------------------------------------------
	//----------------------------------------------

	public class SusiHotKeys : System.Windows.Forms.Form
	{
        /// <summary>
        /// Windows message posted to the window a hotkey was registered for; WndProc compares each
        /// incoming message against it.
        /// </summary>
        private const int WM_HOTKEY = 0x0312;

        /// <summary>
        /// Set at the end of the constructor, so it stays null until the form has been built.
        /// </summary>
        public static SusiHotKeys itself = null;
        public static AddEdit addedit = null;
        public static ShowHotkeys showhotkeys = null;
        public static About about = null;
		private System.ComponentModel.IContainer components;
		internal System.Windows.Forms.ToolStripMenuItem ShowMenu;
		internal System.Windows.Forms.ToolStripMenuItem AboutMenu;
		internal System.Windows.Forms.ToolStripMenuItem ExitMenu;
		internal System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		internal System.Windows.Forms.NotifyIcon Tray;
		internal System.Windows.Forms.ContextMenuStrip TrayMenu;

        /// <summary>
        /// Created in Load only when null, and closed and cleared in UnInitialize.
        /// </summary>
        public static IPCMessage message = null;

		//--------------------------------------------------------

        public SusiHotKeys()
		{
			// Must run first, because it creates the menu items whose images are set below.
			InitializeComponent();
            // Initialize registry
            Susi.Collections.Config.RegHKLM.Initialize();

            ShowMenu.Image = Properties.Resources.btn_show_16x16;
            AboutMenu.Image = Properties.Resources.btn_about_16x16;
            ExitMenu.Image = Properties.Resources.btn_exit_16x16;

            itself = this;
		}

        // Check configuration
        private void checkConfig()
        {
            // Any exception from the library marks the BIOS flag false and is only logged, so the
            // form still loads.
            try
            {
                if (Susi.Utility.Lib.HotKey.SusiInit())
                {
                    // Tests the GPIO bit of the hotkey type flags; keyboard-only setups skip the
                    // library object and the monitor.
                    if ((HotKey.HotkeyType & HotKey.EHK_TYPE.EGPIO_HK) > 0)
                    {
                        try
                        {
                            if (Susi.Utility.Lib.HotKey.SusiLib == null)
                                Susi.Utility.Lib.HotKey.SusiLib = new Susi.Collections.API.Susi();
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show("Create instance of SUSILib fails! (Exception: " + e.ToString() + ")");
                            Close();
                        }

                        // Created only once; a monitor that already exists is reused.
                        if (Susi.Utility.Lib.HotKey.gpioHK == null)
                            Susi.Utility.Lib.HotKey.gpioHK = new Susi.Utility.Lib.HotKey.GPIOHKMonitor();
                    }
                }
                else
                {
                    HotKey.AdvantechBIOS = false;
                    Dispatcher.Log("SHK", "SusiInit failed! This is not Advantech BIOS");
                }
            }
            catch (Exception e)
            {
                HotKey.AdvantechBIOS = false;
                Dispatcher.Log("SHK", "Call Susi.dll fails! (Exception: " + e.ToString() + ")");
            }
        }

        private void SusiHotKeys_Load(object sender, EventArgs e)
		{
            // Runs before HotKey.Initialize, so gpioHK already exists when Check is called below.
            checkConfig();

            if (SusiHotKeys.message == null)
                SusiHotKeys.message = new IPCMessage();

            // Passing this window's handle makes pressed hotkeys reach WndProc as WM_HOTKEY
            // messages.
            Susi.Utility.Lib.HotKey.Initialize(this.Handle, false);

            if ((HotKey.HotkeyType & HotKey.EHK_TYPE.EGPIO_HK) > 0)
            {
                if (Susi.Utility.Lib.HotKey.gpioHK != null)
                    Susi.Utility.Lib.HotKey.gpioHK.Check();
                else
                    MessageBox.Show("Start DIO hotkey monitoring fails!");
            }

            // Set only after setup finishes; UnInitialize clears it before releasing anything.
            RegHKLM.SOFTWARE.Advantech.Utility.HotkeyManager.Running = true;
        }

		//--------------------------------------------------

        private void UnInitialize()
        {
            RegHKLM.SOFTWARE.Advantech.Utility.HotkeyManager.Running = false;

            if (Susi.Utility.Lib.HotKey.gpioHK != null)
            {
                Susi.Utility.Lib.HotKey.gpioHK.Close();
                Susi.Utility.Lib.HotKey.gpioHK = null;
            }

            if (Susi.Utility.Lib.HotKey.SusiLib != null)
            {
                Susi.Utility.Lib.HotKey.SusiLib.Dispose();
                Susi.Utility.Lib.HotKey.SusiLib = null;
            }

            if (SusiHotKeys.message != null)
            {
                SusiHotKeys.message.Close();
                SusiHotKeys.message = null;
            }

            // The flag is false when SusiInit failed or threw, so SusiUnInit is called only after
            // it ran without error.
            if (HotKey.AdvantechBIOS)
                Susi.Utility.Lib.HotKey.SusiUnInit();
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_HOTKEY)
            {
                // WParam carries the ID of the pressed hotkey. Only KBC entries are compared, and
                // the first matching ID is run; the break stops any later entry with the same ID
                // from running too.
                foreach (Hotkey hotkey in Susi.Utility.Lib.HotKey.HotKeys)
                {
                    if(hotkey.HKType == TYPE_HK.KBC)
                        if (m.WParam.ToInt32() == hotkey.ID)
                        {
                            Susi.Utility.Lib.HotKey.Run(hotkey.Path, hotkey.Arg, hotkey.Style);
                            break;
                        }
                }
            }

			// Every message, hotkey or not, still goes to the base handler.
			base.WndProc (ref m);
		}

		//--------------------------------------------

        private void Tray_DoubleClick(object sender, EventArgs e)
		{
			ShowMenu.PerformClick();			
		}

		//----------------------------------------------

        private void ShowMenu_Click(object sender, EventArgs e)
		{
            // The window is created once; later clicks only set TopMost to bring it forward. The
            // field is not reset here.
            if (showhotkeys == null)
            {
                SusiHotKeys.showhotkeys = new ShowHotkeys();
                showhotkeys.Show();
            }
            showhotkeys.TopMost = true;
		}

        private void AboutMenu_Click(object sender, EventArgs e)
		{
			// Same pattern as ShowMenu_Click, but the About item is hidden and disabled in
			// InitializeComponent.
			if(about==null)
			{
				about = new About();
				about.Show();
			}
            about.TopMost = true;
		}

		//-------------------------

        private void ExitMenu_Click(object sender, EventArgs e)
		{
            // Closing the forms raises FormClosing, which runs UnInitialize (Mono raises no
            // FormClosed on Application.Exit).
            Application.Exit();			
		}

        private void SusiHotKeys_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close path, including Application.Exit from the tray menu.
            UnInitialize();
        }

        private void SusiHotKeys_KeyDown(object sender, KeyEventArgs e)
        {
            // A key pressed on the form opens the tray menu.
            TrayMenu.Show();
        }

        //--------------------------

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// Mono's NotifyIcon does not join the container it is given, so the tray icon is
				// disposed here; left to its finalizer it reaches X after the display has closed.
				Tray.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

        /// <summary>
        /// Opacity 0, no border and no taskbar button keep the form out of sight; the tray icon and
        /// its menu are the only visible parts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SusiHotKeys));
            this.Tray = new System.Windows.Forms.NotifyIcon(this.components);
            this.TrayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ShowMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ExitMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.TrayMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // Tray
            // 
            this.Tray.ContextMenuStrip = this.TrayMenu;
            this.Tray.Icon = ((System.Drawing.Icon)(resources.GetObject("Tray.Icon")));
            this.Tray.Text = "SusiHotkey";
            this.Tray.Visible = true;
            this.Tray.DoubleClick += new System.EventHandler(this.Tray_DoubleClick);
            // 
            // TrayMenu
            // 
            this.TrayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ShowMenu,
            this.AboutMenu,
            this.toolStripSeparator1,
            this.ExitMenu});
            this.TrayMenu.Name = "TrayMenu";
            this.TrayMenu.Size = new System.Drawing.Size(153, 98);
            // 
            // ShowMenu
            // 
            this.ShowMenu.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ShowMenu.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ShowMenu.Name = "ShowMenu";
            this.ShowMenu.Size = new System.Drawing.Size(152, 22);
            this.ShowMenu.Text = "Show";
            this.ShowMenu.Click += new System.EventHandler(this.ShowMenu_Click);
            // 
            // AboutMenu
            // 
            this.AboutMenu.Enabled = false;
            this.AboutMenu.ForeColor = System.Drawing.SystemColors.WindowText;
            this.AboutMenu.Name = "AboutMenu";
            this.AboutMenu.Size = new System.Drawing.Size(152, 22);
            this.AboutMenu.Text = "About";
            this.AboutMenu.Visible = false;
            this.AboutMenu.Click += new System.EventHandler(this.AboutMenu_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // ExitMenu
            // 
            this.ExitMenu.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ExitMenu.Name = "ExitMenu";
            this.ExitMenu.Size = new System.Drawing.Size(152, 22);
            this.ExitMenu.Text = "Exit";
            this.ExitMenu.Click += new System.EventHandler(this.ExitMenu_Click);
            // 
            // SusiHotKeys
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(101, 119);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SusiHotKeys";
            this.Opacity = 0;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "SusiHotKey Tray";
            this.Load += new System.EventHandler(this.SusiHotKeys_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SusiHotKeys_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SusiHotKeys_KeyDown);
            this.TrayMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        //--------------------------

    } // end class
} 
