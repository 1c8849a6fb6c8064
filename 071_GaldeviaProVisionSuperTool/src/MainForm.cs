/*
 * Loads a users export file into a Config and lists its profile types and tables in two checkbox
 * grids bound through BindingSources. Every profile type starts ticked and every table unticked,
 * and each Remove button is enabled only while at least one row of its grid is ticked. Each remove
 * handler asks Config to fill a SuperDataSet, shows it in a confirmation dialog, and on OK saves a
 * new SUPeR_ XML file in the folder of the loaded file. Both remove handlers rely on m_config and
 * m_sFile, which are set by Load, so a load must succeed first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SuperTool.Model;

namespace Galdevia.ProVision.SuperTool
{
    public partial class MainForm : Form
    {
        private enum TableDS
        {
            DTLocalizedNames,
            DTContactList,
            DTAddress,
            DTContact
        };
        /// <summary>
        /// Passed to both confirmation dialogs and used for the help file path, section, topic and
        /// tool name.
        /// </summary>
        private AppConfig m_appConfig = new AppConfig();
        /// <summary>
        /// Replaced on each Load click before parsing; the remove handlers read the users, types
        /// and tables from it.
        /// </summary>
        private Config m_config;
        /// <summary>
        /// Path of the last file loaded without error; output files are written to its directory.
        /// </summary>
        private string m_sFile;

        public MainForm()
        {
            InitializeComponent();
        }

        private void m_textBoxFile_TextChanged(object sender, EventArgs e)
        {
            // Setting the text from the Browse dialog also raises this event, so Load follows
            // whether the chosen path exists.
            m_buttonLoad.Enabled = File.Exists(m_textBoxFile.Text);
        }

        private void m_buttonBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            bool b_success = false;

            // Path.GetDirectoryName throws on malformed paths; the empty catch then leaves
            // b_success false so the fallback folder is used.
            if (!string.IsNullOrEmpty(m_textBoxFile.Text))
            {
                try
                {
                    dlg.InitialDirectory = Path.GetDirectoryName(m_textBoxFile.Text);
                    b_success = true;
                }
                catch { }
            }

            if (!b_success)
            {
                // Descends step by step: Documents, then Documents\Galdevia if it exists, then
                // ProVision inside whichever folder was reached. So with no Galdevia folder,
                // Documents\ProVision can still be chosen.
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                if (Directory.Exists(Path.Combine(dlg.InitialDirectory, "Galdevia")))
                {
                    dlg.InitialDirectory = Path.Combine(dlg.InitialDirectory, "Galdevia");
                }

                if (Directory.Exists(Path.Combine(dlg.InitialDirectory, "ProVision")))
                {
                    dlg.InitialDirectory = Path.Combine(dlg.InitialDirectory, "ProVision");
                }
            }
            dlg.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            dlg.FilterIndex = 1;
            // Restores the process current directory after the dialog closes.
            dlg.RestoreDirectory = true;
            dlg.FileName = m_textBoxFile.Text;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                m_textBoxFile.Text = dlg.FileName;
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {

        }

        private void m_buttonLoad_Click(object sender, EventArgs e)
        {
            // Resets both grids and all three action controls first, so a failed load leaves
            // nothing removable from an earlier file.
            m_bindingSourceTypes.Clear();
            m_bindingSourceTables.Clear();
            m_groupBoxTypes.Enabled = m_dataGridViewTypes.Enabled = false;
            m_buttonRemove.Enabled = false;
            m_buttonRemoveTableRec.Enabled = false;

            try
            {
                string[] lines = File.ReadAllLines(m_textBoxFile.Text);

                m_config = new Config();

                m_config.Load(lines);

                List<string> types = m_config.Types;
                foreach (string type in types)
                {
                    // Types are added with Selected true, so Remove is usable at once; tables
                    // below start unticked.
                    m_bindingSourceTypes.Add(new ProfileType(type, true));
                }

                foreach (string tab in m_config.Tables)
                {
                    m_bindingSourceTables.Add(new Tables(tab, false));
                }

                // The tables grid is enabled even when no profile types were found; its Remove
                // button waits for a tick.
                m_groupBoxTables.Enabled = m_dataGridViewTables.Enabled = true;
                m_buttonRemoveTableRec.Enabled = false;
                m_sFile = m_textBoxFile.Text;

                if (types.Count > 0)
                {
                    m_groupBoxTypes.Enabled = m_dataGridViewTypes.Enabled = true;
                    m_buttonRemove.Enabled = true;
                    m_sFile = m_textBoxFile.Text;
                }
                else
                {
                    MessageBox.Show("No communication profiles found.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // Any read or parse error is only shown; the controls stay in the reset state from
                // above.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Scans every row instead of just the changed cell, so unticking the last checked row
        /// disables Remove. Convert.ToBoolean turns a null cell into false.
        /// </summary>
        private void m_dataGridViewTypes_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            bool b_enable = false;
            foreach (DataGridViewRow row in m_dataGridViewTypes.Rows)
            {
                if (Convert.ToBoolean(row.Cells[0].Value))
                {
                    b_enable = true;
                    break;
                }
            }
            m_buttonRemove.Enabled = b_enable;
        }

        /// <summary>
        /// Commits a checkbox edit as soon as it is clicked, so CellValueChanged fires right away
        /// rather than when the cell loses focus.
        /// </summary>
        private void m_dataGridViewTypes_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (m_dataGridViewTypes.IsCurrentCellDirty)
            {
                m_dataGridViewTypes.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void m_dataGridViewTables_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            bool b_enable = false;
            foreach (DataGridViewRow row in m_dataGridViewTables.Rows)
            {
                if (Convert.ToBoolean(row.Cells[0].Value))
                {
                    b_enable = true;
                    break;
                }
            }
            m_buttonRemoveTableRec.Enabled = b_enable;
        }

        private void m_dataGridViewTables_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (m_dataGridViewTables.IsCurrentCellDirty)
            {
                m_dataGridViewTables.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Builds the list of ticked type keys from the text in column 1, asks Config to fill the
        /// dataset with the matching profiles, and shows them for confirmation.
        /// </summary>
        private void m_buttonRemove_Click(object sender, EventArgs e)
        {
            ProfileSelectionForm dlgConfirm = new ProfileSelectionForm(m_appConfig);
            List<string> types = new List<string>();
            foreach (DataGridViewRow row in m_dataGridViewTypes.Rows)
            {
                if (Convert.ToBoolean(row.Cells[0].Value))
                {
                    types.Add(ProfileType.GetType(row.Cells[1].Value.ToString()));
                }
            }

            SuperDataSet profiles = new SuperDataSet();
            m_config.GetSelectedProfiles(types, profiles);
            dlgConfirm.AddProfiles(profiles);

            if (dlgConfirm.ShowDialog() == DialogResult.OK)
            {
                string filedir = Path.GetDirectoryName(m_sFile);
                string filetime = DateTime.Now.ToString("yyyyMMdd-HHmmssf");
                string filename = Path.Combine(filedir, "SUPeR_" + filetime + ".xml");
                m_config.Save(filename, profiles, profiles.DTProfile);

                // Skipped users are the total minus the changed ones. For example, 10 users with 3
                // changed report 7 skipped.
                MessageBox.Show(string.Format("New {0} file has been generated.\n\n{1} sip user(s) have been changed.\n{2} sip user(s) have been skipped as no change is required.\n{3} sip user communication profile(s) have been removed.",
                    filename, m_config.UserChangeCnt(profiles), m_config.UserCnt - m_config.UserChangeCnt(profiles), m_config.ProfileChangeCnt(profiles)), "Result");
            }
        }

        private void m_buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            // Help is shown on a separate thread, so the click handler returns at once.
            Thread thread = new Thread(DisplayHelp);
            thread.Start();
        }

        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, m_appConfig.HelpPath, HelpNavigator.Topic, m_appConfig.HelpMainSection + "/" + m_appConfig.HelpMainTopic, m_appConfig.ToolName);
        }

        /// <summary>
        /// Handles one table at a time. It fills the dataset through the Config getter for that
        /// table and passes the matching DataTable to both the dialog and Save.
        /// </summary>
        private void m_buttonRemoveTableRec_Click(object sender, EventArgs e)
        {
            TableSelectionForm dlgConfirm = new TableSelectionForm(m_appConfig);
            List<string> tableTypes = new List<string>();
            foreach (DataGridViewRow row in m_dataGridViewTables.Rows)
            {
                if (Convert.ToBoolean(row.Cells[0].Value))
                {
                    tableTypes.Add(Tables.GetTable(row.Cells[1].Value.ToString()));
                }
            }

            // The button is enabled only while a row is ticked, so after this check exactly one
            // table key remains at index 0.
            if (tableTypes.Count > 1)
            {
                MessageBox.Show("Please select one table.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            SuperDataSet tableTypeDS = new SuperDataSet();
            DataTable dt = new DataTable();

            // If the key matches no case, dt stays the new empty DataTable and the dataset stays
            // unfilled.
            switch (tableTypes[0])
            {
                case "localizedName":
                    m_config.GetSelectedLocalizedNames(tableTypeDS);
                    dt = tableTypeDS.DTLocalizedNames;
                    break;
                case "contactList":
                    m_config.GetSelectedContactList(tableTypeDS);
                    dt = tableTypeDS.DTContactList;
                    break;
                case "address":
                    m_config.GetSelectedAddress(tableTypeDS);
                    dt = tableTypeDS.DTAddress;
                    break;
                case "contact":
                    m_config.GetSelectedContact(tableTypeDS);
                    dt = tableTypeDS.DTContact;
                    break;
                case "handle":
                    m_config.GetSelectedHandle(tableTypeDS);
                    dt = tableTypeDS.DTHandle;
                    break;
            }
            dlgConfirm.AddTables(dt);

            if (dlgConfirm.ShowDialog() == DialogResult.OK)
            {
                string filedir = Path.GetDirectoryName(m_sFile);
                string filetime = DateTime.Now.ToString("yyyyMMdd-HHmmssf");
                string filename = Path.Combine(filedir, "SUPeR_" + filetime + ".xml");
                // Unlike the profile removal, Save receives the one selected table instead of
                // DTProfile.
                m_config.Save(filename, tableTypeDS, dt);

                MessageBox.Show(string.Format("New {0} file has been generated.\n\n{1} sip user(s) have been changed.\n{2} sip user(s) have been skipped as no change is required.\nDefault Comm Password '123456' is been set for the records without one.",
                    filename, m_config.UserChangeCnt(tableTypeDS), m_config.UserCnt - m_config.UserChangeCnt(tableTypeDS)), "Result");
            }
        }
    }
}
