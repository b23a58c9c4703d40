/*
 * A dialog form that adds a new hotkey entry or edits an existing one. On load it fills its fields
 * from ShowHotkeys.Memory, a string whose fields are joined by "<*_*>". On OK it checks the input
 * and builds a Hotkey. When HotKey.Add is set, it appends that Hotkey to HotKey.HotKeys, to the
 * main list and to HotKey.Buffer. Otherwise it replaces the slot at KeyIndex and the selected row.
 * Closing the form clears HotKey.Add, HotKey.Edit and SusiHotKeys.addedit, and calls Check on the
 * GPIO handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Susi.Utility.Lib;
using SusiHotKey.Properties;

namespace SusiHotKey
{
    public class AddEdit : Form
    {
        /// <summary>
        /// Slot in HotKey.HotKeys that OK overwrites in edit mode; it is only read from field 6 of
        /// Memory when HotKey.Edit is set.
        /// </summary>
        private int KeyIndex;
        private string ExName;
        /// <summary>
        /// Stays false while Load fills the fields, so setting the key type there neither clears
        /// the key text nor starts or checks the GPIO handler.
        /// </summary>
        private bool formLoaded;
        private IContainer components;
        internal OpenFileDialog OpenFileDialog1;
        internal FolderBrowserDialog OpenFolderDialog1;
        private Panel panel1;
        internal Label KeyLabel;
        internal TextBox TextBox2;
        internal Button FolderButton;
        internal GroupBox StyleGroupBox;
        internal RadioButton HiddenRadioButton;
        internal RadioButton MinimizedRadioButton;
        internal RadioButton MaximizedRadioButton;
        internal RadioButton NormalRadioButton;
        internal Button CancelsButton;
        internal Button OKButton;
        internal Label ParametersLabel;
        internal TextBox TextBox4;
        internal Button FileButton;
        internal Label NameLabel;
        internal TextBox TextBox3;
        internal Label PathLabel;
        internal TextBox TextBox1;
        internal ComboBox comboBoxKeyType;

        /// <summary>
        /// InitializeComponent must run first because it creates comboBoxKeyType. The designer
        /// leaves the combo box disabled, and it stays disabled with no items unless a bit of
        /// HotkeyType is set. Items are added in order KBC, then DIO.
        /// </summary>
        public AddEdit()
        {
            this.InitializeComponent();
            if ((HotKey.HotkeyType & HotKey.EHK_TYPE.EKB_HK) > 0)
            {
                comboBoxKeyType.Items.Add("KBC");
                comboBoxKeyType.Enabled = true;
            }
            if ((HotKey.HotkeyType & HotKey.EHK_TYPE.EGPIO_HK) > 0)
            {
                comboBoxKeyType.Items.Add("DIO");
                comboBoxKeyType.Enabled = true;
            }
        }

        private void AddEdit_Load(object sender, EventArgs e)
        {
            this.formLoaded = false;
            this.NormalRadioButton.Enabled = true;
            if (this.comboBoxKeyType.Items.Count > 0)
                this.comboBoxKeyType.SelectedIndex = 0;
            // More than two fields means an existing entry to show; otherwise the fields are
            // blanked for a new one. Example: "Calc<*_*>Control +
            // C<*_*>calc.exe<*_*><*_*>Normal<*_*>0<*_*>2" gives name Calc, key "Control + C", path
            // calc.exe, no parameters, Normal style, key type 0 and, when editing, KeyIndex 2.
            if (ShowHotkeys.Memory.Split(new string[1]
            {
        "<*_*>"
            }, StringSplitOptions.None).Length > 2)
            {
                this.TextBox1.Text = this.ExName = ShowHotkeys.Memory.Split(new string[1]
                {
          "<*_*>"
                }, StringSplitOptions.None)[0];
                this.TextBox2.Text = ShowHotkeys.Memory.Split(new string[1]
                {
          "<*_*>"
                }, StringSplitOptions.None)[1];
                this.TextBox3.Text = ShowHotkeys.Memory.Split(new string[1]
                {
          "<*_*>"
                }, StringSplitOptions.None)[2];
                this.TextBox4.Text = ShowHotkeys.Memory.Split(new string[1]
                {
          "<*_*>"
                }, StringSplitOptions.None)[3];
                string windowStyle = ShowHotkeys.Memory.Split(new string[1]
                {
          "<*_*>"
                }, StringSplitOptions.None)[4];
                // An unrecognised style name falls back to Maximized, the same default a blank
                // entry gets.
                switch (windowStyle)
                {

                    case "Normal":
                        this.NormalRadioButton.Checked = true;
                        break;
                    case "Maximized":
                        this.MaximizedRadioButton.Checked = true;
                        break;
                    case "Minimized":
                        this.MinimizedRadioButton.Checked = true;
                        break;
                    case "Hidden":
                        this.HiddenRadioButton.Checked = true;
                        break;
                    default:
                        this.MaximizedRadioButton.Checked = true;
                        break;
                }
                // A non-numeric or out-of-range key type only shows a message box, and loading
                // goes on with the index chosen above.
                try
                {
                    this.comboBoxKeyType.SelectedIndex = Convert.ToInt32(ShowHotkeys.Memory.Split(new string[1]
                    {
            "<*_*>"
                    }, StringSplitOptions.None)[5]);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Exception: " + ex.ToString());
                }
                if (HotKey.Edit)
                    this.KeyIndex = Convert.ToInt32(ShowHotkeys.Memory.Split(new string[1]
                    {
            "<*_*>"
                    }, StringSplitOptions.None)[6]);
            }
            else
            {
                this.TextBox1.Text = "";
                this.TextBox2.Text = "";
                this.TextBox3.Text = "";
                this.TextBox4.Text = "";
                this.MaximizedRadioButton.Checked = true;
            }
            // From here on, changing the key type clears the key text and drives the GPIO handler.
            this.formLoaded = true;
        }

        /// <summary>
        /// Every field check runs even after one fails, so all bad labels turn red at once. Name
        /// and parameters may not contain the "&lt;*_*&gt;" separator, because the saved row is
        /// split on it. A key text ending in " + " means only modifiers were pressed, for example
        /// "Control + ". CheckName and CheckKey then test the text against the existing entries,
        /// and each is passed HotKey.Add.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            bool hasError = false;
            if (this.TextBox1.Text.Trim() == "" || this.TextBox1.Text.Contains("<*_*>") || this.TextBox1.Text.Contains("\\"))
            {
                this.NameLabel.ForeColor = Color.Red;
                hasError = true;
            }
            else
                this.NameLabel.ForeColor = Color.Black;
            if (this.TextBox2.Text.Trim() == "" || this.TextBox2.Text.EndsWith(" + "))
            {
                this.KeyLabel.ForeColor = Color.Red;
                hasError = true;
            }
            else
                this.KeyLabel.ForeColor = Color.Black;
            if (this.TextBox3.Text.Trim() == "")
            {
                this.PathLabel.ForeColor = Color.Red;
                hasError = true;
            }
            else
                this.PathLabel.ForeColor = Color.Black;
            if (this.TextBox4.Text.Contains("<*_*>"))
            {
                this.ParametersLabel.ForeColor = Color.Red;
                hasError = true;
            }
            else
                this.ParametersLabel.ForeColor = Color.Black;

            if (!SusiHotKeys.showhotkeys.CheckName(this.TextBox1.Text, HotKey.Add))
            {
                this.NameLabel.ForeColor = Color.Red;
                hasError = true;
            }
            if (!SusiHotKeys.showhotkeys.CheckKey(this.TextBox2.Text, HotKey.Add))
            {
                this.KeyLabel.ForeColor = Color.Red;
                hasError = true;
            }
            if (!hasError)
            {
                // Style numbers are Normal 4, Maximized 2, Minimized 3 and Hidden 1. If no radio
                // button is checked, the number stays 4 and the name stays empty.
                int styleNum = 4;
                string styleName = "";
                if (this.NormalRadioButton.Checked)
                {
                    styleNum = 4;
                    styleName = "Normal";
                }
                else if (this.MaximizedRadioButton.Checked)
                {
                    styleNum = 2;
                    styleName = "Maximized";
                }
                else if (this.MinimizedRadioButton.Checked)
                {
                    styleNum = 3;
                    styleName = "Minimized";
                }
                else if (this.HiddenRadioButton.Checked)
                {
                    styleNum = 1;
                    styleName = "Hidden";
                }
                string name = this.TextBox1.Text;
                string filename = this.TextBox3.Text;
                string parameters = this.TextBox4.Text;
                int modifierNumber;
                int keyType = this.comboBoxKeyType.SelectedIndex;

                // Type 0 parses the key and modifiers out of the key text. Any other type strips
                // "GPIO " and uses the remaining number as modifierNumber, with Key(0) as the key,
                // so "GPIO 3" gives modifierNumber 3 and keyName "3".
                Keys key = keyType == 0 ? Susi.Utility.Lib.HotKey.Key(Susi.Utility.Lib.HotKey.KeyNumber(this.TextBox2.Text)) : Susi.Utility.Lib.HotKey.Key(0);
                string keyName = keyType == 0 ? key.ToString() : this.TextBox2.Text.Replace("GPIO ", "");
                modifierNumber = keyType == 0 ? Susi.Utility.Lib.HotKey.ModifierNumber(this.TextBox2.Text) : Convert.ToInt32(this.TextBox2.Text.Replace("GPIO ", ""));


                string modifier = keyType == 0 ? Susi.Utility.Lib.HotKey.ModifierName(this.TextBox2.Text) : "GPIO ";
                string keyText = "";
                if (modifier == "")
                    keyText = keyName;
                else
                    keyText = modifier + " " + keyName;

                // The Hotkey, the list row and the Buffer row all take the same index, Count - 1,
                // read after the Add. That keeps the three collections lined up. The Buffer row
                // uses the same field order that Load splits, with "true" in field 5.
                if (Susi.Utility.Lib.HotKey.Add)
                {
                    Susi.Utility.Lib.HotKey.HotKeys.Add(new Susi.Collections.Config.Settings.HotkeyManager.Hotkey(Susi.Utility.Lib.HotKey.hwnd, name, modifierNumber, key, filename, parameters, styleNum, keyType, true));
                    SusiHotKeys.showhotkeys.AddItem(name, keyText, filename, parameters, styleName, true, Convert.ToString(keyType), Convert.ToString(Susi.Utility.Lib.HotKey.HotKeys.Count-1));
                    Susi.Utility.Lib.HotKey.Buffer.Add(name + "<*_*>" + keyText + "<*_*>" + filename + "<*_*>" + parameters + "<*_*>" + styleName + "<*_*>true<*_*>" + Convert.ToString(keyType) + "<*_*>" + Convert.ToString(Susi.Utility.Lib.HotKey.HotKeys.Count - 1));
                    SusiHotKeys.showhotkeys.LabelTotalKeys.Text = Convert.ToString(SusiHotKeys.showhotkeys.List.Items.Count);
                }
                else
                {
                    // In edit mode, Delete is called on the old Hotkey before its slot is
                    // overwritten. The list and Buffer rows are found through the selected list
                    // item, while the Hotkey slot uses KeyIndex, so a row must be selected when OK
                    // is clicked.
                    Susi.Utility.Lib.HotKey.HotKeys[this.KeyIndex].Delete();
                    Susi.Utility.Lib.HotKey.HotKeys[this.KeyIndex] = new Susi.Collections.Config.Settings.HotkeyManager.Hotkey(Susi.Utility.Lib.HotKey.hwnd, name, modifierNumber, key, filename, parameters, styleNum, keyType, true);

                    SusiHotKeys.showhotkeys.ShowItem(SusiHotKeys.showhotkeys.List.SelectedItems[0].Index, true, name, keyText, filename, parameters, styleName);
                    Susi.Utility.Lib.HotKey.Buffer[SusiHotKeys.showhotkeys.List.SelectedItems[0].Index] = name + "<*_*>" + keyText + "<*_*>" + filename + "<*_*>" + parameters + "<*_*>" + styleName + "<*_*>true<*_*>" + Convert.ToString(keyType) + "<*_*>" + KeyIndex;
                }
                if (HotKey.gpioHK != null)
                    HotKey.gpioHK.Check();

                // Closing raises FormClosed, which resets the shared mode flags.
                this.Close();
            }
        }

        /// <summary>
        /// FileName is reset before the dialog opens, so cancelling leaves it empty, and that
        /// clears the path box.
        /// </summary>
        private void FileButton_Click(object sender, EventArgs e)
        {
            this.OpenFileDialog1.FileName = "";
            this.OpenFileDialog1.CheckFileExists = true;
            this.OpenFileDialog1.Multiselect = false;
            this.OpenFileDialog1.Filter = "All Files (*.*)|*.*";
            this.OpenFileDialog1.ShowDialog();
            string fileName = this.OpenFileDialog1.FileName;
            if (fileName != "")
                this.TextBox3.Text = fileName;
            else
                this.TextBox3.Text = "";
        }

        /// <summary>
        /// SelectedPath is not reset, so cancelling keeps the previously chosen folder; only an
        /// empty path clears the box.
        /// </summary>
        private void FolderButton_Click(object sender, EventArgs e)
        {
            this.OpenFolderDialog1.ShowDialog();
            string selectedPath = this.OpenFolderDialog1.SelectedPath;
            if (selectedPath != "")
                this.TextBox3.Text = selectedPath;
            else
                this.TextBox3.Text = "";
        }

        private void CancelsButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs however the form closes. It re-enables the main window's buttons through
        /// ShowHideBtns(1), drops the shared reference to this dialog, and leaves neither add nor
        /// edit mode set.
        /// </summary>
        private void AddEdit_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (HotKey.gpioHK != null)
                HotKey.gpioHK.Check();
            if (SusiHotKeys.showhotkeys != null)
                SusiHotKeys.showhotkeys.ShowHideBtns(1);
            SusiHotKeys.addedit = null;
            HotKey.Add = false;
            HotKey.Edit = false;
        }

        /// <summary>
        /// The text is rebuilt from scratch on every key down, so holding Control and Shift and
        /// then pressing K shows "Control + Shift + K". Modifiers alone leave a trailing " + ",
        /// which OK rejects. In any type other than index 0 the keyboard does not change the text.
        /// </summary>
        private void TextBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.comboBoxKeyType.SelectedIndex == 0)
            {
                this.TextBox2.Text = "";
                if (e.Control)
                    this.TextBox2.Text = this.TextBox2.Text + "Control + ";
                if (e.Alt)
                    this.TextBox2.Text = this.TextBox2.Text + "Alt + ";
                if (e.Shift)
                    this.TextBox2.Text = this.TextBox2.Text + "Shift + ";
                // The modifier keys, Tab, Enter, Escape, Delete and the Windows keys add no key
                // name.
                if (e.KeyCode != Keys.Tab && e.KeyCode != Keys.Return && e.KeyCode != Keys.ShiftKey && e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.Menu && e.KeyCode != Keys.Escape && e.KeyCode != Keys.Delete && e.KeyCode != Keys.LWin
                    && e.KeyCode != Keys.RWin && e.KeyCode != Keys.LShiftKey && e.KeyCode != Keys.RShiftKey && e.KeyCode != Keys.LControlKey && e.KeyCode != Keys.RControlKey && e.KeyCode != Keys.Control && e.KeyCode != Keys.Alt && e.KeyCode != Keys.Shift)
                    this.TextBox2.Text = this.TextBox2.Text + e.KeyCode.ToString().ToUpper();
            }
        }

        /// <summary>
        /// Suppresses typed characters, so the box holds only what KeyDown writes.
        /// </summary>
        private void TextBox2_KeyPress(object sender, KeyPressEventArgs e) => e.Handled = true;

        /// <summary>
        /// Switching type clears the key text. DIO calls StartThread on the GPIO handler, and any
        /// other type calls Check; both are skipped when there is no handler.
        /// </summary>
        private void comboBoxKeyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.formLoaded)
                return;
            this.TextBox2.Text = "";
            if (this.comboBoxKeyType.SelectedItem.ToString() == "DIO")
            {
                if (Susi.Utility.Lib.HotKey.gpioHK != null)
                {
                    Susi.Utility.Lib.HotKey.gpioHK.StartThread();
                }
            }
            else
            {
                if (Susi.Utility.Lib.HotKey.gpioHK == null)
                    return;
                Susi.Utility.Lib.HotKey.gpioHK.Check();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }



        /// <summary>
        /// Builds the controls, sets the tab order and wires the Load, FormClosed, click and key
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddEdit));
            this.OpenFileDialog1 = new OpenFileDialog();
            this.OpenFolderDialog1 = new FolderBrowserDialog();
            this.panel1 = new Panel();
            this.comboBoxKeyType = new ComboBox();
            this.KeyLabel = new Label();
            this.TextBox2 = new TextBox();
            this.FolderButton = new Button();
            this.StyleGroupBox = new GroupBox();
            this.HiddenRadioButton = new RadioButton();
            this.MinimizedRadioButton = new RadioButton();
            this.MaximizedRadioButton = new RadioButton();
            this.NormalRadioButton = new RadioButton();
            this.CancelsButton = new Button();
            this.OKButton = new Button();
            this.ParametersLabel = new Label();
            this.TextBox4 = new TextBox();
            this.FileButton = new Button();
            this.NameLabel = new Label();
            this.TextBox3 = new TextBox();
            this.PathLabel = new Label();
            this.TextBox1 = new TextBox();
            this.panel1.SuspendLayout();
            this.StyleGroupBox.SuspendLayout();
            this.SuspendLayout();
            this.OpenFileDialog1.FileName = "OpenFileDialog1";
            this.panel1.BackColor = SystemColors.InactiveCaptionText;
            this.panel1.Controls.Add(this.comboBoxKeyType);
            this.panel1.Controls.Add(this.KeyLabel);
            this.panel1.Controls.Add(this.TextBox2);
            this.panel1.Controls.Add(this.FolderButton);
            this.panel1.Controls.Add(this.StyleGroupBox);
            this.panel1.Controls.Add(this.CancelsButton);
            this.panel1.Controls.Add(this.OKButton);
            this.panel1.Controls.Add(this.ParametersLabel);
            this.panel1.Controls.Add(this.TextBox4);
            this.panel1.Controls.Add(this.FileButton);
            this.panel1.Controls.Add(this.NameLabel);
            this.panel1.Controls.Add(this.TextBox3);
            this.panel1.Controls.Add(this.PathLabel);
            this.panel1.Controls.Add(this.TextBox1);
            this.panel1.Location = new Point(3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(364, 182);
            this.panel1.TabIndex = 0;
            this.comboBoxKeyType.Enabled = false;
            this.comboBoxKeyType.FormattingEnabled = true;
            this.comboBoxKeyType.Location = new Point(277, 34);
            this.comboBoxKeyType.Name = "comboBoxKeyType";
            this.comboBoxKeyType.Size = new Size(75, 20);
            this.comboBoxKeyType.TabIndex = 7;
            this.comboBoxKeyType.SelectedIndexChanged += new EventHandler(this.comboBoxKeyType_SelectedIndexChanged);
            this.KeyLabel.AutoEllipsis = true;
            this.KeyLabel.BackColor = Color.Transparent;
            this.KeyLabel.Location = new Point(10, 31);
            this.KeyLabel.Name = "KeyLabel";
            this.KeyLabel.Size = new Size(66, 21);
            this.KeyLabel.TabIndex = 40;
            this.KeyLabel.Text = "Keys :";
            this.KeyLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.TextBox2.Location = new Point(82, 33);
            this.TextBox2.Name = "TextBox2";
            this.TextBox2.Size = new Size(192, 22);
            this.TextBox2.TabIndex = 8;
            this.TextBox2.KeyDown += new KeyEventHandler(this.TextBox2_KeyDown);
            this.TextBox2.KeyPress += new KeyPressEventHandler(this.TextBox2_KeyPress);
            this.FolderButton.AutoEllipsis = true;
            this.FolderButton.Location = new Point(309, 57);
            this.FolderButton.Name = "FolderButton";
            this.FolderButton.Size = new Size(43, 24);
            this.FolderButton.TabIndex = 4;
            this.FolderButton.Text = "Folder";
            this.FolderButton.UseVisualStyleBackColor = true;
            this.FolderButton.Click += new EventHandler(this.FolderButton_Click);
            this.StyleGroupBox.BackColor = Color.Transparent;
            this.StyleGroupBox.Controls.Add(this.HiddenRadioButton);
            this.StyleGroupBox.Controls.Add(this.MinimizedRadioButton);
            this.StyleGroupBox.Controls.Add(this.MaximizedRadioButton);
            this.StyleGroupBox.Controls.Add(this.NormalRadioButton);
            this.StyleGroupBox.ForeColor = Color.DimGray;
            this.StyleGroupBox.Location = new Point(12, 105);
            this.StyleGroupBox.Name = "StyleGroupBox";
            this.StyleGroupBox.Size = new Size(262, 68);
            this.StyleGroupBox.TabIndex = 6;
            this.StyleGroupBox.TabStop = false;
            this.StyleGroupBox.Text = "Attribute :";
            this.HiddenRadioButton.AutoSize = true;
            this.HiddenRadioButton.Location = new Point(149, 43);
            this.HiddenRadioButton.Name = "HiddenRadioButton";
            this.HiddenRadioButton.Size = new Size(57, 16);
            this.HiddenRadioButton.TabIndex = 3;
            this.HiddenRadioButton.TabStop = true;
            this.HiddenRadioButton.Text = "Hidden";
            this.HiddenRadioButton.UseVisualStyleBackColor = true;
            this.MinimizedRadioButton.AutoSize = true;
            this.MinimizedRadioButton.Location = new Point(149, 21);
            this.MinimizedRadioButton.Name = "MinimizedRadioButton";
            this.MinimizedRadioButton.Size = new Size(73, 16);
            this.MinimizedRadioButton.TabIndex = 2;
            this.MinimizedRadioButton.TabStop = true;
            this.MinimizedRadioButton.Text = "Minimized";
            this.MinimizedRadioButton.UseVisualStyleBackColor = true;
            this.MaximizedRadioButton.AutoSize = true;
            this.MaximizedRadioButton.Location = new Point(16, 43);
            this.MaximizedRadioButton.Name = "MaximizedRadioButton";
            this.MaximizedRadioButton.Size = new Size(75, 16);
            this.MaximizedRadioButton.TabIndex = 1;
            this.MaximizedRadioButton.TabStop = true;
            this.MaximizedRadioButton.Text = "Maximized";
            this.MaximizedRadioButton.UseVisualStyleBackColor = true;
            this.NormalRadioButton.AutoSize = true;
            this.NormalRadioButton.Location = new Point(16, 21);
            this.NormalRadioButton.Name = "NormalRadioButton";
            this.NormalRadioButton.Size = new Size(58, 16);
            this.NormalRadioButton.TabIndex = 0;
            this.NormalRadioButton.TabStop = true;
            this.NormalRadioButton.Text = "Normal";
            this.NormalRadioButton.UseVisualStyleBackColor = true;
            this.CancelsButton.AutoEllipsis = true;
            this.CancelsButton.DialogResult = DialogResult.Cancel;
            this.CancelsButton.Location = new Point(281, 148);
            this.CancelsButton.Name = "CancelsButton";
            this.CancelsButton.Size = new Size(71, 23);
            this.CancelsButton.TabIndex = 10;
            this.CancelsButton.Text = "Cancel";
            this.CancelsButton.UseVisualStyleBackColor = true;
            this.CancelsButton.Click += new EventHandler(this.CancelsButton_Click);
            this.OKButton.AutoEllipsis = true;
            this.OKButton.Location = new Point(281, 123);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(71, 23);
            this.OKButton.TabIndex = 9;
            this.OKButton.Text = "Ok";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            this.ParametersLabel.AutoEllipsis = true;
            this.ParametersLabel.BackColor = Color.Transparent;
            this.ParametersLabel.Location = new Point(10, 81);
            this.ParametersLabel.Name = "ParametersLabel";
            this.ParametersLabel.Size = new Size(66, 21);
            this.ParametersLabel.TabIndex = 38;
            this.ParametersLabel.Text = "Parameters :";
            this.ParametersLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.TextBox4.Location = new Point(82, 83);
            this.TextBox4.Name = "TextBox4";
            this.TextBox4.Size = new Size(270, 22);
            this.TextBox4.TabIndex = 5;
            this.FileButton.AutoEllipsis = true;
            this.FileButton.Location = new Point(277, 57);
            this.FileButton.Name = "FileButton";
            this.FileButton.Size = new Size(32, 24);
            this.FileButton.TabIndex = 3;
            this.FileButton.Text = "File";
            this.FileButton.UseVisualStyleBackColor = true;
            this.FileButton.Click += new EventHandler(this.FileButton_Click);
            this.NameLabel.AutoEllipsis = true;
            this.NameLabel.BackColor = Color.Transparent;
            this.NameLabel.Location = new Point(10, 6);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new Size(66, 21);
            this.NameLabel.TabIndex = 36;
            this.NameLabel.Text = "Name :";
            this.NameLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.TextBox3.Location = new Point(82, 58);
            this.TextBox3.Name = "TextBox3";
            this.TextBox3.Size = new Size(192, 22);
            this.TextBox3.TabIndex = 2;
            this.PathLabel.AutoEllipsis = true;
            this.PathLabel.BackColor = Color.Transparent;
            this.PathLabel.Location = new Point(10, 57);
            this.PathLabel.Name = "PathLabel";
            this.PathLabel.Size = new Size(66, 21);
            this.PathLabel.TabIndex = 37;
            this.PathLabel.Text = "Path :";
            this.PathLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.TextBox1.Location = new Point(82, 8);
            this.TextBox1.Name = "TextBox1";
            this.TextBox1.Size = new Size(270, 22);
            this.TextBox1.TabIndex = 1;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(370, 189);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = nameof(AddEdit);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SusiHotKeys";
            this.Load += new EventHandler(this.AddEdit_Load);
            this.FormClosed += new FormClosedEventHandler(this.AddEdit_FormClosed);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.StyleGroupBox.ResumeLayout(false);
            this.StyleGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
