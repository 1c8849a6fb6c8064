using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;

using Galdevia.ProVision.SMT.Data;

namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// The form for NEW-OLD mappings: one Old Value/New Value table per switch, each the dataset
	/// table "&lt;mapping&gt; - &lt;switch&gt;" that a NewOldMappings row names, the prevailing
	/// switch first. The tables are edited as copies; Apply checks the shown table, OK checks every
	/// table but the prevailing one, writes them back and lets the step apply the mapping. The
	/// project dataset is read by table name, so any tool's dataset with these tables serves.
	/// </summary>
	public class NewOldMappingForm : System.Windows.Forms.Form
	{
		protected const string LABEL_FORMAT = "Form: {0}    Switch: {1}";

		protected DataSet m_projectDataset;
		protected Step m_step;
		protected string m_prevailingTable;
		protected DataTable[] m_switchTables = new DataTable[0];
		protected bool[] m_switchValidated = new bool[0];
		protected bool m_bEditMode;
		protected bool m_bIsEditting;
		protected DataGridCell m_prevCell;
		protected string m_prevCellVal;
		protected DataView m_dataView = new DataView();

		private string m_formName;
		private string m_mappingName;
		// The edited copies of the mapping tables
		private DataSet m_dummyDataset = new DataSet("Mappings");
		// The range of the form's keys (its MinKey and MaxKey), when both are numbers
		private int m_minValue;
		private int m_maxValue = -1;

		protected System.Windows.Forms.DataGrid m_dataGridTable;
		protected System.Windows.Forms.ListBox m_listBoxSwitches;
		protected System.Windows.Forms.Label m_labelSwitches;
		protected System.Windows.Forms.Label m_labelTable;
		protected System.Windows.Forms.Label m_labelCheckMark;
		protected System.Windows.Forms.Button m_buttonApply;
		protected System.Windows.Forms.Button m_buttonOK;
		protected System.Windows.Forms.Button m_buttonCancel;
		protected System.Windows.Forms.Button m_buttonHelp;
		private System.ComponentModel.IContainer components = null;

		#region Constructors/Destructors/Initialization

		/// <summary>
		/// Default constructor for children
		/// </summary>
		protected NewOldMappingForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The constructor.
		/// </summary>
		/// <param name="formName">Form name. Retrieved from Step data.</param>
		/// <param name="mappingName">Mapping name (the step that built the tables).</param>
		/// <param name="step">The Step class; null when the mappings are only looked at or edited.</param>
		/// <param name="ds">The project dataset.</param>
		/// <param name="editMode">The display mode.</param>
		public NewOldMappingForm(string formName, string mappingName, Step step, DataSet ds, bool editMode)
		{
			InitializeComponent();

			m_formName = formName;
			m_mappingName = mappingName;
			m_step = step;
			m_projectDataset = ds;
			m_bEditMode = editMode;
			Text = string.Format("{0} - Old/New Mapping", formName);
			m_dataGridTable.ReadOnly = !editMode;
			m_buttonApply.Visible = editMode;

			m_prevailingTable = FindPrevailingTable();
			PopulateTableCache();
			InitializeRange();
			if (editMode)
			{
				GenerateNewValueMappings();
			}
			PopulateListBox();
		}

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

		#endregion Constructors/Destructors/Initialization

		#region Tables

		/// <summary>
		/// The name of the prevailing switch's mapping table, or null when no table of this mapping
		/// is prevailing.
		/// </summary>
		protected virtual string FindPrevailingTable()
		{
			ArrayList names = MappingTableNames();
			foreach (DataRow row in m_projectDataset.Tables["NewOldMappings"].Rows)
			{
				if (names.Contains(row["MappingName"]) && true.Equals(row["Prevailing"]))
				{
					return (string)row["MappingName"];
				}
			}
			return null;
		}

		/// <summary>
		/// Copies each switch's mapping table, the prevailing one first.
		/// </summary>
		protected virtual void PopulateTableCache()
		{
			ArrayList names = MappingTableNames();
			if (m_prevailingTable != null)
			{
				names.Remove(m_prevailingTable);
				names.Insert(0, m_prevailingTable);
			}
			m_switchTables = new DataTable[names.Count];
			m_switchValidated = new bool[names.Count];
			for (int i = 0; i < names.Count; i++)
			{
				PopulateTable(m_projectDataset.Tables[(string)names[i]], i);
			}
		}

		/// <summary>
		/// Keeps a copy of a mapping table to edit, as the table at index.
		/// </summary>
		protected void PopulateTable(DataTable table, int index)
		{
			DataTable copy = table.Copy();
			foreach (DataRow row in copy.Rows)
			{
				for (int col = 0; col < copy.Columns.Count; col++)
				{
					if (row.IsNull(col))
					{
						row[col] = string.Empty;
					}
				}
			}
			m_dummyDataset.Tables.Add(copy);
			copy.AcceptChanges();
			m_switchTables[index] = copy;
		}

		/// <summary>
		/// The dataset tables of this mapping, one a switch, in the order of NewOldMappings.
		/// </summary>
		private ArrayList MappingTableNames()
		{
			ArrayList names = new ArrayList();
			string prefix = MappingTable.GetMappingTableName(m_mappingName, string.Empty);
			foreach (DataRow row in m_projectDataset.Tables["NewOldMappings"].Rows)
			{
				string name = (string)row["MappingName"];
				if (name.StartsWith(prefix) && m_projectDataset.Tables.Contains(name))
				{
					names.Add(name);
				}
			}
			return names;
		}

		/// <summary>
		/// The switch of a table: its name after "&lt;mapping&gt; - ", or the whole name of a table
		/// that all switches share.
		/// </summary>
		private string SwitchName(int index)
		{
			string prefix = MappingTable.GetMappingTableName(m_mappingName, string.Empty);
			string tableName = m_switchTables[index].TableName;
			return tableName.StartsWith(prefix) ? tableName.Substring(prefix.Length) : tableName;
		}

		/// <summary>
		/// The range new values must keep to: the form's MinKey to MaxKey.
		/// </summary>
		protected virtual void InitializeRange()
		{
			DataRow form = m_projectDataset.Tables["Forms"].Rows.Find(m_formName);
			if (form == null || !int.TryParse(form["MinKey"].ToString(), out m_minValue) || !int.TryParse(form["MaxKey"].ToString(), out m_maxValue))
			{
				m_maxValue = -1;
			}
		}

		/// <summary>
		/// Gives each blank new value of a switch the lowest value of the range that no table maps
		/// to yet.
		/// </summary>
		protected virtual void GenerateNewValueMappings()
		{
			ArrayList used = new ArrayList();
			foreach (DataTable table in m_switchTables)
			{
				foreach (DataRow row in table.Rows)
				{
					used.Add(row[1].ToString().Trim());
				}
			}
			int next = m_minValue;
			for (int i = (m_prevailingTable == null) ? 0 : 1; i < m_switchTables.Length; i++)
			{
				foreach (DataRow row in m_switchTables[i].Rows)
				{
					if (row[1].ToString().Trim().Length == 0)
					{
						while (next <= m_maxValue && used.Contains(next.ToString()))
						{
							next++;
						}
						if (next > m_maxValue)
						{
							return;
						}
						row[1] = next.ToString();
						used.Add(row[1]);
					}
				}
			}
		}

		/// <summary>
		/// The value at row and column of a table, as a number.
		/// </summary>
		protected int GetValueFromTable(DataTable table, int row, int col)
		{
			return int.Parse(table.Rows[row][col].ToString().Trim());
		}

		/// <summary>
		/// Puts the edited tables back into the project dataset.
		/// </summary>
		protected void WriteBackTables()
		{
			foreach (DataTable copy in m_switchTables)
			{
				DataTable table = m_projectDataset.Tables[copy.TableName];
				table.Clear();
				foreach (DataRow row in copy.Rows)
				{
					table.ImportRow(row);
				}
				table.AcceptChanges();
			}
			m_dummyDataset.AcceptChanges();
		}

		/// <summary>
		/// True when a table was edited since it was copied or written back.
		/// </summary>
		protected virtual bool HadDummyDatasetChanged
		{
			get { return m_dummyDataset.HasChanges(); }
		}

		#endregion Tables

		#region Checks

		/// <summary>
		/// Run the checks. The derived classes should
		/// override this
		/// </summary>
		protected virtual bool RunChecks(int index)
		{
			return BlankCheck(index) && AllOldValuesPresent(index) && DuplicateCheck(index) && StepCheck(index);
		}

		/// <summary>
		/// Every old and new value is filled in.
		/// </summary>
		protected bool BlankCheck(int index)
		{
			foreach (DataRow row in m_switchTables[index].Rows)
			{
				if (row[0].ToString().Trim().Length == 0 || row[1].ToString().Trim().Length == 0)
				{
					return Failed(index, "The switch {0} has a blank value.\n\nPlease enter a value", SwitchName(index));
				}
			}
			return true;
		}

		/// <summary>
		/// The old values are still those of the switch's mapping table, each once.
		/// </summary>
		protected bool AllOldValuesPresent(int index)
		{
			DataTable edited = m_switchTables[index];
			DataTable original = m_projectDataset.Tables[edited.TableName];
			bool allPresent = (edited.Rows.Count == original.Rows.Count);
			foreach (DataRow row in original.Rows)
			{
				allPresent &= (FindValue(edited, 0, row[0].ToString(), null) != null);
			}
			return allPresent || Failed(index, "The Old Value column of switch {0} no longer holds the old values of its form.\n\nPlease restore the old values", SwitchName(index));
		}

		/// <summary>
		/// No two old values of the switch map to the same new value; where the mapping's validation
		/// forbids it across tables, neither does a value of another switch.
		/// </summary>
		protected bool DuplicateCheck(int index)
		{
			string validationType = ValidationType;
			if (validationType == MappingTable.DUP_ALLOWED)
			{
				return true;
			}
			foreach (DataRow row in m_switchTables[index].Rows)
			{
				string value = row[1].ToString();
				for (int i = 0; i < m_switchTables.Length; i++)
				{
					if ((i == index || validationType == MappingTable.DUP_NOT_ALLOWED_ACCROSS_TABLES)
						&& FindValue(m_switchTables[i], 1, value, row) != null)
					{
						return Failed(index, "The New Value column contains value {0} more than once (switch {1}).\n\nPlease correct the value", value, SwitchName(i));
					}
				}
			}
			return true;
		}

		/// <summary>
		/// The new values keep to the form's range, and the step accepts the mapping.
		/// </summary>
		protected bool StepCheck(int index)
		{
			ArrayList oldValues = new ArrayList();
			ArrayList newValues = new ArrayList();
			foreach (DataRow row in m_switchTables[index].Rows)
			{
				int newValue;
				bool isNumber = int.TryParse(row[1].ToString().Trim(), out newValue);
				if (m_maxValue >= 0 && (!isNumber || newValue < m_minValue || newValue > m_maxValue))
				{
					return Failed(index, "The new value {0} is outside the range {1} to {2} of form {3}.\n\nPlease correct the value", row[1], m_minValue, m_maxValue, m_formName);
				}
				oldValues.Add(AsNumber(row[0]));
				newValues.Add(AsNumber(row[1]));
			}
			if (m_step == null)
			{
				return true;
			}
			try
			{
				string configPath = SwitchName(index);
				foreach (BaseDevice device in ((Project)m_step.Project).SourceDevices)
				{
					if (device.DeviceName == configPath)
					{
						configPath = device.ConfigPath;
						break;
					}
				}
				m_step.Check(oldValues, newValues, configPath);
				return true;
			}
			catch (Exception ex)
			{
				return Failed(index, ex.Message);
			}
		}

		protected virtual bool AreValuesEqual(string valOne, string valTwo)
		{
			int one, two;
			if (int.TryParse(valOne.Trim(), out one) && int.TryParse(valTwo.Trim(), out two))
			{
				return one == two;
			}
			return string.Compare(valOne.Trim(), valTwo.Trim(), true) == 0;
		}

		/// <summary>
		/// The validation type of the mapping (MappingValidations), or null.
		/// </summary>
		private string ValidationType
		{
			get
			{
				foreach (DataRow row in m_projectDataset.Tables["MappingValidations"].Rows)
				{
					if ((string)row["MappingName"] == m_mappingName)
					{
						return row["ValidationType"].ToString();
					}
				}
				return null;
			}
		}

		private DataRow FindValue(DataTable table, int col, string value, DataRow except)
		{
			foreach (DataRow row in table.Rows)
			{
				if (row != except && AreValuesEqual(row[col].ToString(), value))
				{
					return row;
				}
			}
			return null;
		}

		private static object AsNumber(object value)
		{
			int number;
			return int.TryParse(value.ToString().Trim(), out number) ? (object)number : value;
		}

		/// <summary>
		/// Tells why a switch's table fails, shows that table and returns false.
		/// </summary>
		private bool Failed(int index, string message, params object[] args)
		{
			MessageBox.Show(string.Format(message, args), "Validation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
			m_switchValidated[index] = false;
			if (m_listBoxSwitches.Items.Count > index)
			{
				m_listBoxSwitches.SelectedIndex = index;
			}
			return false;
		}

		/// <summary>
		/// Checks the table shown and marks its switch when it passes.
		/// </summary>
		protected bool ValidateTable()
		{
			int index = Math.Max(m_listBoxSwitches.SelectedIndex, 0);
			m_bIsEditting = false;
			if (!RunChecks(index))
			{
				return false;
			}
			m_switchValidated[index] = true;
			((ListBoxItem)m_listBoxSwitches.Items[index]).MyImage = Properties.Resources.tick;
			m_listBoxSwitches.Refresh();
			return true;
		}

		#endregion Checks

		#region Events

		/// <summary>
		/// Populate the list box with the switch names, in the order of the tables.
		/// </summary>
		protected virtual void PopulateListBox()
		{
			for (int i = 0; i < m_switchTables.Length; i++)
			{
				m_listBoxSwitches.Items.Add(new ListBoxItem(null, SwitchName(i)));
			}
			if (m_listBoxSwitches.Items.Count > 0)
			{
				m_listBoxSwitches.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Shows a switch's table; the prevailing switch's table cannot be edited.
		/// </summary>
		protected void UpdateGridWithNewTable(int index)
		{
			m_bIsEditting = false;
			m_dataView = new DataView(m_switchTables[index]);
			m_dataView.AllowNew = false;
			m_dataView.AllowDelete = false;
			m_dataView.AllowEdit = m_bEditMode && !(index == 0 && m_prevailingTable != null);
			m_dataGridTable.DataSource = m_dataView;
		}

		protected virtual void m_listBoxSwitches_SelectedIndexChanged(object sender, EventArgs e)
		{
			int index = m_listBoxSwitches.SelectedIndex;
			if (index >= 0)
			{
				UpdateGridWithNewTable(index);
				m_labelTable.Text = string.Format(LABEL_FORMAT, m_formName, SwitchName(index));
			}
		}

		private void m_listBoxSwitches_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0)
			{
				return;
			}
			e.DrawBackground();
			ListBoxItem item = (ListBoxItem)m_listBoxSwitches.Items[e.Index];
			if (item.MyImage != null)
			{
				e.Graphics.DrawImage(item.MyImage, e.Bounds.X, e.Bounds.Y, 16, 16);
			}
			e.Graphics.DrawString(item.MyText, e.Font, new SolidBrush(e.ForeColor), e.Bounds.X + 18, e.Bounds.Y);
		}

		/// <summary>
		/// An edited value unmarks its switch and enables Apply.
		/// </summary>
		protected virtual void m_dataGridTable_CurrentCellChanged(object sender, EventArgs args)
		{
			int index = m_listBoxSwitches.SelectedIndex;
			if (m_dataView.Count == 0)
			{
				return;
			}
			if (m_bIsEditting && index >= 0 && Convert.ToString(m_dataGridTable[m_prevCell]) != m_prevCellVal)
			{
				m_buttonApply.Enabled = true;
				m_switchValidated[index] = false;
				((ListBoxItem)m_listBoxSwitches.Items[index]).MyImage = null;
				m_listBoxSwitches.Refresh();
			}
			m_prevCell = m_dataGridTable.CurrentCell;
			m_prevCellVal = Convert.ToString(m_dataGridTable[m_prevCell]);
			m_bIsEditting = true;
		}

		private void m_buttonApply_Click(object sender, EventArgs e)
		{
			m_buttonApply.Enabled = !ValidateTable();
		}

		/// <summary>
		/// Checks every switch but the prevailing one, writes the tables back and lets the step
		/// apply the mapping.
		/// </summary>
		protected virtual void m_buttonOK_Click(object sender, EventArgs e)
		{
			if (m_bEditMode && HadDummyDatasetChanged)
			{
				for (int index = (m_prevailingTable == null) ? 0 : 1; index < m_switchTables.Length; index++)
				{
					if (!RunChecks(index))
					{
						return;
					}
					m_switchValidated[index] = true;
				}
				WriteBackTables();
			}
			if (m_step != null)
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					m_step.MapOldNewValues(true);
					Cursor.Current = Cursors.Default;
				}
				catch (Exception ex)
				{
					Cursor.Current = Cursors.Default;
					MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
			}
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Closing without OK leaves the step's mapping unapplied.
		/// </summary>
		protected virtual void NewOldMappingForm_Closing(object sender, CancelEventArgs e)
		{
			if (DialogResult != DialogResult.OK && m_step != null)
			{
				m_step.MapOldNewValues(false);
			}
		}

		private void m_buttonHelp_Click(object sender, EventArgs e)
		{
			DisplayHelp();
		}

		/// <summary>
		/// Dispay help file wit the topic.
		/// </summary>
		protected virtual void DisplayHelp()
		{
			WindowHelper.DisplayHelpFile(null, SMTConfig.SMTHelpPath, HelpNavigator.Topic, "switch_merge_tool/New_Old_Mapping_dialog.htm", "SMT");
		}

		#endregion Events

		#region Windows Form code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_labelSwitches = new System.Windows.Forms.Label();
			this.m_listBoxSwitches = new System.Windows.Forms.ListBox();
			this.m_labelTable = new System.Windows.Forms.Label();
			this.m_dataGridTable = new System.Windows.Forms.DataGrid();
			this.m_labelCheckMark = new System.Windows.Forms.Label();
			this.m_buttonApply = new System.Windows.Forms.Button();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_buttonHelp = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridTable)).BeginInit();
			this.SuspendLayout();
			// 
			// m_labelSwitches
			// 
			this.m_labelSwitches.Location = new System.Drawing.Point(16, 16);
			this.m_labelSwitches.Name = "m_labelSwitches";
			this.m_labelSwitches.Size = new System.Drawing.Size(176, 16);
			this.m_labelSwitches.Text = "Switches";
			// 
			// m_listBoxSwitches
			// 
			this.m_listBoxSwitches.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_listBoxSwitches.ItemHeight = 16;
			this.m_listBoxSwitches.Location = new System.Drawing.Point(16, 40);
			this.m_listBoxSwitches.Name = "m_listBoxSwitches";
			this.m_listBoxSwitches.Size = new System.Drawing.Size(176, 292);
			this.m_listBoxSwitches.TabIndex = 0;
			this.m_listBoxSwitches.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.m_listBoxSwitches_DrawItem);
			this.m_listBoxSwitches.SelectedIndexChanged += new System.EventHandler(this.m_listBoxSwitches_SelectedIndexChanged);
			// 
			// m_labelTable
			// 
			this.m_labelTable.Location = new System.Drawing.Point(208, 16);
			this.m_labelTable.Name = "m_labelTable";
			this.m_labelTable.Size = new System.Drawing.Size(360, 16);
			// 
			// m_dataGridTable
			// 
			this.m_dataGridTable.CaptionVisible = false;
			this.m_dataGridTable.DataMember = "";
			this.m_dataGridTable.Location = new System.Drawing.Point(208, 40);
			this.m_dataGridTable.Name = "m_dataGridTable";
			this.m_dataGridTable.Size = new System.Drawing.Size(360, 292);
			this.m_dataGridTable.TabIndex = 1;
			this.m_dataGridTable.CurrentCellChanged += new System.EventHandler(this.m_dataGridTable_CurrentCellChanged);
			// 
			// m_labelCheckMark
			// 
			this.m_labelCheckMark.Location = new System.Drawing.Point(16, 344);
			this.m_labelCheckMark.Name = "m_labelCheckMark";
			this.m_labelCheckMark.Size = new System.Drawing.Size(552, 16);
			this.m_labelCheckMark.Text = "A tick indicates that the switch form values have been validated.";
			// 
			// m_buttonApply
			// 
			this.m_buttonApply.Enabled = false;
			this.m_buttonApply.Location = new System.Drawing.Point(232, 372);
			this.m_buttonApply.Name = "m_buttonApply";
			this.m_buttonApply.Size = new System.Drawing.Size(75, 24);
			this.m_buttonApply.TabIndex = 2;
			this.m_buttonApply.Text = "Apply";
			this.m_buttonApply.Click += new System.EventHandler(this.m_buttonApply_Click);
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.Location = new System.Drawing.Point(320, 372);
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size(75, 24);
			this.m_buttonOK.TabIndex = 3;
			this.m_buttonOK.Text = "OK";
			this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.Location = new System.Drawing.Point(408, 372);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(75, 24);
			this.m_buttonCancel.TabIndex = 4;
			this.m_buttonCancel.Text = "Cancel";
			// 
			// m_buttonHelp
			// 
			this.m_buttonHelp.Location = new System.Drawing.Point(496, 372);
			this.m_buttonHelp.Name = "m_buttonHelp";
			this.m_buttonHelp.Size = new System.Drawing.Size(75, 24);
			this.m_buttonHelp.TabIndex = 5;
			this.m_buttonHelp.Text = "Help";
			this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
			// 
			// NewOldMappingForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new System.Drawing.Size(584, 408);
			this.Controls.Add(this.m_labelSwitches);
			this.Controls.Add(this.m_listBoxSwitches);
			this.Controls.Add(this.m_labelTable);
			this.Controls.Add(this.m_dataGridTable);
			this.Controls.Add(this.m_labelCheckMark);
			this.Controls.Add(this.m_buttonApply);
			this.Controls.Add(this.m_buttonOK);
			this.Controls.Add(this.m_buttonCancel);
			this.Controls.Add(this.m_buttonHelp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewOldMappingForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Old/New Mapping";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.NewOldMappingForm_Closing);
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridTable)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion Windows Form code
	}
}
