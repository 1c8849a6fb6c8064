/*
 * Shows the rows of a dataset's profile table in a grid with a check box column, so the user can
 * tick profiles to remove. The caller creates the form with the configuration and must call
 * AddProfiles before showing it. Ticks are written to the table's "Select" column, where the
 * caller can read them after Remove sets DialogResult.OK. Every committed tick and every selection
 * change reruns EnableButtons, which enables each button only when it would change something. Help
 * opens on a separate thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SuperTool.Model;

namespace Galdevia.ProVision.SuperTool
{
	/// <summary>
	/// Summary description for ProfileSelectionForm.
	/// </summary>
	public class ProfileSelectionForm : Form
	{
		#region Member variables
		/// <summary>
		/// Read only by DisplayHelp, which takes the help path, section, topic and tool name from
		/// it.
		/// </summary>
		private AppConfig m_appConfig;		///< Application configuration data

		private System.Windows.Forms.GroupBox m_groupBoxSelect;
		private System.Windows.Forms.DataGridView m_dataGridViewProfiles;
		private System.Windows.Forms.BindingSource m_bindingSourceProfiles;
		/// <summary>
		/// Bound to the "Select" data column; every handler reaches it as Cells[0], so it must stay
		/// the first grid column.
		/// </summary>
		private System.Windows.Forms.DataGridViewCheckBoxColumn Selectd;
		private System.Windows.Forms.DataGridViewTextBoxColumn User;
		private System.Windows.Forms.DataGridViewTextBoxColumn Set;
		private System.Windows.Forms.DataGridViewTextBoxColumn Profile;
		private System.Windows.Forms.Button m_buttonRemove;
		private System.Windows.Forms.Button m_buttonCheckAll;
		private System.Windows.Forms.Button m_buttonCheckSelected;
		private System.Windows.Forms.Button m_buttonUncheckSelected;
		private System.Windows.Forms.Button m_buttonUncheckAll;
		private System.Windows.Forms.Button m_buttonHelp;
		private System.Windows.Forms.Button m_buttonClose;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The profile table's DefaultView, so ticks made in the grid land in that table's rows.
		/// </summary>
		private System.Data.DataView m_dvProfiles;

		#endregion

		#region Constructors/Destructor

		public ProfileSelectionForm( AppConfig appConfig )
		{
			m_appConfig = appConfig;
			InitializeComponent();

		}

		/// <summary>
		/// Assigning the view to the binding source is what fills the grid; until this is called
		/// the grid has no rows.
		/// </summary>
		public void AddProfiles( SuperDataSet data )
		{
			this.m_dvProfiles = data.DTProfile.DefaultView;
			this.m_bindingSourceProfiles.DataSource = this.m_dvProfiles;
		}

		#endregion

		#region Event handlers

		private void m_dataGridViewProfiles_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			EnableButtons();
		}

		/// <summary>
		/// A check box cell stays in edit mode after a click, so CellValueChanged, and with it
		/// EnableButtons, would not run until the cell lost focus without this commit.
		/// </summary>
		private void m_dataGridViewProfiles_CurrentCellDirtyStateChanged(object sender, System.EventArgs e)
		{
			// Cause change to be effective instantly.
			if( m_dataGridViewProfiles.IsCurrentCellDirty )
			{
				m_dataGridViewProfiles.CommitEdit( DataGridViewDataErrorContexts.Commit );
			}
		}

		/// <summary>
		/// Remove is enabled here whatever the checks are, since EnableButtons runs only after a
		/// value or selection change.
		/// </summary>
		private void ProfileSelectionForm_Load(object sender, System.EventArgs e)
		{
			// Requires 'load' in case it's disabled in designer.
			// Doesn't hurt to set it here since we are resetting it each time.
			m_buttonRemove.Enabled = true;
		}

		private void m_buttonRemove_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a modal form closes it and hands OK back to the caller.
			DialogResult = DialogResult.OK;
		}


		/// <summary>
		/// Each assignment raises CellValueChanged, so EnableButtons reruns once per row.
		/// </summary>
		private void m_buttonCheckAll_Click(object sender, System.EventArgs e)
		{
			foreach( DataGridViewRow row in m_dataGridViewProfiles.Rows )
			{
				row.Cells[0].Value = true;
			}
		}

		private void m_buttonCheckSelected_Click(object sender, System.EventArgs e)
		{
			foreach( DataGridViewRow row in m_dataGridViewProfiles.Rows )
			{
				if( row.Selected )
				{
					row.Cells[0].Value = true;
				}
			}
		}

		private void m_buttonUncheckSelected_Click(object sender, System.EventArgs e)
		{
			foreach( DataGridViewRow row in m_dataGridViewProfiles.Rows )
			{
				if( row.Selected )
				{
					row.Cells[0].Value = false;
				}
			}
		}

		private void m_buttonUncheckAll_Click(object sender, System.EventArgs e)
		{
			foreach( DataGridViewRow row in m_dataGridViewProfiles.Rows )
			{
				row.Cells[0].Value = false;
			}
		}

		private void m_dataGridViewProfiles_SelectionChanged(object sender, System.EventArgs e)
		{
			EnableButtons();
		}

		private void m_buttonClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void m_buttonHelp_Click(object sender, System.EventArgs e)
		{
			// The help call runs on its own thread and is given a null owner.
			new Thread( new ThreadStart(this.DisplayHelp) ).Start();
		}

		private void DisplayHelp()
		{
			WindowHelper.DisplayHelpFile( null, m_appConfig.HelpPath,
										  System.Windows.Forms.HelpNavigator.Topic,
										  m_appConfig.HelpMainSection + "/" + m_appConfig.HelpProfileSelectTopic,
										  m_appConfig.ToolName );
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Example: three rows, only the second ticked, the first selected: anyChecked true,
		/// allChecked false, anySelectedChecked false, allSelectedChecked false, so all buttons but
		/// Uncheck Selected are on.
		/// </summary>
		private void EnableButtons()
		{
			bool anyChecked = false;
			bool allChecked = true;

			foreach( DataGridViewRow row in m_dataGridViewProfiles.Rows )
			{
				// Convert.ToBoolean returns false for a null cell value, so such a row counts as
				// unchecked.
				if( Convert.ToBoolean( row.Cells[0].Value ) )
				{
					anyChecked = true;
				}
				else
				{
					allChecked = false;
				}
			}

			bool anySelected = m_dataGridViewProfiles.SelectedRows.Count > 0;
			bool anySelectedChecked = false;
			bool allSelectedChecked = true;

			if ( anySelected )
			{
				foreach( DataGridViewRow row in m_dataGridViewProfiles.SelectedRows )
				{
					if( Convert.ToBoolean( row.Cells[0].Value ) )
					{
						anySelectedChecked = true;
					}
					else
					{
						allSelectedChecked = false;
					}
				}
			}

			// With no rows, allChecked stays true and anyChecked false, so Remove, Check All and
			// Uncheck All all turn off.
			m_buttonRemove.Enabled          = anyChecked;
			m_buttonCheckAll.Enabled        = !allChecked;
			m_buttonUncheckAll.Enabled      = anyChecked;
			m_buttonCheckSelected.Enabled   = anySelected && !allSelectedChecked;
			m_buttonUncheckSelected.Enabled = anySelected && anySelectedChecked;
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container holds the binding source, so disposing it releases that too.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfileSelectionForm));
			this.m_groupBoxSelect = new System.Windows.Forms.GroupBox();
			this.m_dataGridViewProfiles = new System.Windows.Forms.DataGridView();
			this.Selectd = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.User = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Set = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Profile = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_bindingSourceProfiles = new System.Windows.Forms.BindingSource(this.components);
			this.m_buttonRemove = new System.Windows.Forms.Button();
			this.m_buttonCheckAll = new System.Windows.Forms.Button();
			this.m_buttonCheckSelected = new System.Windows.Forms.Button();
			this.m_buttonUncheckSelected = new System.Windows.Forms.Button();
			this.m_buttonUncheckAll = new System.Windows.Forms.Button();
			this.m_buttonHelp = new System.Windows.Forms.Button();
			this.m_buttonClose = new System.Windows.Forms.Button();
			this.m_groupBoxSelect.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewProfiles)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceProfiles)).BeginInit();
			this.SuspendLayout();
			// 
			// m_groupBoxSelect
			// 
			this.m_groupBoxSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_groupBoxSelect.Controls.Add(this.m_dataGridViewProfiles);
			this.m_groupBoxSelect.Location = new System.Drawing.Point(13, 13);
			this.m_groupBoxSelect.Name = "m_groupBoxSelect";
			this.m_groupBoxSelect.Size = new System.Drawing.Size(1137, 326);
			this.m_groupBoxSelect.TabIndex = 3;
			this.m_groupBoxSelect.TabStop = false;
			this.m_groupBoxSelect.Text = "&Select Profiles to Remove";
			// 
			// m_dataGridViewProfiles
			// 
			this.m_dataGridViewProfiles.AllowUserToAddRows = false;
			this.m_dataGridViewProfiles.AllowUserToDeleteRows = false;
			this.m_dataGridViewProfiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_dataGridViewProfiles.AutoGenerateColumns = false;
			this.m_dataGridViewProfiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewProfiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Selectd,
            this.User,
            this.Set,
            this.Profile});
			this.m_dataGridViewProfiles.DataSource = this.m_bindingSourceProfiles;
			this.m_dataGridViewProfiles.Location = new System.Drawing.Point(7, 22);
			this.m_dataGridViewProfiles.Name = "m_dataGridViewProfiles";
			this.m_dataGridViewProfiles.RowTemplate.Height = 24;
			this.m_dataGridViewProfiles.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.m_dataGridViewProfiles.Size = new System.Drawing.Size(1124, 298);
			this.m_dataGridViewProfiles.TabIndex = 0;
			this.m_dataGridViewProfiles.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_dataGridViewProfiles_CellValueChanged);
			this.m_dataGridViewProfiles.CurrentCellDirtyStateChanged += new System.EventHandler(this.m_dataGridViewProfiles_CurrentCellDirtyStateChanged);
			this.m_dataGridViewProfiles.SelectionChanged += new System.EventHandler(this.m_dataGridViewProfiles_SelectionChanged);
			// 
			// Selectd
			// 
			this.Selectd.DataPropertyName = "Select";
			this.Selectd.HeaderText = "Select";
			this.Selectd.Name = "Select";
			this.Selectd.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.Selectd.Width = 60;
			// 
			// User
			// 
			this.User.DataPropertyName = "User";
			this.User.HeaderText = "User";
			this.User.Name = "User";
			this.User.ReadOnly = true;
			this.User.Width = 320;
			// 
			// Set
			// 
			this.Set.DataPropertyName = "Set";
			this.Set.HeaderText = "Set";
			this.Set.Name = "Set";
			this.Set.ReadOnly = true;
			this.Set.Width = 170;
			// 
			// Profile
			// 
			this.Profile.DataPropertyName = "Type";
			this.Profile.HeaderText = "Profile";
			this.Profile.Name = "Profile";
			this.Profile.ReadOnly = true;
			this.Profile.Width = 225;
			// 
			// m_bindingSourceProfiles
			// 
			this.m_bindingSourceProfiles.Sort = "";
			// 
			// m_buttonRemove
			// 
			this.m_buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonRemove.Location = new System.Drawing.Point(907, 355);
			this.m_buttonRemove.Name = "m_buttonRemove";
			this.m_buttonRemove.Size = new System.Drawing.Size(75, 28);
			this.m_buttonRemove.TabIndex = 0;
			this.m_buttonRemove.Text = "&Remove";
			this.m_buttonRemove.UseVisualStyleBackColor = true;
			this.m_buttonRemove.Click += new System.EventHandler(this.m_buttonRemove_Click);
			// 
			// m_buttonCheckAll
			// 
			this.m_buttonCheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_buttonCheckAll.Location = new System.Drawing.Point(20, 355);
			this.m_buttonCheckAll.Name = "m_buttonCheckAll";
			this.m_buttonCheckAll.Size = new System.Drawing.Size(167, 28);
			this.m_buttonCheckAll.TabIndex = 4;
			this.m_buttonCheckAll.Text = "Check &All";
			this.m_buttonCheckAll.UseVisualStyleBackColor = true;
			this.m_buttonCheckAll.Click += new System.EventHandler(this.m_buttonCheckAll_Click);
			// 
			// m_buttonCheckSelected
			// 
			this.m_buttonCheckSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_buttonCheckSelected.Location = new System.Drawing.Point(193, 355);
			this.m_buttonCheckSelected.Name = "m_buttonCheckSelected";
			this.m_buttonCheckSelected.Size = new System.Drawing.Size(167, 28);
			this.m_buttonCheckSelected.TabIndex = 5;
			this.m_buttonCheckSelected.Text = "Check S&elected";
			this.m_buttonCheckSelected.UseVisualStyleBackColor = true;
			this.m_buttonCheckSelected.Click += new System.EventHandler(this.m_buttonCheckSelected_Click);
			// 
			// m_buttonUncheckSelected
			// 
			this.m_buttonUncheckSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_buttonUncheckSelected.Location = new System.Drawing.Point(366, 355);
			this.m_buttonUncheckSelected.Name = "m_buttonUncheckSelected";
			this.m_buttonUncheckSelected.Size = new System.Drawing.Size(167, 28);
			this.m_buttonUncheckSelected.TabIndex = 6;
			this.m_buttonUncheckSelected.Text = "U&ncheck Selected";
			this.m_buttonUncheckSelected.UseVisualStyleBackColor = true;
			this.m_buttonUncheckSelected.Click += new System.EventHandler(this.m_buttonUncheckSelected_Click);
			// 
			// m_buttonUncheckAll
			// 
			this.m_buttonUncheckAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_buttonUncheckAll.Location = new System.Drawing.Point(539, 355);
			this.m_buttonUncheckAll.Name = "m_buttonUncheckAll";
			this.m_buttonUncheckAll.Size = new System.Drawing.Size(167, 28);
			this.m_buttonUncheckAll.TabIndex = 7;
			this.m_buttonUncheckAll.Text = "&Uncheck All";
			this.m_buttonUncheckAll.UseVisualStyleBackColor = true;
			this.m_buttonUncheckAll.Click += new System.EventHandler(this.m_buttonUncheckAll_Click);
			// 
			// m_buttonHelp
			// 
			this.m_buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonHelp.Location = new System.Drawing.Point(1069, 355);
			this.m_buttonHelp.Name = "m_buttonHelp";
			this.m_buttonHelp.Size = new System.Drawing.Size(75, 28);
			this.m_buttonHelp.TabIndex = 2;
			this.m_buttonHelp.Text = "&Help";
			this.m_buttonHelp.UseVisualStyleBackColor = true;
			this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
			// 
			// m_buttonClose
			// 
			this.m_buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonClose.Location = new System.Drawing.Point(988, 355);
			this.m_buttonClose.Name = "m_buttonClose";
			this.m_buttonClose.Size = new System.Drawing.Size(75, 28);
			this.m_buttonClose.TabIndex = 1;
			this.m_buttonClose.Text = "&Close";
			this.m_buttonClose.UseVisualStyleBackColor = true;
			this.m_buttonClose.Click += new System.EventHandler(this.m_buttonClose_Click);
			// 
			// ProfileSelectionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1162, 390);
			this.Controls.Add(this.m_buttonHelp);
			this.Controls.Add(this.m_buttonClose);
			this.Controls.Add(this.m_buttonUncheckAll);
			this.Controls.Add(this.m_buttonUncheckSelected);
			this.Controls.Add(this.m_buttonCheckSelected);
			this.Controls.Add(this.m_buttonCheckAll);
			this.Controls.Add(this.m_buttonRemove);
			this.Controls.Add(this.m_groupBoxSelect);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(1000, 400);
			this.Name = "ProfileSelectionForm";
			this.Text = "Profile Selection";
			this.Load += new System.EventHandler(this.ProfileSelectionForm_Load);
			this.m_groupBoxSelect.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewProfiles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceProfiles)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

	}
}
