/*
 * Shows a fixed-size About dialog whose labels are filled, after the designer layout is built,
 * from the version, build, division and developer values in Susi.Collections.Config.About. OK
 * closes it, and Enter does the same through AcceptButton. The close handler then resets the
 * shared HotKey.Abouts flag and the SusiHotKeys.about reference that the rest of the program
 * reads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Susi.Utility.Lib;

namespace SusiHotKey
{
    /// <summary>
    /// About window: the program's name, version, build, division and developer. Only one is
    /// open at a time; closing it re-enables the main window's menus.
    /// </summary>
    public class About : Form
    {
        private IContainer components;
        private Panel panel1;
        private PictureBox LogoPictureBox;
        private PictureBox EmbCorePictureBox;
        internal Label NameLabel;
        internal Label VersionLabel;
        internal Label DivisionLabel;
        internal Label DeveloperLabel;
        internal Button OKButton;

        public About()
        {
            // InitializeComponent creates the labels, so it must run before their texts are set.
            this.InitializeComponent();
            this.NameLabel.Text = "SUSI Hotkey Manager";
            this.VersionLabel.Text = "Version " + Susi.Collections.Config.About.HotkeyManager.Version.ProgramVersion
                + "  Build " + Susi.Collections.Config.About.HotkeyManager.Version.ProgramBuild;
            this.DivisionLabel.Text = Susi.Collections.Config.About.Division;
            this.DeveloperLabel.Text = "Developer : " + Susi.Collections.Config.About.HotkeyManager.Developer;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void About_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Like AddEdit_FormClosed: clears the shared About state and re-enables the menus
            // that the About menu disabled.
            HotKey.Abouts = false;
            SusiHotKeys.about = null;
            // showhotkeys is null when that window isn't open, and the call is skipped then.
            if (SusiHotKeys.showhotkeys != null)
                SusiHotKeys.showhotkeys.ShowHideBtns(1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.LogoPictureBox = new PictureBox();
            this.EmbCorePictureBox = new PictureBox();
            this.NameLabel = new Label();
            this.VersionLabel = new Label();
            this.DivisionLabel = new Label();
            this.DeveloperLabel = new Label();
            this.OKButton = new Button();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.LogoPictureBox).BeginInit();
            ((ISupportInitialize)this.EmbCorePictureBox).BeginInit();
            this.SuspendLayout();
            this.panel1.BackColor = SystemColors.InactiveCaptionText;
            this.panel1.Controls.Add(this.LogoPictureBox);
            this.panel1.Controls.Add(this.EmbCorePictureBox);
            this.panel1.Controls.Add(this.NameLabel);
            this.panel1.Controls.Add(this.VersionLabel);
            this.panel1.Controls.Add(this.DivisionLabel);
            this.panel1.Controls.Add(this.DeveloperLabel);
            this.panel1.Controls.Add(this.OKButton);
            this.panel1.Location = new Point(3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(324, 162);
            this.panel1.TabIndex = 0;
            this.LogoPictureBox.BackColor = Color.Gray;
            this.LogoPictureBox.Image = Properties.Resources.Advantech_logo;
            this.LogoPictureBox.Location = new Point(10, 8);
            this.LogoPictureBox.Name = "LogoPictureBox";
            this.LogoPictureBox.Size = new Size(160, 33);
            this.LogoPictureBox.TabIndex = 0;
            this.LogoPictureBox.TabStop = false;
            this.EmbCorePictureBox.Image = Properties.Resources.EmbCore;
            this.EmbCorePictureBox.Location = new Point(248, 8);
            this.EmbCorePictureBox.Name = "EmbCorePictureBox";
            this.EmbCorePictureBox.Size = new Size(64, 64);
            this.EmbCorePictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            this.EmbCorePictureBox.TabIndex = 1;
            this.EmbCorePictureBox.TabStop = false;
            this.NameLabel.Font = new Font("Tahoma", 9.75f, FontStyle.Bold);
            this.NameLabel.Location = new Point(10, 50);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new Size(230, 20);
            this.NameLabel.TabIndex = 2;
            this.VersionLabel.Location = new Point(10, 74);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new Size(300, 18);
            this.VersionLabel.TabIndex = 3;
            this.DivisionLabel.Location = new Point(10, 94);
            this.DivisionLabel.Name = "DivisionLabel";
            this.DivisionLabel.Size = new Size(300, 18);
            this.DivisionLabel.TabIndex = 4;
            this.DeveloperLabel.Location = new Point(10, 114);
            this.DeveloperLabel.Name = "DeveloperLabel";
            this.DeveloperLabel.Size = new Size(230, 18);
            this.DeveloperLabel.TabIndex = 5;
            this.OKButton.Location = new Point(241, 130);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(71, 23);
            this.OKButton.TabIndex = 6;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(330, 169);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = Properties.Resources.Icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = nameof(About);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "About";
            this.FormClosed += new FormClosedEventHandler(this.About_FormClosed);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)this.LogoPictureBox).EndInit();
            ((ISupportInitialize)this.EmbCorePictureBox).EndInit();
            this.ResumeLayout(false);
        }
    }
}
