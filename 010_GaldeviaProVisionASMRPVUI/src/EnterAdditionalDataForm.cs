/*
 * Builds a tabbed data-entry form for SIP entities. The constructor sorts each entity of the given
 * table into a grid by its type, showing only entities whose location is in the given list. It
 * then lays values saved earlier in SipEntityData.txt over the matching rows and removes tabs left
 * with nothing to show. The OK handler writes the System Manager boxes and all eight grids back to
 * that file, section by section, in the header order the constructor's reader walks, so
 * sipEntityType, sipEntityDataGrid and the file layout stay in step. Every edit calls the
 * inherited ChangeTextForOKButton, and Ctrl+C or Ctrl+V in any grid copies cells or pastes
 * tab-separated text from the current cell.
 */
#region Using directives


using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Galdevia.ProVision.ASM_RPV.Data;
using Galdevia.ProVision.Common.CommonData;
using Form = System.Windows.Forms.Form;
using Galdevia.ProVision.Common.CommonUI;
using DataGridViewRow = System.Windows.Forms.DataGridViewRow;
using CheckBox = System.Windows.Forms.CheckBox;
using DataGridView = System.Windows.Forms.DataGridView;

#endregion

namespace Galdevia.ProVision.ASM_RPV.UI
{
	public class EnterAdditionalDataForm : UserDataForm
	{
        #region Data Fields

        /// <summary>
        /// Designer container; Dispose releases it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Index order is CM, Gateway, MM, Other, Session Manager, SIP Trunk, Voice Portal, CM
        /// Range, the same as the first eight sipEntityType entries; load and save both rely on
        /// that pairing.
        /// </summary>
        private DataGridView[] sipEntityDataGrid; //Holds all the datagridviews for a particular sip entity
        /// <summary>
        /// Holds the System Manager name, release and IP address boxes in that order. This is also
        /// the order of the comma-separated values on the line after the "System Manager" header.
        /// </summary>
        private TextBox[] systemManagerTextBox;

        /// <summary>
        /// Tab pages built in InitializeComponent. The constructor removes some of them, and their
        /// Name strings are what the tab and select-all handlers compare.
        /// </summary>
        private System.Windows.Forms.TabPage tabPageSystemManager;
        private System.Windows.Forms.TabPage tabPageCM;
        private System.Windows.Forms.TabPage tabPageGateway;
        private System.Windows.Forms.TabPage tabPageMM;
        private System.Windows.Forms.TabPage tabPageOther;
        private System.Windows.Forms.TabPage tabPageSessionManager;
        private System.Windows.Forms.TabPage tabPageSipTrunk;
        private System.Windows.Forms.TabPage tabPageVoicePortal;
        /// <summary>
        /// Entity grids, each inside the tab of the same kind. All except the Session Manager and
        /// CM Range grids start with a Selected column holding 1, 0 or 2.
        /// </summary>
        private System.Windows.Forms.DataGridView mGridCM;
        private System.Windows.Forms.DataGridView mGridGateway;
        private System.Windows.Forms.DataGridView mGridMM;
        private System.Windows.Forms.DataGridView mGridOther;
        private System.Windows.Forms.DataGridView mGridSessionManager;
        private System.Windows.Forms.DataGridView mGridSipTrunk;
        /// <summary>
        /// The CM Range grid is not filled from the entity table. Its rows come only from the saved
        /// file or from the user, and the constructor never removes its tab.
        /// </summary>
        private System.Windows.Forms.TabPage tabPageCMRange;
        private DataGridView mGridCMRange;
        private System.Windows.Forms.DataGridViewTextBoxColumn CMRangeName;
        private System.Windows.Forms.DataGridViewTextBoxColumn CMRangeFullNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn Range;

        /// <summary>
        /// Position i is the header written before grid i on save and looked for before grid i's
        /// rows on load, so the first eight entries keep the grid order. The constructor also
        /// compares entity types against positions 0 to 6.
        /// </summary>
        private string[] sipEntityType = {"CM",//Please ensure that this list has all the types defined in the configuration file
                                         "Gateway",
                                         "MM",
                                         "Other",
                                         "Session Manager",
                                         "SIP Trunk",
                                         "Voice Portal",
                                         "CM Range",
                                         "Galdevia Breeze",
                                         "Messaging",
                                         "Presence Services",
                                         "Media Server",
                                         "SIP Trunk",
                                         "Other",
                                         "VP"
                                         };
        /// <summary>
        /// Folder that holds SipEntityData.txt; kept so the OK handler writes the same file the
        /// constructor read.
        /// </summary>
        private readonly string asmConfigPath;

        #endregion

        /// <summary>
        /// Hands the eight grids, in sipEntityType order, to the inherited UserDataForm code.
        /// </summary>
        protected override DataGridView[] SipEntityDataGrid 
        {
            get
            {
                return sipEntityDataGrid;
            }
        }

        /// <summary>
        /// Hands the three System Manager boxes to the inherited code in name, release, IP order.
        /// </summary>
        protected override System.Windows.Forms.TextBox[] SystemManagerTextBox
        {
            get
            {
                return systemManagerTextBox;
            }
        }
        /// <summary>
        /// Lets inherited code and the select-all handlers find the current tab.
        /// </summary>
        protected override TabControl UserDataTabControl
        {
            get
            {
                return tabControl1;
            }
        }

        /// <summary>
        /// System Manager detail boxes. Each TextChanged handler calls ChangeTextForOKButton.
        /// </summary>
        private System.Windows.Forms.TextBox SystemManagerName;
        private System.Windows.Forms.Label SystemManagerLabelName;
        private System.Windows.Forms.Label SystemManagerLabelIpAddress;
        private System.Windows.Forms.Label SystemManagerLabelRelease;
        private System.Windows.Forms.TextBox SystemManagerIpAddress;
        private System.Windows.Forms.TextBox SystemManagerRelease;
        private System.Windows.Forms.DataGridView mGridVoicePortal;
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// Grid columns. Their position matters because load, save, paste and select-all address
        /// cells by index, with Selected at 0 and Name at 1 in the grids that have a Selected
        /// column.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn GatewaySelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn GatewayName;
        private System.Windows.Forms.DataGridViewTextBoxColumn GatewayRelease;
        private System.Windows.Forms.DataGridViewTextBoxColumn GatewayType;
        private System.Windows.Forms.DataGridViewCheckBoxColumn MMSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn MMName;
        private System.Windows.Forms.DataGridViewTextBoxColumn MMRelease;
        private System.Windows.Forms.DataGridViewComboBoxColumn MMType;
        private System.Windows.Forms.DataGridViewTextBoxColumn BackendName;
        private System.Windows.Forms.DataGridViewTextBoxColumn BackendIpAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn MASName1;
        private System.Windows.Forms.DataGridViewTextBoxColumn IPAddress1;
        private System.Windows.Forms.DataGridViewTextBoxColumn MASName2;
        private System.Windows.Forms.DataGridViewTextBoxColumn IPAddress2;
        private System.Windows.Forms.DataGridViewTextBoxColumn MASName3;
        private System.Windows.Forms.DataGridViewTextBoxColumn IPAddress3;
        private System.Windows.Forms.DataGridViewTextBoxColumn MASName4;
        private System.Windows.Forms.DataGridViewTextBoxColumn IPAddress4;
        private System.Windows.Forms.DataGridViewTextBoxColumn MASName5;
        private System.Windows.Forms.DataGridViewTextBoxColumn IPAddress5;
        private System.Windows.Forms.DataGridViewCheckBoxColumn OtherSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn OtherName;
        private System.Windows.Forms.DataGridViewTextBoxColumn OtherRelease;
        private System.Windows.Forms.DataGridViewTextBoxColumn OtherType;
        private System.Windows.Forms.DataGridViewCheckBoxColumn SipTrunkSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn SipTrunkName;
        private System.Windows.Forms.DataGridViewTextBoxColumn SipTrunkServiceProvider;
        private System.Windows.Forms.DataGridViewCheckBoxColumn VPSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn VPName;
        private System.Windows.Forms.DataGridViewTextBoxColumn VPRelease;
        private System.Windows.Forms.DataGridViewTextBoxColumn VPType;
        protected System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ASMName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ASMRelease;
        /// <summary>
        /// CM grid columns. Release and Type are combo boxes, so a loaded or pasted value outside
        /// their item lists raises a data error that mGridCM_DataError handles.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn mColumnCMSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn mColumnCMName;
        private System.Windows.Forms.DataGridViewComboBoxColumn mColumnCMRelease;
        private System.Windows.Forms.DataGridViewComboBoxColumn mColumnCMType;
        #region Constructors

        /// <summary>
        /// Fills the form in three passes. Entities from sipEntities go into grids by type, saved
        /// values from SipEntityData.txt under configPath are laid over the matching rows, and tabs
        /// with no rows or only hidden rows are removed. xLocations decides visibility, and rows
        /// for entities outside it are kept hidden so their values survive the next save.
        /// </summary>
        public EnterAdditionalDataForm(RPVTables.SipEntityDataTable sipEntities, string[] xLocations,String configPath)
            : base(RPVConfig.Instance, configPath)
		{
            // Runs first because the array setup and filling below use the controls it creates. It
            // also attaches the grid and text-box change handlers, so the filling below already
            // calls ChangeTextForOKButton.
            InitializeComponent();
            asmConfigPath = configPath;
            // Hidden because the first tab shown is System Manager, which has no Selected column;
            // tabControl1_SelectedIndexChanged shows the buttons again on other tabs.
            this.mButtonSelectAll.Visible = false;
            this.mButtonDeselectAll.Visible = false;
            this.sipEntityDataGrid = new System.Windows.Forms.DataGridView[8];//Count of Tabs should be equal to count of type in sipEntityType variable
            this.sipEntityDataGrid.SetValue(this.mGridCM, 0);
            this.sipEntityDataGrid.SetValue(this.mGridGateway, 1);
            this.sipEntityDataGrid.SetValue(this.mGridMM, 2);
            this.sipEntityDataGrid.SetValue(this.mGridOther, 3);
            this.sipEntityDataGrid.SetValue(this.mGridSessionManager, 4);
            this.sipEntityDataGrid.SetValue(this.mGridSipTrunk, 5);
            this.sipEntityDataGrid.SetValue(this.mGridVoicePortal, 6);
            this.sipEntityDataGrid.SetValue(this.mGridCMRange, 7);

            // This order has to match the order of values on the saved System Manager line: name,
            // release, IP address.
            this.systemManagerTextBox = new TextBox[3];
            this.systemManagerTextBox.SetValue(this.SystemManagerName, 0);
            this.systemManagerTextBox.SetValue(this.SystemManagerRelease, 1);
            this.systemManagerTextBox.SetValue(this.SystemManagerIpAddress, 2);
            // Columns are fixed in the designer and rows are added by hand below; the CM Range
            // grid's setting is not changed here.
            mGridCM.AutoGenerateColumns = false;
            mGridGateway.AutoGenerateColumns = false;
            mGridMM.AutoGenerateColumns = false;
            mGridOther.AutoGenerateColumns = false;
            mGridSessionManager.AutoGenerateColumns = false;
            mGridSipTrunk.AutoGenerateColumns = false;
            mGridVoicePortal.AutoGenerateColumns = false;
            String filePath;
            // The same file name is rewritten by mOKButton_Click under asmConfigPath, which holds
            // this configPath.
            filePath = Path.Combine(configPath, "SipEntityData.txt");
            // The locations file is deleted and rebuilt for this call, so it lists only locations
            // matched by this entity set.
            String locationFile = Path.Combine(BaseConfig.PVProjectsPath, "SelectedLocations.txt");
            if (File.Exists(locationFile)) { File.Delete(locationFile); }
            int rowindex = 0;
            // Walks the caller's entity table, so rows keep the table's order within each grid.
            foreach (RPVTables.SipEntityRow row in sipEntities)//Fill datagrid
            {
                bool flag=false;
                rowindex++;
                // An empty location is replaced with a fixed label, so such entities can still
                // match when xLocations holds that label. The change is written into the caller's
                // data row.
                if(row.Location.Equals("") ) { row.Location = "Sip Entities without Location"; }
                // Linear search; the first equal entry ends it.
                for (int loc = 0; loc < xLocations.Length; loc++)//Iterate through all locations to find a match
                {
                    if (row.Location.Equals(xLocations[loc]))
                    {
                        // Appends one line per matched entity, so a location shared by three
                        // entities is written three times. The file is opened and closed for every
                        // line.
                        StreamWriter file = File.AppendText(locationFile);
                        file.Write(xLocations[loc]);
                        file.Write(Environment.NewLine);
                        file.Close();
                        flag= true;
                        break;//If you find it stop searching
                    }
                }
                // Matched entities are shown with Selected set to 1. Unmatched ones are still
                // added but hidden with 2, so every entity keeps a row and its saved values.
                if (flag)//Mark visible to user in the form
               {
                    // Dispatches on the type string. MM also accepts "Modular Messaging", Other
                    // also accepts "OTHER", and Session Manager also accepts "ASM". Any other
                    // type, such as "CM Range", gets no row.
                    if (row.Type.Equals(this.sipEntityType[0]))
                    {
                        rowindex = mGridCM.Rows.Add();
                        mGridCM.Rows[rowindex].Visible = true;
                        mGridCM.Rows[rowindex].Cells[0].Value = 1;
                        mGridCM.Rows[rowindex].Cells[1].Value = row.Sip_Entity_Name;
                    }
                    else if (row.Type.Equals(this.sipEntityType[1]))
                    {
                        rowindex = mGridGateway.Rows.Add();
                        mGridGateway.Rows[rowindex].Visible = true;
                        mGridGateway.Rows[rowindex].Cells[0].Value = 1;
                        mGridGateway.Rows[rowindex].Cells[1].Value = row.Sip_Entity_Name;
                    }
                    else if (row.Type.Equals(this.sipEntityType[2]) || row.Type.Equals("Modular Messaging"))
                    {
                        rowindex = mGridMM.Rows.Add();
                        mGridMM.Rows[rowindex].Visible = true;
                        mGridMM.Rows[rowindex].Cells[0].Value = 1;
                        mGridMM.Rows[rowindex].Cells[1].Value = row.Sip_Entity_Name;
                    }
                    else if (row.Type.Equals(this.sipEntityType[3]) || row.Type.Equals("OTHER"))
                    {
                        rowindex = mGridOther.Rows.Add();
                        mGridOther.Rows[rowindex].Visible = true;
                        mGridOther.Rows[rowindex].Cells[0].Value = 1;
                        mGridOther.Rows[rowindex].Cells[1].Value = row.Sip_Entity_Name;
                    }
                    else if (row.Type.Equals(this.sipEntityType[4]) || row.Type.Equals("ASM"))
                    {
                        // The Session Manager grid has no Selected column, so the name goes in
                        // column 0 and no flag is stored.
                        rowindex = mGridSessionManager.Rows.Add();
                        mGridSessionManager.Rows[rowindex].Visible = true;
                        mGridSessionManager.Rows[rowindex].Cells[0].Value = row.Sip_Entity_Name;
                    }
                    else if (row.Type.Equals(this.sipEntityType[5]))
                    {
                        rowindex = mGridSipTrunk.Rows.Add();
                        mGridSipTrunk.Rows[rowindex].Visible = true;
                        mGridSipTrunk.Rows[rowindex].Cells[0].Value = 1;
                        mGridSipTrunk.Rows[rowindex].Cells[1].Value = row.Sip_Entity_Name;
                    }
                    else if (row.Type.Equals(this.sipEntityType[6]))
                    {
                        rowindex = mGridVoicePortal.Rows.Add();
                        mGridVoicePortal.Rows[rowindex].Visible = true;
                        mGridVoicePortal.Rows[rowindex].Cells[0].Value = 1;
                        mGridVoicePortal.Rows[rowindex].Cells[1].Value = row.Sip_Entity_Name;
                    }
                }
                else
                    {
                        // Hidden rows get 2 in the Selected column, and the tab check below treats
                        // a grid whose rows all hold 2 as having nothing to show.
                        if (row.Type.Equals(this.sipEntityType[0]))
                        {
                            rowindex = mGridCM.Rows.Add();
                            mGridCM.Rows[rowindex].Visible = false;
                            mGridCM.Rows[rowindex].Cells[0].Value = 2;
                            mGridCM.Rows[rowindex].Cells[1].Value = row.Sip_Entity_Name;
                        }
                        else if (row.Type.Equals(this.sipEntityType[1]))
                        {
                            rowindex = mGridGateway.Rows.Add();
                            mGridGateway.Rows[rowindex].Visible = false;
                            mGridGateway.Rows[rowindex].Cells[0].Value = 2;
                            mGridGateway.Rows[rowindex].Cells[1].Value = row.Sip_Entity_Name;
                        }
                        else if (row.Type.Equals(this.sipEntityType[2]) || row.Type.Equals("Modular Messaging"))
                        {
                            rowindex = mGridMM.Rows.Add();
                            mGridMM.Rows[rowindex].Visible = false;
                            mGridMM.Rows[rowindex].Cells[0].Value = 2;
                            mGridMM.Rows[rowindex].Cells[1].Value = row.Sip_Entity_Name;
                        }
                        else if (row.Type.Equals(this.sipEntityType[3]) || row.Type.Equals("OTHER"))
                        {
                            rowindex = mGridOther.Rows.Add();
                            mGridOther.Rows[rowindex].Visible = false;
                            mGridOther.Rows[rowindex].Cells[0].Value = 2;
                            mGridOther.Rows[rowindex].Cells[1].Value = row.Sip_Entity_Name;
                        }
                        else if (row.Type.Equals(this.sipEntityType[4]) || row.Type.Equals("ASM"))
                        {
                            // Unmatched Session Manager entities are neither hidden nor marked, so
                            // they look the same as matched ones.
                            rowindex = mGridSessionManager.Rows.Add();
                            mGridSessionManager.Rows[rowindex].Cells[0].Value = row.Sip_Entity_Name;
                        }
                        else if (row.Type.Equals(this.sipEntityType[5]))
                        {
                            rowindex = mGridSipTrunk.Rows.Add();
                            mGridSipTrunk.Rows[rowindex].Visible = false;
                            mGridSipTrunk.Rows[rowindex].Cells[0].Value = 2;
                            mGridSipTrunk.Rows[rowindex].Cells[1].Value = row.Sip_Entity_Name;
                        }
                        else if (row.Type.Equals(this.sipEntityType[6]))
                        {
                            rowindex = mGridVoicePortal.Rows.Add();
                            mGridVoicePortal.Rows[rowindex].Visible = false;
                            mGridVoicePortal.Rows[rowindex].Cells[0].Value = 2;
                            mGridVoicePortal.Rows[rowindex].Cells[1].Value = row.Sip_Entity_Name;
                        }
            }
            }
            //Fill the form with existing data also
            if (File.Exists(filePath))
            {
                // Opened with FileShare.Read, which lets the StreamReader below open the same file
                // again for reading; lines are read only through that reader.
                FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                StreamReader fileReader = new StreamReader(filePath);
                string fileLineString = "";
                int fileLine = 0;//fileLine=0 for System Manager , 1 for CM, 2 for Gateway, 3 for MM,etc
                fileLineString = fileReader.ReadLine();
                int totalLines= 0;//to count lines in file
                // Example: the lines "System Manager", "sm-a,8.1,ip-a,", "CM",
                // "1,cm-a,8.0,S8300E," fill the three boxes, move fileLine from 0 to 1, and then
                // copy 8.0 and S8300E into the CM row named cm-a. A header counts only when it
                // equals sipEntityType[fileLine], so sections must come in grid order; a missing
                // header leaves the following lines in the previous section.
                while (fileLineString != null)
                {
                    // The System Manager section is found by its text, not its position, and this
                    // branch reads the following line itself. The saved line ends in a comma,
                    // which gives a fourth empty value that the loop does not use.
                    if (fileLineString.Equals("System Manager"))
                    {
                        totalLines++;
                        fileLineString = fileReader.ReadLine();
                        string[] fileValues = new string[3];
                        fileValues = fileLineString.Split(new Char[] { ',' });
                        for (int cols = 0; cols < systemManagerTextBox.Length; cols++)
                        {
                            systemManagerTextBox[cols].Text = fileValues[cols];
                        }

                    }
                    else if ((fileLine == 8))
                    {
                        string[] fileValues = new string[7];
                        fileValues = fileLineString.Split(new Char[] { ',' });
                        // The empty-name test drops the blank line written for the grid's
                        // new-entry row; for example ",,," splits into four empty values.
                        if (!fileValues[0].Equals(null) && (!fileValues[0].Equals("")))
                        {
                            // Range rows are added rather than matched, because this grid starts
                            // with no rows.
                            int tempRow = sipEntityDataGrid[fileLine - 1].Rows.Add();
                            for (int cols = 0; cols < (sipEntityDataGrid[fileLine - 1].ColumnCount); cols++)
                            {
                                sipEntityDataGrid[fileLine - 1].Rows[tempRow].Cells[cols].Value = fileValues[cols];
                            }
                            foreach (DataGridViewRow crow in sipEntityDataGrid[0].Rows)
                            {
                                if (crow.Cells[1].Value.Equals(sipEntityDataGrid[fileLine - 1].Rows[tempRow].Cells[0].Value))
                                {
                                    break;
                                }
                            }

                        }
                    }
                    else if (fileLineString.Equals(this.sipEntityType[fileLine]))
                    {
                        fileLine++;
                    }
                    #region Type indexing
                    else
                    {
                        string[] fileValues = new string[7];
                        fileValues = fileLineString.Split(new Char[] { ',' });
                        bool flag = false;
                        // The row whose entity the saved line names; its values go there.
                        DataGridViewRow matchRow = null;

                        // fileLine 5 means grid index 4, the Session Manager grid, whose name sits
                        // in column 0. Its rows are matched on column 0 and every column is
                        // copied.
                        if (fileLine == 5)//Special case for Sip trunk
                        {
                            foreach (DataGridViewRow crow in sipEntityDataGrid[fileLine - 1].Rows)
                            {
                                if (crow.Cells[0].Value.Equals(fileValues[0]))
                                {
                                    matchRow = crow;
                                    flag = true;
                                    break;
                                }
                            }
                            if (flag) { for (int cols = 0; cols < (sipEntityDataGrid[fileLine - 1].ColumnCount); cols++) { matchRow.Cells[cols].Value = fileValues[cols]; } }
                        }
                        else
                        {
                            // The other grids are matched on the Name in column 1. A saved line
                            // whose name has no row in the grid is dropped.
                            foreach (DataGridViewRow crow in sipEntityDataGrid[fileLine - 1].Rows)
                            {
                                if (crow.Cells[1].Value.Equals(fileValues[1]))
                                {
                                    matchRow = crow;
                                    flag = true;
                                    break;
                                }
                            }
                            if (flag)
                            {
                                // Column 0 is skipped, so Selected keeps the 1 or 2 set by the
                                // location match. For example, a saved "0,cm-a,..." for a matched
                                // entity still shows 1 after loading.
                                for (int cols = 0; cols < (sipEntityDataGrid[fileLine - 1].ColumnCount); cols++)
                                {
                                    if (cols != 0)
                                    { matchRow.Cells[cols].Value = fileValues[cols]; }
                                }
                            }
                        }
                    }
                    #endregion Type Indexing
                    fileLineString = fileReader.ReadLine();
                    totalLines++;
                }
                fileReader.Close();
                fileReader.Dispose();
                fileStream.Close();
                filePath = null;
            }
            //If there are no entities then remove the tab
            bool innerflag = false;
            // A tab is removed when its grid has no rows or every row holds 2, meaning no entity
            // of that type matched a location. Example: CM rows with 2 and 2 remove the tab; rows
            // with 2 and 1 keep it.
            if (mGridCM.Rows.Count == 0)
            {
                tabControl1.TabPages.Remove(this.tabPageCM);
            }
            else
            {
                foreach (DataGridViewRow dr in mGridCM.Rows) 
                {
                    // The cast holds because every row in these grids was made by the loop above
                    // with int 1 or 2 in column 0, and the loader never writes that column for
                    // them.
                    if ((int)dr.Cells[0].Value != 2)
                    {
                        innerflag = true;
                        break;
                    }
                }
                if (!innerflag) { this.tabControl1.TabPages.Remove(this.tabPageCM); }
            }
            // The same test follows for Gateway, MM and Other, with innerflag reset before each
            // grid.
            innerflag = false;
            if (mGridGateway.Rows.Count == 0)
            {
                tabControl1.TabPages.Remove(this.tabPageGateway);
            }
            else
            {
                foreach (DataGridViewRow dr in mGridGateway.Rows)
                {
                    if ((int)dr.Cells[0].Value != 2)
                    {
                        innerflag = true;
                        break;
                    }
                }
                if (!innerflag) { this.tabControl1.TabPages.Remove(this.tabPageGateway); }
            }
            innerflag = false;
            if (mGridMM.Rows.Count == 0)
            {
                tabControl1.TabPages.Remove(this.tabPageMM);
            }
            else
            {
                foreach (DataGridViewRow dr in mGridMM.Rows)
                {
                    if ((int)dr.Cells[0].Value != 2)
                    {
                        innerflag = true;
                        break;
                    }
                }
                if (!innerflag) { this.tabControl1.TabPages.Remove(this.tabPageMM); }
            }
            innerflag = false;
            if (mGridOther.Rows.Count == 0)
            {
                tabControl1.TabPages.Remove(this.tabPageOther);
            }
            else
            {
                foreach (DataGridViewRow dr in mGridOther.Rows)
                {
                    if ((int)dr.Cells[0].Value != 2)
                    {
                        innerflag = true;
                        break;
                    }
                }
                if (!innerflag) { this.tabControl1.TabPages.Remove(this.tabPageOther); }
            }
            //Session Manager tab is removed only when it has no rows at all.
            if (mGridSessionManager.Rows.Count == 0)
            {
                tabControl1.TabPages.Remove(this.tabPageSessionManager);
            }
            // SIP Trunk and Voice Portal follow the CM rule. The System Manager and CM Range tabs
            // are never removed here.
            innerflag = false;
            if (mGridSipTrunk.Rows.Count == 0)
            {
                tabControl1.TabPages.Remove(this.tabPageSipTrunk);
            }
            else
            {
                foreach (DataGridViewRow dr in mGridSipTrunk.Rows)
                {
                    if ((int)dr.Cells[0].Value != 2)
                    {
                        innerflag = true;
                        break;
                    }
                }
                if (!innerflag) { this.tabControl1.TabPages.Remove(this.tabPageSipTrunk); }
            }
            innerflag = false;
            if (mGridVoicePortal.Rows.Count == 0)
            {
                tabControl1.TabPages.Remove(this.tabPageVoicePortal);
            }
            else
            {
                foreach (DataGridViewRow dr in mGridVoicePortal.Rows)
                {
                    if ((int)dr.Cells[0].Value != 2)
                    {
                        innerflag = true;
                        break;
                    }
                }
                if (!innerflag) { this.tabControl1.TabPages.Remove(this.tabPageVoicePortal); }
            }  
		}

        /// <summary>
        /// Every cell edit in any grid, and every change in the three System Manager boxes below,
        /// calls the inherited ChangeTextForOKButton, including values set by code during
        /// construction.
        /// </summary>
        private void mGridCM_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            ChangeTextForOKButton();
        }
        private void mGridGateway_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            ChangeTextForOKButton();
        }
        private void mGridMM_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            ChangeTextForOKButton();
        }
        private void mGridOther_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            ChangeTextForOKButton();
        }
        private void mGridSessionManager_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            ChangeTextForOKButton();
        }
        private void mGridSipTrunk_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            ChangeTextForOKButton();
        }
        private void mGridVoicePortal_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            ChangeTextForOKButton();
        }
        private void mGridCMRange_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            ChangeTextForOKButton();
        }
        private void SystemManagerName_TextChanged(object sender, System.EventArgs e)
        {
            ChangeTextForOKButton();
        }
        private void SystemManagerRelease_TextChanged(object sender, System.EventArgs e)
        {
            ChangeTextForOKButton();
        }
        private void SystemManagerIpAddress_TextChanged(object sender, System.EventArgs e)
        {
            ChangeTextForOKButton();
        }

        /// <summary>
        /// The CM grid's Release and Type combo columns raise formatting errors for values missing
        /// from their item lists, such as a release read from the file or pasted. For the
        /// Formatting and PreferredSize contexts, ThrowException is set to false.
        /// </summary>
        private void mGridCM_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Context == DataGridViewDataErrorContexts.Formatting)
            {
                e.ThrowException = false;
            }//To Avoid Unhandled Exception for combobox
            if (e.Context == DataGridViewDataErrorContexts.PreferredSize)
            {
                e.ThrowException = false;
            }
        }
        /// <summary>
        /// The same two contexts as mGridCM_DataError are tested in one condition; errors in any
        /// other context are left as the grid reports them.
        /// </summary>
        private void mGridGateway_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Context == DataGridViewDataErrorContexts.Formatting | e.Context == DataGridViewDataErrorContexts.PreferredSize)
            {
                e.ThrowException = false;
            }
        }
        private void mGridMM_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Context == DataGridViewDataErrorContexts.Formatting | e.Context == DataGridViewDataErrorContexts.PreferredSize)
            {
                e.ThrowException = false;
            }
        }
        private void mGridOther_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Context == DataGridViewDataErrorContexts.Formatting | e.Context == DataGridViewDataErrorContexts.PreferredSize)
            {
                e.ThrowException = false;
            }
        }
        private void mGridSessionManager_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Context == DataGridViewDataErrorContexts.Formatting | e.Context == DataGridViewDataErrorContexts.PreferredSize)
            {
                e.ThrowException = false;
            }
        }
        private void mGridSipTrunk_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Context == DataGridViewDataErrorContexts.Formatting | e.Context == DataGridViewDataErrorContexts.PreferredSize)
            {
                e.ThrowException = false;
            }
        }
        private void mGridVoicePortal_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Context == DataGridViewDataErrorContexts.Formatting | e.Context == DataGridViewDataErrorContexts.PreferredSize)
            {
                e.ThrowException = false;
            }
        }
        private void mGridCMRange_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Context == DataGridViewDataErrorContexts.Formatting | e.Context == DataGridViewDataErrorContexts.PreferredSize)
            {
                e.ThrowException = false;
            }
        }

        /// <summary>
        /// Select All and Deselect All are hidden on the three tabs whose grids have no Selected
        /// column and shown on every other tab.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab.Name == "tabPageSystemManager" || tabControl1.SelectedTab.Name == "tabPageCMRange" || tabControl1.SelectedTab.Name == "tabPageSessionManager")
            {
                this.mButtonSelectAll.Visible = false;
                this.mButtonDeselectAll.Visible = false;
            }
            else
            {
                this.mButtonSelectAll.Visible = true;
                this.mButtonDeselectAll.Visible = true;
            }
        }
        /// <summary>
        /// Each grid's KeyDown passes that grid to the shared copy and paste routine.
        /// </summary>
        private void mGridCM_KeyDown_1(object sender, KeyEventArgs e)
        {
            pasteFromExcelToDataGridView(sender, e, mGridCM);
        }

        private void mGridCMRange_KeyDown(object sender, KeyEventArgs e)
        {
            pasteFromExcelToDataGridView(sender, e, mGridCMRange);
        }

        private void mGridGateway_KeyDown(object sender, KeyEventArgs e)
        {
            pasteFromExcelToDataGridView(sender, e, mGridGateway);
        }

        private void mGridMM_KeyDown(object sender, KeyEventArgs e)
        {
            pasteFromExcelToDataGridView(sender, e, mGridMM);
        }

        private void mGridOther_KeyDown(object sender, KeyEventArgs e)
        {
            pasteFromExcelToDataGridView(sender, e, mGridOther);
        }

        private void mGridSessionManager_KeyDown(object sender, KeyEventArgs e)
        {
            pasteFromExcelToDataGridView(sender, e, mGridSessionManager);
        }
        
        private void mGridSipTrunk_KeyDown(object sender, KeyEventArgs e)
        {
            pasteFromExcelToDataGridView(sender, e, mGridSipTrunk);
        }

        private void mGridVoicePortal_KeyDown(object sender, KeyEventArgs e)
        {
            pasteFromExcelToDataGridView(sender, e, mGridVoicePortal);
        }

        /// <summary>
        /// Ctrl+C puts the grid's selected cells on the clipboard. Ctrl+V writes clipboard text
        /// into existing rows from the current cell rightward and downward, with one clipboard line
        /// per row and tab-separated values per column; sender is not used.
        /// </summary>
        public void pasteFromExcelToDataGridView(object sender, KeyEventArgs e, DataGridView mdataGridView)
        {
            // Copy to clipboard
            if (e.Control && e.KeyCode == Keys.C) 
            {
                // GetClipboardContent supplies the selected cells in the grid's clipboard formats,
                // including tab-separated text, which the paste branch below splits on tabs.
                Clipboard.SetDataObject(mdataGridView.GetClipboardContent());
                e.Handled = true;
            }

            // Paste from clipboard
            if (e.Control && e.KeyCode == Keys.V)
            {
                string s = Clipboard.GetText();
                // Splitting on '\n' leaves a trailing '\r' on each line, which is removed below.
                // It also leaves an empty last item when the text ends with a newline, and that
                // item stops the loop.
                string[] lines = s.Split('\n');
                // Pasting starts at the current cell and fills rightward and downward from it.
                int row = mdataGridView.CurrentCell.RowIndex;
                int col = mdataGridView.CurrentCell.ColumnIndex;
                foreach (string line in lines)
                {
                    // Stops at the last grid row or at the first empty line. Rows are never added,
                    // so surplus lines are dropped.
                    if (row >= mdataGridView.RowCount || line.Length <= 0)
                    {
                        break;
                    }
                    // Example: "8\tS8300E\r" becomes the cells "8" and "S8300E".
                    string[] cells = line.Split('\r')[0].Split('\t');

                    // The new-entry row, which only the CM Range grid has, is not written to. row
                    // is not advanced then, so every later line reaches that row too and is
                    // skipped.
                    if (row < mdataGridView.Rows.Count && mdataGridView.Rows[row].IsNewRow == false)
                    {
                        // Row indices count hidden rows, so successive lines go into successive
                        // grid rows whether those rows are shown or not.
                        for (int i = 0; i < cells.Length; ++i)
                        {
                            double temp;
                            if (double.TryParse(cells[i], out temp))
                            {
                                // In a Release column whole numbers gain ".0", so a pasted "8"
                                // becomes "8.0" (as the CM release list has it) while "6.3" stays
                                // as it is. Any text there that parses as a double and has no dot
                                // is changed, even something like "1e3". Numbers, ranges and the
                                // Selected "1"/"0" go into the other columns as pasted.
                                if (cells[i].IndexOf(".") == -1 && col + i < mdataGridView.Columns.Count && mdataGridView.Columns[col + i].HeaderText == "Release")
                                {
                                    cells[i] = cells[i] + ".0";
                                }
                                if (col + i < mdataGridView.Columns.Count)
                                {
                                    mdataGridView.Rows[row].Cells[col + i].Value = cells[i];
                                }
                                // else just skip extra column value
                            }
                            else
                            {
                                // Text that does not parse as a number is written unchanged, with
                                // the same bound on columns.
                                if (col + i < mdataGridView.Columns.Count)
                                {
                                    mdataGridView.Rows[row].Cells[col + i].Value = cells[i];
                                }
                            }
                        }
                        row++;
                    }
                }

            }

        }


        /// <summary>
        /// Rewrites SipEntityData.txt in the layout the constructor reads. Every grid is written
        /// under its header even when its tab was removed, so each section keeps its place for the
        /// next load.
        /// </summary>
        protected override void mOKButton_Click(object sender, System.EventArgs e)
        {
            string path;
            path = Path.Combine(this.asmConfigPath, "SipEntityData.txt");
            // The old file is removed first. File.Delete does nothing when the file is absent, so
            // a first save also works.
            System.IO.File.Delete(path);

            if (!File.Exists(path))
            {
                // Creates the empty file; the StreamWriter then opens the path again and writes
                // from the start.
                System.IO.FileStream fs = new System.IO.FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                fs.Close();
                System.IO.StreamWriter sw = new System.IO.StreamWriter(path);
                sw.Write("System Manager");
                sw.Write(Environment.NewLine);

                // Each value is followed by a comma, so the line reads, for example,
                // "sm-a,8.1,ip-a,".
                for (int j = 0; j < this.SystemManagerTextBox.Length; j++)
                {
                    sw.Write(SystemManagerTextBox[j].Text);
                    sw.Write(",");
                }
                sw.Write(Environment.NewLine);

                // Grid i is written under sipEntityType[i]. The section order and names are
                // exactly what the constructor's header test steps through.
                for (int i = 0; i < this.SipEntityDataGrid.Length; i++)
                {
                    sw.Write(sipEntityType[i]);
                    sw.Write(Environment.NewLine);
                    // Rows.Count includes the CM Range grid's new-entry row, which is written as
                    // ",,," and skipped on load.
                    for (int j = 0; j < this.SipEntityDataGrid[i].Rows.Count; j++)
                    {
                        for (int k = 0; k < this.SipEntityDataGrid[i].Columns.Count; k++)
                        {
                            // Hidden rows with Selected set to 2 are written too, so the next
                            // load finds their values by name.
                            sw.Write(this.SipEntityDataGrid[i].Rows[j].Cells[k].Value);
                            // A null cell writes nothing, so an empty value still keeps its comma
                            // and column position. Example CM line: "1,cm-a,8.0,S8300E,".
                            sw.Write(",");
                        }
                        sw.Write(Environment.NewLine);
                    }
                }
                sw.Close();
                fs.Close();
                path = null;
            }

        }

        /// <summary>
        /// Sets Selected to 1 in every row of the current tab's grid, including hidden rows that
        /// hold 2. Indexes follow sipEntityDataGrid: 0 CM, 1 Gateway, 2 MM, 3 Other, 5 SIP Trunk, 6
        /// Voice Portal. Tabs without a Selected column match no branch. The loader does not read
        /// Selected back, so after reopening each row again shows 1 or 2 from the location match.
        /// </summary>
        protected override void mButtonSelectAll_Click(object sender, System.EventArgs e)
        {
            if (UserDataTabControl.SelectedTab.Name == "tabPageCM")
            {
                for (int j = 0; j < this.SipEntityDataGrid[0].Rows.Count; j++)
                {
                    this.SipEntityDataGrid[0].Rows[j].Cells[0].Value = 1;
                }
            }
            else if (UserDataTabControl.SelectedTab.Name == "tabPageGateway")
            {
                for (int j = 0; j < this.SipEntityDataGrid[1].Rows.Count; j++)
                {
                    this.SipEntityDataGrid[1].Rows[j].Cells[0].Value = 1;
                }
            }
            else if (UserDataTabControl.SelectedTab.Name == "tabPageMM")
            {
                for (int j = 0; j < this.SipEntityDataGrid[2].Rows.Count; j++)
                {
                    this.SipEntityDataGrid[2].Rows[j].Cells[0].Value = 1;
                }
            }
            else if (UserDataTabControl.SelectedTab.Name == "tabPageOther")
            {
                for (int j = 0; j < this.SipEntityDataGrid[3].Rows.Count; j++)
                {
                    this.SipEntityDataGrid[3].Rows[j].Cells[0].Value = 1;
                }
            }
            else if (UserDataTabControl.SelectedTab.Name == "tabPageSipTrunk")
            {
                for (int j = 0; j < this.SipEntityDataGrid[5].Rows.Count; j++)
                {
                    this.SipEntityDataGrid[5].Rows[j].Cells[0].Value = 1;
                }
            }
            else if (UserDataTabControl.SelectedTab.Name == "tabPageVoicePortal")
            {
                for (int j = 0; j < this.SipEntityDataGrid[6].Rows.Count; j++)
                {
                    this.SipEntityDataGrid[6].Rows[j].Cells[0].Value = 1;
                }
            }
        }

        /// <summary>
        /// Mirror of select-all, writing 0 instead. Hidden rows lose their 2 as well, and the next
        /// save writes the 0.
        /// </summary>
        protected override void mButtonDeselectAll_Click(object sender, System.EventArgs e)
        {
            if (UserDataTabControl.SelectedTab.Name == "tabPageCM")
            {
                for (int j = 0; j < this.SipEntityDataGrid[0].Rows.Count; j++)
                {
                    this.SipEntityDataGrid[0].Rows[j].Cells[0].Value = 0;
                }
            }
            else if (UserDataTabControl.SelectedTab.Name == "tabPageGateway")
            {
                for (int j = 0; j < this.SipEntityDataGrid[1].Rows.Count; j++)
                {
                    this.SipEntityDataGrid[1].Rows[j].Cells[0].Value = 0;
                }
            }
            else if (UserDataTabControl.SelectedTab.Name == "tabPageMM")
            {
                for (int j = 0; j < this.SipEntityDataGrid[2].Rows.Count; j++)
                {
                    this.SipEntityDataGrid[2].Rows[j].Cells[0].Value = 0;
                }
            }
            else if (UserDataTabControl.SelectedTab.Name == "tabPageOther")
            {
                for (int j = 0; j < this.SipEntityDataGrid[3].Rows.Count; j++)
                {
                    this.SipEntityDataGrid[3].Rows[j].Cells[0].Value = 0;
                }
            }
            else if (UserDataTabControl.SelectedTab.Name == "tabPageSipTrunk")
            {
                for (int j = 0; j < this.SipEntityDataGrid[5].Rows.Count; j++)
                {
                    this.SipEntityDataGrid[5].Rows[j].Cells[0].Value = 0;
                }
            }
            else if (UserDataTabControl.SelectedTab.Name == "tabPageVoicePortal")
            {
                for (int j = 0; j < this.SipEntityDataGrid[6].Rows.Count; j++)
                {
                    this.SipEntityDataGrid[6].Rows[j].Cells[0].Value = 0;
                }
            }
        }

        /// <summary>
        /// Opens the help topic named by the inherited mConfig, with its help path and tool name.
        /// </summary>
        protected override void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic, mConfig.HelpSelectionTopic, mConfig.ToolName);
        }

        #region Vscode

        /// <summary>
        /// Releases the designer container when disposing, then lets the base form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Designer layout. It adds the tabs in the order System Manager, CM, CM Range, Gateway,
        /// Messaging, Other, Session Manager, SIP Trunk, Voice Portal, and wires each grid's
        /// CellValueChanged, DataError and KeyDown. Selected columns use "1" and "0" as their true
        /// and false values. Only the CM Range grid keeps the default that lets the user add rows.
        /// The tab page Name strings set here are the ones the tab and select-all handlers compare.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageSystemManager = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SystemManagerLabelName = new System.Windows.Forms.Label();
            this.SystemManagerIpAddress = new System.Windows.Forms.TextBox();
            this.SystemManagerName = new System.Windows.Forms.TextBox();
            this.SystemManagerRelease = new System.Windows.Forms.TextBox();
            this.SystemManagerLabelRelease = new System.Windows.Forms.Label();
            this.SystemManagerLabelIpAddress = new System.Windows.Forms.Label();
            this.tabPageCM = new System.Windows.Forms.TabPage();
            this.mGridCM = new System.Windows.Forms.DataGridView();
            this.mColumnCMSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.mColumnCMName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mColumnCMRelease = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.mColumnCMType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tabPageCMRange = new System.Windows.Forms.TabPage();
            this.mGridCMRange = new System.Windows.Forms.DataGridView();
            this.CMRangeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CMRangeFullNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Range = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageGateway = new System.Windows.Forms.TabPage();
            this.mGridGateway = new System.Windows.Forms.DataGridView();
            this.GatewaySelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.GatewayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GatewayRelease = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GatewayType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageMM = new System.Windows.Forms.TabPage();
            this.mGridMM = new System.Windows.Forms.DataGridView();
            this.MMSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.MMName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MMRelease = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MMType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.BackendName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BackendIpAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MASName1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IPAddress1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MASName2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IPAddress2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MASName3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IPAddress3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MASName4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IPAddress4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MASName5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IPAddress5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageOther = new System.Windows.Forms.TabPage();
            this.mGridOther = new System.Windows.Forms.DataGridView();
            this.OtherSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.OtherName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OtherRelease = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OtherType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageSessionManager = new System.Windows.Forms.TabPage();
            this.mGridSessionManager = new System.Windows.Forms.DataGridView();
            this.ASMName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ASMRelease = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageSipTrunk = new System.Windows.Forms.TabPage();
            this.mGridSipTrunk = new System.Windows.Forms.DataGridView();
            this.SipTrunkSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.SipTrunkName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SipTrunkServiceProvider = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageVoicePortal = new System.Windows.Forms.TabPage();
            this.mGridVoicePortal = new System.Windows.Forms.DataGridView();
            this.VPSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.VPName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VPRelease = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VPType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mPanelGrid.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageSystemManager.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPageCM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridCM)).BeginInit();
            this.tabPageCMRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridCMRange)).BeginInit();
            this.tabPageGateway.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridGateway)).BeginInit();
            this.tabPageMM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridMM)).BeginInit();
            this.tabPageOther.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridOther)).BeginInit();
            this.tabPageSessionManager.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridSessionManager)).BeginInit();
            this.tabPageSipTrunk.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridSipTrunk)).BeginInit();
            this.tabPageVoicePortal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridVoicePortal)).BeginInit();
            this.SuspendLayout();
            // 
            // mPanelGrid
            // 
            this.mPanelGrid.Controls.Add(this.tabControl1);
            this.mPanelGrid.Size = new System.Drawing.Size(572, 326);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageSystemManager);
            this.tabControl1.Controls.Add(this.tabPageCM);
            this.tabControl1.Controls.Add(this.tabPageCMRange);
            this.tabControl1.Controls.Add(this.tabPageGateway);
            this.tabControl1.Controls.Add(this.tabPageMM);
            this.tabControl1.Controls.Add(this.tabPageOther);
            this.tabControl1.Controls.Add(this.tabPageSessionManager);
            this.tabControl1.Controls.Add(this.tabPageSipTrunk);
            this.tabControl1.Controls.Add(this.tabPageVoicePortal);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ItemSize = new System.Drawing.Size(95, 18);
            this.tabControl1.Location = new System.Drawing.Point(5, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(8, 4);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(562, 326);
            this.tabControl1.TabIndex = 7;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageSystemManager
            // 
            this.tabPageSystemManager.BackColor = System.Drawing.Color.Gainsboro;
            this.tabPageSystemManager.Controls.Add(this.groupBox1);
            this.tabPageSystemManager.Location = new System.Drawing.Point(4, 22);
            this.tabPageSystemManager.Name = "tabPageSystemManager";
            this.tabPageSystemManager.Size = new System.Drawing.Size(554, 300);
            this.tabPageSystemManager.TabIndex = 0;
            this.tabPageSystemManager.Text = "System Manager";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.SystemManagerLabelName);
            this.groupBox1.Controls.Add(this.SystemManagerIpAddress);
            this.groupBox1.Controls.Add(this.SystemManagerName);
            this.groupBox1.Controls.Add(this.SystemManagerRelease);
            this.groupBox1.Controls.Add(this.SystemManagerLabelRelease);
            this.groupBox1.Controls.Add(this.SystemManagerLabelIpAddress);
            this.groupBox1.Location = new System.Drawing.Point(21, 21);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(403, 101);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "System Manager Details";
            // 
            // SystemManagerLabelName
            // 
            this.SystemManagerLabelName.AutoSize = true;
            this.SystemManagerLabelName.Location = new System.Drawing.Point(10, 16);
            this.SystemManagerLabelName.Name = "SystemManagerLabelName";
            this.SystemManagerLabelName.Size = new System.Drawing.Size(120, 13);
            this.SystemManagerLabelName.TabIndex = 1;
            this.SystemManagerLabelName.Text = "System Manager Name:";
            // 
            // SystemManagerIpAddress
            // 
            this.SystemManagerIpAddress.Location = new System.Drawing.Point(142, 73);
            this.SystemManagerIpAddress.Name = "SystemManagerIpAddress";
            this.SystemManagerIpAddress.Size = new System.Drawing.Size(255, 20);
            this.SystemManagerIpAddress.TabIndex = 6;
            this.SystemManagerIpAddress.TextChanged += new System.EventHandler(this.SystemManagerIpAddress_TextChanged);
            // 
            // SystemManagerName
            // 
            this.SystemManagerName.Location = new System.Drawing.Point(142, 13);
            this.SystemManagerName.Name = "SystemManagerName";
            this.SystemManagerName.Size = new System.Drawing.Size(255, 20);
            this.SystemManagerName.TabIndex = 2;
            this.SystemManagerName.TextChanged += new System.EventHandler(this.SystemManagerName_TextChanged);
            // 
            // SystemManagerRelease
            // 
            this.SystemManagerRelease.Location = new System.Drawing.Point(142, 42);
            this.SystemManagerRelease.Name = "SystemManagerRelease";
            this.SystemManagerRelease.Size = new System.Drawing.Size(255, 20);
            this.SystemManagerRelease.TabIndex = 5;
            this.SystemManagerRelease.TextChanged += new System.EventHandler(this.SystemManagerRelease_TextChanged);
            // 
            // SystemManagerLabelRelease
            // 
            this.SystemManagerLabelRelease.AutoSize = true;
            this.SystemManagerLabelRelease.Location = new System.Drawing.Point(10, 45);
            this.SystemManagerLabelRelease.Name = "SystemManagerLabelRelease";
            this.SystemManagerLabelRelease.Size = new System.Drawing.Size(49, 13);
            this.SystemManagerLabelRelease.TabIndex = 3;
            this.SystemManagerLabelRelease.Text = "Release:";
            // 
            // SystemManagerLabelIpAddress
            // 
            this.SystemManagerLabelIpAddress.AutoSize = true;
            this.SystemManagerLabelIpAddress.Location = new System.Drawing.Point(10, 73);
            this.SystemManagerLabelIpAddress.Name = "SystemManagerLabelIpAddress";
            this.SystemManagerLabelIpAddress.Size = new System.Drawing.Size(61, 13);
            this.SystemManagerLabelIpAddress.TabIndex = 4;
            this.SystemManagerLabelIpAddress.Text = "IP Address:";
            // 
            // tabPageCM
            // 
            this.tabPageCM.Controls.Add(this.mGridCM);
            this.tabPageCM.Location = new System.Drawing.Point(4, 22);
            this.tabPageCM.Name = "tabPageCM";
            this.tabPageCM.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCM.Size = new System.Drawing.Size(554, 300);
            this.tabPageCM.TabIndex = 0;
            this.tabPageCM.Text = "CM";
            this.tabPageCM.UseVisualStyleBackColor = true;
            // 
            // mGridCM
            // 
            this.mGridCM.AllowUserToAddRows = false;
            this.mGridCM.AllowUserToDeleteRows = false;
            this.mGridCM.AllowUserToResizeRows = false;
            this.mGridCM.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mGridCM.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridCM.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mColumnCMSelected,
            this.mColumnCMName,
            this.mColumnCMRelease,
            this.mColumnCMType});
            this.mGridCM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridCM.GridColor = System.Drawing.SystemColors.Control;
            this.mGridCM.Location = new System.Drawing.Point(3, 3);
            this.mGridCM.Name = "mGridCM";
            this.mGridCM.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mGridCM.Size = new System.Drawing.Size(548, 294);
            this.mGridCM.TabIndex = 0;
            this.mGridCM.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.mGridCM_CellValueChanged);
            this.mGridCM.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.mGridCM_DataError);
            this.mGridCM.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mGridCM_KeyDown_1);
            // 
            // mColumnCMSelected
            // 
            this.mColumnCMSelected.DataPropertyName = "(none)";
            this.mColumnCMSelected.FalseValue = "0";
            this.mColumnCMSelected.HeaderText = "Selected";
            this.mColumnCMSelected.IndeterminateValue = "";
            this.mColumnCMSelected.Name = "mColumnCMSelected";
            this.mColumnCMSelected.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.mColumnCMSelected.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.mColumnCMSelected.TrueValue = "1";
            // 
            // mColumnCMName
            // 
            this.mColumnCMName.HeaderText = "Name";
            this.mColumnCMName.Name = "mColumnCMName";
            this.mColumnCMName.ReadOnly = true;
            // 
            // mColumnCMRelease
            // 
            this.mColumnCMRelease.HeaderText = "Release";
            this.mColumnCMRelease.Items.AddRange(new object[] {
            "5.0",
            "5.1",
            "5.2",
            "6.0",
            "6.2",
            "6.3",
            "6.3.2",
            "6.3.6",
            "7.0",
            "7.0.1",
            "8.0",
            "8.0.1",
            "8.1",
            "8.1.2",
            "8.1.3",
            "8.1.4",
            "10.1"});
            this.mColumnCMRelease.Name = "mColumnCMRelease";
            // 
            // mColumnCMType
            // 
            this.mColumnCMType.HeaderText = "Type";
            this.mColumnCMType.Items.AddRange(new object[] {
            "R610 Simplex",
            "R610 Duplex",
            "R620 Simplex",
            "R620 Duplex",
            "DL360 G7 Simplex",
            "DL360 G7 Duplex",
            "DL360 G8 Simplex",
            "DL360 G8 Duplex",
            "S8710",
            "S8720",
            "S8730",
            "S8800 Simplex",
            "S8800 Duplex",
            "S8300D",
            "S8300E",
            "S8300_G250",
            "S8300_G350",
            "S8300-G430",
            "S8300_G450",
            "S8300_G700",
            "S8400",
            "S8400_G650",
            "S8500B",
            "S8500C",
            "S8510 Simplex"});
            this.mColumnCMType.Name = "mColumnCMType";
            this.mColumnCMType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.mColumnCMType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // tabPageCMRange
            // 
            this.tabPageCMRange.Controls.Add(this.mGridCMRange);
            this.tabPageCMRange.Location = new System.Drawing.Point(4, 22);
            this.tabPageCMRange.Name = "tabPageCMRange";
            this.tabPageCMRange.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCMRange.Size = new System.Drawing.Size(575, 300);
            this.tabPageCMRange.TabIndex = 7;
            this.tabPageCMRange.Text = "CM Range";
            this.tabPageCMRange.UseVisualStyleBackColor = true;
            // 
            // mGridCMRange
            // 
            this.mGridCMRange.AllowUserToResizeRows = false;
            this.mGridCMRange.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mGridCMRange.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridCMRange.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CMRangeName,
            this.CMRangeFullNumber,
            this.Range});
            this.mGridCMRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridCMRange.GridColor = System.Drawing.SystemColors.Control;
            this.mGridCMRange.Location = new System.Drawing.Point(3, 3);
            this.mGridCMRange.Name = "mGridCMRange";
            this.mGridCMRange.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mGridCMRange.Size = new System.Drawing.Size(569, 294);
            this.mGridCMRange.TabIndex = 0;
            this.mGridCMRange.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.mGridCMRange_CellValueChanged);
            this.mGridCMRange.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.mGridCMRange_DataError);
            this.mGridCMRange.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mGridCMRange_KeyDown);
            // 
            // CMRangeName
            // 
            this.CMRangeName.HeaderText = "Name";
            this.CMRangeName.Name = "CMRangeName";
            // 
            // CMRangeFullNumber
            // 
            this.CMRangeFullNumber.HeaderText = "Full Number";
            this.CMRangeFullNumber.Name = "CMRangeFullNumber";
            // 
            // Range
            // 
            this.Range.HeaderText = "Range";
            this.Range.Name = "Range";
            // 
            // tabPageGateway
            // 
            this.tabPageGateway.Controls.Add(this.mGridGateway);
            this.tabPageGateway.Location = new System.Drawing.Point(4, 22);
            this.tabPageGateway.Name = "tabPageGateway";
            this.tabPageGateway.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGateway.Size = new System.Drawing.Size(575, 300);
            this.tabPageGateway.TabIndex = 1;
            this.tabPageGateway.Text = "Gateway";
            this.tabPageGateway.UseVisualStyleBackColor = true;
            // 
            // mGridGateway
            // 
            this.mGridGateway.AllowUserToAddRows = false;
            this.mGridGateway.AllowUserToDeleteRows = false;
            this.mGridGateway.AllowUserToResizeRows = false;
            this.mGridGateway.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mGridGateway.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridGateway.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GatewaySelected,
            this.GatewayName,
            this.GatewayRelease,
            this.GatewayType});
            this.mGridGateway.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridGateway.GridColor = System.Drawing.SystemColors.Control;
            this.mGridGateway.Location = new System.Drawing.Point(3, 3);
            this.mGridGateway.Name = "mGridGateway";
            this.mGridGateway.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mGridGateway.Size = new System.Drawing.Size(569, 294);
            this.mGridGateway.TabIndex = 0;
            this.mGridGateway.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.mGridGateway_CellValueChanged);
            this.mGridGateway.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.mGridGateway_DataError);
            this.mGridGateway.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mGridGateway_KeyDown);
            // 
            // GatewaySelected
            // 
            this.GatewaySelected.FalseValue = "0";
            this.GatewaySelected.HeaderText = "Selected";
            this.GatewaySelected.Name = "GatewaySelected";
            this.GatewaySelected.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.GatewaySelected.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.GatewaySelected.TrueValue = "1";
            // 
            // GatewayName
            // 
            this.GatewayName.HeaderText = "Name";
            this.GatewayName.Name = "GatewayName";
            this.GatewayName.ReadOnly = true;
            // 
            // GatewayRelease
            // 
            this.GatewayRelease.HeaderText = "Release";
            this.GatewayRelease.Name = "GatewayRelease";
            // 
            // GatewayType
            // 
            this.GatewayType.HeaderText = "Type";
            this.GatewayType.Name = "GatewayType";
            // 
            // tabPageMM
            // 
            this.tabPageMM.Controls.Add(this.mGridMM);
            this.tabPageMM.Location = new System.Drawing.Point(4, 22);
            this.tabPageMM.Name = "tabPageMM";
            this.tabPageMM.Size = new System.Drawing.Size(575, 300);
            this.tabPageMM.TabIndex = 2;
            this.tabPageMM.Text = "Messaging";
            this.tabPageMM.UseVisualStyleBackColor = true;
            // 
            // mGridMM
            // 
            this.mGridMM.AllowUserToAddRows = false;
            this.mGridMM.AllowUserToDeleteRows = false;
            this.mGridMM.AllowUserToResizeRows = false;
            this.mGridMM.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mGridMM.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridMM.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MMSelected,
            this.MMName,
            this.MMRelease,
            this.MMType,
            this.BackendName,
            this.BackendIpAddress,
            this.MASName1,
            this.IPAddress1,
            this.MASName2,
            this.IPAddress2,
            this.MASName3,
            this.IPAddress3,
            this.MASName4,
            this.IPAddress4,
            this.MASName5,
            this.IPAddress5});
            this.mGridMM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridMM.GridColor = System.Drawing.SystemColors.Control;
            this.mGridMM.Location = new System.Drawing.Point(0, 0);
            this.mGridMM.Name = "mGridMM";
            this.mGridMM.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mGridMM.Size = new System.Drawing.Size(575, 300);
            this.mGridMM.TabIndex = 0;
            this.mGridMM.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.mGridMM_CellValueChanged);
            this.mGridMM.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.mGridMM_DataError);
            this.mGridMM.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mGridMM_KeyDown);
            // 
            // MMSelected
            // 
            this.MMSelected.FalseValue = "0";
            this.MMSelected.HeaderText = "Selected";
            this.MMSelected.Name = "MMSelected";
            this.MMSelected.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.MMSelected.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.MMSelected.TrueValue = "1";
            // 
            // MMName
            // 
            this.MMName.HeaderText = "Name";
            this.MMName.Name = "MMName";
            this.MMName.ReadOnly = true;
            // 
            // MMRelease
            // 
            this.MMRelease.HeaderText = "Release";
            this.MMRelease.Name = "MMRelease";
            // 
            // MMType
            // 
            this.MMType.HeaderText = "Type";
            this.MMType.Items.AddRange(new object[] {
            "MAS/MSS",
            "MAS/Exchange",
            "MAS/Domino",
            "AAM",
            "AAM Server",
            "AAM Storage Server"});
            this.MMType.Name = "MMType";
            // 
            // BackendName
            // 
            this.BackendName.HeaderText = "Backend Name";
            this.BackendName.Name = "BackendName";
            // 
            // BackendIpAddress
            // 
            this.BackendIpAddress.HeaderText = "Backend IP Address";
            this.BackendIpAddress.Name = "BackendIpAddress";
            // 
            // MASName1
            // 
            this.MASName1.HeaderText = "MAS Name 1";
            this.MASName1.Name = "MASName1";
            // 
            // IPAddress1
            // 
            this.IPAddress1.HeaderText = "IP Address 1";
            this.IPAddress1.Name = "IPAddress1";
            // 
            // MASName2
            // 
            this.MASName2.HeaderText = "MAS Name 2";
            this.MASName2.Name = "MASName2";
            // 
            // IPAddress2
            // 
            this.IPAddress2.HeaderText = "IP Address 2";
            this.IPAddress2.Name = "IPAddress2";
            // 
            // MASName3
            // 
            this.MASName3.HeaderText = "MAS Name 3";
            this.MASName3.Name = "MASName3";
            // 
            // IPAddress3
            // 
            this.IPAddress3.HeaderText = "IP Address 3";
            this.IPAddress3.Name = "IPAddress3";
            // 
            // MASName4
            // 
            this.MASName4.HeaderText = "MAS Name 4";
            this.MASName4.Name = "MASName4";
            // 
            // IPAddress4
            // 
            this.IPAddress4.HeaderText = "IP Address 4";
            this.IPAddress4.Name = "IPAddress4";
            // 
            // MASName5
            // 
            this.MASName5.HeaderText = "MAS Name 5";
            this.MASName5.Name = "MASName5";
            // 
            // IPAddress5
            // 
            this.IPAddress5.HeaderText = "IP Address 5";
            this.IPAddress5.Name = "IPAddress5";
            // 
            // tabPageOther
            // 
            this.tabPageOther.Controls.Add(this.mGridOther);
            this.tabPageOther.Location = new System.Drawing.Point(4, 22);
            this.tabPageOther.Name = "tabPageOther";
            this.tabPageOther.Size = new System.Drawing.Size(575, 300);
            this.tabPageOther.TabIndex = 3;
            this.tabPageOther.Text = "Other";
            this.tabPageOther.UseVisualStyleBackColor = true;
            // 
            // mGridOther
            // 
            this.mGridOther.AllowUserToAddRows = false;
            this.mGridOther.AllowUserToDeleteRows = false;
            this.mGridOther.AllowUserToResizeRows = false;
            this.mGridOther.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mGridOther.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridOther.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.OtherSelected,
            this.OtherName,
            this.OtherRelease,
            this.OtherType});
            this.mGridOther.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridOther.GridColor = System.Drawing.SystemColors.Control;
            this.mGridOther.Location = new System.Drawing.Point(0, 0);
            this.mGridOther.Name = "mGridOther";
            this.mGridOther.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mGridOther.Size = new System.Drawing.Size(575, 300);
            this.mGridOther.TabIndex = 0;
            this.mGridOther.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.mGridOther_CellValueChanged);
            this.mGridOther.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.mGridOther_DataError);
            this.mGridOther.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mGridOther_KeyDown);
            // 
            // OtherSelected
            // 
            this.OtherSelected.FalseValue = "0";
            this.OtherSelected.HeaderText = "Selected";
            this.OtherSelected.Name = "OtherSelected";
            this.OtherSelected.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.OtherSelected.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.OtherSelected.TrueValue = "1";
            // 
            // OtherName
            // 
            this.OtherName.HeaderText = "Name";
            this.OtherName.Name = "OtherName";
            this.OtherName.ReadOnly = true;
            // 
            // OtherRelease
            // 
            this.OtherRelease.HeaderText = "Release";
            this.OtherRelease.Name = "OtherRelease";
            // 
            // OtherType
            // 
            this.OtherType.HeaderText = "Type";
            this.OtherType.Name = "OtherType";
            // 
            // tabPageSessionManager
            // 
            this.tabPageSessionManager.Controls.Add(this.mGridSessionManager);
            this.tabPageSessionManager.Location = new System.Drawing.Point(4, 22);
            this.tabPageSessionManager.Name = "tabPageSessionManager";
            this.tabPageSessionManager.Size = new System.Drawing.Size(575, 300);
            this.tabPageSessionManager.TabIndex = 4;
            this.tabPageSessionManager.Text = "Session Manager";
            this.tabPageSessionManager.UseVisualStyleBackColor = true;
            // 
            // mGridSessionManager
            // 
            this.mGridSessionManager.AllowUserToAddRows = false;
            this.mGridSessionManager.AllowUserToDeleteRows = false;
            this.mGridSessionManager.AllowUserToResizeRows = false;
            this.mGridSessionManager.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mGridSessionManager.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridSessionManager.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ASMName,
            this.ASMRelease});
            this.mGridSessionManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridSessionManager.GridColor = System.Drawing.SystemColors.Control;
            this.mGridSessionManager.Location = new System.Drawing.Point(0, 0);
            this.mGridSessionManager.Name = "mGridSessionManager";
            this.mGridSessionManager.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mGridSessionManager.Size = new System.Drawing.Size(575, 300);
            this.mGridSessionManager.TabIndex = 0;
            this.mGridSessionManager.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.mGridSessionManager_CellValueChanged);
            this.mGridSessionManager.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.mGridSessionManager_DataError);
            this.mGridSessionManager.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mGridSessionManager_KeyDown);
            // 
            // ASMName
            // 
            this.ASMName.HeaderText = "Name";
            this.ASMName.Name = "ASMName";
            this.ASMName.ReadOnly = true;
            // 
            // ASMRelease
            // 
            this.ASMRelease.HeaderText = "Release";
            this.ASMRelease.Name = "ASMRelease";
            // 
            // tabPageSipTrunk
            // 
            this.tabPageSipTrunk.Controls.Add(this.mGridSipTrunk);
            this.tabPageSipTrunk.Location = new System.Drawing.Point(4, 22);
            this.tabPageSipTrunk.Name = "tabPageSipTrunk";
            this.tabPageSipTrunk.Size = new System.Drawing.Size(575, 300);
            this.tabPageSipTrunk.TabIndex = 5;
            this.tabPageSipTrunk.Text = "SIP Trunk";
            this.tabPageSipTrunk.UseVisualStyleBackColor = true;
            // 
            // mGridSipTrunk
            // 
            this.mGridSipTrunk.AllowUserToAddRows = false;
            this.mGridSipTrunk.AllowUserToDeleteRows = false;
            this.mGridSipTrunk.AllowUserToResizeRows = false;
            this.mGridSipTrunk.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mGridSipTrunk.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridSipTrunk.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SipTrunkSelected,
            this.SipTrunkName,
            this.SipTrunkServiceProvider});
            this.mGridSipTrunk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridSipTrunk.GridColor = System.Drawing.SystemColors.Control;
            this.mGridSipTrunk.Location = new System.Drawing.Point(0, 0);
            this.mGridSipTrunk.Name = "mGridSipTrunk";
            this.mGridSipTrunk.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mGridSipTrunk.Size = new System.Drawing.Size(575, 300);
            this.mGridSipTrunk.TabIndex = 0;
            this.mGridSipTrunk.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.mGridSipTrunk_CellValueChanged);
            this.mGridSipTrunk.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.mGridSipTrunk_DataError);
            this.mGridSipTrunk.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mGridSipTrunk_KeyDown);
            // 
            // SipTrunkSelected
            // 
            this.SipTrunkSelected.FalseValue = "0";
            this.SipTrunkSelected.HeaderText = "Selected";
            this.SipTrunkSelected.Name = "SipTrunkSelected";
            this.SipTrunkSelected.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.SipTrunkSelected.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.SipTrunkSelected.TrueValue = "1";
            // 
            // SipTrunkName
            // 
            this.SipTrunkName.HeaderText = "Name";
            this.SipTrunkName.Name = "SipTrunkName";
            this.SipTrunkName.ReadOnly = true;
            // 
            // SipTrunkServiceProvider
            // 
            this.SipTrunkServiceProvider.HeaderText = "Service Provider";
            this.SipTrunkServiceProvider.Name = "SipTrunkServiceProvider";
            // 
            // tabPageVoicePortal
            // 
            this.tabPageVoicePortal.Controls.Add(this.mGridVoicePortal);
            this.tabPageVoicePortal.Location = new System.Drawing.Point(4, 22);
            this.tabPageVoicePortal.Name = "tabPageVoicePortal";
            this.tabPageVoicePortal.Size = new System.Drawing.Size(575, 300);
            this.tabPageVoicePortal.TabIndex = 6;
            this.tabPageVoicePortal.Text = "Voice Portal";
            this.tabPageVoicePortal.UseVisualStyleBackColor = true;
            // 
            // mGridVoicePortal
            // 
            this.mGridVoicePortal.AllowUserToAddRows = false;
            this.mGridVoicePortal.AllowUserToDeleteRows = false;
            this.mGridVoicePortal.AllowUserToResizeRows = false;
            this.mGridVoicePortal.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.mGridVoicePortal.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mGridVoicePortal.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.VPSelected,
            this.VPName,
            this.VPRelease,
            this.VPType});
            this.mGridVoicePortal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridVoicePortal.GridColor = System.Drawing.SystemColors.Control;
            this.mGridVoicePortal.Location = new System.Drawing.Point(0, 0);
            this.mGridVoicePortal.Name = "mGridVoicePortal";
            this.mGridVoicePortal.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mGridVoicePortal.Size = new System.Drawing.Size(575, 300);
            this.mGridVoicePortal.TabIndex = 0;
            this.mGridVoicePortal.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.mGridVoicePortal_CellValueChanged);
            this.mGridVoicePortal.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.mGridVoicePortal_DataError);
            this.mGridVoicePortal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mGridVoicePortal_KeyDown);
            // 
            // VPSelected
            // 
            this.VPSelected.FalseValue = "0";
            this.VPSelected.HeaderText = "Selected";
            this.VPSelected.Name = "VPSelected";
            this.VPSelected.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.VPSelected.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.VPSelected.TrueValue = "1";
            // 
            // VPName
            // 
            this.VPName.HeaderText = "Name";
            this.VPName.Name = "VPName";
            this.VPName.ReadOnly = true;
            // 
            // VPRelease
            // 
            this.VPRelease.HeaderText = "Release";
            this.VPRelease.Name = "VPRelease";
            // 
            // VPType
            // 
            this.VPType.HeaderText = "Type";
            this.VPType.Name = "VPType";
            // 
            // EnterAdditionalDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(572, 431);
            this.Name = "EnterAdditionalDataForm";
            this.Text = "Enter Additional Data";
            this.Controls.SetChildIndex(this.mPanelGrid, 0);
            this.mPanelGrid.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageSystemManager.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPageCM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridCM)).EndInit();
            this.tabPageCMRange.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridCMRange)).EndInit();
            this.tabPageGateway.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridGateway)).EndInit();
            this.tabPageMM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridMM)).EndInit();
            this.tabPageOther.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridOther)).EndInit();
            this.tabPageSessionManager.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridSessionManager)).EndInit();
            this.tabPageSipTrunk.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridSipTrunk)).EndInit();
            this.tabPageVoicePortal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridVoicePortal)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion Vscode
    }

    #endregion Constructors
}
