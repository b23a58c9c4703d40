/*
 * Implements the main window that lists the configured hotkeys and lets the user add, edit,
 * enable, delete, import and export them. Each hotkey is a record string in HotKey.Buffer whose
 * eight fields are joined by "<*_*>". LoadItem sorts that buffer and rebuilds the list view from
 * it in the same order, and row clicks then update Buffer and call HotKey to apply the change. To
 * add or edit, a handler disables the menus with ShowHideBtns(0), puts a seed record in the static
 * Memory field and calls ShowAddEdit, which raises HotKey.Add or HotKey.Edit; while either flag is
 * set, checkbox changes leave Buffer alone. Column widths are read from and saved to a
 * comma-separated setting.
 */
namespace SusiHotKey
{
    using Microsoft.Win32;
    using Susi.Ipc.Messaging;
    using Susi.Utility.Lib;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class ShowHotkeys : Form
    {
        /// <summary>
        /// Registry subkey under HKEY_CURRENT_USER whose values name programs to start at logon;
        /// CheckIfAutoRun and SetAutoRun open it for writing.
        /// </summary>
        private const string PathKeyAutorun = @"Software\Microsoft\Windows\CurrentVersion\Run";
        /// <summary>
        /// Name of the Run value used for this program, both when reading and when writing the
        /// auto-launch entry.
        /// </summary>
        private const string KeyHotkeyManager = "HotkeyManager";
        /// <summary>
        /// Container for designer components; Dispose releases it only when disposing is true and
        /// it was created.
        /// </summary>
        private IContainer components;
        internal OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private Panel panel1;
        private Label label2;
        private PictureBox pictureBox1;
        internal MenuStrip MenuStrip2;
        internal ToolStripMenuItem AddMenu;
        internal ToolStripMenuItem EditMenu;
        internal ToolStripMenuItem DeleteMenu;
        internal ToolStripMenuItem CustomMenu;
        private ToolStripMenuItem systemToolStripMenuItem;
        private ToolStripMenuItem vGAControlToolStripMenuItem;
        private ToolStripMenuItem vGAOnToolStripMenuItem;
        private ToolStripMenuItem vGAOFFToolStripMenuItem;
        private ToolStripMenuItem brightnessUpToolStripMenuItem;
        private ToolStripMenuItem brightnessDownToolStripMenuItem;
        private ToolStripMenuItem brightness60ToolStripMenuItem;
        private ToolStripMenuItem bootEventsStripMenuItem;
        private ToolStripMenuItem lockupToolStripMenuItem;
        private ToolStripMenuItem logoffToolStripMenuItem;
        private ToolStripMenuItem restartToolStripMenuItem;
        private ToolStripMenuItem standbyToolStripMenuItem;
        private ToolStripMenuItem hibernationToolStripMenuItem;
        private ToolStripMenuItem shutdownToolStripMenuItem;
        private ToolStripMenuItem cPUClockingToolStripMenuItem;
        private ToolStripMenuItem throttlingUpToolStripMenuItem;
        private ToolStripMenuItem throttlingDownToolStripMenuItem;
        private ToolStripMenuItem commonToolStripMenuItem;
        private ToolStripMenuItem myComputerToolStripMenuItem;
        private ToolStripMenuItem myDocumentsToolStripMenuItem;
        private ToolStripMenuItem controlPanelToolStripMenuItem;
        private ToolStripMenuItem commandPromptToolStripMenuItem;
        internal ToolStripMenuItem SettingsMenu;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem colAlignToolStripMenuItem;
        private ToolStripMenuItem Alignment1;
        private ToolStripMenuItem Alignment2;
        private ToolStripMenuItem autoLaunchToolStripMenuItem;
        internal ToolStripMenuItem AboutMenu;
        internal ToolStrip ToolStrip1;
        internal ToolStripLabel toolStripLabel1;
        internal ToolStripLabel LabelTotalKeys;
        internal Label Label1;
        internal ListView List;
        internal ColumnHeader ColumnHeader1;
        internal ColumnHeader ColumnHeader2;
        internal ColumnHeader ColumnHeader3;
        internal ColumnHeader ColumnHeader4;
        internal ColumnHeader ColumnHeader5;
        /// <summary>
        /// Guards List_ItemCheck. Setting an item's Checked property raises ItemCheck, so this is
        /// false while LoadItem fills the list, and those programmatic changes do not flip Buffer
        /// records or re-enable hotkeys.
        /// </summary>
        private bool ItemLoaded;
        /// <summary>
        /// Seed record shared through a static field. It is empty for a plain add, a preset record
        /// for the Custom Keys items, or the selected row's seven fields for an edit. Every handler
        /// assigns it before calling ShowAddEdit.
        /// </summary>
        public static string Memory;
        private ToolStripMenuItem selectedItemKeyToolStripMenuItem;
        private ToolStripMenuItem allItemsToolStripMenuItem;
        private ToolStripMenuItem ForcibleShutdownToolStripMenuItem;
        private ToolStripMenuItem setBrightnessToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the window layout. Many Custom Keys items start disabled or hidden;
        /// ShowHotkeys_Load later enables the boot-event and screen items only when their helper
        /// files exist. The list view gets five visible columns, while AddItem adds two more
        /// sub-items per row that have no column. Sizes are in hex, e.g. the panel is 0x328 by
        /// 0x1cd, which is 808 by 461 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(ShowHotkeys));
            this.openFileDialog1 = new OpenFileDialog();
            this.saveFileDialog1 = new SaveFileDialog();
            this.panel1 = new Panel();
            this.label2 = new Label();
            this.pictureBox1 = new PictureBox();
            this.MenuStrip2 = new MenuStrip();
            this.AddMenu = new ToolStripMenuItem();
            this.CustomMenu = new ToolStripMenuItem();
            this.commonToolStripMenuItem = new ToolStripMenuItem();
            this.myComputerToolStripMenuItem = new ToolStripMenuItem();
            this.myDocumentsToolStripMenuItem = new ToolStripMenuItem();
            this.controlPanelToolStripMenuItem = new ToolStripMenuItem();
            this.commandPromptToolStripMenuItem = new ToolStripMenuItem();
            this.systemToolStripMenuItem = new ToolStripMenuItem();
            this.bootEventsStripMenuItem = new ToolStripMenuItem();
            this.lockupToolStripMenuItem = new ToolStripMenuItem();
            this.logoffToolStripMenuItem = new ToolStripMenuItem();
            this.restartToolStripMenuItem = new ToolStripMenuItem();
            this.standbyToolStripMenuItem = new ToolStripMenuItem();
            this.hibernationToolStripMenuItem = new ToolStripMenuItem();
            this.shutdownToolStripMenuItem = new ToolStripMenuItem();
            this.ForcibleShutdownToolStripMenuItem = new ToolStripMenuItem();
            this.vGAControlToolStripMenuItem = new ToolStripMenuItem();
            this.vGAOnToolStripMenuItem = new ToolStripMenuItem();
            this.vGAOFFToolStripMenuItem = new ToolStripMenuItem();
            this.brightnessUpToolStripMenuItem = new ToolStripMenuItem();
            this.brightnessDownToolStripMenuItem = new ToolStripMenuItem();
            this.brightness60ToolStripMenuItem = new ToolStripMenuItem();
            this.setBrightnessToolStripMenuItem = new ToolStripMenuItem();
            this.cPUClockingToolStripMenuItem = new ToolStripMenuItem();
            this.throttlingUpToolStripMenuItem = new ToolStripMenuItem();
            this.throttlingDownToolStripMenuItem = new ToolStripMenuItem();
            this.EditMenu = new ToolStripMenuItem();
            this.DeleteMenu = new ToolStripMenuItem();
            this.selectedItemKeyToolStripMenuItem = new ToolStripMenuItem();
            this.allItemsToolStripMenuItem = new ToolStripMenuItem();
            this.SettingsMenu = new ToolStripMenuItem();
            this.importToolStripMenuItem = new ToolStripMenuItem();
            this.exportToolStripMenuItem = new ToolStripMenuItem();
            this.colAlignToolStripMenuItem = new ToolStripMenuItem();
            this.Alignment1 = new ToolStripMenuItem();
            this.Alignment2 = new ToolStripMenuItem();
            this.autoLaunchToolStripMenuItem = new ToolStripMenuItem();
            this.AboutMenu = new ToolStripMenuItem();
            this.ToolStrip1 = new ToolStrip();
            this.toolStripLabel1 = new ToolStripLabel();
            this.LabelTotalKeys = new ToolStripLabel();
            this.Label1 = new Label();
            this.List = new ListView();
            this.ColumnHeader1 = new ColumnHeader();
            this.ColumnHeader2 = new ColumnHeader();
            this.ColumnHeader3 = new ColumnHeader();
            this.ColumnHeader4 = new ColumnHeader();
            this.ColumnHeader5 = new ColumnHeader();
            this.panel1.SuspendLayout();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            this.MenuStrip2.SuspendLayout();
            this.ToolStrip1.SuspendLayout();
            base.SuspendLayout();
            this.openFileDialog1.FileName = "openFileDialog1";
            this.panel1.BackColor = SystemColors.InactiveCaptionText;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.MenuStrip2);
            this.panel1.Controls.Add(this.ToolStrip1);
            this.panel1.Controls.Add(this.Label1);
            this.panel1.Controls.Add(this.List);
            this.panel1.Location = new Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x328, 0x1cd);
            this.panel1.TabIndex = 0;
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Gray;
            this.label2.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
            this.label2.ForeColor = Color.Transparent;
            this.label2.Location = new Point(6, 0x17);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x69, 0x10);
            this.label2.TabIndex = 0x17;
            this.label2.Text = "User's Hotkeys";
            this.pictureBox1.BackColor = Color.Gray;
            this.pictureBox1.Image = Properties.Resources.Advantech_logo;
            this.pictureBox1.Location = new Point(0x282, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(160, 0x21);
            this.pictureBox1.TabIndex = 0x16;
            this.pictureBox1.TabStop = false;
            this.MenuStrip2.AutoSize = false;
            this.MenuStrip2.BackColor = Color.Transparent;
            this.MenuStrip2.Dock = DockStyle.None;
            this.MenuStrip2.Items.AddRange(new ToolStripItem[] { this.AddMenu, this.CustomMenu, this.EditMenu, this.DeleteMenu, this.SettingsMenu, this.AboutMenu });
            this.MenuStrip2.Location = new Point(1, 0x34);
            this.MenuStrip2.Name = "MenuStrip2";
            this.MenuStrip2.Size = new Size(0x31b, 0x16);
            this.MenuStrip2.TabIndex = 0x15;
            this.MenuStrip2.Text = "MenuStrip2";
            this.AddMenu.ForeColor = Color.Black;
            this.AddMenu.Name = "AddMenu";
            this.AddMenu.Size = new Size(0x25, 0x12);
            this.AddMenu.Text = "Add";
            this.AddMenu.Click += new EventHandler(this.AddMenu_Click);
            this.CustomMenu.DropDownItems.AddRange(new ToolStripItem[] { this.commonToolStripMenuItem, this.systemToolStripMenuItem });
            this.CustomMenu.ForeColor = Color.Black;
            this.CustomMenu.Name = "CustomMenu";
            this.CustomMenu.Size = new Size(0x4f, 0x12);
            this.CustomMenu.Text = "Custom Keys";
            this.commonToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.myComputerToolStripMenuItem, this.myDocumentsToolStripMenuItem, this.controlPanelToolStripMenuItem, this.commandPromptToolStripMenuItem });
            this.commonToolStripMenuItem.Name = "commonToolStripMenuItem";
            this.commonToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.commonToolStripMenuItem.Text = "Common";
            this.myComputerToolStripMenuItem.Enabled = false;
            this.myComputerToolStripMenuItem.Name = "myComputerToolStripMenuItem";
            this.myComputerToolStripMenuItem.Size = new Size(0x9c, 0x16);
            this.myComputerToolStripMenuItem.Text = "My Computer";
            this.myComputerToolStripMenuItem.Visible = false;
            this.myComputerToolStripMenuItem.Click += new EventHandler(this.myComputerToolStripMenuItem_Click);
            this.myDocumentsToolStripMenuItem.Enabled = false;
            this.myDocumentsToolStripMenuItem.Name = "myDocumentsToolStripMenuItem";
            this.myDocumentsToolStripMenuItem.Size = new Size(0x9c, 0x16);
            this.myDocumentsToolStripMenuItem.Text = "My Documents";
            this.myDocumentsToolStripMenuItem.Visible = false;
            this.myDocumentsToolStripMenuItem.Click += new EventHandler(this.myDocumentsToolStripMenuItem_Click);
            this.controlPanelToolStripMenuItem.Enabled = false;
            this.controlPanelToolStripMenuItem.Name = "controlPanelToolStripMenuItem";
            this.controlPanelToolStripMenuItem.Size = new Size(0x9c, 0x16);
            this.controlPanelToolStripMenuItem.Text = "Control Panel";
            this.controlPanelToolStripMenuItem.Visible = false;
            this.controlPanelToolStripMenuItem.Click += new EventHandler(this.controlPanelToolStripMenuItem_Click);
            this.commandPromptToolStripMenuItem.Enabled = false;
            this.commandPromptToolStripMenuItem.Name = "commandPromptToolStripMenuItem";
            this.commandPromptToolStripMenuItem.Size = new Size(0x9c, 0x16);
            this.commandPromptToolStripMenuItem.Text = "Command Prompt";
            this.commandPromptToolStripMenuItem.Visible = false;
            this.commandPromptToolStripMenuItem.Click += new EventHandler(this.commandPromptToolStripMenuItem_Click);
            this.systemToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.bootEventsStripMenuItem, this.vGAControlToolStripMenuItem, this.cPUClockingToolStripMenuItem });
            this.systemToolStripMenuItem.Name = "systemToolStripMenuItem";
            this.systemToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.systemToolStripMenuItem.Text = "System";
            this.bootEventsStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.lockupToolStripMenuItem, this.logoffToolStripMenuItem, this.restartToolStripMenuItem, this.standbyToolStripMenuItem, this.hibernationToolStripMenuItem, this.shutdownToolStripMenuItem, this.ForcibleShutdownToolStripMenuItem });
            this.bootEventsStripMenuItem.Enabled = false;
            this.bootEventsStripMenuItem.Name = "bootEventsStripMenuItem";
            this.bootEventsStripMenuItem.Size = new Size(0x98, 0x16);
            this.bootEventsStripMenuItem.Text = "Boot Events";
            this.bootEventsStripMenuItem.Visible = false;
            this.lockupToolStripMenuItem.Enabled = false;
            this.lockupToolStripMenuItem.Name = "lockupToolStripMenuItem";
            this.lockupToolStripMenuItem.Size = new Size(0xa8, 0x16);
            this.lockupToolStripMenuItem.Text = "Lockup - UserSwitch";
            this.lockupToolStripMenuItem.Click += new EventHandler(this.lockupSwitchUserToolStripMenuItem_Click);
            this.logoffToolStripMenuItem.Enabled = false;
            this.logoffToolStripMenuItem.Name = "logoffToolStripMenuItem";
            this.logoffToolStripMenuItem.Size = new Size(0xa8, 0x16);
            this.logoffToolStripMenuItem.Text = "Logoff";
            this.logoffToolStripMenuItem.Click += new EventHandler(this.logoffToolStripMenuItem_Click);
            this.restartToolStripMenuItem.Enabled = false;
            this.restartToolStripMenuItem.Name = "restartToolStripMenuItem";
            this.restartToolStripMenuItem.Size = new Size(0xa8, 0x16);
            this.restartToolStripMenuItem.Text = "Restart";
            this.restartToolStripMenuItem.Click += new EventHandler(this.restartToolStripMenuItem_Click);
            this.standbyToolStripMenuItem.Enabled = false;
            this.standbyToolStripMenuItem.Name = "standbyToolStripMenuItem";
            this.standbyToolStripMenuItem.Size = new Size(0xa8, 0x16);
            this.standbyToolStripMenuItem.Text = "Standby";
            this.standbyToolStripMenuItem.Click += new EventHandler(this.standbyToolStripMenuItem_Click);
            this.hibernationToolStripMenuItem.Enabled = false;
            this.hibernationToolStripMenuItem.Name = "hibernationToolStripMenuItem";
            this.hibernationToolStripMenuItem.Size = new Size(0xa8, 0x16);
            this.hibernationToolStripMenuItem.Text = "Hibernation";
            this.hibernationToolStripMenuItem.Click += new EventHandler(this.hibernationToolStripMenuItem_Click);
            this.shutdownToolStripMenuItem.Enabled = false;
            this.shutdownToolStripMenuItem.Name = "shutdownToolStripMenuItem";
            this.shutdownToolStripMenuItem.Size = new Size(0xa8, 0x16);
            this.shutdownToolStripMenuItem.Text = "Shutdown";
            this.shutdownToolStripMenuItem.Click += new EventHandler(this.shutdownToolStripMenuItem_Click);

            this.ForcibleShutdownToolStripMenuItem.Enabled = false;
            this.ForcibleShutdownToolStripMenuItem.Name = "ForcibleShutdownToolStripMenuItem";
            this.ForcibleShutdownToolStripMenuItem.Size = new Size(0xa8, 0x16);
            this.ForcibleShutdownToolStripMenuItem.Text = "Forcible Shutdown";
            this.ForcibleShutdownToolStripMenuItem.Click += new EventHandler(this.ForcibleShutdownToolStripMenuItem_Click);

            this.vGAControlToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.vGAOnToolStripMenuItem, this.vGAOFFToolStripMenuItem, this.brightnessUpToolStripMenuItem, this.brightnessDownToolStripMenuItem, this.brightness60ToolStripMenuItem, this.setBrightnessToolStripMenuItem });
            this.vGAControlToolStripMenuItem.Name = "vGAControlToolStripMenuItem";
            this.vGAControlToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.vGAControlToolStripMenuItem.Text = "VGA Control";
            this.vGAOnToolStripMenuItem.Enabled = false;
            this.vGAOnToolStripMenuItem.Name = "vGAOnToolStripMenuItem";
            this.vGAOnToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.vGAOnToolStripMenuItem.Text = "Screen On";
            this.vGAOnToolStripMenuItem.Click += new EventHandler(this.vGAOnToolStripMenuItem_Click);
            this.vGAOFFToolStripMenuItem.Enabled = false;
            this.vGAOFFToolStripMenuItem.Name = "vGAOFFToolStripMenuItem";
            this.vGAOFFToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.vGAOFFToolStripMenuItem.Text = "Screen Off";
            this.vGAOFFToolStripMenuItem.Click += new EventHandler(this.vGAOFFToolStripMenuItem_Click);
            this.brightnessUpToolStripMenuItem.Enabled = false;
            this.brightnessUpToolStripMenuItem.Name = "brightnessUpToolStripMenuItem";
            this.brightnessUpToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.brightnessUpToolStripMenuItem.Text = "Brightness Up";
            this.brightnessUpToolStripMenuItem.Click += new EventHandler(this.brightnessUpToolStripMenuItem_Click);
            this.brightnessDownToolStripMenuItem.Enabled = false;
            this.brightnessDownToolStripMenuItem.Name = "brightnessDownToolStripMenuItem";
            this.brightnessDownToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.brightnessDownToolStripMenuItem.Text = "Brightness Down";
            this.brightnessDownToolStripMenuItem.Click += new EventHandler(this.brightnessDownToolStripMenuItem_Click);
            this.brightness60ToolStripMenuItem.Enabled = false;
            this.brightness60ToolStripMenuItem.Name = "brightness60ToolStripMenuItem";
            this.brightness60ToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.brightness60ToolStripMenuItem.Text = "Brightness 60%";
            this.brightness60ToolStripMenuItem.Click += new EventHandler(this.brightness60ToolStripMenuItem_Click);
            this.setBrightnessToolStripMenuItem.Enabled = false;
            this.setBrightnessToolStripMenuItem.Name = "setBrightnessToolStripMenuItem";
            this.setBrightnessToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.setBrightnessToolStripMenuItem.Text = "Set Brightness";
            this.setBrightnessToolStripMenuItem.Click += new EventHandler(this.setBrightnessToolStripMenuItem_Click);

            this.cPUClockingToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.throttlingUpToolStripMenuItem, this.throttlingDownToolStripMenuItem });
            this.cPUClockingToolStripMenuItem.Enabled = false;
            this.cPUClockingToolStripMenuItem.Name = "cPUClockingToolStripMenuItem";
            this.cPUClockingToolStripMenuItem.Size = new Size(0x98, 0x16);
            this.cPUClockingToolStripMenuItem.Text = "CPU Clocking";
            this.cPUClockingToolStripMenuItem.Visible = false;
            this.throttlingUpToolStripMenuItem.Enabled = false;
            this.throttlingUpToolStripMenuItem.Name = "throttlingUpToolStripMenuItem";
            this.throttlingUpToolStripMenuItem.Size = new Size(0x94, 0x16);
            this.throttlingUpToolStripMenuItem.Text = "Throttling Up";
            this.throttlingUpToolStripMenuItem.Click += new EventHandler(this.throttlingUpToolStripMenuItem_Click);
            this.throttlingDownToolStripMenuItem.Enabled = false;
            this.throttlingDownToolStripMenuItem.Name = "throttlingDownToolStripMenuItem";
            this.throttlingDownToolStripMenuItem.Size = new Size(0x94, 0x16);
            this.throttlingDownToolStripMenuItem.Text = "Throttling Down";
            this.throttlingDownToolStripMenuItem.Click += new EventHandler(this.throttlingDownToolStripMenuItem_Click);
            this.EditMenu.Enabled = false;
            this.EditMenu.ForeColor = Color.Black;
            this.EditMenu.Name = "EditMenu";
            this.EditMenu.Size = new Size(0x24, 0x12);
            this.EditMenu.Text = "Edit";
            this.EditMenu.Click += new EventHandler(this.EditMenu_Click);
            this.DeleteMenu.DropDownItems.AddRange(new ToolStripItem[] { this.selectedItemKeyToolStripMenuItem, this.allItemsToolStripMenuItem });
            this.DeleteMenu.ForeColor = Color.Black;
            this.DeleteMenu.Name = "DeleteMenu";
            this.DeleteMenu.Size = new Size(0x2e, 0x12);
            this.DeleteMenu.Text = "Delete";
            this.selectedItemKeyToolStripMenuItem.Enabled = false;
            this.selectedItemKeyToolStripMenuItem.Name = "selectedItemKeyToolStripMenuItem";
            this.selectedItemKeyToolStripMenuItem.Size = new Size(0x84, 0x16);
            this.selectedItemKeyToolStripMenuItem.Text = "Selected Item";
            this.selectedItemKeyToolStripMenuItem.Click += new EventHandler(this.selectedItemKeyToolStripMenuItem_Click);
            this.allItemsToolStripMenuItem.Name = "allItemsToolStripMenuItem";
            this.allItemsToolStripMenuItem.Size = new Size(0x84, 0x16);
            this.allItemsToolStripMenuItem.Text = "All Items";
            this.allItemsToolStripMenuItem.Click += new EventHandler(this.allItemsToolStripMenuItem_Click);
            this.SettingsMenu.DropDownItems.AddRange(new ToolStripItem[] { this.importToolStripMenuItem, this.exportToolStripMenuItem, this.colAlignToolStripMenuItem, this.autoLaunchToolStripMenuItem });
            this.SettingsMenu.ForeColor = Color.Black;
            this.SettingsMenu.Name = "SettingsMenu";
            this.SettingsMenu.Size = new Size(0x35, 0x12);
            this.SettingsMenu.Text = "Settings";
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new Size(160, 0x16);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new EventHandler(this.importToolStripMenuItem_Click);
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new Size(160, 0x16);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new EventHandler(this.exportToolStripMenuItem_Click);
            this.colAlignToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.Alignment1, this.Alignment2 });
            this.colAlignToolStripMenuItem.Name = "colAlignToolStripMenuItem";
            this.colAlignToolStripMenuItem.Size = new Size(160, 0x16);
            this.colAlignToolStripMenuItem.Text = "Column Alignment";
            this.Alignment1.Name = "Alignment1";
            this.Alignment1.Size = new Size(0x8e, 0x16);
            this.Alignment1.Text = "Save Current";
            this.Alignment1.Click += new EventHandler(this.Alignment1_Click);
            this.Alignment2.Name = "Alignment2";
            this.Alignment2.Size = new Size(0x8e, 0x16);
            this.Alignment2.Text = "Restore Default";
            this.Alignment2.Click += new EventHandler(this.Alignment2_Click);
            this.autoLaunchToolStripMenuItem.Checked = true;
            this.autoLaunchToolStripMenuItem.CheckOnClick = true;
            this.autoLaunchToolStripMenuItem.CheckState = CheckState.Checked;
            this.autoLaunchToolStripMenuItem.Name = "autoLaunchToolStripMenuItem";
            this.autoLaunchToolStripMenuItem.Size = new Size(160, 0x16);
            this.autoLaunchToolStripMenuItem.Text = "Auto Launch";
            this.autoLaunchToolStripMenuItem.Visible = false;
            this.autoLaunchToolStripMenuItem.Click += new EventHandler(this.autoLaunchToolStripMenuItem_Click);
            this.AboutMenu.ForeColor = Color.Black;
            this.AboutMenu.Name = "AboutMenu";
            this.AboutMenu.Size = new Size(0x2e, 0x12);
            this.AboutMenu.Text = "About";
            this.AboutMenu.Click += new EventHandler(this.AboutMenu_Click);
            this.ToolStrip1.AutoSize = false;
            this.ToolStrip1.BackColor = Color.Transparent;
            this.ToolStrip1.Dock = DockStyle.None;
            this.ToolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.ToolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripLabel1, this.LabelTotalKeys });
            this.ToolStrip1.Location = new Point(6, 0x1b8);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.Size = new Size(0x324, 0x16);
            this.ToolStrip1.TabIndex = 0x14;
            this.ToolStrip1.Text = "ToolStrip1";
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new Size(0x40, 0x13);
            this.toolStripLabel1.Text = "Total Keys : ";
            this.LabelTotalKeys.Name = "LabelTotalKeys";
            this.LabelTotalKeys.Size = new Size(11, 0x13);
            this.LabelTotalKeys.Text = "0";
            this.Label1.BackColor = Color.Gray;
            this.Label1.Location = new Point(1, -1);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(0x326, 0x30);
            this.Label1.TabIndex = 0x13;
            this.List.AutoArrange = false;
            this.List.BackColor = SystemColors.Menu;
            this.List.CheckBoxes = true;
            this.List.Columns.AddRange(new ColumnHeader[] { this.ColumnHeader1, this.ColumnHeader2, this.ColumnHeader3, this.ColumnHeader4, this.ColumnHeader5 });
            this.List.Cursor = Cursors.Default;
            this.List.FullRowSelect = true;
            this.List.GridLines = true;
            this.List.Location = new Point(5, 0x4d);
            this.List.MultiSelect = false;
            this.List.Name = "List";
            this.List.Size = new Size(0x31e, 0x169);
            this.List.TabIndex = 0x12;
            this.List.UseCompatibleStateImageBehavior = false;
            this.List.View = View.Details;
            this.List.SelectedIndexChanged += new EventHandler(this.List_SelectedIndexChanged);
            this.List.DoubleClick += new EventHandler(this.List_DoubleClick);
            this.List.ItemCheck += new ItemCheckEventHandler(this.List_ItemCheck);
            this.List.KeyDown += new KeyEventHandler(this.List_KeyDown);
            this.ColumnHeader1.Text = "Name";
            this.ColumnHeader1.Width = 150;
            this.ColumnHeader2.Text = "Keys";
            this.ColumnHeader2.Width = 200;
            this.ColumnHeader3.Text = "Path";
            this.ColumnHeader3.Width = 240;
            this.ColumnHeader4.Text = "Parameter";
            this.ColumnHeader4.Width = 120;
            this.ColumnHeader5.Text = "Style";
            this.ColumnHeader5.Width = 0x53;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            base.ClientSize = new Size(0x32c, 0x1d1);
            base.Controls.Add(this.panel1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "ShowHotkeys";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SUSI Hotkey Manager";
            base.Load += new EventHandler(this.ShowHotkeys_Load);
            base.Activated += new EventHandler(this.ShowHotkeys_Activated);
            base.FormClosed += new FormClosedEventHandler(this.ShowHotkeys_FormClosed);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize) this.pictureBox1).EndInit();
            this.MenuStrip2.ResumeLayout(false);
            this.MenuStrip2.PerformLayout();
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Creates the controls first, because the widths below overwrite the designer defaults of
        /// 150, 200, 240, 120 and 83.
        /// </summary>
        public ShowHotkeys()
        {
            this.InitializeComponent();
            // The setting is a comma-separated list such as "150,200,240,120,83". Only exactly
            // five parts are applied, in column order. Any other count is logged, and the designer
            // widths stay in place. A part that is not a number makes Convert.ToInt32 throw.
            string[] widths = Susi.Collections.Config.Settings.HotkeyManager.ListViewColumnLength.Split(',');
            if (widths.Length == 5)
            {
                this.ColumnHeader1.Width = Convert.ToInt32(widths[0]);
                this.ColumnHeader2.Width = Convert.ToInt32(widths[1]);
                this.ColumnHeader3.Width = Convert.ToInt32(widths[2]);
                this.ColumnHeader4.Width = Convert.ToInt32(widths[3]);
                this.ColumnHeader5.Width = Convert.ToInt32(widths[4]);
            }
            else
            {
                Dispatcher.Log("SHK", "Invalid column length!");
            }
        }

        /// <summary>
        /// Assigns the menu icons at load time and enables the preset items whose helper programs
        /// are present. It then fills the list and sets ItemLoaded, so checkbox clicks from then on
        /// act on Buffer.
        /// </summary>
        private void ShowHotkeys_Load(object sender, EventArgs e)
        {
            this.AddMenu.Image = Properties.Resources.btn_add_16x16;
            this.EditMenu.Image = Properties.Resources.btn_edit_16x16;
            this.DeleteMenu.Image = Properties.Resources.btn_delete_16x16;
            this.selectedItemKeyToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.allItemsToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.SettingsMenu.Image = Properties.Resources.btn_settings_16x16;
            this.AboutMenu.Image = Properties.Resources.btn_about_16x16;
            this.CustomMenu.Image = Properties.Resources.btn_custom_16x16;
            this.systemToolStripMenuItem.Image = Properties.Resources.custom_system_16x16;
            this.commonToolStripMenuItem.Image = Properties.Resources.custom_common_16x16;
            this.vGAControlToolStripMenuItem.Image = Properties.Resources.btn_VGA_16x16;
            this.bootEventsStripMenuItem.Image = Properties.Resources.btn_boot_16x16;
            this.cPUClockingToolStripMenuItem.Image = Properties.Resources.btn_CPU_16x16;
            this.vGAOnToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.vGAOFFToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.brightnessUpToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.brightnessDownToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.brightness60ToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.setBrightnessToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.lockupToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.logoffToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.restartToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.standbyToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.hibernationToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.shutdownToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.ForcibleShutdownToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.throttlingUpToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.throttlingDownToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.myComputerToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.myDocumentsToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.controlPanelToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.commandPromptToolStripMenuItem.Image = Properties.Resources.btn_right_16x16;
            this.importToolStripMenuItem.Image = Properties.Resources.btn_import_16x16;
            this.exportToolStripMenuItem.Image = Properties.Resources.btn_export_16x16;
            this.colAlignToolStripMenuItem.Image = Properties.Resources.btn_align_columns_16x16;
            this.Alignment1.Image = Properties.Resources.btn_right_16x16;
            this.Alignment2.Image = Properties.Resources.btn_right_16x16;
            // The boot-event presets (lock, logoff, restart, standby, hibernate, shutdown, forced
            // shutdown) are enabled only when the file at Path_SusiShutdown exists; otherwise they
            // keep the disabled state set in InitializeComponent.
            if (File.Exists(Susi.Collections.Config.UtilPath.Path_SusiShutdown))
            {
                this.lockupToolStripMenuItem.Enabled = true;
                this.logoffToolStripMenuItem.Enabled = true;
                this.restartToolStripMenuItem.Enabled = true;
                this.standbyToolStripMenuItem.Enabled = true;
                this.hibernationToolStripMenuItem.Enabled = true;
                this.shutdownToolStripMenuItem.Enabled = true;
                this.ForcibleShutdownToolStripMenuItem.Enabled = true;
            }
            // The screen on/off and brightness presets depend in the same way on the file at
            // Path_SusiParser.
            if (File.Exists(Susi.Collections.Config.UtilPath.Path_SusiParser))
            {
                this.vGAOnToolStripMenuItem.Enabled = true;
                this.vGAOFFToolStripMenuItem.Enabled = true;
                this.brightnessUpToolStripMenuItem.Enabled = true;
                this.brightnessDownToolStripMenuItem.Enabled = true;
                this.brightness60ToolStripMenuItem.Enabled = true;
                this.setBrightnessToolStripMenuItem.Enabled = true;
            }
            this.LoadItem();
            this.ItemLoaded = true;
        }

        /// <summary>
        /// When this window is activated while the add/edit or about window is open, as shown by
        /// the HotKey flags, that child window is activated instead, so it stays in front.
        /// </summary>
        private void ShowHotkeys_Activated(object sender, EventArgs e)
        {
            if (HotKey.Edit || HotKey.Add)
            {
                SusiHotKeys.addedit.Activate();
            }
            if (HotKey.Abouts)
            {
                SusiHotKeys.about.Activate();
            }
        }

        /// <summary>
        /// Clears the shared reference to this form once it closes, so that reference no longer
        /// points at a closed window.
        /// </summary>
        private void ShowHotkeys_FormClosed(object sender, FormClosedEventArgs e)
        {
            SusiHotKeys.showhotkeys = null;
        }

        /// <summary>
        /// Type 1 re-enables the top menus, but Edit only if a row is selected. Any other value
        /// disables Add, Edit, Settings, About and Custom Keys while a child window is open. The
        /// Delete menu is not touched in either case.
        /// </summary>
        public void ShowHideBtns(int Type)
        {
            if (Type == 1)
            {
                this.AddMenu.Enabled = true;
                if (this.List.SelectedItems.Count > 0)
                {
                    this.EditMenu.Enabled = true;
                }
                this.SettingsMenu.Enabled = true;
                this.AboutMenu.Enabled = true;
                this.CustomMenu.Enabled = true;
            }
            else
            {
                this.AddMenu.Enabled = false;
                this.EditMenu.Enabled = false;
                this.SettingsMenu.Enabled = false;
                this.AboutMenu.Enabled = false;
                this.CustomMenu.Enabled = false;
            }
        }

        /// <summary>
        /// Returns false for an empty name, "-" or a name already in the list; the comparison
        /// ignores case. When editing (add false), a match on the selected row itself is allowed.
        /// Example: rows "Calc" and "Notepad", with row 1 selected. Renaming it to "notepad"
        /// matches i=1, the selected index, so the result is true. "calc" matches i=0, so the
        /// result is false. In edit mode a selection must exist whenever any row matches.
        /// </summary>
        public bool CheckName(string Name, bool add)
        {
            if ((Name == "-") || (Name == ""))
            {
                return false;
            }
            for (int i = 0; i < this.List.Items.Count; i++)
            {
                if (Name.ToLower() == this.List.Items[i].Text.ToLower())
                {
                    if (add)
                    {
                        return false;
                    }
                    if (i != this.List.SelectedItems[0].Index)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same duplicate rule as CheckName, applied to the Keys column (sub-item 1) and compared
        /// without case. No empty-string check is made here.
        /// </summary>
        public bool CheckKey(string Key, bool add)
        {
            for (int i = 0; i < this.List.Items.Count; i++)
            {
                if (Key.ToLower() == this.List.Items[i].SubItems[1].Text.ToLower())
                {
                    if (add)
                    {
                        return false;
                    }
                    if (i != this.List.SelectedItems[0].Index)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Overwrites row KeyID in place: the check state, the name and sub-items 1 to 4. The
        /// hidden key type and key index in sub-items 5 and 6 are left as they were. Setting
        /// Checked raises ItemCheck; while HotKey.Add or HotKey.Edit is set, that handler skips the
        /// Buffer update.
        /// </summary>
        public void ShowItem(int KeyID, bool Enabled, string Name, string Key, string Path, string Arg, string StyleName)
        {
            this.List.Items[KeyID].Checked = Enabled;
            this.List.Items[KeyID].Text = Name;
            this.List.Items[KeyID].SubItems[1].Text = Key;
            this.List.Items[KeyID].SubItems[2].Text = Path;
            this.List.Items[KeyID].SubItems[3].Text = Arg;
            this.List.Items[KeyID].SubItems[4].Text = StyleName;
        }

        /// <summary>
        /// Appends one row. The text is the name, followed by sub-items key, path, arg, style, key
        /// type and key index. The last two have no column, so they are invisible, but
        /// EditMenu_Click and the delete handlers read them by position (5 and 6).
        /// </summary>
        public void AddItem(string Name, string Key, string Path, string Arg, string StyleName, bool Enabled, string KeyType, string KeyIndex)
        {
            this.List.Items.Add(Name);
            this.List.Items[this.List.Items.Count - 1].SubItems.Add(Key);
            this.List.Items[this.List.Items.Count - 1].SubItems.Add(Path);
            this.List.Items[this.List.Items.Count - 1].SubItems.Add(Arg);
            this.List.Items[this.List.Items.Count - 1].SubItems.Add(StyleName);
            this.List.Items[this.List.Items.Count - 1].SubItems.Add(KeyType);
            this.List.Items[this.List.Items.Count - 1].SubItems.Add(KeyIndex);
            this.List.Items[this.List.Items.Count - 1].Checked = Enabled;
        }

        /// <summary>
        /// Rebuilds the list from HotKey.Buffer. Buffer is sorted first, and rows are added in
        /// Buffer order, because List_ItemCheck and the single-item delete use a row's index as its
        /// Buffer index.
        /// </summary>
        public void LoadItem()
        {
            this.ItemLoaded = false;
            HotKey.Buffer.Sort();
            this.List.Items.Clear();
            for (int i = 0; i < HotKey.Buffer.Count; i++)
            {
                // A record splits into name, key, path, arg, style, enabled, key type and key
                // index. Example:
                // "Calc<*_*>Ctrl+F1<*_*>calc.exe<*_*><*_*>Normal<*_*>True<*_*>0<*_*>3" becomes a
                // checked row with key index "3". Records with any other field count add no row.
                // Convert.ToBoolean accepts "True" or "False" in any case and throws on anything
                // else.
                string[] fields = HotKey.Buffer[i].Split(new string[] { "<*_*>" }, StringSplitOptions.None);
                if (fields.Length == 8)
                {
                    this.AddItem(fields[0], fields[1], fields[2], fields[3], fields[4], Convert.ToBoolean(fields[5]), fields[6], fields[7]);
                }
            }
            // The total count shown is the number of rows added, not the Buffer count, so skipped
            // records are not counted.
            this.LabelTotalKeys.Text = Convert.ToString(this.List.Items.Count);
            this.ItemLoaded = true;
        }

        private void AddMenu_Click(object sender, EventArgs e)
        {
            this.ShowHideBtns(0);
            // An empty seed makes this a blank add, unlike the Custom Keys handlers, which seed a
            // preset record.
            Memory = "";
            this.ShowAddEdit(true);
        }

        private void EditMenu_Click(object sender, EventArgs e)
        {
            this.ShowHideBtns(0);
            // Packs the selected row into seven "<*_*>"-joined fields: name, key, path, arg,
            // style, key type and key index. The enabled flag is not included, unlike the
            // eight-field Buffer records.
            Memory = string.Concat(new string[] { this.List.Items[this.List.SelectedItems[0].Index].Text, "<*_*>", this.List.Items[this.List.SelectedItems[0].Index].SubItems[1].Text, "<*_*>", this.List.Items[this.List.SelectedItems[0].Index].SubItems[2].Text, "<*_*>", this.List.Items[this.List.SelectedItems[0].Index].SubItems[3].Text, "<*_*>", this.List.Items[this.List.SelectedItems[0].Index].SubItems[4].Text, "<*_*>", this.List.Items[this.List.SelectedItems[0].Index].SubItems[5].Text, "<*_*>", this.List.Items[this.List.SelectedItems[0].Index].SubItems[6].Text });
            this.ShowAddEdit(false);
        }

        private void AboutMenu_Click(object sender, EventArgs e)
        {
            this.ShowHideBtns(0);
            this.ShowAbout();
        }

        /// <summary>
        /// Edit and "Delete &gt; Selected Item" follow the selection, since both handlers read
        /// SelectedItems[0] without checking it.
        /// </summary>
        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.List.SelectedItems.Count > 0)
            {
                this.EditMenu.Enabled = true;
                this.selectedItemKeyToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.EditMenu.Enabled = false;
                this.selectedItemKeyToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Flips the row's checkbox and then opens the edit window. The flip raises ItemCheck
        /// before HotKey.Edit is set, so it updates Buffer and the hotkey's enabled state first.
        /// </summary>
        private void List_DoubleClick(object sender, EventArgs e)
        {
            if (this.List.SelectedItems.Count > 0)
            {
                this.List.Items[this.List.SelectedItems[0].Index].Checked = !this.List.Items[this.List.SelectedItems[0].Index].Checked;
                this.EditMenu.PerformClick();
            }
        }

        /// <summary>
        /// Keyboard shortcuts on the list, used only while a row is selected: Delete runs the
        /// selected-item delete, and Enter opens the edit window.
        /// </summary>
        private void List_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.List.SelectedItems.Count > 0)
            {
                if (e.KeyCode == Keys.Delete)
                {
                    this.selectedItemKeyToolStripMenuItem.PerformClick();
                }
                if (e.KeyCode == Keys.Return)
                {
                    this.EditMenu.PerformClick();
                }
            }
        }

        /// <summary>
        /// Runs only after loading. When no add or edit is in progress, it toggles the enabled
        /// field of the matching Buffer record, applies it through HotKey.EnableHotKey and writes
        /// the record back. The GPIO check runs whenever loading is done, even during add or edit.
        /// </summary>
        private void List_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (this.ItemLoaded)
            {
                if (!HotKey.Add && !HotKey.Edit)
                {
                    string[] fields = HotKey.Buffer[e.Index].Split(new string[] { "<*_*>" }, StringSplitOptions.None);
                    if (fields.Length >= 2)
                    {
                        // The new state is the negation of the stored field, not taken from
                        // e.NewValue, so both branches below pass the same value. Example: a
                        // stored "True" gives enabled false, so EnableHotKey(keyIndex, false) runs
                        // and the record is rewritten with "False".
                        bool enabled = !Convert.ToBoolean(fields[5]);
                        fields[5] = Convert.ToString(enabled);
                        if (e.NewValue == CheckState.Checked)
                        {
                            HotKey.EnableHotKey(Convert.ToInt32(fields[7]), enabled);
                        }
                        else
                        {
                            HotKey.EnableHotKey(Convert.ToInt32(fields[7]), enabled);
                        }
                        // Rebuilds the record with the same eight-field layout LoadItem expects,
                        // so a later LoadItem shows the new check state.
                        HotKey.Buffer[e.Index] = fields[0] + "<*_*>" + fields[1] + "<*_*>" + fields[2] + "<*_*>" + fields[3] + "<*_*>" + fields[4] + "<*_*>" + fields[5] + "<*_*>" + fields[6] + "<*_*>" + fields[7];
                    }
                }
                if (HotKey.gpioHK != null)
                    HotKey.gpioHK.Check();
            }
        }

        /// <summary>
        /// Sets the Add or Edit flag before the window exists. ShowHotkeys_Activated and
        /// List_ItemCheck read those flags. Only one add/edit window is created; a later call
        /// reuses the open one and just keeps it on top.
        /// </summary>
        private void ShowAddEdit(bool Add)
        {
            if (Add)
            {
                HotKey.Add = true;
            }
            else
            {
                HotKey.Edit = true;
            }
            if (SusiHotKeys.addedit == null)
            {
                SusiHotKeys.addedit = new AddEdit();
                SusiHotKeys.addedit.Show();
            }
            SusiHotKeys.addedit.TopMost = true;
        }

        /// <summary>
        /// Same pattern as ShowAddEdit for the about window: the Abouts flag is set, one shared
        /// instance is created if missing, and it is forced topmost.
        /// </summary>
        private void ShowAbout()
        {
            HotKey.Abouts = true;
            if (SusiHotKeys.about == null)
            {
                SusiHotKeys.about = new About();
                SusiHotKeys.about.Show();
            }
            SusiHotKeys.about.TopMost = true;
        }

        /// <summary>
        /// Saves the current widths in the same comma-separated, five-value order that the
        /// constructor parses, e.g. "150,200,240,120,83".
        /// </summary>
        private void Alignment1_Click(object sender, EventArgs e)
        {
            Susi.Collections.Config.Settings.HotkeyManager.ListViewColumnLength = Convert.ToString(this.ColumnHeader1.Width) + "," + Convert.ToString(this.ColumnHeader2.Width) + "," + Convert.ToString(this.ColumnHeader3.Width) + "," + Convert.ToString(this.ColumnHeader4.Width) + "," + Convert.ToString(this.ColumnHeader5.Width);
        }

        /// <summary>
        /// Applies the default widths from the aDEF_LVCOLLENGTH array right away. It also stores
        /// the DEF_LVCOLLENGTH string as the saved setting, so the next constructor run parses the
        /// defaults too.
        /// </summary>
        private void Alignment2_Click(object sender, EventArgs e)
        {
            this.ColumnHeader1.Width = Convert.ToInt32(Susi.Collections.Config.Settings.HotkeyManager.aDEF_LVCOLLENGTH[0]);
            this.ColumnHeader2.Width = Convert.ToInt32(Susi.Collections.Config.Settings.HotkeyManager.aDEF_LVCOLLENGTH[1]);
            this.ColumnHeader3.Width = Convert.ToInt32(Susi.Collections.Config.Settings.HotkeyManager.aDEF_LVCOLLENGTH[2]);
            this.ColumnHeader4.Width = Convert.ToInt32(Susi.Collections.Config.Settings.HotkeyManager.aDEF_LVCOLLENGTH[3]);
            this.ColumnHeader5.Width = Convert.ToInt32(Susi.Collections.Config.Settings.HotkeyManager.aDEF_LVCOLLENGTH[4]);
            Susi.Collections.Config.Settings.HotkeyManager.ListViewColumnLength = Susi.Collections.Config.Settings.HotkeyManager.DEF_LVCOLLENGTH;
        }

        /// <summary>
        /// Returns false when the Run value is missing or empty; Convert.ToString turns a missing
        /// (null) value into "". The subkey is opened for writing even though it is only read.
        /// </summary>
        private static bool CheckIfAutoRun()
        {
            bool autorun = true;
            RegistryKey key = Registry.CurrentUser.OpenSubKey(PathKeyAutorun, true);
            if (Convert.ToString(key.GetValue(KeyHotkeyManager)) == "")
            {
                autorun = false;
            }
            key.Close();
            return autorun;
        }

        /// <summary>
        /// Enabling writes this executable's full path under UtilName in the Run key. Disabling
        /// deletes that value; RegistryKey.DeleteValue throws if the value does not exist, and that
        /// case is reported in a message box instead of propagating.
        /// </summary>
        private static void SetAutoRun(bool autorun, string UtilName, string ExePath)
        {
            RegistryKey key;
            if (autorun)
            {
                key = Registry.CurrentUser.OpenSubKey(PathKeyAutorun, true);
                key.SetValue(UtilName, Application.ExecutablePath);
            }
            else
            {
                key = Registry.CurrentUser.OpenSubKey(PathKeyAutorun, true);
                try
                {
                    key.DeleteValue(UtilName);
                }
                catch (Exception exception)
                {
                    MessageBox.Show("SetAutoRun - Cancel " + UtilName + " autorun failed (exception:" + exception.ToString() + ")", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
            key.Close();
        }

        /// <summary>
        /// With CheckOnClick, the menu item toggles Checked before Click is raised, so Checked here
        /// is the state the user just chose.
        /// </summary>
        private void autoLaunchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetAutoRun(this.autoLaunchToolStripMenuItem.Checked, KeyHotkeyManager, Application.ExecutablePath + KeyHotkeyManager);
        }

        /// <summary>
        /// Offers "HotkeyMgr.adv" as the default name and filters to .adv files. Any result other
        /// than Cancel passes the chosen path to the settings Export.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.saveFileDialog1.FileName = "HotkeyMgr.adv";
            this.saveFileDialog1.Filter = "Configuration Files (*.adv)|*.adv";
            if (this.saveFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                string fileName = this.saveFileDialog1.FileName;
                if (fileName.Trim() == "")
                {
                    MessageBox.Show(this, "File name should not be empty!", "Invaild Filename", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
                Susi.Collections.Config.Settings.HotkeyManager.Export(fileName);
            }
        }

        /// <summary>
        /// After an import attempt, whether the file existed or not, the hotkeys are re-initialized
        /// against the stored window handle and the list is rebuilt. Rows then reflect whatever
        /// Buffer holds after that re-initialization.
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.openFileDialog1.FileName = "HotkeyMgr.adv";
            this.openFileDialog1.Filter = "Configuration Files (*.adv)|*.adv";
            if (this.openFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                if (File.Exists(this.openFileDialog1.FileName))
                {
                    Susi.Collections.Config.Settings.HotkeyManager.Import(this.openFileDialog1.FileName);
                }
                else
                {
                    MessageBox.Show(this, "File \"" + this.openFileDialog1.FileName + "\" does not exist!", "Invaild Filename", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
                HotKey.Initialize(HotKey.hwnd, true);
                this.LoadItem();
            }
        }

        private void vGAOnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each screen and boot-event handler below seeds Memory with a preset record from the
            // settings, disables the menus and opens the add window, leaving the user to pick a
            // key.
            Memory = Susi.Collections.Config.Settings.HotkeyManager.CustomKey.VGAControl.SCREEN_ON;
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        private void vGAOFFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Memory = Susi.Collections.Config.Settings.HotkeyManager.CustomKey.VGAControl.SCREEN_OFF;
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        private void brightnessUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Memory = Susi.Collections.Config.Settings.HotkeyManager.CustomKey.VGAControl.BRIGHT_UP;
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        private void brightnessDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Memory = Susi.Collections.Config.Settings.HotkeyManager.CustomKey.VGAControl.BRIGHT_DOWN;
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        private void brightness60ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Memory = Susi.Collections.Config.Settings.HotkeyManager.CustomKey.VGAControl.BRIGHT_60;
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        private void setBrightnessToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Memory = Susi.Collections.Config.Settings.HotkeyManager.CustomKey.VGAControl.BRIGHT_SET;
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        private void lockupSwitchUserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Memory = Susi.Collections.Config.Settings.HotkeyManager.CustomKey.Shutdown.LOCKUP;
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        private void logoffToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Memory = Susi.Collections.Config.Settings.HotkeyManager.CustomKey.Shutdown.LOGOFF;
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        private void restartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Memory = Susi.Collections.Config.Settings.HotkeyManager.CustomKey.Shutdown.REBOOT;
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        private void standbyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Memory = Susi.Collections.Config.Settings.HotkeyManager.CustomKey.Shutdown.SUSPEND;
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        private void hibernationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Memory = Susi.Collections.Config.Settings.HotkeyManager.CustomKey.Shutdown.HIBERNATE;
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        private void shutdownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Memory = Susi.Collections.Config.Settings.HotkeyManager.CustomKey.Shutdown.SHUTDOWN;
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        private void ForcibleShutdownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Memory = Susi.Collections.Config.Settings.HotkeyManager.CustomKey.Shutdown.FORCE_SHUTDOWN;
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        private void throttlingUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void throttlingDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void myComputerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Seed layout: name, empty key, path, arguments, empty style, key type "0" and an
            // empty key index, matching the seven-field order built by EditMenu_Click. %windir%
            // becomes the system folder with "\system32" cut off; for example,
            // "C:\Windows\system32" gives "C:\Windows\Explorer.exe".
            Memory = "My Computer<*_*><*_*>%windir%\\Explorer.exe<*_*>/n,::{20D04FE0-3AEA-1069-A2D8-08002B30309D}<*_*><*_*>0<*_*>"
                .Replace("%windir%", Environment.GetFolderPath(Environment.SpecialFolder.System)
                .Replace("\\system32", ""));
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        private void myDocumentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Memory = "My Documents<*_*><*_*>%windir%\\Explorer.exe<*_*>/n,::{450D8FBA-AD25-11D0-98A8-0800361B1103}<*_*><*_*>0<*_*>"
                .Replace("%windir%", Environment.GetFolderPath(Environment.SpecialFolder.System)
                .Replace("\\system32", ""));
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        private void controlPanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Memory = "Control Panel<*_*><*_*>%windir%\\Explorer.exe<*_*>/n,::{20D04FE0-3AEA-1069-A2D8-08002B30309D}\\::{21EC2020-3AEA-1069-A2DD-08002B30309D}<*_*><*_*>0<*_*>"
                .Replace("%windir%", Environment.GetFolderPath(Environment.SpecialFolder.System)
                .Replace("\\system32", ""));
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        private void commandPromptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the bare command "CMD" as the path, with no folder and no arguments, in the
            // same seven-field seed layout.
            Memory = "Command Prompt<*_*><*_*>CMD<*_*><*_*><*_*>0<*_*>";
            this.ShowHideBtns(0);
            this.ShowAddEdit(true);
        }

        /// <summary>
        /// Confirms first, with No as the default button, then removes the selected hotkey. The
        /// GPIO check runs even when the user answers No.
        /// </summary>
        private void selectedItemKeyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, HotKey.DeleteItem + "\"" + this.List.Items[this.List.SelectedItems[0].Index].Text + "\" ?", "Key Deletion", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The order of these steps matters. Sub-item 6 holds the index into
                // HotKey.HotKeys, and SelectedItems[0].Index is the Buffer index. Both are read
                // from the selected row, so that row is removed from the list last. Removing it
                // first would clear the selection these lines rely on. The hotkey stays in
                // HotKeys, so the indices that the other rows hold stay valid.
                HotKey.DeleteHotKey(Convert.ToInt32(this.List.Items[this.List.SelectedItems[0].Index].SubItems[6].Text));
                HotKey.Buffer.RemoveAt(this.List.SelectedItems[0].Index);
                this.List.Items[this.List.SelectedItems[0].Index].Remove();
                // The label counts list rows after the removal.
                this.LabelTotalKeys.Text = Convert.ToString(this.List.Items.Count);
            }
            if (HotKey.gpioHK != null)
                HotKey.gpioHK.Check();
        }

        /// <summary>
        /// Confirms with No as the default, then deletes every hotkey through the key index in each
        /// row's hidden sub-item 6. Buffer, HotKeys and the list are cleared only after the loop,
        /// because the loop reads the rows. Any exception is shown in a message box instead of
        /// propagating.
        /// </summary>
        private void allItemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show(this, HotKey.DeleteAllItems, "Key Deletion", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // The row count is read once; the loop does not remove rows, so indices 0 to
                    // count-1 stay valid throughout.
                    int count = this.List.Items.Count;
                    for (int i = 0; i < count; i++)
                    {
                        HotKey.HotKeys[Convert.ToInt32(this.List.Items[i].SubItems[6].Text)].Delete();
                    }
                    HotKey.Buffer.Clear();
                    HotKey.HotKeys.Clear();
                    this.List.Items.Clear();
                    // Edit is turned off here because the list is now empty and no row can be
                    // selected.
                    this.EditMenu.Enabled = false;
                    this.LabelTotalKeys.Text = Convert.ToString(this.List.Items.Count);
                }
                if (HotKey.gpioHK != null)
                    HotKey.gpioHK.Check();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }
    }
}
