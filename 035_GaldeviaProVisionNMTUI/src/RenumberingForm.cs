/*
 * Shows a dialog for choosing how extensions are renumbered: either by prefixes set per extension
 * length, or by a mapping file. The caller passes a dictionary keyed by extension length, a
 * mapping file path and the starting mode. The load handler fills the grid from that dictionary
 * and shows the radio buttons and file controls only when the license check in the constructor
 * passed. On OK, edited prefixes are written into the caller's own dictionary object, and the mode
 * and path are exposed through IsMappingPrefix and MappingFile.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Threading;
using System.IO;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.NMT.Data;
using System.Drawing;
using PVNValidation;

namespace Galdevia.ProVision.NMT.UI
{    
    public class RenumberingForm : Form
    {
        private Dictionary<int, string> m_dictionaryPrefixes;
        private bool m_bIsMappingPrefix = true;
        private string m_sMappingFile;
        /// <summary>
        /// True when the license check passes; decides whether the mapping-file choice is offered
        /// at all.
        /// </summary>
        private bool m_bMappingFile;

        private System.ComponentModel.IContainer components;
        private Panel mStandardButtonPanel;
        protected Button m_buttonOK;
        protected Button m_buttonCancel;
        protected Button m_buttonHelp;
        private Label m_labelPrefix;
        private DataGridView m_dataGridViewPrefix;
        private DataGridViewTextBoxColumn m_columnExtensionLenght;
        private DataGridViewTextBoxColumn m_columnPrefix;
        private RadioButton m_rbPrefix;
        private RadioButton m_rbMapping;
        protected Button m_buttonEdit;
        protected Button m_buttonBrowse;
        private Panel mBrowsePanel;
        private TextBox m_tbMappingFile;

        /// <summary>
        /// Constructor
        /// </summary>
        public RenumberingForm( Dictionary<int, string> dictionaryPrefixes, string sMappingFile, bool bIsMappingPrefix)
        {
            InitializeComponent();

            m_dictionaryPrefixes = dictionaryPrefixes;
            m_sMappingFile = sMappingFile;
            m_bIsMappingPrefix = bIsMappingPrefix;
            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            LicenseClass pvnLicense = new LicenseClass();
            // Without this license only the label and prefix grid are shown, and the mode and path
            // handed back stay as passed in.
            m_bMappingFile = pvnLicense.IsLicensed("NMT All Sets");
        }

        public bool IsMappingPrefix
        {
            get { return m_bIsMappingPrefix; }
        }

        public string MappingFile
        {
            get { return m_sMappingFile; }
        }

        /// <summary>
        /// Displays the help file
        /// </summary>
        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, NMTConfig.Instance.HelpPath, HelpNavigator.Topic,
                NMTConfig.Instance.HelpMainSection + "/Assigning_models_to_stations.htm", NMTConfig.Instance.ToolName);
        }

        private void EnableMappingControls()
        {
            // The two modes are exclusive: prefix mode enables only the grid, mapping mode only
            // the file box and its buttons.
            m_tbMappingFile.Enabled = !m_rbPrefix.Checked;
            m_buttonBrowse.Enabled = !m_rbPrefix.Checked;
            m_buttonEdit.Enabled = !m_rbPrefix.Checked;
            m_dataGridViewPrefix.Enabled = m_rbPrefix.Checked;
        }

        private void RenumberingForm_Load(object sender, EventArgs e)
        {
            // Add the prefix values to the dataGridView
            if ( m_dictionaryPrefixes != null )
            {
                foreach ( KeyValuePair<int,string> item in m_dictionaryPrefixes )
                {
                    // Keys are shown as text in the read-only first column and parsed back to int
                    // on OK, so each grid row maps to one existing key.
                    m_dataGridViewPrefix.Rows.Add( new object[] {item.Key.ToString(), item.Value} );
                }
            }

            // The radio buttons share one container and so uncheck each other; changing m_rbPrefix
            // also raises CheckedChanged, which re-applies the enabling rule.
            m_rbPrefix.Checked = m_bIsMappingPrefix;
            m_rbMapping.Checked = !m_bIsMappingPrefix;

            m_labelPrefix.Visible = !m_bMappingFile;
            m_rbPrefix.Visible = m_bMappingFile;
            m_rbMapping.Visible = m_bMappingFile;
            m_tbMappingFile.Visible = m_bMappingFile;
            m_buttonBrowse.Visible = m_bMappingFile;
            m_buttonEdit.Visible = m_bMappingFile;

            if ( m_bMappingFile )
            {
                EnableMappingControls();

                if (!String.IsNullOrEmpty(m_sMappingFile))
                {
                    m_tbMappingFile.Text = m_sMappingFile;
                }
            }
        }

        private void m_buttonOK_Click( object sender, EventArgs e )
        {
            foreach ( DataGridViewRow row in m_dataGridViewPrefix.Rows )
            {
                // Use the length of the extension for the key and add the value beside it
                m_dictionaryPrefixes[int.Parse(row.Cells[0].Value.ToString())] = (row.Cells[1].Value == null) ? "" : row.Cells[1].Value.ToString();
            }

            // Unlicensed, the mode and path keep their constructor values.
            if ( m_bMappingFile )
            {
                m_bIsMappingPrefix = m_rbPrefix.Checked;
                m_sMappingFile = m_tbMappingFile.Text;                
            }

            // Setting DialogResult closes the modal dialog after the values above are stored.
            DialogResult = DialogResult.OK;
        }

        private void m_rbPrefix_CheckedChanged(object sender, EventArgs e)
        {
            EnableMappingControls();
        }

        private void m_buttonBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();

            fileDialog.Filter = "CSV files (*.csv)|*.csv|Text files (*.txt)|*.txt|All files (*.*)|*.*";   
            fileDialog.FilterIndex = 1;
            fileDialog.RestoreDirectory = true;
            // Opens the dialog on the path already typed, if any.
            fileDialog.FileName =  m_tbMappingFile.Text;

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                m_tbMappingFile.Text = fileDialog.FileName;
            }                         
        }

        private void m_buttonEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from these path and file calls, such as from a malformed path,
                // falls to the catch and is reported as an invalid file name.
                string sDirectory = System.IO.Path.GetDirectoryName( m_tbMappingFile.Text );
                if (!Directory.Exists(sDirectory))
                {
                    WindowHelper.DisplayError("The directory \"{0}\" does not exist.", sDirectory);
                    return;
                }

                // An empty file is created when the path does not exist yet, so the editor always
                // opens an existing file.
                if ( !File.Exists( m_tbMappingFile.Text ) )
                {
                    using (StreamWriter sr = File.CreateText(m_tbMappingFile.Text))
                    {
                        sr.Close();
                    }
                }
            }
            catch
            {
                WindowHelper.DisplayError("\"{0}\" is not a valid file name.", m_tbMappingFile.Text);
                return;
            }

            WindowHelper.OpenFileInDefaultEditor( m_tbMappingFile.Text );
        }

        /// <summary>
        /// Displays help on a separate thread
        /// </summary>
        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            // The thread is not joined, so the dialog stays responsive while help opens.
            Thread t;
            t = new Thread(new ThreadStart(DisplayHelp));
            t.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The button panel is anchored only to the bottom, so on resize it keeps its distance from
        /// the bottom edge and moves horizontally in proportion to the width, staying roughly
        /// centered.
        /// </summary>
        private void InitializeComponent()
        {
            this.mStandardButtonPanel = new Panel();
            this.m_buttonOK = new Button();
            this.m_buttonCancel = new Button();
            this.m_buttonHelp = new Button();
            this.m_labelPrefix = new Label();
            this.m_dataGridViewPrefix = new DataGridView();
            this.m_columnExtensionLenght = new DataGridViewTextBoxColumn();
            this.m_columnPrefix = new DataGridViewTextBoxColumn();
            this.m_rbPrefix = new RadioButton();
            this.m_rbMapping = new RadioButton();
            this.m_buttonEdit = new Button();
            this.m_buttonBrowse = new Button();
            this.mBrowsePanel = new Panel();
            this.m_tbMappingFile = new TextBox();
            this.mStandardButtonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewPrefix)).BeginInit();
            this.mBrowsePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mStandardButtonPanel
            // 
            this.mStandardButtonPanel.Anchor = AnchorStyles.Bottom;
            this.mStandardButtonPanel.Controls.Add(this.m_buttonOK);
            this.mStandardButtonPanel.Controls.Add(this.m_buttonCancel);
            this.mStandardButtonPanel.Controls.Add(this.m_buttonHelp);
            this.mStandardButtonPanel.Location = new Point(106, 266);
            this.mStandardButtonPanel.Margin = new Padding(3, 2, 3, 2);
            this.mStandardButtonPanel.Name = "mStandardButtonPanel";
            this.mStandardButtonPanel.Size = new Size(306, 39);
            this.mStandardButtonPanel.TabIndex = 6;
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_buttonOK.DialogResult = DialogResult.OK;
            this.m_buttonOK.Location = new Point(23, 7);
            this.m_buttonOK.Margin = new Padding(3, 2, 3, 2);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new Size(91, 28);
            this.m_buttonOK.TabIndex = 0;
            this.m_buttonOK.Text = "&OK";
            this.m_buttonOK.Click += new EventHandler(this.m_buttonOK_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_buttonCancel.DialogResult = DialogResult.Cancel;
            this.m_buttonCancel.Location = new Point(119, 7);
            this.m_buttonCancel.Margin = new Padding(3, 2, 3, 2);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new Size(91, 28);
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "&Cancel";
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_buttonHelp.Location = new Point(215, 7);
            this.m_buttonHelp.Margin = new Padding(3, 2, 3, 2);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new Size(91, 28);
            this.m_buttonHelp.TabIndex = 2;
            this.m_buttonHelp.Text = "&Help";
            this.m_buttonHelp.Click += new EventHandler(this.m_buttonHelp_Click);
            // 
            // m_labelPrefix
            // 
            this.m_labelPrefix.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_labelPrefix.AutoSize = true;
            this.m_labelPrefix.Location = new Point(12, 9);
            this.m_labelPrefix.Name = "m_labelPrefix";
            this.m_labelPrefix.Size = new Size(414, 17);
            this.m_labelPrefix.TabIndex = 0;
            this.m_labelPrefix.Text = "Set prefixes based on Extension length to renumber accordingly.";
            this.m_labelPrefix.Visible = false;
            // 
            // m_dataGridViewPrefix
            // 
            this.m_dataGridViewPrefix.AllowUserToAddRows = false;
            this.m_dataGridViewPrefix.AllowUserToDeleteRows = false;
            this.m_dataGridViewPrefix.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_dataGridViewPrefix.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewPrefix.Columns.AddRange(new DataGridViewColumn[] {
                this.m_columnExtensionLenght,
                this.m_columnPrefix});
            this.m_dataGridViewPrefix.Location = new Point(15, 29);
            this.m_dataGridViewPrefix.Name = "m_dataGridViewPrefix";
            this.m_dataGridViewPrefix.RowTemplate.Height = 24;
            this.m_dataGridViewPrefix.Size = new Size(498, 166);
            this.m_dataGridViewPrefix.TabIndex = 2;
            // 
            // m_columnExtensionLenght
            // 
            this.m_columnExtensionLenght.HeaderText = "Extension Length";
            this.m_columnExtensionLenght.Name = "m_columnExtensionLenght";
            this.m_columnExtensionLenght.ReadOnly = true;
            this.m_columnExtensionLenght.Width = 200;
            // 
            // m_columnPrefix
            // 
            this.m_columnPrefix.HeaderText = "Prefix";
            this.m_columnPrefix.Name = "m_columnPrefix";
            this.m_columnPrefix.Width = 215;
            // 
            // m_rbPrefix
            // 
            this.m_rbPrefix.AutoSize = true;
            this.m_rbPrefix.Location = new Point(15, 5);
            this.m_rbPrefix.Name = "m_rbPrefix";
            this.m_rbPrefix.Size = new Size(435, 21);
            this.m_rbPrefix.TabIndex = 1;
            this.m_rbPrefix.TabStop = true;
            this.m_rbPrefix.Text = "Set prefixes based on Extension length to renumber accordingly.";
            this.m_rbPrefix.UseVisualStyleBackColor = true;
            this.m_rbPrefix.CheckedChanged += new EventHandler(this.m_rbPrefix_CheckedChanged);
            // 
            // m_rbMapping
            // 
            this.m_rbMapping.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_rbMapping.AutoSize = true;
            this.m_rbMapping.Location = new Point(8, 201);
            this.m_rbMapping.Name = "m_rbMapping";
            this.m_rbMapping.Size = new Size(109, 21);
            this.m_rbMapping.TabIndex = 3;
            this.m_rbMapping.TabStop = true;
            this.m_rbMapping.Text = "Mapping File";
            this.m_rbMapping.UseVisualStyleBackColor = true;
            // 
            // m_buttonEdit
            // 
            this.m_buttonEdit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_buttonEdit.Location = new Point(90, 7);
            this.m_buttonEdit.Margin = new Padding(3, 2, 3, 2);
            this.m_buttonEdit.Name = "m_buttonEdit";
            this.m_buttonEdit.Size = new Size(81, 30);
            this.m_buttonEdit.TabIndex = 1;
            this.m_buttonEdit.Text = "&Edit...";
            this.m_buttonEdit.Click += new EventHandler(this.m_buttonEdit_Click);
            // 
            // m_buttonBrowse
            // 
            this.m_buttonBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.m_buttonBrowse.Location = new Point(3, 7);
            this.m_buttonBrowse.Margin = new Padding(3, 2, 3, 2);
            this.m_buttonBrowse.Name = "m_buttonBrowse";
            this.m_buttonBrowse.Size = new Size(81, 30);
            this.m_buttonBrowse.TabIndex = 0;
            this.m_buttonBrowse.Text = "&Browse...";
            this.m_buttonBrowse.Click += new EventHandler(this.m_buttonBrowse_Click);
            // 
            // mBrowsePanel
            // 
            this.mBrowsePanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.mBrowsePanel.Controls.Add(this.m_buttonEdit);
            this.mBrowsePanel.Controls.Add(this.m_buttonBrowse);
            this.mBrowsePanel.Location = new Point(345, 217);
            this.mBrowsePanel.Margin = new Padding(3, 2, 3, 2);
            this.mBrowsePanel.Name = "mBrowsePanel";
            this.mBrowsePanel.Size = new Size(183, 45);
            this.mBrowsePanel.TabIndex = 5;
            // 
            // m_tbMappingFile
            // 
            this.m_tbMappingFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_tbMappingFile.Location = new Point(8, 228);
            this.m_tbMappingFile.Name = "m_tbMappingFile";
            this.m_tbMappingFile.Size = new Size(331, 22);
            this.m_tbMappingFile.TabIndex = 4;
            // 
            // RenumberingForm
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(525, 307);
            this.Controls.Add(this.m_tbMappingFile);
            this.Controls.Add(this.mBrowsePanel);
            this.Controls.Add(this.m_rbMapping);
            this.Controls.Add(this.m_rbPrefix);
            this.Controls.Add(this.m_dataGridViewPrefix);
            this.Controls.Add(this.m_labelPrefix);
            this.Controls.Add(this.mStandardButtonPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(543, 354);
            this.Name = "RenumberingForm";
            this.Text = "Renumber Extensions";
            this.Load += new EventHandler(this.RenumberingForm_Load);
            this.mStandardButtonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewPrefix)).EndInit();
            this.mBrowsePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
