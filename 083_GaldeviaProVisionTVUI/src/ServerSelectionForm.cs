/*
 * Builds one row of switch name and server box for each switch of the dataset whose platform
 * starts with "$" or "#", and keeps the boxes by switch name. SwitchPlatforms then hands back the
 * text of each box. OK closes the dialog only when every box holds a server; Cancel closes it at
 * once through the form's CancelButton.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.TV.Data;

namespace Galdevia.ProVision.TV.UI
{
    /// <summary>
    /// Asks for the server of each switch whose platform runs on one of several: a platform "$"
    /// lists them after the "$", comma-separated; one "#" lists none, and the server is typed.
    /// </summary>
    public class ServerSelectionForm : Form
    {
        private readonly Dictionary<string, ComboBox> mServers = new Dictionary<string, ComboBox>();
        private Label mLabel;
        private TableLayoutPanel mServerTable;
        private Button mOKButton;
        private Button mCancelButton;

        public ServerSelectionForm(TVDataset tvDataset)
        {
            InitializeComponent();
            foreach (TVTables.SwitchRow switchRow in tvDataset.TVTables.Switch)
            {
                if (switchRow.Platform.StartsWith("$") || switchRow.Platform.StartsWith("#"))
                {
                    ComboBox servers = new ComboBox();
                    // A "$" list is pick-only, while a "#" box can be typed in. For a lone "#" the
                    // list is empty, because RemoveEmptyEntries drops the empty text after it;
                    // "$srvA,srvB" offers srvA and srvB.
                    servers.DropDownStyle = switchRow.Platform.StartsWith("$") ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
                    servers.Items.AddRange(switchRow.Platform.Substring(1).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                    servers.Width = 200;
                    mServerTable.Controls.Add(new Label { Text = switchRow.Name, AutoSize = true, Anchor = AnchorStyles.Left });
                    mServerTable.Controls.Add(servers);
                    // Dictionary.Add throws on a switch name already added.
                    mServers.Add(switchRow.Name, servers);
                }
            }
        }

        /// <summary>
        /// The server chosen for each switch, by switch name.
        /// </summary>
        public Dictionary<string, string> SwitchPlatforms
        {
            get
            {
                Dictionary<string, string> platforms = new Dictionary<string, string>();
                foreach (KeyValuePair<string, ComboBox> server in mServers)
                {
                    platforms.Add(server.Key, server.Value.Text);
                }
                return platforms;
            }
        }

        private void mOKButton_Click(object sender, EventArgs e)
        {
            foreach (ComboBox server in mServers.Values)
            {
                // One empty box keeps the dialog open; DialogResult is set only once every box is
                // filled.
                if (server.Text.Length == 0)
                {
                    WindowHelper.DisplayError("Please choose the server of each switch.");
                    return;
                }
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.mLabel = new Label();
            this.mServerTable = new TableLayoutPanel();
            this.mOKButton = new Button();
            this.mCancelButton = new Button();
            this.SuspendLayout();
            // 
            // mLabel
            // 
            this.mLabel.Dock = DockStyle.Top;
            this.mLabel.Name = "mLabel";
            this.mLabel.Size = new Size(360, 30);
            this.mLabel.Text = "These switches run on one of several servers. Please choose each one's server.";
            // 
            // mServerTable
            // 
            this.mServerTable.AutoScroll = true;
            this.mServerTable.ColumnCount = 2;
            this.mServerTable.Dock = DockStyle.Fill;
            this.mServerTable.Name = "mServerTable";
            this.mServerTable.Padding = new Padding(5, 0, 5, 35);
            // 
            // mOKButton
            // 
            this.mOKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.mOKButton.Location = new Point(200, 170);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new Size(75, 23);
            this.mOKButton.Text = "&OK";
            this.mOKButton.Click += new EventHandler(this.mOKButton_Click);
            // 
            // mCancelButton
            // 
            this.mCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.mCancelButton.DialogResult = DialogResult.Cancel;
            this.mCancelButton.Location = new Point(281, 170);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new Size(75, 23);
            this.mCancelButton.Text = "&Cancel";
            // 
            // ServerSelectionForm
            // 
            this.AcceptButton = this.mOKButton;
            this.CancelButton = this.mCancelButton;
            this.ClientSize = new Size(368, 200);
            this.Controls.Add(this.mOKButton);
            this.Controls.Add(this.mCancelButton);
            this.Controls.Add(this.mServerTable);
            this.Controls.Add(this.mLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServerSelectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Server Selection";
            this.ResumeLayout(false);
        }
    }
}
