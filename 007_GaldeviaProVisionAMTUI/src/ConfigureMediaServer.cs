/*
 * Shows each media server row of the shared AMTDataSet in a grid so the user can fill in its
 * content group name and content namespace UUID, and checks those entries before closing. On Load
 * the grid is bound, through a binding source, to the default view of the MediaServerConfiguration
 * table, so cell edits go into that table rather than into a copy. Rows cannot be added or
 * deleted, and the media server column is read-only. Clicking OK closes the dialog with
 * DialogResult.OK only when no row has an empty group name or UUID; otherwise it lists the gaps
 * and stays open.
 */
#region Using Directives

using System;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.AMT.Data;
using System.Collections.Generic;
using Galdevia.ProVision.Common.CommonDiagramData;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using Form = System.Windows.Forms.Form;
#endregion

namespace Galdevia.ProVision.AMT.UI
{
    /// <summary>
    /// The Configure Media Server dialog box
    /// </summary>
    public class ConfigureMediaServer : Form
    {
        #region private member variables

        /// <summary>
        /// The amt data set.
        /// </summary>
        protected AMTDataSet mData;

        /// <summary>
        /// The dataview.
        /// </summary>
        private DataView m_dvMediaServerConfig;
        private IContainer components;
        private Panel mStandardButtonPanel;
        protected Button m_buttonOK;
        protected Button m_buttonCancel;
        protected Button m_buttonHelp;
        private Label m_labelConfigureAMS;
        private DataGridView m_dataGridViewAMS;
        private BindingSource mSetBindingSource;
        /// <summary>
        /// Links the grid to the table view; the designer gives it only the table type as a schema,
        /// and Load replaces that with the live view.
        /// </summary>
        private BindingSource mediaServerConfigurationDataTableBindingSource;
        private DataGridViewTextBoxColumn m_colMediaServer;
        private DataGridViewTextBoxColumn m_colContentGrpName;
        private DataGridViewTextBoxColumn m_colContentNamespaceUUID;

        #endregion

        #region Constructor

        /// <summary>
        /// The Media Server Configuration Dialog Box
        /// </summary>
        /// <param name="data">The amt data set.</param>
        public ConfigureMediaServer(AMTDataSet data)
        {
            InitializeComponent();
            mData = data; 
            // With Cancel hidden, the OK check or closing the window are the only ways out of the
            // dialog.
            m_buttonCancel.Visible = false;
            // Set after InitializeComponent, so this icon replaces the resource icon loaded there.
            Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Displays the help pop-up.
        /// </summary>
        private void DisplayHelp()
        {

            // The topic is the configured main help section followed by "/Configure_AMS.htm",
            // shown with no owner window.
            WindowHelper.DisplayHelpFile(null,
                                         AMTConfig.Instance.HelpPath,
                                         HelpNavigator.Topic,
                                         AMTConfig.Instance.HelpMainSection + "/Configure_AMS.htm",
                                         AMTConfig.Instance.ToolName);

        }

        /// <summary>
        /// When the Dialog Box loads, it binds the grid to the Media Server Configuration
        /// </summary>
        /// <param name="sender">The Dialog Box</param>
        /// <param name="e">The Load Event Arguments</param>
        private void ConfigureMediaServer_Load(object sender, EventArgs e)
        {
            // Must run before the grid is rebound, since the binding source reads this view.
            m_dvMediaServerConfig = mData.MediaServerConfiguration.DefaultView;
            mediaServerConfigurationDataTableBindingSource.DataSource = m_dvMediaServerConfig;
            // Mono fills the cells of a grid already shown only when the grid is bound again.
            m_dataGridViewAMS.DataSource = null;
            m_dataGridViewAMS.DataSource = mediaServerConfigurationDataTableBindingSource;
        }

        private void m_buttonOK_Click(object sender, EventArgs e)
        {
            List<string> msgs = new List<string>();

            int i = 0;
            foreach (DataGridViewRow r in m_dataGridViewAMS.Rows)
            {
                i = i + 1;

                // Cell indexes follow the AddRange order: 0 is the media server, 1 the group name,
                // 2 the UUID, so reordering columns breaks this check. A DBNull cell gives an
                // empty string from ToString and counts as missing.
                if (String.IsNullOrEmpty(r.Cells[1].Value.ToString()))
                {
                    msgs.Add("Content Group Name is empty for Media Server " + r.Cells[0].Value.ToString());
                }

                if (String.IsNullOrEmpty(r.Cells[2].Value.ToString()))
                {
                    msgs.Add("Content Namespace UUID is empty for Media Server " + r.Cells[0].Value.ToString());
                }

            }

            if (msgs.Count > 0)
            {
                // For two problems A and B the dialog text is the header, two blank lines, then A
                // and B on their own lines.
                string strMsgList = "\n";
                foreach (string s in msgs)
                {
                    strMsgList = strMsgList + "\n";
                    strMsgList = strMsgList + s;
                }

                if (MessageBox.Show("Some information/s are missing..." + "\n" + strMsgList, "Error",MessageBoxButtons.OK, MessageBoxIcon.Warning) == DialogResult.OK)
                {
                    // The OK button has no DialogResult of its own, and None keeps the dialog open
                    // so the listed cells can be filled.
                    DialogResult = DialogResult.None;
                }
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
           

        }

        /// <summary>
        /// Displays the help window when clicked
        /// </summary>
        /// <param name="sender">The Help Button</param>
        /// <param name="e">The Help Button Event Arguments</param>
        private void m_buttonHelp_Click(object sender, System.EventArgs e)
        {
            //Brings up the Information window
            System.Threading.Thread helpThread = new System.Threading.Thread(DisplayHelp);
            // DisplayHelp runs on its own thread, so this handler returns without waiting for it.
            helpThread.Start();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The container owns the binding source created with it in InitializeComponent.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support. Do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigureMediaServer));
            mStandardButtonPanel = new System.Windows.Forms.Panel();
            m_buttonOK = new System.Windows.Forms.Button();
            m_buttonCancel = new System.Windows.Forms.Button();
            m_buttonHelp = new System.Windows.Forms.Button();
            m_labelConfigureAMS = new System.Windows.Forms.Label();
            m_dataGridViewAMS = new System.Windows.Forms.DataGridView();
            mediaServerConfigurationDataTableBindingSource = new System.Windows.Forms.BindingSource(components);
            m_colMediaServer = new DataGridViewTextBoxColumn();
            m_colContentGrpName = new DataGridViewTextBoxColumn();
            m_colContentNamespaceUUID = new DataGridViewTextBoxColumn();
            mStandardButtonPanel.SuspendLayout();
            ((ISupportInitialize)m_dataGridViewAMS).BeginInit();
            ((ISupportInitialize)mediaServerConfigurationDataTableBindingSource).BeginInit();
            SuspendLayout();
            // 
            // mStandardButtonPanel
            // 
            mStandardButtonPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            mStandardButtonPanel.Controls.Add(m_buttonOK);
            mStandardButtonPanel.Controls.Add(m_buttonCancel);
            mStandardButtonPanel.Controls.Add(m_buttonHelp);
            mStandardButtonPanel.Location = new System.Drawing.Point(120, 216);
            mStandardButtonPanel.Margin = new System.Windows.Forms.Padding(2);
            mStandardButtonPanel.Name = "mStandardButtonPanel";
            mStandardButtonPanel.Size = new System.Drawing.Size(230, 32);
            mStandardButtonPanel.TabIndex = 6;
            // 
            // m_buttonOK
            // 
            m_buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            m_buttonOK.Location = new System.Drawing.Point(17, 6);
            m_buttonOK.Margin = new System.Windows.Forms.Padding(2);
            m_buttonOK.Name = "m_buttonOK";
            m_buttonOK.Size = new System.Drawing.Size(68, 23);
            m_buttonOK.TabIndex = 0;
            m_buttonOK.Text = "&OK";
            m_buttonOK.Click += new System.EventHandler(m_buttonOK_Click);
            // 
            // m_buttonCancel
            // 
            m_buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_buttonCancel.Location = new System.Drawing.Point(89, 6);
            m_buttonCancel.Margin = new System.Windows.Forms.Padding(2);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.Size = new System.Drawing.Size(68, 23);
            m_buttonCancel.TabIndex = 1;
            m_buttonCancel.Text = "&Cancel";
            // 
            // m_buttonHelp
            // 
            m_buttonHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            m_buttonHelp.Location = new System.Drawing.Point(161, 6);
            m_buttonHelp.Margin = new System.Windows.Forms.Padding(2);
            m_buttonHelp.Name = "m_buttonHelp";
            m_buttonHelp.Size = new System.Drawing.Size(68, 23);
            m_buttonHelp.TabIndex = 2;
            m_buttonHelp.Text = "&Help";
            m_buttonHelp.Click += new System.EventHandler(m_buttonHelp_Click);
            // 
            // m_labelConfigureAMS
            // 
            m_labelConfigureAMS.AutoSize = true;
            m_labelConfigureAMS.Dock = System.Windows.Forms.DockStyle.Top;
            m_labelConfigureAMS.Location = new System.Drawing.Point(0, 0);
            m_labelConfigureAMS.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            m_labelConfigureAMS.Name = "m_labelConfigureAMS";
            m_labelConfigureAMS.Size = new System.Drawing.Size(134, 13);
            m_labelConfigureAMS.TabIndex = 0;
            m_labelConfigureAMS.Text = "Enter Media Server details.";
            m_labelConfigureAMS.Visible = false;
            // 
            // m_dataGridViewAMS
            // 
            m_dataGridViewAMS.AllowUserToAddRows = false;
            m_dataGridViewAMS.AllowUserToDeleteRows = false;
            m_dataGridViewAMS.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_dataGridViewAMS.AutoGenerateColumns = false;
            m_dataGridViewAMS.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            m_dataGridViewAMS.Columns.AddRange(new DataGridViewColumn[] { m_colMediaServer, m_colContentGrpName, m_colContentNamespaceUUID });
            m_dataGridViewAMS.DataSource = mediaServerConfigurationDataTableBindingSource;
            m_dataGridViewAMS.Location = new System.Drawing.Point(11, 24);
            m_dataGridViewAMS.Margin = new System.Windows.Forms.Padding(2);
            m_dataGridViewAMS.Name = "m_dataGridViewAMS";
            m_dataGridViewAMS.RowTemplate.Height = 24;
            m_dataGridViewAMS.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            m_dataGridViewAMS.Size = new System.Drawing.Size(453, 178);
            m_dataGridViewAMS.TabIndex = 2;
            // 
            // mediaServerConfigurationDataTableBindingSource
            // 
            mediaServerConfigurationDataTableBindingSource.DataSource = typeof(AMTDataSet.MediaServerConfigurationDataTable);
            // 
            // MediaServer
            // 
            m_colMediaServer.DataPropertyName = "MediaServer";
            m_colMediaServer.HeaderText = "Media Server";
            m_colMediaServer.Name = "m_colMediaServer";
            m_colMediaServer.ReadOnly = true;
            // 
            // ContentGrpName
            // 
            m_colContentGrpName.DataPropertyName = "ContentGrpName";
            m_colContentGrpName.HeaderText = "Content Group Name";
            m_colContentGrpName.Name = "m_colContentGrpName";
            m_colContentGrpName.Width = 200;
            // 
            // ContentNamespaceUUID
            // 
            m_colContentNamespaceUUID.DataPropertyName = "ContentNamespaceUUID";
            m_colContentNamespaceUUID.HeaderText = "Content Namespace UUID";
            m_colContentNamespaceUUID.Name = "m_colContentNamespaceUUID";
            m_colContentNamespaceUUID.Width = 200;
            
            // 
            // ConfigureMediaServer
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(474, 256);
            Controls.Add(m_dataGridViewAMS);
            Controls.Add(m_labelConfigureAMS);
            Controls.Add(mStandardButtonPanel);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Margin = new System.Windows.Forms.Padding(2);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(411, 295);
            Name = "ConfigureMediaServer";
            Text = "Announcement Migration tool";
            Load += new System.EventHandler(ConfigureMediaServer_Load);
            mStandardButtonPanel.ResumeLayout(false);
            ((ISupportInitialize)m_dataGridViewAMS).EndInit();
            ((ISupportInitialize)mediaServerConfigurationDataTableBindingSource).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }




        #endregion
    }
}
