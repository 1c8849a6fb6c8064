/*
 * A Windows Forms dialog that shows the ACOData table of the data set passed to it in a grid whose
 * first column is a check box, and lets the user choose which rows go on to the next step. The
 * grid is bound to the table's default view through a binding source when the form loads. The user
 * can also load or export the checked rows as CSV, using a file named in the text box.
 * EnableButtons is rerun after every path edit, check change, load and export to decide which
 * buttons are usable. Next closes the form with OK only when 1 to 3500 rows are checked; Cancel
 * closes it through the button's DialogResult.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Threading;

using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.ACOMT.Data;

namespace Galdevia.ProVision.ACOMT.UI
{
    /// <summary>
    /// Rows loaded from a CSV file are written into the caller's data set itself, so the changes
    /// stay in that object after the dialog closes.
    /// </summary>
    public class DataDialog : System.Windows.Forms.Form
    {
        //private variable declaration 

        private ACOMTDataSet mData;
        /// <summary>
        /// Singleton settings. This form uses the default directory, the help file path and topic,
        /// and the tool name.
        /// </summary>
        private readonly ACOMTConfig mConfig;

        /// <summary>
        /// Default view of mData.ACOData, set in DataDialog_Load. It is the data source of
        /// mSetBindingSource.
        /// </summary>
        DataView m_dvACOData;

        private System.ComponentModel.IContainer components;
        private BindingSource mSetBindingSource;

        protected Button m_buttonHelp;
        protected Button m_buttonCancel;
        protected Label mBrowseLabel;
        private Panel mButtonPanel;
        protected Button m_buttonNext;
        protected TextBox m_textBoxNortelFile;
        private Panel mLoadPanel;
        private Panel mBrowsePanel;
        protected Button m_buttonEdit;
        protected Button m_buttonBrowse;
        private Button m_buttonLoad;
         
        private Panel mDataGridPanel;
        private DataGridView m_dataGridView;
        private Button m_buttonExport;
        protected Button m_buttonNone;
        protected Button m_buttonAll;

        /// <summary>
        /// Bound to the table's "Check" column, with TrueValue "1" and FalseValue "0". Every
        /// handler compares the cell's ToString() with "1", so a checked row is one whose value
        /// prints as "1".
        /// </summary>
        private DataGridViewCheckBoxColumn m_colCheck;
        private DataGridViewTextBoxColumn DataFrom;
        private DataGridViewTextBoxColumn m_colExtension;

        private DataGridViewTextBoxColumn EX_Type;
        private DataGridViewTextBoxColumn EX_PhoneType;
        private DataGridViewTextBoxColumn EX_Location;

        private DataGridViewTextBoxColumn US_Name;
        private DataGridViewTextBoxColumn US_Fullname;
        private DataGridViewTextBoxColumn US_NoAnswerTime;
        private DataGridViewTextBoxColumn US_VoiceMailEmail;
        private DataGridViewTextBoxColumn US_TwinForwarded;
        private DataGridViewTextBoxColumn US_TwinMobileNumber;
        private DataGridViewTextBoxColumn US_TwinTimeProfile;
        private DataGridViewTextBoxColumn US_TwinningType;
        private DataGridViewTextBoxColumn US_ContactsList;
        private DataGridViewTextBoxColumn US_UserRightsTimeProfile;
        private DataGridViewTextBoxColumn US_OutOfHoursUserRights;
        private DataGridViewTextBoxColumn US_AssignedPackage;
        private DataGridViewTextBoxColumn US_UniqueIdentity;
        private DataGridViewTextBoxColumn US_PhoneNumber;

        private DataGridViewTextBoxColumn CQ_QueueName;
        private DataGridViewTextBoxColumn CQ_VMEmail;
        private DataGridViewTextBoxColumn CQ_RingType;
        private DataGridViewTextBoxColumn CQ_MemberExt;
        private DataGridViewTextBoxColumn CQ_UserRingTime;


        //public constructor

        public DataDialog(ACOMTDataSet data)
        {
            // The controls must exist before the Load event binds them to mData, and that event
            // fires only when the form is shown, after this constructor.
            InitializeComponent();
            
            mData = data;
            mConfig = ACOMTConfig.Instance;
            
        }

        /// <summary>
        /// Recomputes the enabled state of every action button from the grid's check column and the
        /// path text box.
        /// </summary>
        private void EnableButtons()
        {
            bool fileExists = false;
            bool objectsSelected = false;
            bool noneSelected = false;

            // With zero rows both flags stay false, so Next, Check All and Check None are all
            // disabled.
            foreach (DataGridViewRow row in m_dataGridView.Rows)
            {
                if (row.Cells[0].Value.ToString() == "1")
                {
                    objectsSelected = true;
                }
                else
                {
                    noneSelected = true;
                }

                // Once one checked row and one unchecked row have been seen, no further row can
                // change the result, so the scan stops.
                if (objectsSelected && noneSelected)
                {
                    break;
                }
            }

            m_buttonNext.Enabled = objectsSelected;
            m_buttonAll.Enabled = noneSelected;
            m_buttonNone.Enabled = objectsSelected;

            // An empty path disables Export and leaves fileExists false, so Edit and Load are
            // disabled too. The path text is passed to File.Exists exactly as typed.
            if (string.IsNullOrEmpty(m_textBoxNortelFile.Text))
            {
                m_buttonExport.Enabled = false;
            }
            else
            {
                m_buttonExport.Enabled = objectsSelected;
                fileExists = File.Exists(m_textBoxNortelFile.Text);
            }

            m_buttonEdit.Enabled = fileExists;
            m_buttonLoad.Enabled = fileExists;
        }

        /// <summary>
        /// Opens the file named in the text box with the shell's associated program. A failure of
        /// any step is reported in a message box and not rethrown.
        /// </summary>
        private void OpenFile()
        {
            string filePath = m_textBoxNortelFile.Text;

            try
            {
                // Path rule shared with the Load and Export handlers: "a.csv" has no directory and
                // no root, so it is combined with mConfig.Directory. "sub\a.csv" has a directory
                // but no root, so it is rejected. "C:\x\a.csv" is used unchanged.
                string dir = Path.GetDirectoryName(m_textBoxNortelFile.Text);
                string drive = Path.GetPathRoot(m_textBoxNortelFile.Text);

                if (string.IsNullOrEmpty(dir) && string.IsNullOrEmpty(drive))
                {
                    filePath = Path.Combine(mConfig.Directory, filePath);
                }
                else if (string.IsNullOrEmpty(drive))
                {
                    MessageBox.Show("Cannot open " + filePath + ".\n\n" + "Please specify the full file name", "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                System.Diagnostics.Process.Start(filePath);
            }
            catch (Exception e)
            {
                MessageBox.Show("Cannot open " + filePath + ".\n\n" + e.Message, "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the help topic as section + "/" + topic from the configuration. Called on a
        /// worker thread started by the Help button.
        /// </summary>
        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic, mConfig.HelpMainSection + "/" + 
                mConfig.HelpMainTopic, mConfig.ToolName);
        }

        private void DataDialog_Load(object sender, EventArgs e)
        {
            // The view is stored so that rows added to ACOData by the Load button appear in the
            // grid through the same binding.
            m_dvACOData = mData.ACOData.DefaultView;

            mSetBindingSource.DataSource = m_dvACOData;
            // Mono fills the cells of a grid already shown only when the grid is bound again.
            m_dataGridView.DataSource = null;
            m_dataGridView.DataSource = mSetBindingSource;
            // Runs after binding, so the initial state reflects the Check values already in the
            // data set.
            EnableButtons();
        }

        /// <summary>
        /// Lets the user pick a CSV file, or type the name of one that does not exist yet (for
        /// example an export target), and puts the chosen path in the text box.
        /// </summary>
        private void m_buttonBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;
            ofd.FileName = m_textBoxNortelFile.Text;
            // No existence check, because the same path is also used as the Export destination.
            ofd.CheckFileExists = false;

            if (string.IsNullOrEmpty(m_textBoxNortelFile.Text))
            {
                ofd.InitialDirectory = mConfig.Directory;
            }
            else
            {
                string dir = Path.GetDirectoryName(m_textBoxNortelFile.Text);
                string drive = Path.GetPathRoot(m_textBoxNortelFile.Text);

                // A path missing either its directory or its root starts the dialog in the
                // configured directory. A full path lets the dialog start from FileName.
                if (string.IsNullOrEmpty(dir) || string.IsNullOrEmpty(drive))
                {
                    ofd.InitialDirectory = mConfig.Directory;
                }
            }

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                m_textBoxNortelFile.Text = ofd.FileName;
                EnableButtons();
            }
        }

        private void m_buttonEdit_Click(object sender, EventArgs e)
        {
            OpenFile();   
        }

        /// <summary>
        /// Counts the checked rows and closes the dialog with OK only when the count is between 1
        /// and 3500. Outside that range a warning is shown and the dialog stays open.
        /// </summary>
        private void m_buttonNext_Click(object sender, EventArgs e)
        {
            bool noneSelected = true;
            int cnt = 0;

            foreach (DataGridViewRow row in m_dataGridView.Rows)
            {
                if (row.Cells[0].Value.ToString() == "1")
                {
                    noneSelected = false;
                    cnt++;
                }
            }

            if (noneSelected)
            {
                MessageBox.Show("No extension selected for migration.\n\nPlease select at least one extension to continue.", "Warning",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // For example, 3501 checked rows show a warning quoting 3501 and keep the dialog open.
            // Exactly 3500 passes.
            if (cnt > 3500)
            {
                MessageBox.Show("Too many extensions selected for migration.\n\nMaximum of 3500 extensions can be migrated at one time.\nYou have " +
                cnt.ToString() + " extensions selected.\nPlease deselect some of extensions to proceed.", "Warning",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Reads the CSV file line by line and merges each line into ACOData, marking every touched
        /// row as checked.
        /// </summary>
        private void m_buttonLoad_Click(object sender, EventArgs e)
        {
            string filePath = m_textBoxNortelFile.Text;

            string dir = Path.GetDirectoryName(m_textBoxNortelFile.Text);
            string drive = Path.GetPathRoot(m_textBoxNortelFile.Text);

            if (string.IsNullOrEmpty(dir) && string.IsNullOrEmpty(drive))
            {
                filePath = Path.Combine(mConfig.Directory, filePath);
            }
            else if (string.IsNullOrEmpty(drive))
            {
                MessageBox.Show("Cannot open " + filePath + ".\n\n" + "Please specify the full file name", "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                StreamReader fileR = new StreamReader(filePath);
                string line;
                int lineCnt = 0;

                while ((line = fileR.ReadLine()) != null)
                {
                    lineCnt++;
                    string value;
                    int valCnt = 0;
                    DataRow row = null;
                    bool extensionIsBlank = false;

                    // mData.GetNextCsvField takes one field off the front of the line and returns
                    // null when none remain, which ends the inner loop.
                    while ((value = mData.GetNextCsvField(ref line)) != null)
                    {
                        // The first field is the extension. It is matched by text against column 0
                        // of every existing row, and a match is marked Check = 1.
                        if (valCnt == 0)
                        {
                            foreach (DataRow r in mData.ACOData.Rows)
                            {
                                if (r[0].ToString() == value)
                                {
                                    row = r;
                                    row["Check"] = 1;
                                    break;
                                }
                                else if (string.IsNullOrEmpty(value))
                                {
                                    // Reported only from inside the row scan. Leaving the scan
                                    // here also skips the rest of the line's fields.
                                    MessageBox.Show("Blank extension in line " + lineCnt.ToString() + ". Line will be skipped.", "Warning",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    extensionIsBlank = true;
                                    break;
                                }
                            }
                            
                            if (extensionIsBlank)
                            {
                                break;
                            }

                            // An extension that is not in the table gets a new row filled with
                            // defaults. The second-to-last argument, 1, marks it checked.
                            if (row == null)
                            {
                                //create new row to add extension to migration
                                row = mData.ACOData.AddACODataRow(value, "", "ExtnSIP", "unknownSip", "0",
                                    "Name", "FullName", "5", "VoiceMailEmail", "FALSE", "", "", "None", "",
                                    "", "", "NonLicensedUserPackage", "", "", "", "", "", "", "", 1, "UnknownType");
                            }
                        }
                        else if (valCnt >= row.ItemArray.Length)
                        {
                            // A field beyond the row's column count is not stored. Its text is
                            // shown in an error box and the next field is read.
                            MessageBox.Show(value, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            // Fields map to columns by position. For the line "201,x,y", "201"
                            // selects or creates the row, "x" goes to column 1 and "y" to column
                            // 2.
                            row[valCnt] = value;
                        }

                        valCnt++;
                    }
                }

                fileR.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading " + filePath + ".\n\n" + ex.Message, "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Runs whether or not the load succeeded, so new or newly checked rows update the
            // buttons.
            EnableButtons();
        }

        /// <summary>
        /// Writes every checked grid row as one CSV line, then opens the written file with
        /// OpenFile.
        /// </summary>
        private void m_buttonExport_Click(object sender, EventArgs e)
         {
            string filePath = m_textBoxNortelFile.Text;
            
            string dir = Path.GetDirectoryName(m_textBoxNortelFile.Text);
            string drive = Path.GetPathRoot(m_textBoxNortelFile.Text);

            if (string.IsNullOrEmpty(dir) && string.IsNullOrEmpty(drive))
            {
                filePath = Path.Combine(mConfig.Directory, filePath);
            }
            else if (string.IsNullOrEmpty(drive))
            {
                MessageBox.Show("Cannot open " + filePath + ".\n\n" + "Please specify the full file name", "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // An existing file is overwritten only after the user confirms with OK. Cancel leaves
            // it untouched and ends the export.
            if (File.Exists(filePath))
            {
                if (MessageBox.Show("The file " + filePath + " exists.\n" + "If you choose to continue the existing file will be overritten.\n\nDo you want to continue?"
                    , "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
            }

            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                StreamWriter streamW = new StreamWriter(filePath);

                foreach (DataGridViewRow row in m_dataGridView.Rows)
                {
                    if (row.Cells[0].Value.ToString() == "1")
                    {
                        string outString = "";

                        // Cell 0 is the check box and is skipped, so each line starts with the
                        // Extension cell. Load then matches that first field against column 0.
                        for (int i = 1; i < row.Cells.Count; i++)
                        {
                            if (i == 1)
                            {
                                // Cells are joined in grid-column order, each passed through
                                // mData.GetCsvField. Three cells (check, "201", "SIP") give the
                                // two fields of "201" and "SIP" separated by one comma.
                                outString = mData.GetCsvField(row.Cells[1].Value.ToString());
                            }
                            else
                            {
                                outString += ",";
                                outString += mData.GetCsvField(row.Cells[i].Value.ToString());
                            }
                        }

                        streamW.WriteLine(outString);
                    }
                }

                streamW.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Cannot open " + filePath + ".\n\n" + ex.Message, "Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // After a failed write the file is not opened and the buttons are not refreshed.
                return;
            }

            OpenFile();

            // The export file now exists, so this typically enables Edit and Load.
            EnableButtons();
        }
        
        /// <summary>
        /// Each keystroke in the path box re-evaluates which buttons are usable.
        /// </summary>
        private void m_textBoxNortelFile_TextChanged(object sender, EventArgs e)
        {
            EnableButtons();
        }

        private void m_dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only changes to the check column matter. RowIndex -1 is the header row and is
            // ignored.
            if (e.ColumnIndex == 0 && e.RowIndex != -1)
            {
                EnableButtons();
            }
        }
        
        private void m_dataGridView_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex != -1)
            {
                // A grid check box commits its new value only when the cell leaves edit mode.
                // Ending the edit here raises CellValueChanged right away, so the buttons update
                // on the click itself.
                m_dataGridView.EndEdit();
            }
        }

        private void m_dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex != -1)
            {
                // Same commit as on mouse up, so a double click on the check box also updates the
                // buttons at once.
                m_dataGridView.EndEdit();
            }
        }

        private void m_buttonAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in m_dataGridView.Rows)
            {
                // The value 1 prints as "1", which matches the comparisons elsewhere. Each
                // assignment raises CellValueChanged on column 0, which refreshes the buttons.
                row.Cells[0].Value = 1;
            }
        }

        private void m_buttonNone_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in m_dataGridView.Rows)
            {
                row.Cells[0].Value = 0;
            }
        }

        /// <summary>
        /// Help opens on a new thread, and this handler returns without waiting for it.
        /// </summary>
        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            Thread t = new Thread(new ThreadStart(DisplayHelp));
            t.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid has AutoGenerateColumns off, so only the listed columns appear, each bound to
        /// its table column by DataPropertyName. The Cancel button's DialogResult closes the form
        /// without a handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataDialog));
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.mBrowseLabel = new System.Windows.Forms.Label();
            this.mButtonPanel = new System.Windows.Forms.Panel();
            this.m_buttonNone = new System.Windows.Forms.Button();
            this.m_buttonAll = new System.Windows.Forms.Button();
            this.m_buttonNext = new System.Windows.Forms.Button();
            this.m_textBoxNortelFile = new System.Windows.Forms.TextBox();
            this.mLoadPanel = new System.Windows.Forms.Panel();
            this.m_buttonExport = new System.Windows.Forms.Button();
            this.mBrowsePanel = new System.Windows.Forms.Panel();
            this.m_buttonEdit = new System.Windows.Forms.Button();
            this.m_buttonBrowse = new System.Windows.Forms.Button();
            this.m_buttonLoad = new System.Windows.Forms.Button();
            this.mDataGridPanel = new System.Windows.Forms.Panel();
            this.m_dataGridView = new System.Windows.Forms.DataGridView();
            this.mSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_colCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.m_colExtension = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataFrom = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EX_Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EX_PhoneType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EX_Location = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.US_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.US_Fullname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.US_NoAnswerTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.US_VoiceMailEmail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.US_TwinForwarded = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.US_TwinMobileNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.US_TwinTimeProfile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.US_TwinningType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.US_ContactsList = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.US_UserRightsTimeProfile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.US_OutOfHoursUserRights = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.US_AssignedPackage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.US_UniqueIdentity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.US_PhoneNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CQ_QueueName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CQ_VMEmail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CQ_RingType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CQ_MemberExt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CQ_UserRingTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mButtonPanel.SuspendLayout();
            this.mLoadPanel.SuspendLayout();
            this.mBrowsePanel.SuspendLayout();
            this.mDataGridPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSetBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonHelp.Location = new System.Drawing.Point(1038, 18);
            this.m_buttonHelp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(102, 35);
            this.m_buttonHelp.TabIndex = 2;
            this.m_buttonHelp.Text = "&Help";
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(930, 18);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(102, 35);
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "&Cancel";
            // 
            // mBrowseLabel
            // 
            this.mBrowseLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mBrowseLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mBrowseLabel.Location = new System.Drawing.Point(12, 6);
            this.mBrowseLabel.Name = "mBrowseLabel";
            this.mBrowseLabel.Size = new System.Drawing.Size(907, 22);
            this.mBrowseLabel.TabIndex = 1;
            this.mBrowseLabel.Text = "Data &File:";
            // 
            // mButtonPanel
            // 
            this.mButtonPanel.Controls.Add(this.m_buttonNone);
            this.mButtonPanel.Controls.Add(this.m_buttonAll);
            this.mButtonPanel.Controls.Add(this.m_buttonNext);
            this.mButtonPanel.Controls.Add(this.m_buttonHelp);
            this.mButtonPanel.Controls.Add(this.m_buttonCancel);
            this.mButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mButtonPanel.Location = new System.Drawing.Point(0, 539);
            this.mButtonPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mButtonPanel.Name = "mButtonPanel";
            this.mButtonPanel.Size = new System.Drawing.Size(1151, 71);
            this.mButtonPanel.TabIndex = 7;
            // 
            // m_buttonNone
            // 
            this.m_buttonNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonNone.Location = new System.Drawing.Point(143, 18);
            this.m_buttonNone.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonNone.Name = "m_buttonNone";
            this.m_buttonNone.Size = new System.Drawing.Size(124, 35);
            this.m_buttonNone.TabIndex = 4;
            this.m_buttonNone.Text = "Check &None";
            this.m_buttonNone.Click += new System.EventHandler(this.m_buttonNone_Click);
            // 
            // m_buttonAll
            // 
            this.m_buttonAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_buttonAll.Location = new System.Drawing.Point(12, 18);
            this.m_buttonAll.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonAll.Name = "m_buttonAll";
            this.m_buttonAll.Size = new System.Drawing.Size(124, 35);
            this.m_buttonAll.TabIndex = 3;
            this.m_buttonAll.Text = "Check &All";
            this.m_buttonAll.Click += new System.EventHandler(this.m_buttonAll_Click);
            // 
            // m_buttonNext
            // 
            this.m_buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonNext.Location = new System.Drawing.Point(822, 18);
            this.m_buttonNext.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonNext.Name = "m_buttonNext";
            this.m_buttonNext.Size = new System.Drawing.Size(102, 35);
            this.m_buttonNext.TabIndex = 0;
            this.m_buttonNext.Text = "Ne&xt";
            this.m_buttonNext.Click += new System.EventHandler(this.m_buttonNext_Click);
            // 
            // m_textBoxNortelFile
            // 
            this.m_textBoxNortelFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_textBoxNortelFile.Location = new System.Drawing.Point(12, 28);
            this.m_textBoxNortelFile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_textBoxNortelFile.MaxLength = 0;
            this.m_textBoxNortelFile.Name = "m_textBoxNortelFile";
            this.m_textBoxNortelFile.Size = new System.Drawing.Size(907, 26);
            this.m_textBoxNortelFile.TabIndex = 2;
            this.m_textBoxNortelFile.TextChanged += new System.EventHandler(this.m_textBoxNortelFile_TextChanged);
            // 
            // mLoadPanel
            // 
            this.mLoadPanel.Controls.Add(this.m_buttonExport);
            this.mLoadPanel.Controls.Add(this.m_textBoxNortelFile);
            this.mLoadPanel.Controls.Add(this.mBrowseLabel);
            this.mLoadPanel.Controls.Add(this.mBrowsePanel);
            this.mLoadPanel.Controls.Add(this.m_buttonLoad);
            this.mLoadPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mLoadPanel.Location = new System.Drawing.Point(0, 610);
            this.mLoadPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mLoadPanel.Name = "mLoadPanel";
            this.mLoadPanel.Padding = new System.Windows.Forms.Padding(12, 6, 12, 6);
            this.mLoadPanel.Size = new System.Drawing.Size(1151, 108);
            this.mLoadPanel.TabIndex = 6;
            // 
            // m_buttonExport
            // 
            this.m_buttonExport.Location = new System.Drawing.Point(143, 66);
            this.m_buttonExport.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonExport.Name = "m_buttonExport";
            this.m_buttonExport.Size = new System.Drawing.Size(124, 35);
            this.m_buttonExport.TabIndex = 4;
            this.m_buttonExport.Text = "E&xport";
            this.m_buttonExport.UseVisualStyleBackColor = true;
            this.m_buttonExport.Click += new System.EventHandler(this.m_buttonExport_Click);
            // 
            // mBrowsePanel
            // 
            this.mBrowsePanel.Controls.Add(this.m_buttonEdit);
            this.mBrowsePanel.Controls.Add(this.m_buttonBrowse);
            this.mBrowsePanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.mBrowsePanel.Location = new System.Drawing.Point(919, 6);
            this.mBrowsePanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mBrowsePanel.Name = "mBrowsePanel";
            this.mBrowsePanel.Size = new System.Drawing.Size(220, 96);
            this.mBrowsePanel.TabIndex = 2;
            // 
            // m_buttonEdit
            // 
            this.m_buttonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonEdit.Location = new System.Drawing.Point(118, 19);
            this.m_buttonEdit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonEdit.Name = "m_buttonEdit";
            this.m_buttonEdit.Size = new System.Drawing.Size(91, 38);
            this.m_buttonEdit.TabIndex = 1;
            this.m_buttonEdit.Text = "&Edit...";
            this.m_buttonEdit.Click += new System.EventHandler(this.m_buttonEdit_Click);
            // 
            // m_buttonBrowse
            // 
            this.m_buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonBrowse.Location = new System.Drawing.Point(10, 19);
            this.m_buttonBrowse.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonBrowse.Name = "m_buttonBrowse";
            this.m_buttonBrowse.Size = new System.Drawing.Size(91, 38);
            this.m_buttonBrowse.TabIndex = 0;
            this.m_buttonBrowse.Text = "&Browse...";
            this.m_buttonBrowse.Click += new System.EventHandler(this.m_buttonBrowse_Click);
            // 
            // m_buttonLoad
            // 
            this.m_buttonLoad.Location = new System.Drawing.Point(12, 66);
            this.m_buttonLoad.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonLoad.Name = "m_buttonLoad";
            this.m_buttonLoad.Size = new System.Drawing.Size(124, 35);
            this.m_buttonLoad.TabIndex = 3;
            this.m_buttonLoad.Text = "&Load";
            this.m_buttonLoad.UseVisualStyleBackColor = true;
            this.m_buttonLoad.Click += new System.EventHandler(this.m_buttonLoad_Click);
            // 
            // mDataGridPanel
            // 
            this.mDataGridPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mDataGridPanel.Controls.Add(this.m_dataGridView);
            this.mDataGridPanel.Location = new System.Drawing.Point(0, 0);
            this.mDataGridPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.mDataGridPanel.Name = "mDataGridPanel";
            this.mDataGridPanel.Padding = new System.Windows.Forms.Padding(12, 6, 12, 6);
            this.mDataGridPanel.Size = new System.Drawing.Size(1151, 534);
            this.mDataGridPanel.TabIndex = 4;
            // 
            // m_dataGridView
            // 
            this.m_dataGridView.AllowUserToAddRows = false;
            this.m_dataGridView.AllowUserToDeleteRows = false;
            this.m_dataGridView.AutoGenerateColumns = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_colCheck,
            this.m_colExtension,
            this.DataFrom,
            this.EX_Type,
            this.EX_PhoneType,
            this.EX_Location,
            this.US_Name,
            this.US_Fullname,
            this.US_NoAnswerTime,
            this.US_VoiceMailEmail,
            this.US_TwinForwarded,
            this.US_TwinMobileNumber,
            this.US_TwinTimeProfile,
            this.US_TwinningType,
            this.US_ContactsList,
            this.US_UserRightsTimeProfile,
            this.US_OutOfHoursUserRights,
            this.US_AssignedPackage,
            this.US_UniqueIdentity,
            this.US_PhoneNumber,
            this.CQ_QueueName,
            this.CQ_VMEmail,
            this.CQ_RingType,
            this.CQ_MemberExt,
            this.CQ_UserRingTime});
            this.m_dataGridView.DataSource = this.mSetBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_dataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_dataGridView.Location = new System.Drawing.Point(12, 6);
            this.m_dataGridView.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_dataGridView.Name = "m_dataGridView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_dataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.m_dataGridView.RowTemplate.Height = 24;
            this.m_dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_dataGridView.Size = new System.Drawing.Size(1127, 522);
            this.m_dataGridView.TabIndex = 1;
            this.m_dataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_dataGridView_CellDoubleClick);
            this.m_dataGridView.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.m_dataGridView_CellMouseUp);
            this.m_dataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_dataGridView_CellValueChanged);
            // 
            // m_colCheck
            // 
            this.m_colCheck.DataPropertyName = "Check";
            this.m_colCheck.FalseValue = "0";
            this.m_colCheck.HeaderText = "";
            this.m_colCheck.Name = "m_colCheck";
            this.m_colCheck.TrueValue = "1";
            this.m_colCheck.Width = 40;
            // 
            // DataFrom
            // 
            this.DataFrom.DataPropertyName = "DataFrom";
            this.DataFrom.HeaderText = "Data_From";
            this.DataFrom.Name = "DataFrom";
            // 
            // m_colExtension
            // 
            this.m_colExtension.DataPropertyName = "Extension";
            this.m_colExtension.HeaderText = "Extension";
            this.m_colExtension.Name = "m_colExtension";
            this.m_colExtension.ReadOnly = true;
            // 
            // EX_Type
            // 
            this.EX_Type.DataPropertyName = "EX_Type";
            this.EX_Type.HeaderText = "EX_Type";
            this.EX_Type.Name = "EX_Type";
            // 
            // EX_PhoneType
            // 
            this.EX_PhoneType.DataPropertyName = "EX_PhoneType";
            this.EX_PhoneType.HeaderText = "EX_PhoneType";
            this.EX_PhoneType.Name = "EX_PhoneType";
            // 
            // EX_Location
            // 
            this.EX_Location.DataPropertyName = "EX_Location";
            this.EX_Location.HeaderText = "EX_Location";
            this.EX_Location.Name = "EX_Location";
            // 
            // US_Name
            // 
            this.US_Name.DataPropertyName = "US_Name";
            this.US_Name.HeaderText = "US_Name";
            this.US_Name.Name = "US_Name";
            // 
            // US_Fullname
            // 
            this.US_Fullname.DataPropertyName = "US_FullName";
            this.US_Fullname.HeaderText = "US_FullName";
            this.US_Fullname.Name = "US_Fullname";
            // 
            // US_NoAnswerTime
            // 
            this.US_NoAnswerTime.DataPropertyName = "US_NoAnswerTime";
            this.US_NoAnswerTime.HeaderText = "US_NoAnswerTime";
            this.US_NoAnswerTime.Name = "US_NoAnswerTime";
            // 
            // US_VoiceMailEmail
            // 
            this.US_VoiceMailEmail.DataPropertyName = "US_VoiceMailEmail";
            this.US_VoiceMailEmail.HeaderText = "US_VoiceMailEmail";
            this.US_VoiceMailEmail.Name = "US_VoiceMailEmail";
            // 
            // US_TwinForwarded
            // 
            this.US_TwinForwarded.DataPropertyName = "US_TwinForwarded";
            this.US_TwinForwarded.HeaderText = "US_TwinForwarded";
            this.US_TwinForwarded.Name = "US_TwinForwarded";
            // 
            // US_TwinMobileNumber
            // 
            this.US_TwinMobileNumber.DataPropertyName = "US_TwinMobileNumber";
            this.US_TwinMobileNumber.HeaderText = "US_TwinMobileNumber";
            this.US_TwinMobileNumber.Name = "US_TwinMobileNumber";
            // 
            // US_TwinTimeProfile
            // 
            this.US_TwinTimeProfile.DataPropertyName = "US_TwinTimeProfile";
            this.US_TwinTimeProfile.HeaderText = "US_TwinTimeProfile";
            this.US_TwinTimeProfile.Name = "US_TwinTimeProfile";
            // 
            // US_TwinningType
            // 
            this.US_TwinningType.DataPropertyName = "US_TwinningType";
            this.US_TwinningType.HeaderText = "US_TwinningType";
            this.US_TwinningType.Name = "US_TwinningType";
            // 
            // US_ContactsList
            // 
            this.US_ContactsList.DataPropertyName = "US_ContactsList";
            this.US_ContactsList.HeaderText = "US_ContactsList";
            this.US_ContactsList.Name = "US_ContactsList";
            // 
            // US_UserRightsTimeProfile
            // 
            this.US_UserRightsTimeProfile.DataPropertyName = "US_UserRightsTimeProfile";
            this.US_UserRightsTimeProfile.HeaderText = "US_UserRightsTimeProfile";
            this.US_UserRightsTimeProfile.Name = "US_UserRightsTimeProfile";
            // 
            // US_OutOfHoursUserRights
            // 
            this.US_OutOfHoursUserRights.DataPropertyName = "US_OutOfHoursUserRights";
            this.US_OutOfHoursUserRights.HeaderText = "US_OutOfHoursUserRights";
            this.US_OutOfHoursUserRights.Name = "US_OutOfHoursUserRights";
            // 
            // US_AssignedPackage
            // 
            this.US_AssignedPackage.DataPropertyName = "US_AssignedPackage";
            this.US_AssignedPackage.HeaderText = "US_AssignedPackage";
            this.US_AssignedPackage.Name = "US_AssignedPackage";
            // 
            // US_UniqueIdentity
            // 
            this.US_UniqueIdentity.DataPropertyName = "US_UniqueIdentity";
            this.US_UniqueIdentity.HeaderText = "US_UniqueIdentity";
            this.US_UniqueIdentity.Name = "US_UniqueIdentity";
            // 
            // US_PhoneNumber
            // 
            this.US_PhoneNumber.DataPropertyName = "US_PhoneNumber";
            this.US_PhoneNumber.HeaderText = "US_PhoneNumber";
            this.US_PhoneNumber.Name = "US_PhoneNumber";
            // 
            // CQ_QueueName
            // 
            this.CQ_QueueName.DataPropertyName = "CQ_QueueName";
            this.CQ_QueueName.HeaderText = "CQ_QueueName";
            this.CQ_QueueName.Name = "CQ_QueueName";
            // 
            // CQ_VMEmail
            // 
            this.CQ_VMEmail.DataPropertyName = "CQ_VMEmail";
            this.CQ_VMEmail.HeaderText = "CQ_VMEmail";
            this.CQ_VMEmail.Name = "CQ_VMEmail";
            // 
            // CQ_RingType
            // 
            this.CQ_RingType.DataPropertyName = "CQ_RingType";
            this.CQ_RingType.HeaderText = "CQ_RingType";
            this.CQ_RingType.Name = "CQ_RingType";
            // 
            // CQ_MemberExt
            // 
            this.CQ_MemberExt.DataPropertyName = "CQ_MemberExt";
            this.CQ_MemberExt.HeaderText = "CQ_MemberExt";
            this.CQ_MemberExt.Name = "CQ_MemberExt";
            // 
            // CQ_UserRingTime
            // 
            this.CQ_UserRingTime.DataPropertyName = "CQ_UserRingTime";
            this.CQ_UserRingTime.HeaderText = "CQ_UserRingTime";
            this.CQ_UserRingTime.Name = "CQ_UserRingTime";
            // 
            // DataDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1151, 718);
            this.Controls.Add(this.mButtonPanel);
            this.Controls.Add(this.mLoadPanel);
            this.Controls.Add(this.mDataGridPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(849, 706);
            this.Name = "DataDialog";
            this.Text = "Galdevia Cloud Office Migration Tool";
            this.Load += new System.EventHandler(this.DataDialog_Load);
            this.mButtonPanel.ResumeLayout(false);
            this.mLoadPanel.ResumeLayout(false);
            this.mLoadPanel.PerformLayout();
            this.mBrowsePanel.ResumeLayout(false);
            this.mDataGridPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSetBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
