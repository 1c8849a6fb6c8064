/*
 * Shows an AMTDataSet's announcement table in a grid: the source columns are read-only, the target
 * columns editable, and each row has a Select check box. TickedRows feeds both buttons. Rename
 * collects the distinct target names, hands that map to RenameAnnouncements and writes the results
 * back. Next asks the data set about each target location, then may open ConfigureMediaServer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.AMT.Data;
using Galdevia.ProVision.Common.CommonUI;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.AMT.UI
{
    /// <summary>
    /// The mapping step: the source announcements, each with the target extension, name, type and location it
    /// migrates to; ticked rows migrate. Rename changes the target names of the ticked rows, Next sets up the
    /// media servers of their target locations.
    /// </summary>
    public class MapDialog : Form
    {
        private readonly AMTDataSet mData;

        public MapDialog(AMTDataSet data)
        {
            InitializeComponent();
            mData = data;
            // Bound after InitializeComponent has turned AutoGenerateColumns off, so only the
            // designer's columns appear.
            m_dataGridView.DataSource = mData.Announcement;
        }

        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, AMTConfig.Instance.HelpPath, HelpNavigator.Topic,
                AMTConfig.Instance.HelpMainSection + "/" + AMTConfig.Instance.HelpSelectionTopic, AMTConfig.Instance.ToolName);
        }

        private IEnumerable<AMTDataSet.AnnouncementRow> TickedRows()
        {
            foreach (AMTDataSet.AnnouncementRow row in mData.Announcement.Rows)
            {
                // Select holds text; the check box column stores true.ToString() or
                // false.ToString(), so a ticked row matches the string.
                if (row.Select == true.ToString())
                    yield return row;
            }
        }

        private void m_buttonRename_Click(object sender, EventArgs e)
        {
            // Commits a check box or cell still in edit, so TickedRows sees the current values.
            m_dataGridView.EndEdit();
            Dictionary<string, string> names = new Dictionary<string, string>();
            foreach (AMTDataSet.AnnouncementRow row in TickedRows())
            {
                // Each key starts mapped to itself. Ticked rows that share a target name share one
                // entry, so they all receive the same new name.
                names[row.TargetAnnName] = row.TargetAnnName;
            }

            if (new RenameAnnouncements(mData, names).ShowDialog() == DialogResult.OK)
            {
                foreach (AMTDataSet.AnnouncementRow row in TickedRows())
                {
                    // Only ticked rows whose name is a key of the map are renamed.
                    if (names.ContainsKey(row.TargetAnnName))
                        row.TargetAnnName = names[row.TargetAnnName];
                }
            }
        }

        private void m_buttonNext_Click(object sender, EventArgs e)
        {
            m_dataGridView.EndEdit();
            foreach (AMTDataSet.AnnouncementRow row in TickedRows())
            {
                // Rows without a target location are skipped.
                if (!row.IsTargetAnnLocNull())
                    mData.GetAnnLocation(row.TargetAnnLoc);
            }
            // ConfigureMediaServer opens only when MediaServerConfiguration has rows after the
            // lookups above.
            if (mData.MediaServerConfiguration.Count > 0)
                new ConfigureMediaServer(mData).ShowDialog();
            // Closes with OK whatever ConfigureMediaServer returned, and also when it was not
            // shown.
            DialogResult = DialogResult.OK;
        }

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            // Runs the help on its own thread, so the click handler returns at once.
            new Thread(DisplayHelp).Start();
        }

        #region Designer Code
        private DataGridView m_dataGridView;
        private DataGridViewCheckBoxColumn m_colSelect;
        private Panel m_buttonPanel;
        private Button m_buttonRename;
        private Button m_buttonNext;
        private Button m_buttonCancel;
        private Button m_buttonHelp;

        /// <summary>
        /// The grid is added before the bottom panel. The panel therefore docks first, and the Fill
        /// grid takes the space that remains.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapDialog));
            m_dataGridView = new DataGridView();
            m_colSelect = new DataGridViewCheckBoxColumn();
            m_buttonPanel = new Panel();
            m_buttonRename = new Button();
            m_buttonNext = new Button();
            m_buttonCancel = new Button();
            m_buttonHelp = new Button();
            SuspendLayout();
            //
            // m_colSelect: the Select column holds the text of a bool
            //
            m_colSelect.DataPropertyName = "Select";
            m_colSelect.HeaderText = "Select";
            m_colSelect.TrueValue = true.ToString();
            m_colSelect.FalseValue = false.ToString();
            //
            // m_dataGridView
            //
            m_dataGridView.AllowUserToAddRows = false;
            m_dataGridView.AllowUserToDeleteRows = false;
            m_dataGridView.Columns.Add(m_colSelect);
            foreach (string column in new string[] { "SourceAnnExt", "SourceAnnName", "SourceAnnType", "SourceAnnLoc", "TargetAnnExt", "TargetAnnName", "TargetAnnType", "TargetAnnLoc" })
            {
                DataGridViewTextBoxColumn text = new DataGridViewTextBoxColumn();
                text.DataPropertyName = column;
                text.HeaderText = column;
                text.Name = "m_col" + column;
                text.ReadOnly = column.StartsWith("Source");
                m_dataGridView.Columns.Add(text);
            }
            m_dataGridView.AutoGenerateColumns = false;
            m_dataGridView.Dock = DockStyle.Fill;
            m_dataGridView.Name = "m_dataGridView";
            m_dataGridView.TabIndex = 0;
            //
            // m_buttonPanel
            //
            m_buttonPanel.Controls.Add(m_buttonRename);
            m_buttonPanel.Controls.Add(m_buttonNext);
            m_buttonPanel.Controls.Add(m_buttonCancel);
            m_buttonPanel.Controls.Add(m_buttonHelp);
            m_buttonPanel.Dock = DockStyle.Bottom;
            m_buttonPanel.Size = new System.Drawing.Size(760, 36);
            m_buttonRename.Location = new System.Drawing.Point(6, 6);
            m_buttonRename.Size = new System.Drawing.Size(120, 23);
            m_buttonRename.Text = "&Rename...";
            m_buttonRename.Click += m_buttonRename_Click;
            m_buttonNext.Location = new System.Drawing.Point(526, 6);
            m_buttonNext.Size = new System.Drawing.Size(68, 23);
            m_buttonNext.Text = "&Next";
            m_buttonNext.Click += m_buttonNext_Click;
            m_buttonCancel.DialogResult = DialogResult.Cancel;
            m_buttonCancel.Location = new System.Drawing.Point(604, 6);
            m_buttonCancel.Size = new System.Drawing.Size(68, 23);
            m_buttonCancel.Text = "&Cancel";
            m_buttonHelp.Location = new System.Drawing.Point(682, 6);
            m_buttonHelp.Size = new System.Drawing.Size(68, 23);
            m_buttonHelp.Text = "&Help";
            m_buttonHelp.Click += m_buttonHelp_Click;
            //
            // MapDialog
            //
            AcceptButton = m_buttonNext;
            CancelButton = m_buttonCancel;
            ClientSize = new System.Drawing.Size(760, 400);
            Controls.Add(m_dataGridView);
            Controls.Add(m_buttonPanel);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "MapDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Map Announcements";
            ResumeLayout(false);
        }
        #endregion
    }
}
