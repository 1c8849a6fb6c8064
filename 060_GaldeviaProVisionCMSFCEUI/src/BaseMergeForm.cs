/*
 * Dialog for assembling a merge project: the user picks a merge definition, a target version and a
 * mapping spreadsheet, then builds a right-hand tree from config nodes chosen in the left-hand
 * project tree. Choosing a merge loads its definition into ds and fills the target version list.
 * The first config added creates the project root with the target CMS and config entries, and each
 * later add appends a source CMS with its config. Each CMS-level node has a matching
 * TreeViewCMSItem in m_selectedProjects, whose detached CMSs rows carry names, paths and versions.
 * Next asks for a core CMS in SelectCoreCMSForm, then writes the properties and CMSs rows into
 * m_project and creates the project and its report folder.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.CMSFCE.Model;
using Form = System.Windows.Forms.Form;
namespace Galdevia.ProVision.CMSFCE.UI
{
	public partial class BaseMergeForm : Form
	{
		#region constants
		
		/// <summary>
		/// Labels for the target CMS and config nodes; AddTargetCMS uses them both as node text and
		/// as the row's CMSName and ConfigName, and RemoveFromSelectedList finds the target item by
		/// this text.
		/// </summary>
		private const string TARGET_CONFIG					= "Target Config";
		private const string TARGET_SWITCH					= "Target Switch"; 
		private const string TARGET_CMS						= "Target CMS"; 
		/// <summary>
		/// Name used for the root node and config paths while the project name box is empty;
		/// ApplyProjectNameChange replaces it once a name is typed and the box loses focus.
		/// </summary>
		private const string DEFAULT_PROJECT_NAME			= "DEFAULT_PROJECT_NAME";
		
		#endregion constants
		
		#region private members
		/// <summary>
		/// Project name as it was when the name box gained focus; the Leave handler compares
		/// against it so paths are rebuilt only when the trimmed name really changed.
		/// </summary>
		private string m_previousProjectName = "";
		
		/// <summary>
		/// Must be set before m_buttonNext_Click runs, which reads its ProjectName and ProjectDS
		/// and closes and recreates it.
		/// </summary>
		protected CMSFCEProject m_project;
		/// <summary>
		/// Dataset of the currently selected merge, replaced by PopulatePlatformSoftware on each
		/// merge change and null until a merge is chosen. Its CMSs table only supplies new detached
		/// rows; they are never added to it.
		/// </summary>
		protected CMSFCEDataset ds;
        /// <summary>
        /// One TreeViewCMSItem per CMS node in the right tree; index 0 holds the target item
        /// because AddTargetCMS runs whenever that tree is empty, before any source is appended.
        /// PopulateDataTable, PopulateCMSsTable, AfterLabelEdit and ChangeTargetVersion rely on
        /// that order.
        /// </summary>
        protected ArrayList m_selectedProjects;
		/// <summary>
		/// Column names of the table handed to SelectCoreCMSForm.
		/// </summary>
		private string CMS_NAME_COLUMN="CMS";
        private string CONFIG_NAME_COLUMN="Config";
		private System.ComponentModel.IContainer components;
		
		#endregion private members
        
		#region Control declarations
		protected System.Windows.Forms.Button m_buttonAdd;
		protected System.Windows.Forms.Button m_buttonRemove;
		protected System.Windows.Forms.Button m_buttonRemoveAll;
		protected System.Windows.Forms.GroupBox m_groupBoxProjectDetails;
		protected System.Windows.Forms.Label m_labelCMSMerge;
		protected System.Windows.Forms.ComboBox m_comboBoxCMSMerge;
		protected System.Windows.Forms.Label m_labelProjectName;
		protected System.Windows.Forms.Label m_labelMappingXLSFile;
		protected System.Windows.Forms.ComboBox m_comboBoxTargetVer;
		protected System.Windows.Forms.Label m_labelTargetVersion;
		protected System.Windows.Forms.Label m_labelDescription;
		protected System.Windows.Forms.TextBox m_textBoxDescription;
		protected System.Windows.Forms.GroupBox m_groupBoxProVisionProjects;
		protected System.Windows.Forms.Label m_labelSelect;
		protected System.Windows.Forms.Label m_labelProjects;
		protected System.Windows.Forms.Label m_labelSMProjects;
		protected System.Windows.Forms.TreeView m_treeViewProjects;
		protected System.Windows.Forms.TreeView m_treeViewCMSFCEProject;
		protected System.Windows.Forms.Button m_buttonHelp;
		protected System.Windows.Forms.Button m_buttonNext;
		protected System.Windows.Forms.Button m_buttonCancel;
		private System.Windows.Forms.ImageList m_imageList;
		protected System.Windows.Forms.TextBox m_textBoxProjectName;
		private System.Windows.Forms.ContextMenu m_menuSMProjectsTree;
		private System.Windows.Forms.MenuItem m_menuSMProjectsTreeRename;
		protected System.Windows.Forms.Button m_buttonBrowse;
		protected System.Windows.Forms.TextBox m_textboxMappingXLSFile;

		#endregion Control declarations

		#region Constructors
		public BaseMergeForm()
		{
            // Handlers are wired here first, so the selection made below already raises
            // SelectedValueChanged.
            InitializeComponent();
            
            WindowHelper.PopulateComboBox(m_comboBoxCMSMerge, CMSFCEConfig.CMSFCEMergePath, ".fcd");
            // ProjType is virtual and read during construction, so a subclass override runs before
            // the subclass constructor body and must not depend on that subclass's own fields.
            CMSFCEWindowHelper.FilterComboBox(m_comboBoxCMSMerge, ProjType); // filter merges if new 1.2 or 2.1 merge.
            m_selectedProjects = new ArrayList();

            // if only one merge form loaded,selected by default
            if (m_comboBoxCMSMerge.Items.Count == 1)
            {
                // With a single merge, this selection fires
                // m_comboBoxCMSMerge_SelectedValueChanged, which loads ds and the target versions
                // at once.
                m_comboBoxCMSMerge.SelectedIndex = 0;
            }

            WindowHelper.PopulateTreeView(m_treeViewProjects, ".sai");
		}
		#endregion Constructors
		
		#region Event handlers	

		/// <summary>
		/// Processes the provided function keys-implement help.
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="keyData"></param>
		/// <returns>True if the key has handled else false.</returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{			
			// F1 runs the help handler with null arguments; the key still goes on to the base
			// processing, whose result is returned.
			if (keyData == Keys.F1) 
			{
				m_buttonHelp_Click(null, null);
			} 
			
			return base.ProcessCmdKey(ref msg, keyData);
		}
		
		#endregion Event handlers

		#region Properties
		
		/// <summary>
		/// Returns the target project type for this instance.
		/// </summary>
		virtual protected ProjectType ProjType
		{
			// Base value is Merge; subclasses override it to change which merges FilterComboBox
			// keeps.
			get
			{
				return ProjectType.Merge;
			}
		}

		/// <summary>
		/// Includes the target item at index 0, so it is one more than the number of sources.
		/// </summary>
		private int NumberOfCMSs
		{
			get{return m_selectedProjects.Count;}
		}
		#endregion Properties

		#region Class methods

		/// <summary>
		/// Moves the user to the renameform
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void m_buttonNext_Click(object sender, System.EventArgs e)
		{			
			if(!WindowHelper.ValidateProjectName(m_textBoxProjectName.Text)) return;

			// For a name of "Merge1" the project file is Merge1.fct directly under
			// CMSFCEProjectsPath.
			string pathname = Path.Combine(CMSFCEConfig.CMSFCEProjectsPath, m_textBoxProjectName.Text + ".fct");

			// Only a Yes lets the wizard continue; any other answer leaves the dialog open with
			// nothing changed.
			DialogResult result = CMSFCEWindowHelper.CanProcessProject(pathname);
			if (result != DialogResult.Yes)
				return;

			// When the typed name equals the current project's name, the project is marked saved
			// before it is closed below.
			if(m_project.ProjectName == m_textBoxProjectName.Text)
				m_project.Saved = true;
				
			try
			{		
				// Populate the Mapping XLS full path.
				string strMappingXLSFilePath = m_textboxMappingXLSFile.Text;
                
                DataView dv = new DataView();
				// get the merge to merge configuration merge list into dv
				DataTable dt = new DataTable("CMSDataTable");
				dt.Rows.Clear();

				//Populate rows with CMS information
				PopulateDataTable(dt);

				dv.Table = dt;

                // The user chooses the core CMS and the source and target ACD values from the
                // source rows in dv; these choices are read back from the form only on OK.
                SelectCoreCMSForm selectCMSForm = new SelectCoreCMSForm(dv);

                result = selectCMSForm.ShowDialog();

				if(result == DialogResult.OK)
				{									
					Cursor.Current = Cursors.WaitCursor;
					
					// The current project is closed before the new properties and CMSs rows are
					// written into its ProjectDS.
					m_project.Close();
					
                    //store the selected merge,cms properties and project properties into ds
					string strMergeName = m_comboBoxCMSMerge.Text;
					
					// This properties row must be added before PopulateCMSsTable, which reads
					// CoreCMS from ProjectProperties[0] and links every CMSs row to it.
					m_project.ProjectDS.ProjectProperties.AddProjectPropertiesRow(
                        strMergeName,
						m_textBoxProjectName.Text ,
						ThisProjectType,	
						m_textBoxDescription.Text,
                        0,
                        selectCMSForm.CoreCMS,
                        selectCMSForm.SourceACDToMerge,
                        selectCMSForm.TargetACDToMerge,
						strMappingXLSFilePath);
					
                    PopulateCMSsTable();
					// create the new directories for the project						
					m_project.Create(strMergeName, pathname);

					// create the report folder for the project
					string strReportPath = Path.Combine(CMSFCEConfig.CMSFCEProjectsPath, Path.Combine("Reports", m_project.ProjectName));
					// Any existing report folder for this project name is deleted with its
					// contents, then created again empty.
					if(Directory.Exists(strReportPath))
						Directory.Delete(strReportPath, true);

					BaseConfig.CreateDirectory(strReportPath);

                    Cursor.Current = Cursors.Default;
					// Setting DialogResult closes the modal dialog; a result other than OK or
					// Cancel from SelectCoreCMSForm leaves this dialog open.
					DialogResult = DialogResult.OK;
				}
				else if (result == DialogResult.Cancel)
				{
					DialogResult = DialogResult.Cancel;
				}

			}
			catch (Exception ex)
			{
				// A failure at any step restores the cursor before showing the message, and the
				// dialog stays open.
				Cursor.Current = Cursors.Default;				
				WindowHelper.DisplayError(ex.Message);
			}
		}


	   #region CMS Dataset

		/// <summary>
		/// Populate the CMS name and config name column in the data table.
		/// </summary>
		/// <param name="dt">Source datatable</param>
		private void PopulateDataTable(DataTable dt) 
		{
			//Create columns for the CMSName and Config Name
			dt.Columns.Add(CMS_NAME_COLUMN, typeof(string));
			dt.Columns.Add(CONFIG_NAME_COLUMN, typeof(string));

			// Item 0 is the target and is skipped, so the table gets one row per source; with the
			// target and two sources the count is 3 and two rows are added.
			int totalCMSs = NumberOfCMSs;

			DataRow dr;
			// Sized at count minus one, so at least the target item must be present; source i
			// lands at slot i - 1.
			string [] strConfigFiles = new string[totalCMSs - 1];

			for (int i = 0; i < totalCMSs; i++)
			{
				if (i == 0)
				{
					//Skip the first target CMS
					continue;
				}

				TreeViewCMSItem currentCMSItem = (TreeViewCMSItem) m_selectedProjects[i];

				CMSFCEDataset.CMSsRow dsCMSRow = currentCMSItem.CMSsRow;

                // Source configuration file path
                string strConfigFile = Path.Combine(BaseConfig.PVProjectsPath, CMSFCEConfig.GetConfigPath(dsCMSRow.ProjectName,
                    dsCMSRow.CMSName, ".sai", dsCMSRow.ConfigName));

                strConfigFiles[i - 1] = strConfigFile;
				dr = dt.NewRow();
				// The CMS column holds the item name ("Project - CMS" for sources), the same value
				// PopulateCMSsTable compares with CoreCMS.
				dr[CMS_NAME_COLUMN] = currentCMSItem.CMSName;
                dr[CONFIG_NAME_COLUMN] = dsCMSRow.ConfigName;
				dt.Rows.Add(dr);
			}
		}

		/// <summary>
		/// Populate the CMS Table of the dataset.
		/// </summary>		
		private void PopulateCMSsTable() 
		{
			// Rows are written as target first, then the core CMS, then the remaining sources in
			// selection order. Example: items [Target CMS, "P - A", "P - B"] with core "P - B"
			// give rows Target CMS, P - B, P - A.
			string coreCMS = m_project.ProjectDS.ProjectProperties[0].CoreCMS;

			// add the first CMS to the CMSs table
			CMSFCEDataset.CMSsRow row = ((TreeViewCMSItem) m_selectedProjects[0]).CMSsRow;	
			
			// Values are copied into new rows of the project's CMSs table, each linked to the
			// single properties row; the detached rows from ds are not themselves added.
			m_project.ProjectDS.CMSs.AddCMSsRow(row.CMSName, row.ConfigName, 
                row.ConfigPath, row.Platform, row.Type, 
                row.ProjectName, row.CMSVersion, 
                m_project.ProjectDS.ProjectProperties[0]);			
			
			// add the Core CMS
			foreach(TreeViewCMSItem item in m_selectedProjects)
			{
				// Only the first item with a matching name is written, and the break keeps it to
				// one row; if no name matches, no core row is added here.
				if(item.CMSName == coreCMS) 
				{
					row = item.CMSsRow;

					m_project.ProjectDS.CMSs.AddCMSsRow(row.CMSName, row.ConfigName, 
															   row.ConfigPath, row.Platform, row.Type,
															   row.ProjectName, row.CMSVersion,
															   m_project.ProjectDS.ProjectProperties[0]);

					break;
				}
			}
	
			// Now add all the other CMSs except the first one and the Core CMS
			int totalCMSs = m_selectedProjects.Count;

			// Starts at 1 to skip the target and skips the core CMS already written above, so no
			// source appears twice.
			for (int i = 1; i < totalCMSs; i++) 
			{
				TreeViewCMSItem currentCMSItem = (TreeViewCMSItem) m_selectedProjects[i];

				if (currentCMSItem.CMSName == coreCMS) 
				{					
					continue;
				}

				row = currentCMSItem.CMSsRow;

				m_project.ProjectDS.CMSs.AddCMSsRow(row.CMSName, row.ConfigName, 
														   row.ConfigPath, row.Platform, row.Type,
														   row.ProjectName, row.CMSVersion, 
														   m_project.ProjectDS.ProjectProperties[0]);
			}
		}


		#endregion CMS Dataset
		#endregion Class methods

		#region Event Handlers

		private void m_buttonAdd_Click(object sender, System.EventArgs e)
		{
			// Only nodes showing the config image can be added; CMS and project nodes in the left
			// tree are refused with a message.
			if ((m_treeViewProjects.SelectedNode == null) || m_treeViewProjects.SelectedNode.ImageIndex != WindowHelper.CONFIG_IMAGE) 
			{
				MessageBox.Show("No config objects have been selected.\nOnly a config object can be added to the CMSFCE project.", "Please Select Config", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			AddConfigToProject();
		}

		private void AddConfigToProject()
		{
			// ds is null until a merge is selected, and AddTargetCMS and AddSourceCMS both create
			// their rows from it.
			if (ds == null)
			{
				MessageBox.Show("No CMS merge has been selected.", "Please Select Merge", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// The first add into an empty tree builds the root and target entries so the target
			// item lands at index 0 of m_selectedProjects.
			if (m_treeViewCMSFCEProject.Nodes.Count < 1) // empty target
			{
				AddTargetCMS();
			}
			AddSourceCMS();
			m_treeViewCMSFCEProject.ExpandAll();
			UpdateButtons();
		}

		private void m_treeViewProjects_DoubleClick(object sender, System.EventArgs e)
		{
			// Same rule as the Add button, but a double click on any other node is ignored without
			// a message.
			if (m_treeViewProjects.SelectedNode == null || m_treeViewProjects.SelectedNode.ImageIndex != WindowHelper.CONFIG_IMAGE) 
				return;

			AddConfigToProject();
		}
		
        /// <summary>
        /// Add a source CMS node to the tree
        /// </summary>
		private void AddSourceCMS()
		{
			// A config node sits under its CMS node, which sits under its project node in the left
			// tree.
			string strProjectName = m_treeViewProjects.SelectedNode.Parent.Parent.Text;
			string strCMSName = m_treeViewProjects.SelectedNode.Parent.Text;            
            string strProjectNameToAdd = (m_textBoxProjectName.Text == String.Empty) ? DEFAULT_PROJECT_NAME : m_textBoxProjectName.Text;

			// A CMS already chosen from the same project is refused with a warning, so each source
			// appears only once.
			if (!IsSourceSwitchUnique(strProjectName,strCMSName))
            {
                return;
            }

			string configName = m_treeViewProjects.SelectedNode.Text;

			// Since Managed CMS are also named as CMSName - add the ProjectName.
			TreeNode cmsNode = new TreeNode(strProjectName + " - " + strCMSName); 
			cmsNode.ImageIndex = 2;
			cmsNode.SelectedImageIndex = 3;
			// Sources go under the root after the target CMS node, which stays at
			// Nodes[0].Nodes[0].
			m_treeViewCMSFCEProject.Nodes[0].Nodes.Add(cmsNode);

			TreeNode configNode = new TreeNode(configName);
			configNode.ImageIndex = 4;
			configNode.SelectedImageIndex = 5;
			cmsNode.Nodes.Add(configNode);
			
			//This data is for creating flat file. The added CMS information is no more used by UI at this point.

            //add the nodes
			CMSFCEDataset.CMSsRow row = ds.CMSs.NewCMSsRow();
			// The row comes from ds but stays detached; it only carries the values
			// PopulateCMSsTable later copies into the project dataset.
			row.ConfigName = configName;
			row.CMSName = strCMSName;
            row.ProjectName = strProjectName;
            row.Type = Enum.Format(typeof(SwitchType), SwitchType.Source, "g");

			//There is no config file at the time of adding the config to the tree view
			row.ConfigPath = CMSFCEConfig.GetConfigPath(strProjectNameToAdd, strProjectName + " - " + strCMSName, 
                ".sai", configName);
            row.Platform = String.Empty;
			// The version is looked up from the left tree's project and CMS names, not from the
			// target version list.
			row.CMSVersion = CMSFCEWindowHelper.GetCMSVersion(m_treeViewProjects.SelectedNode.Parent.Parent.Text,strCMSName);
			
			// The item name matches the tree node text, which RemoveFromSelectedList relies on
			// when the node is removed.
			TreeViewCMSItem cmsItem = new TreeViewCMSItem(cmsNode.Text, row);
			m_selectedProjects.Add(cmsItem);

		}

		private void AddTargetCMS()
		{
            string strProjectNameToAdd = (m_textBoxProjectName.Text == String.Empty) ? DEFAULT_PROJECT_NAME : m_textBoxProjectName.Text;

			TreeNode projectNode = new TreeNode();
            projectNode.Text = strProjectNameToAdd;
			projectNode.ImageIndex = 0;
			projectNode.SelectedImageIndex = 1;

			// The root becomes the tree's only top-level node, and the target CMS node becomes
			// Nodes[0].Nodes[0], the position the rename and remove code treat as the target.
			m_treeViewCMSFCEProject.Nodes.Add(projectNode);


            // add a layer for the target cms name
            TreeNode targetCMSNode = new TreeNode(TARGET_CMS);
            targetCMSNode.ImageIndex = 14;
            targetCMSNode.SelectedImageIndex = 15;
            m_treeViewCMSFCEProject.Nodes[0].Nodes.Add(targetCMSNode);
            
            TreeNode configNode = new TreeNode(TARGET_CONFIG);
			configNode.ImageIndex = 4;
			configNode.SelectedImageIndex = 5;
            targetCMSNode.Nodes.Add(configNode);

            //add the nodes
			CMSFCEDataset.CMSsRow row = ds.CMSs.NewCMSsRow();
			row.ConfigName = TARGET_CONFIG;
			row.CMSName = TARGET_CMS;
            row.ProjectName = strProjectNameToAdd;
            row.Type = Enum.Format(typeof(SwitchType), SwitchType.Target, "g");
            row.Platform = String.Empty;
			//There is no config file at the time of adding the config to the tree view
            row.CMSVersion = m_comboBoxTargetVer.SelectedItem.ToString();
            row.ConfigPath = CMSFCEConfig.GetConfigPath(strProjectNameToAdd, TARGET_CMS, ".sai", TARGET_CONFIG);
			TreeViewCMSItem cmsItem = new TreeViewCMSItem(TARGET_CMS, row);
			
            m_selectedProjects.Add(cmsItem);
		}
		
        /// <summary>
        /// Enable or disable add, remove and next button depending on the selection.
        /// </summary>
		private void UpdateButtons()
		{
			// Remove and Remove All follow only whether a root node exists.
			bool projectSelected = (m_treeViewCMSFCEProject.Nodes.Count > 0);
			m_buttonRemove.Enabled = m_buttonRemoveAll.Enabled = projectSelected;
			// GetNodeCount(true) counts nodes at all levels: root 1, target CMS and config 2, each
			// source CMS and config 2, so 7 is reached with the target and two sources. At 7 Add
			// turns off, and Next also needs a mapping file path.
			m_buttonNext.Enabled = (m_treeViewCMSFCEProject.GetNodeCount(true) >= 7) && !String.IsNullOrEmpty(m_textboxMappingXLSFile.Text);
			if (m_treeViewCMSFCEProject.GetNodeCount(true) >= 7)
			{
				m_buttonAdd.Enabled = false;
			}
			else
			{
				m_buttonAdd.Enabled = true;
			}
		}

		private void m_buttonRemove_Click(object sender, System.EventArgs e)
		{
			TreeNode selectedNode = m_treeViewCMSFCEProject.SelectedNode;
			if (selectedNode == null)
				return;

			// Selecting the root clears the whole tree and every item without further checks.
			if (selectedNode == m_treeViewCMSFCEProject.Nodes[0])
			{
				m_treeViewCMSFCEProject.Nodes.Clear();
				m_selectedProjects.Clear();
				return;
			}

			try
			{
				// Errors from the delete, such as refusing the target while sources remain, are
				// shown to the user instead of propagating.
				DeleteParentNodeIfEmpty(m_treeViewCMSFCEProject, selectedNode);
				UpdateButtons();
			}
			catch (Exception ex)
			{
				WindowHelper.DisplayError(ex.Message);
			}
		}


		/// <summary>
		/// Delete all the child nodes of the root node
		/// </summary>
		/// <param name="tree">Tree from which child nodes are removed</param>
		/// <param name="node">Current node</param>
		private void DeleteParentNodeIfEmpty(TreeView tree, TreeNode node) 
		{
			// Climbs from the selected node until it reaches a CMS-level node whose parent is the
			// root, so choosing a config removes its whole CMS entry.
			if (node.Parent.Parent == null)
			{
				// The first child of the root is the target; it may go only when it is the root's
				// sole child, and then the root goes with it.
				if (node.Parent.Nodes[0] == node) // if it is a target switch
				{
					// If it has more than target switch + config, then exception
					if (ChildNodeCount(node.Parent) > 1)
						throw new Exception("Cannot delete target config");
					else
					{
						tree.Nodes.Remove(node.Parent);
						RemoveFromSelectedList(node.Parent);
					}
				}						
				// Removes the CMS node with its config child and drops the item whose name equals
				// the node text.
				tree.Nodes.Remove(node);
				RemoveFromSelectedList(node);
					
			}
			else
				DeleteParentNodeIfEmpty(tree, node.Parent);		
				
		}

		/// <summary>
		/// Removes the item from the selected list for any change that could occur to the selected item.
		/// </summary>
		/// <param name="node">Node to be removed</param>
		private void RemoveFromSelectedList(TreeNode node) 
		{
			// Removes only the first item whose CMSName equals the node text; returning right
			// after Remove avoids continuing an ArrayList enumeration that the removal has
			// invalidated.
			foreach (TreeViewCMSItem item in m_selectedProjects)
			{
				if (item.CMSName == node.Text) 
				{
					m_selectedProjects.Remove(item);
					return;
				}
			}
	
		}

        /// <summary>
        /// Count of child nodes
        /// </summary>
        /// <param name="rootNode"></param>
        /// <returns></returns>
		private int ChildNodeCount(TreeNode rootNode)
		{
			// Counts direct children only, so a CMS node's config child is not included.
			return rootNode.GetNodeCount(false);
		}

		private void m_treeViewProjects_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Cancels selection of any left-tree node that does not show the config image.
			e.Cancel = !(e.Node.ImageIndex == WindowHelper.CONFIG_IMAGE);
		}

		private void m_buttonBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog browse = new OpenFileDialog();
			// The .xlsx filter is shown first; a chosen path is written back and may enable Next.
			browse.Filter = "xls files (*.xlsx)|*.xlsx|xls files (*.xls)|*.xls|All files (*.*)|*.*";
			browse.FilterIndex=1;
			browse.RestoreDirectory=true;
			browse.FileName	=  m_textboxMappingXLSFile.Text;
			if(browse.ShowDialog()==DialogResult.OK)
			{
				m_textboxMappingXLSFile.Text = browse.FileName;
				UpdateButtons();
			}
		}

		private void m_comboBoxCMSMerge_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// The target row gets the current version first; when the list is rebuilt below, the
			// new first version is copied in through the version combo's handler.
			ChangeTargetVersion();
			PopulatePlatformSoftware(m_comboBoxCMSMerge.SelectedItem.ToString());
		}

		private void m_comboBoxTargetVersion_SelectedValueChanged(object sender, System.EventArgs e)
		{
			ChangeTargetVersion();
		}

		private void m_textBoxProjectName_Leave(object sender, System.EventArgs e)
		{
			// Leading and trailing spaces are trimmed before comparing with the name saved on
			// Enter.
			m_textBoxProjectName.Text =  m_textBoxProjectName.Text.Trim();
			if( m_previousProjectName != m_textBoxProjectName.Text ) 
			{	
				ApplyProjectNameChange();
			}			
		}

		private void m_textBoxProjectName_Enter(object sender, System.EventArgs e)
		{
			m_previousProjectName = m_textBoxProjectName.Text;
		}

		private void m_buttonRemoveAll_Click(object sender, System.EventArgs e)
		{			
			// UpdateButtons reads only the tree and the mapping text box, so calling it before the
			// list is cleared gives the same result.
			m_treeViewCMSFCEProject.Nodes.Clear();			
			UpdateButtons();
			m_selectedProjects.Clear();
		}

		private void m_treeViewCMSFCEProject_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Cancels selection in the right tree unless the node shows the config or switch
			// image.
			e.Cancel = !((e.Node.ImageIndex == WindowHelper.CONFIG_IMAGE) || (e.Node.ImageIndex == WindowHelper.SWITCH_IMAGE));
		}

		private void m_treeViewCMSFCEProject_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			// A null label means the edit was cancelled, so nothing changes.
			if (e.Label == null)
				return;

			// Only the target CMS and target config can be edited (see BeforeLabelEdit), so both
			// branches update item 0, the target.
			if (e.Node.Parent == m_treeViewCMSFCEProject.Nodes[0]) 
			{               
                TreeViewCMSItem cmsItem = (TreeViewCMSItem) m_selectedProjects[0];
				cmsItem.CMSName = e.Label;
				cmsItem.CMSsRow.CMSName = e.Label;
                // Renaming the target CMS renames both the item and its row and rebuilds the
                // config path from project, new CMS name and config name.
                cmsItem.CMSsRow.ConfigPath = CMSFCEConfig.GetConfigPath(cmsItem.CMSsRow.ProjectName, e.Label, cmsItem.CMSsRow.ConfigName);
            }
            else if (e.Node.Parent == m_treeViewCMSFCEProject.Nodes[0].Nodes[0])
			{
				// Renaming the target config changes only the row's config name and rebuilds its
				// path; the item name stays the CMS name.
				TreeViewCMSItem cmsItem = (TreeViewCMSItem) m_selectedProjects[0];
				cmsItem.CMSsRow.ConfigName = e.Label;
                cmsItem.CMSsRow.ConfigPath = CMSFCEConfig.GetConfigPath(cmsItem.CMSsRow.ProjectName, cmsItem.CMSsRow.CMSName, e.Label);
			}
		}

        private void m_treeViewCMSFCEProject_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A right click selects the node under the pointer so the context menu's Popup and
			// Rename act on it; over empty space GetNodeAt returns null.
			if (e.Button == MouseButtons.Right) 
				m_treeViewCMSFCEProject.SelectedNode = m_treeViewCMSFCEProject.GetNodeAt(e.X, e.Y);
		}

        private void m_treeViewCMSFCEProject_Popup(object sender, System.EventArgs e)
		{
			// The null check short-circuits before Nodes[0] is read, so an empty tree is never
			// indexed here.
			TreeNode tmpSelNode = m_treeViewCMSFCEProject.SelectedNode;
			//Rename is implemented only for target config and cms names
			m_menuSMProjectsTreeRename.Enabled = ((tmpSelNode != null) && 
										((tmpSelNode == m_treeViewCMSFCEProject.Nodes[0].Nodes[0]) ||
                        				(tmpSelNode == m_treeViewCMSFCEProject.Nodes[0].Nodes[0].Nodes[0])));
		}

        private void m_treeViewCMSFCEProjectRename_Click(object sender, System.EventArgs e)
		{
			TreeNode tmpSelNode = m_treeViewCMSFCEProject.SelectedNode;

			if (tmpSelNode != null) 
			{
				// Starts the in-place edit that BeforeLabelEdit checks and AfterLabelEdit applies;
				// the F2 menu shortcut reaches it too.
				tmpSelNode.BeginEdit();
			}
		}

        private void m_treeViewCMSFCEProject_BeforeLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			TreeNode tmpSelNode = m_treeViewCMSFCEProject.SelectedNode;
			// Checks the selected node rather than e.Node; any node other than the target CMS or
			// target config has its edit cancelled.
			if((tmpSelNode != m_treeViewCMSFCEProject.Nodes[0].Nodes[0]) &&
				(tmpSelNode != m_treeViewCMSFCEProject.Nodes[0].Nodes[0].Nodes[0]))
			{
				e.CancelEdit = true;
			}
		}

		private void PopulatePlatformSoftware(string merge)
		{			
			// A fresh dataset is loaded for each merge: the form properties file first, then the
			// merge's .fcd file, both from the merge folder.
			ds = new CMSFCEDataset();
			ds.ReadXml(Path.Combine(CMSFCEConfig.CMSFCEMergePath, CMSFCEConfig.FormPropertiesFile(merge)));            
			ds.ReadXml(Path.Combine(CMSFCEConfig.CMSFCEMergePath, merge + ".fcd"));
			
			m_comboBoxTargetVer.Items.Clear();

			// Each TargetSoftware row's Type becomes one entry in the target version list.
			foreach (CMSFCEDataset.TargetSoftwareRow row in ds.TargetSoftware.Rows) 
			{
                m_comboBoxTargetVer.Items.Add(row.Type);
			}

			if (m_comboBoxTargetVer.Items.Count > 0) 
			{
				// Picking the first version raises the combo's SelectedValueChanged, so
				// ChangeTargetVersion copies it into the target row when one exists.
				m_comboBoxTargetVer.SelectedIndex  = 0;
			}
		}

		private bool IsSourceSwitchUnique(string projectName, string switchName)
        {

            // Compares against every item, the target included, and stops with a warning at the
            // first match.
            for (int i = 0; i < m_selectedProjects.Count; i++)
            {
				if(((TreeViewCMSItem) m_selectedProjects[i]).IsSameCMS(projectName,switchName))
                {
                    MessageBox.Show(string.Format("This source switch \"{0}\" in project \"{1}\" has already been selected.", switchName, projectName), "Validation Failed!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }						
			return true;
		}
		/// <summary>
		/// Set the project name for all the cms rows in the dataset.
		/// </summary>
		private void ApplyProjectNameChange() 
		{
			string changedName = m_textBoxProjectName.Text;
			
			//Apply change only if there are some cms reocrds in the dataset
			if (m_treeViewCMSFCEProject.Nodes.Count > 0) 
			{
				//Change the text of the project node in the tree view
				m_treeViewCMSFCEProject.Nodes[0].Text = changedName;
			}

			int totalCMSs = m_selectedProjects.Count;

			for (int i = 0; i < totalCMSs; i++) 
			{            
				// Only the target row takes the new project name; source rows keep their own
				// project. Example: name "Merge1" and a source row from project "Site A", CMS
				// "CMS2" give GetConfigPath("Merge1", "Site A - CMS2", ".sai", config).
				CMSFCEDataset.CMSsRow row = ((TreeViewCMSItem) m_selectedProjects[i]).CMSsRow;

                // the target project takes the changed name
                if (i == 0) row.ProjectName = changedName; 

                string configPath = CMSFCEConfig.GetConfigPath(m_textBoxProjectName.Text, (i == 0) ? row.CMSName : row.ProjectName + " - " + row.CMSName, ".sai", row.ConfigName);
				row.ConfigPath = configPath;
			}
		}

		/// <summary>
		/// Sets the target version of the first selected CMS.
		/// </summary>
		private void ChangeTargetVersion() 
		{
			// With no items there is no target row yet; AddTargetCMS reads the selected version
			// itself when it creates one.
			if (m_selectedProjects.Count > 0) 
			{
                ((TreeViewCMSItem)m_selectedProjects[0]).CMSsRow.CMSVersion = m_comboBoxTargetVer.SelectedItem.ToString();
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components such as the image list are disposed only on an explicit Dispose,
			// not from a finalizer.
			if( disposing )
			{
					if (components != null) 
				{
					components.Dispose();
				}
			}
            base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the layout and wires the event handlers above, including the context menu's Popup
		/// and the F2 Rename shortcut.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseMergeForm));
			this.m_groupBoxProjectDetails = new System.Windows.Forms.GroupBox();
			this.m_buttonBrowse = new System.Windows.Forms.Button();
			this.m_textboxMappingXLSFile = new System.Windows.Forms.TextBox();
			this.m_comboBoxTargetVer = new System.Windows.Forms.ComboBox();
			this.m_labelTargetVersion = new System.Windows.Forms.Label();
			this.m_textBoxProjectName = new System.Windows.Forms.TextBox();
			this.m_textBoxDescription = new System.Windows.Forms.TextBox();
			this.m_labelDescription = new System.Windows.Forms.Label();
			this.m_labelMappingXLSFile = new System.Windows.Forms.Label();
			this.m_labelProjectName = new System.Windows.Forms.Label();
			this.m_comboBoxCMSMerge = new System.Windows.Forms.ComboBox();
			this.m_labelCMSMerge = new System.Windows.Forms.Label();
			this.m_groupBoxProVisionProjects = new System.Windows.Forms.GroupBox();
			this.m_buttonRemoveAll = new System.Windows.Forms.Button();
			this.m_buttonRemove = new System.Windows.Forms.Button();
			this.m_buttonAdd = new System.Windows.Forms.Button();
			this.m_treeViewCMSFCEProject = new System.Windows.Forms.TreeView();
			this.m_menuSMProjectsTree = new System.Windows.Forms.ContextMenu();
			this.m_menuSMProjectsTreeRename = new System.Windows.Forms.MenuItem();
			this.m_imageList = new System.Windows.Forms.ImageList(this.components);
			this.m_treeViewProjects = new System.Windows.Forms.TreeView();
			this.m_labelSMProjects = new System.Windows.Forms.Label();
			this.m_labelProjects = new System.Windows.Forms.Label();
			this.m_labelSelect = new System.Windows.Forms.Label();
			this.m_buttonHelp = new System.Windows.Forms.Button();
			this.m_buttonNext = new System.Windows.Forms.Button();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_groupBoxProjectDetails.SuspendLayout();
			this.m_groupBoxProVisionProjects.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_groupBoxProjectDetails
			// 
			this.m_groupBoxProjectDetails.Controls.Add(this.m_buttonBrowse);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_textboxMappingXLSFile);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_comboBoxTargetVer);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelTargetVersion);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_textBoxProjectName);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_textBoxDescription);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelDescription);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelMappingXLSFile);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelProjectName);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_comboBoxCMSMerge);
			this.m_groupBoxProjectDetails.Controls.Add(this.m_labelCMSMerge);
			this.m_groupBoxProjectDetails.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_groupBoxProjectDetails.Location = new System.Drawing.Point(16, 16);
			this.m_groupBoxProjectDetails.Name = "m_groupBoxProjectDetails";
			this.m_groupBoxProjectDetails.Size = new System.Drawing.Size(544, 216);
			this.m_groupBoxProjectDetails.TabIndex = 0;
			this.m_groupBoxProjectDetails.TabStop = false;
			this.m_groupBoxProjectDetails.Text = "Project details";
			// 
			// m_buttonBrowse
			// 
			this.m_buttonBrowse.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.m_buttonBrowse.Location = new System.Drawing.Point(419, 77);
			this.m_buttonBrowse.Name = "m_buttonBrowse";
			this.m_buttonBrowse.Size = new System.Drawing.Size(75, 23);
			this.m_buttonBrowse.TabIndex = 11;
			this.m_buttonBrowse.Text = "Browse";
			this.m_buttonBrowse.UseVisualStyleBackColor = true;
			this.m_buttonBrowse.Click += new System.EventHandler(this.m_buttonBrowse_Click);
			// 
			// m_textboxMappingXLSFile
			// 
			this.m_textboxMappingXLSFile.Location = new System.Drawing.Point(124, 79);
			this.m_textboxMappingXLSFile.Name = "m_textboxMappingXLSFile";
			this.m_textboxMappingXLSFile.Size = new System.Drawing.Size(288, 20);
			this.m_textboxMappingXLSFile.TabIndex = 10;
			// 
			// m_comboBoxTargetVer
			// 
			this.m_comboBoxTargetVer.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.m_comboBoxTargetVer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxTargetVer.Location = new System.Drawing.Point(124, 108);
			this.m_comboBoxTargetVer.Name = "m_comboBoxTargetVer";
			this.m_comboBoxTargetVer.Size = new System.Drawing.Size(288, 21);
			this.m_comboBoxTargetVer.TabIndex = 4;
			this.m_comboBoxTargetVer.SelectedValueChanged += new System.EventHandler(this.m_comboBoxTargetVersion_SelectedValueChanged);
			// 
			// m_labelTargetVersion
			// 
			this.m_labelTargetVersion.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.m_labelTargetVersion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelTargetVersion.Location = new System.Drawing.Point(23, 111);
			this.m_labelTargetVersion.Name = "m_labelTargetVersion";
			this.m_labelTargetVersion.Size = new System.Drawing.Size(93, 16);
			this.m_labelTargetVersion.TabIndex = 9;
			this.m_labelTargetVersion.Text = "Target version:";
			// 
			// m_textBoxProjectName
			// 
			this.m_textBoxProjectName.Location = new System.Drawing.Point(124, 49);
			this.m_textBoxProjectName.MaxLength = 38;
			this.m_textBoxProjectName.Name = "m_textBoxProjectName";
			this.m_textBoxProjectName.Size = new System.Drawing.Size(288, 20);
			this.m_textBoxProjectName.TabIndex = 2;
			this.m_textBoxProjectName.Enter += new System.EventHandler(this.m_textBoxProjectName_Enter);
			this.m_textBoxProjectName.Leave += new System.EventHandler(this.m_textBoxProjectName_Leave);
			// 
			// m_textBoxDescription
			// 
			this.m_textBoxDescription.Location = new System.Drawing.Point(124, 147);
			this.m_textBoxDescription.Multiline = true;
			this.m_textBoxDescription.Name = "m_textBoxDescription";
			this.m_textBoxDescription.Size = new System.Drawing.Size(344, 53);
			this.m_textBoxDescription.TabIndex = 5;
			// 
			// m_labelDescription
			// 
			this.m_labelDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelDescription.Location = new System.Drawing.Point(24, 150);
			this.m_labelDescription.Name = "m_labelDescription";
			this.m_labelDescription.Size = new System.Drawing.Size(88, 16);
			this.m_labelDescription.TabIndex = 6;
			this.m_labelDescription.Text = "Description:";
			// 
			// m_labelMappingXLSFile
			// 
			this.m_labelMappingXLSFile.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelMappingXLSFile.Location = new System.Drawing.Point(23, 81);
			this.m_labelMappingXLSFile.Name = "m_labelMappingXLSFile";
			this.m_labelMappingXLSFile.Size = new System.Drawing.Size(93, 19);
			this.m_labelMappingXLSFile.TabIndex = 4;
			this.m_labelMappingXLSFile.Text = "Mapping XLS File:";
			// 
			// m_labelProjectName
			// 
			this.m_labelProjectName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelProjectName.Location = new System.Drawing.Point(24, 52);
			this.m_labelProjectName.Name = "m_labelProjectName";
			this.m_labelProjectName.Size = new System.Drawing.Size(80, 16);
			this.m_labelProjectName.TabIndex = 2;
			this.m_labelProjectName.Text = "Project name:";
			// 
			// m_comboBoxCMSMerge
			// 
			this.m_comboBoxCMSMerge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxCMSMerge.Location = new System.Drawing.Point(124, 19);
			this.m_comboBoxCMSMerge.Name = "m_comboBoxCMSMerge";
			this.m_comboBoxCMSMerge.Size = new System.Drawing.Size(288, 21);
			this.m_comboBoxCMSMerge.TabIndex = 1;
			this.m_comboBoxCMSMerge.SelectedValueChanged += new System.EventHandler(this.m_comboBoxCMSMerge_SelectedValueChanged);
			// 
			// m_labelCMSMerge
			// 
			this.m_labelCMSMerge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelCMSMerge.Location = new System.Drawing.Point(24, 21);
			this.m_labelCMSMerge.Name = "m_labelCMSMerge";
			this.m_labelCMSMerge.Size = new System.Drawing.Size(80, 16);
			this.m_labelCMSMerge.TabIndex = 0;
			this.m_labelCMSMerge.Text = "CMS merge:";
			// 
			// m_groupBoxProVisionProjects
			// 
			this.m_groupBoxProVisionProjects.Controls.Add(this.m_buttonRemoveAll);
			this.m_groupBoxProVisionProjects.Controls.Add(this.m_buttonRemove);
			this.m_groupBoxProVisionProjects.Controls.Add(this.m_buttonAdd);
			this.m_groupBoxProVisionProjects.Controls.Add(this.m_treeViewCMSFCEProject);
			this.m_groupBoxProVisionProjects.Controls.Add(this.m_treeViewProjects);
			this.m_groupBoxProVisionProjects.Controls.Add(this.m_labelSMProjects);
			this.m_groupBoxProVisionProjects.Controls.Add(this.m_labelProjects);
			this.m_groupBoxProVisionProjects.Controls.Add(this.m_labelSelect);
			this.m_groupBoxProVisionProjects.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_groupBoxProVisionProjects.Location = new System.Drawing.Point(16, 248);
			this.m_groupBoxProVisionProjects.Name = "m_groupBoxProVisionProjects";
			this.m_groupBoxProVisionProjects.Size = new System.Drawing.Size(544, 272);
			this.m_groupBoxProVisionProjects.TabIndex = 1;
			this.m_groupBoxProVisionProjects.TabStop = false;
			this.m_groupBoxProVisionProjects.Text = "ProVision projects:";
			// 
			// m_buttonRemoveAll
			// 
			this.m_buttonRemoveAll.Enabled = false;
			this.m_buttonRemoveAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_buttonRemoveAll.Location = new System.Drawing.Point(222, 208);
			this.m_buttonRemoveAll.Name = "m_buttonRemoveAll";
			this.m_buttonRemoveAll.Size = new System.Drawing.Size(88, 23);
			this.m_buttonRemoveAll.TabIndex = 9;
			this.m_buttonRemoveAll.Text = "<< Remove All";
			this.m_buttonRemoveAll.Click += new System.EventHandler(this.m_buttonRemoveAll_Click);
			// 
			// m_buttonRemove
			// 
			this.m_buttonRemove.Enabled = false;
			this.m_buttonRemove.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_buttonRemove.Location = new System.Drawing.Point(222, 152);
			this.m_buttonRemove.Name = "m_buttonRemove";
			this.m_buttonRemove.Size = new System.Drawing.Size(88, 23);
			this.m_buttonRemove.TabIndex = 8;
			this.m_buttonRemove.Text = "< Remove";
			this.m_buttonRemove.Click += new System.EventHandler(this.m_buttonRemove_Click);
			// 
			// m_buttonAdd
			// 
			this.m_buttonAdd.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_buttonAdd.Location = new System.Drawing.Point(222, 96);
			this.m_buttonAdd.Name = "m_buttonAdd";
			this.m_buttonAdd.Size = new System.Drawing.Size(88, 23);
			this.m_buttonAdd.TabIndex = 7;
			this.m_buttonAdd.Text = "Add >";
			this.m_buttonAdd.Click += new System.EventHandler(this.m_buttonAdd_Click);
			// 
			// m_treeViewCMSFCEProject
			// 
			this.m_treeViewCMSFCEProject.ContextMenu = this.m_menuSMProjectsTree;
			this.m_treeViewCMSFCEProject.ImageIndex = 0;
			this.m_treeViewCMSFCEProject.ImageList = this.m_imageList;
			this.m_treeViewCMSFCEProject.LabelEdit = true;
			this.m_treeViewCMSFCEProject.Location = new System.Drawing.Point(344, 88);
			this.m_treeViewCMSFCEProject.Name = "m_treeViewCMSFCEProject";
			this.m_treeViewCMSFCEProject.SelectedImageIndex = 0;
			this.m_treeViewCMSFCEProject.Size = new System.Drawing.Size(184, 160);
			this.m_treeViewCMSFCEProject.TabIndex = 10;
			this.m_treeViewCMSFCEProject.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.m_treeViewCMSFCEProject_BeforeLabelEdit);
			this.m_treeViewCMSFCEProject.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.m_treeViewCMSFCEProject_AfterLabelEdit);
			this.m_treeViewCMSFCEProject.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_treeViewCMSFCEProject_MouseDown);
			// 
			// m_menuSMProjectsTree
			// 
			this.m_menuSMProjectsTree.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_menuSMProjectsTreeRename});
			this.m_menuSMProjectsTree.Popup += new System.EventHandler(this.m_treeViewCMSFCEProject_Popup);
			// 
			// m_menuSMProjectsTreeRename
			// 
			this.m_menuSMProjectsTreeRename.Index = 0;
			this.m_menuSMProjectsTreeRename.Shortcut = System.Windows.Forms.Shortcut.F2;
			this.m_menuSMProjectsTreeRename.Text = "Rename";
			this.m_menuSMProjectsTreeRename.Click += new System.EventHandler(this.m_treeViewCMSFCEProjectRename_Click);
			// 
			// m_imageList
			// 
			this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
			this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.m_imageList.Images.SetKeyName(0, "");
			this.m_imageList.Images.SetKeyName(1, "");
			this.m_imageList.Images.SetKeyName(2, "");
			this.m_imageList.Images.SetKeyName(3, "");
			this.m_imageList.Images.SetKeyName(4, "");
			this.m_imageList.Images.SetKeyName(5, "");
			this.m_imageList.Images.SetKeyName(6, "");
			this.m_imageList.Images.SetKeyName(7, "");
			this.m_imageList.Images.SetKeyName(8, "");
			this.m_imageList.Images.SetKeyName(9, "");
			this.m_imageList.Images.SetKeyName(10, "");
			this.m_imageList.Images.SetKeyName(11, "");
			this.m_imageList.Images.SetKeyName(12, "");
			this.m_imageList.Images.SetKeyName(13, "");
			this.m_imageList.Images.SetKeyName(14, "");
			this.m_imageList.Images.SetKeyName(15, "");
			// 
			// m_treeViewProjects
			// 
			this.m_treeViewProjects.ImageIndex = 0;
			this.m_treeViewProjects.ImageList = this.m_imageList;
			this.m_treeViewProjects.Location = new System.Drawing.Point(8, 88);
			this.m_treeViewProjects.Name = "m_treeViewProjects";
			this.m_treeViewProjects.SelectedImageIndex = 0;
			this.m_treeViewProjects.Size = new System.Drawing.Size(184, 160);
			this.m_treeViewProjects.TabIndex = 6;
			this.m_treeViewProjects.DoubleClick += new System.EventHandler(this.m_treeViewProjects_DoubleClick);
			// 
			// m_labelSMProjects
			// 
			this.m_labelSMProjects.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelSMProjects.Location = new System.Drawing.Point(352, 64);
			this.m_labelSMProjects.Name = "m_labelSMProjects";
			this.m_labelSMProjects.Size = new System.Drawing.Size(120, 16);
			this.m_labelSMProjects.TabIndex = 2;
			this.m_labelSMProjects.Text = "CMS-FCE projects:";
			// 
			// m_labelProjects
			// 
			this.m_labelProjects.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelProjects.Location = new System.Drawing.Point(16, 64);
			this.m_labelProjects.Name = "m_labelProjects";
			this.m_labelProjects.Size = new System.Drawing.Size(100, 16);
			this.m_labelProjects.TabIndex = 1;
			this.m_labelProjects.Text = "ProVision projects:";
			// 
			// m_labelSelect
			// 
			this.m_labelSelect.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelSelect.Location = new System.Drawing.Point(8, 24);
			this.m_labelSelect.Name = "m_labelSelect";
			this.m_labelSelect.Size = new System.Drawing.Size(528, 32);
			this.m_labelSelect.TabIndex = 0;
			this.m_labelSelect.Text = "Select 1 source and 1 target CMS configurations to be added to the CMS-FCE project" +
				". ";
			// 
			// m_buttonHelp
			// 
			this.m_buttonHelp.Location = new System.Drawing.Point(480, 544);
			this.m_buttonHelp.Name = "m_buttonHelp";
			this.m_buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.m_buttonHelp.TabIndex = 13;
			this.m_buttonHelp.Text = "Help";
			// 
			// m_buttonNext
			// 
			this.m_buttonNext.Enabled = false;
			this.m_buttonNext.Location = new System.Drawing.Point(296, 544);
			this.m_buttonNext.Name = "m_buttonNext";
			this.m_buttonNext.Size = new System.Drawing.Size(75, 24);
			this.m_buttonNext.TabIndex = 11;
			this.m_buttonNext.Text = "Next >";
			this.m_buttonNext.Click += new System.EventHandler(this.m_buttonNext_Click);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.Location = new System.Drawing.Point(392, 544);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(75, 24);
			this.m_buttonCancel.TabIndex = 12;
			this.m_buttonCancel.Text = "Cancel";
			// 
			// BaseMergeForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(576, 582);
			this.Controls.Add(this.m_buttonHelp);
			this.Controls.Add(this.m_buttonNext);
			this.Controls.Add(this.m_buttonCancel);
			this.Controls.Add(this.m_groupBoxProVisionProjects);
			this.Controls.Add(this.m_groupBoxProjectDetails);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "BaseMergeForm";
			this.Text = "BaseMergeForm";
			this.m_groupBoxProjectDetails.ResumeLayout(false);
			this.m_groupBoxProjectDetails.PerformLayout();
			this.m_groupBoxProVisionProjects.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code

		#endregion Event Handlers	
	}
}
