/*
 * Adapts the typed SMTDataset tables to the common data interfaces. Each wrapper class holds one
 * typed row or DataTable and reads or writes through to it, so changes land in the dataset itself.
 * SMTProjectDataset is the entry point: its Get and Add methods look up rows by name and return
 * new wrapper objects, or null when nothing matches. Its constructor hooks column and row change
 * events. These reject invalid platforms, step parameters, step fields and fields with exceptions
 * as rows are edited or loaded, and they keep each topic's State in line with the State of its
 * steps.
 */
using Galdevia.ProVision.Common.CommonData;
using System.Collections;

namespace Galdevia.ProVision.SMT.Data
{
	/// <summary>
	/// Wraps one Fields row; the string getters trim the stored value, while the setters store the
	/// value untrimmed.
	/// </summary>
	public class SMTField : Field
	{
		private SMTDataset.FieldsRow m_fieldsRow;
		public SMTField(SMTDataset.FieldsRow fieldDataRow)
		{
			m_fieldsRow = fieldDataRow;
		}
		public override string Fid
		{
			get{ return m_fieldsRow.Fid.Trim();}
			set{ m_fieldsRow.Fid = value;}
		}

		public override string Name
		{
			get{ return m_fieldsRow.Name.Trim();}
			set{ m_fieldsRow.Name = value;}
		}

		public override string Type
		{
			get{ return m_fieldsRow.Type.Trim();}
		}

		public override bool IsFiedTypeNull()
		{
			return m_fieldsRow.IsTypeNull();
		}

		/// <summary>
		/// The typed row getter throws when FieldArraySize is DBNull, so check IsFieldArraySizeNull
		/// before reading it.
		/// </summary>
		public override int FieldArraySize
		{
			get{ return m_fieldsRow.FieldArraySize;}
		}

		public override bool IsFieldArraySizeNull()
		{
			return m_fieldsRow.IsFieldArraySizeNull();
		}

		public override string FieldArrayIndexName
		{
			get{ return m_fieldsRow.FieldArrayIndexName.Trim();}
		}

		public override int FieldArrayIndexBase
		{
			get{ return m_fieldsRow.FieldArrayIndexBase;}
		}

		public override int FieldArrayIncrement
		{
			get{ return m_fieldsRow.FieldArrayIndexIncrement;}
		}

		public override int Length
		{
			get{ return m_fieldsRow.Length;}
		}
	}


	public class SMTForm : Form
	{
		private SMTDataset.FormsRow m_formsRow;
		public SMTForm(SMTDataset.FormsRow formsRow)
		{
			m_formsRow = formsRow;
		}
		public override string Name
		{
			get{ return m_formsRow.FormName.Trim();}
		}

		public override string MergeOptions
		{
			get{ return m_formsRow.MergeOptions.Trim();}
		}

		public override string GroupName
		{
			get{ return m_formsRow.GroupName.Trim();}
		}

		public override string MinKey
		{
			get{ return m_formsRow.MinKey.Trim();}
		}
		
		public override string MaxKey
		{
			get{ return m_formsRow.MaxKey.Trim();}
		}
		
		/// <summary>
		/// Builds a fresh list of new SMTField wrappers on every read, so adding or removing list
		/// items does not reach the dataset, but setting Fid or Name on an element does.
		/// </summary>
		public override ArrayList Fields
		{
			get
			{
				ArrayList list = new ArrayList();
				foreach(SMTDataset.FieldsRow row in m_formsRow.GetFieldsRows())
				{
					list.Add(new SMTField(row));
				}

				return list;
			}
		}

		/// <summary>
		/// Linear search over this form's child field rows, comparing exactly and case-sensitively
		/// against the trimmed stored name; the first match wins, and no match throws
		/// FieldAccessException instead of returning null.
		/// </summary>
		public override Field FindField(string fieldName)
		{
			foreach(SMTDataset.FieldsRow row in m_formsRow.GetFieldsRows())
			{
				if(fieldName == row.Name.Trim())
				{
					return new SMTField(row);
				}
			}

			throw new System.FieldAccessException(string.Format("No field {0} in Fields table", fieldName));
		}

		/// <summary>
		/// Throws like FindField when the name is unknown.
		/// </summary>
		public override string FindFid(string fieldName)
		{
			Field field = FindField(fieldName);
			return field.Fid;
		}

		/// <summary>
		/// Rows whose Type is null are skipped before comparing, because reading the typed Type
		/// value of such a row throws.
		/// </summary>
		public override Field FindFieldWithType(string fieldType)
		{
			foreach(SMTDataset.FieldsRow row in m_formsRow.GetFieldsRows())
			{
				if(!row.IsTypeNull() && fieldType == row.Type.Trim())
				{
					return new SMTField(row);
				}
			}

			throw new System.FieldAccessException(string.Format("No field type {0} in Fields table", fieldType));
		}
	}


	/// <summary>
	/// Exposes one named DataTable of old/new string pairs together with its registration row in
	/// NewOldMappings, which holds the Prevailing flag.
	/// </summary>
	public class SMTMappingTable : MappingTable
	{
		private System.Data.DataTable m_table;
		private SMTDataset.NewOldMappingsRow m_row;
		/// <summary>
		/// Creates the DataTable in ds with the two string columns "Old Value" and "New Value", the
		/// exact names every other member indexes by; throws if a table with that name already
		/// exists.
		/// </summary>
		public SMTMappingTable(SMTDataset ds, string tableName, SMTDataset.NewOldMappingsRow row)
		{
			m_row = row;
			if(!ds.Tables.Contains(tableName))
			{
				m_table = ds.Tables.Add(tableName);
				m_table.Columns.Add("Old Value", typeof(string));
				m_table.Columns.Add("New Value", typeof(string));
			}
			else
			{
				throw new System.Exception(string.Format("Table {0}", "already exist!"));
			}
		}
		
		/// <summary>
		/// Wraps an existing table, which must already have the "Old Value" and "New Value"
		/// columns.
		/// </summary>
		public SMTMappingTable(System.Data.DataTable table, SMTDataset.NewOldMappingsRow row)
		{
			m_table = table;
			m_row = row;
		}
		
		public override string TableName
		{
			get{ return m_table.TableName;}
		}
		
		public override ArrayList MappingTableRows
		{
			get
			{
				ArrayList rows = new ArrayList();
				foreach(System.Data.DataRow row in m_table.Rows)
				{
					MappingTableRow tableRow = new SMTMappingTableRow(row);
					rows.Add(tableRow);
				}
				// Returns null, not an empty list, when the table has no rows, so callers must
				// check for null.
				if(rows.Count > 0)
				{
					return rows;
				}
				return null;
			}
		}

		public override int Count
		{
			get{ return m_table.Rows.Count;}
		}

		public override void Clear()
		{
			m_table.Clear();
		}

		public override void AcceptChanges()
		{
			m_table.AcceptChanges();
		}

		/// <summary>
		/// The row joins the table at once and stays in the added state until AcceptChanges is
		/// called.
		/// </summary>
		public override MappingTableRow AddRow(string oldVal, string newVal)
		{
			System.Data.DataRow row = m_table.NewRow();
			row["Old Value"] = oldVal;
			row["New Value"] = newVal;
			m_table.Rows.Add(row);
			return new SMTMappingTableRow(row);
		}

		/// <summary>
		/// Returns the first row whose old value equals oldValue by ordinal string equality, or
		/// null if none does.
		/// </summary>
		public override MappingTableRow FindByOldValue(string oldValue)
		{
			foreach(System.Data.DataRow row in m_table.Rows)
			{
				if((string)row["Old Value"] == oldValue)
				{
					return new SMTMappingTableRow(row);
				}
			}
			return null;
		}

		/// <summary>
		/// Stored on the NewOldMappings registration row, not in the mapping table itself.
		/// </summary>
		public override bool Prevailing
		{
			get{ return m_row.Prevailing;}
			set{ m_row.Prevailing = value;}
		}
	}


	/// <summary>
	/// Reads and writes the two columns of a single mapping table row directly.
	/// </summary>
	public class SMTMappingTableRow : MappingTableRow
	{
		private System.Data.DataRow m_mappingTableRow;
		public SMTMappingTableRow(System.Data.DataRow row)
		{
			m_mappingTableRow = row;
		}

		public override string OldValue
		{
			get{ return (string)m_mappingTableRow["Old Value"];}
			set{ m_mappingTableRow["Old Value"] = value;}
		}

		public override string NewValue
		{
			get{ return (string)m_mappingTableRow["New Value"];}
			set{ m_mappingTableRow["New Value"] = value;}
		}
	}


	/// <summary>
	/// Wraps a MergeRule row; the stored SelectedRule may carry a switch name between its first and
	/// last underscore, which SelectedRule strips and SwitchName extracts.
	/// </summary>
	public class SMTMergeRule:MergeRule
	{
		private SMTDataset.MergeRuleRow m_row;
		public SMTMergeRule(SMTDataset.MergeRuleRow row)
		{
			m_row = row;
		}

		public override string FormName
		{
			get{ return m_row.FormName;}
		}
		
		public override string SelectedRule
		{
			get
			{
				string rule = m_row.SelectedRule;
				// Everything from the first underscore through the last one is removed. Example:
				// "Core_Switch1_Wins" has underscores at 4 and 12, so 9 characters go and
				// "CoreWins" remains; an underscore at index 0, or just one underscore, leaves the
				// text unchanged.
				int firstIndex = rule.IndexOf("_");
				int secondIndex = rule.LastIndexOf("_");
				if(firstIndex > 0 
					&& secondIndex > 0 
					&& secondIndex > firstIndex)
				{
					rule = rule.Remove(firstIndex, secondIndex - firstIndex + 1);
				}
				// Keywords are tested as substrings in this fixed order and the first hit is
				// returned, so a value containing several gives the earliest listed; a value
				// matching none throws.
				if(rule.IndexOf("CoreWins")>= 0)
				{
					return "CoreWins";
				}
				else if(rule.IndexOf("CandidateWins") >= 0)
				{
					return "CandidateWins";
				}
				else if(rule.IndexOf("CorePrevailing") >= 0)
				{
					return "CorePrevailing";
				}
				else if(rule.IndexOf("CandidatePrevailing") >= 0)
				{
					return "CandidatePrevailing";
				}
				else if(rule.IndexOf("ReportConflictOnly") >=0)
				{
					return "ReportConflictOnly";
				}
				else if(rule.IndexOf("IgnoreAll") >=0)
				{
					return "IgnoreAll";
				}
				else
				{
					throw new System.Exception("Invalid merge rule!");
				}
			}
		}
		
		public override string AvailableRule
		{
			get{ return m_row.AvailableRules;}
		}
		
		public override string SwitchName
		{
			get
			{
				// Returns the text between the first and last underscore, so "Core_Switch1_Wins"
				// yields "Switch1"; null when there are fewer than two underscores or the first is
				// at index 0.
				string sep = "_";
				int firstIndex = m_row.SelectedRule.IndexOf(sep);
				int secondIndex = m_row.SelectedRule.LastIndexOf(sep);
				if(firstIndex > 0 
					&& secondIndex > 0 
					&& firstIndex != secondIndex)
				{
					return m_row.SelectedRule.Substring(firstIndex+1, secondIndex - firstIndex - 1);
				}
				return null;
			}
		}
	}


	/// <summary>
	/// Project dataset that adds validation handlers and factory methods returning the wrapper
	/// classes in this namespace.
	/// </summary>
	public class SMTProjectDataset : SMTDataset, BaseDatasetImpl
	{
		public SMTProjectDataset()
		{
			// Hooking in event handler for validtion rule enforcement
			SourcePlatforms.ColumnChanging += new System.Data.DataColumnChangeEventHandler(platform_ColumnChanging);
			TargetPlatforms.ColumnChanging += new System.Data.DataColumnChangeEventHandler(platform_ColumnChanging);
			// Steps uses ColumnChanged, which fires after the new value is stored, because the
			// topic state is recomputed from the updated step values; the other handlers fire
			// before the change and throw to reject it.
			Steps.ColumnChanged += new System.Data.DataColumnChangeEventHandler(steps_ColumnChanged);
			StepParameters.RowChanging += new System.Data.DataRowChangeEventHandler(stepParams_RowChanging);
			StepFields.RowChanging += new System.Data.DataRowChangeEventHandler(stepFields_RowChanging);
			Fields.RowChanging += new System.Data.DataRowChangeEventHandler(fields_RowChanging);
		}

		/// <summary>
		/// Index into Steps of the current step, kept in the first ProjectProperties row; it reads
		/// as -1 when that table is empty, and the setter needs that row to exist.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public int CurrentStepNo
		{
			get
			{
				if(ProjectProperties.Count <= 0)
				{
					return -1;
				}
				return ProjectProperties[0].CurrentStep;
			}
			set
			{
				ProjectProperties[0].CurrentStep = value;
			}
		}

		public StepRow CurrentStep
		{
			get
			{ 
				// An index of -1 or past the last step throws IndexOutOfRangeException, which is
				// turned into null.
				try{ return new SMTStepRow(Steps[CurrentStepNo]);}
				catch(System.IndexOutOfRangeException){ return null;}
			}
		}

		public bool IsProjectComplete
		{
			get
			{
				// True once the step index has moved one past the last step; with no
				// ProjectProperties row the index is -1, so this is false.
				return (CurrentStepNo == Steps.Count);
			}
		}

		public virtual System.Data.DataSet Dataset
		{
			get{ return this;}
		}

		public Form GetForm(string formName)
		{
			SMTDataset.FormsRow row = Forms.FindByFormName(formName);
			if(row != null)
			{
				return new SMTForm(row);
			}
			return null;
		}

		public MergeRule GetMergeRule(string formName)
		{
			SMTDataset.MergeRuleRow row = MergeRule.FindByFormName(formName);
			if(row != null)
			{
				return new SMTMergeRule(row);
			}
			return null;
		}

		/// <summary>
		/// The first entry uses the current clock; every later entry takes its time from
		/// BaseConfig.NextTimeStamp applied to the Time of the last row by position.
		/// </summary>
		public void LogEvent(string severity, string topicName, string stepName, string message, bool summary)
		{
			System.DateTime newTime;
			int rowCount = EventLog.Rows.Count;
			if(rowCount > 0)
			{
				newTime = BaseConfig.NextTimeStamp(EventLog[rowCount - 1].Time);
			}
			else
			{
				newTime = System.DateTime.Now;
			}
			EventLog.AddEventLogRow(severity, newTime, message, stepName, topicName, summary);
		}

		/// <summary>
		/// Same as the other overload but writes to the event log of the given dataset.
		/// </summary>
		public void LogEvent(System.Data.DataSet ds, string severity, string topicName, string stepName, string message, bool summary)
		{
			// The passed dataset must be a SMTDataset or the cast throws.
			SMTDataset baseSet = (SMTDataset)ds;
			System.DateTime newTime;
			int rowCount = baseSet.EventLog.Rows.Count;
			if(rowCount > 0)
			{
				newTime = BaseConfig.NextTimeStamp(baseSet.EventLog[rowCount - 1].Time);
			}
			else
			{
				newTime = System.DateTime.Now;
			}
			baseSet.EventLog.AddEventLogRow(severity, newTime, message, stepName, topicName, summary);
		}
		
		/// <summary>
		/// Needs both the NewOldMappings entry and a DataTable of that name; if either is missing
		/// it returns null.
		/// </summary>
		public MappingTable GetMappingTable(string tableName)
		{
			SMTDataset.NewOldMappingsRow row = NewOldMappings.FindByMappingName(tableName);
			if(row != null && Tables.Contains(tableName))
			{
				return new SMTMappingTable(Tables[tableName], row);
			}			
			return null;
		}
		
		/// <summary>
		/// Reuses an existing NewOldMappings entry or adds a new one, then creates the table
		/// through the SMTMappingTable constructor; throws if the DataTable already exists.
		/// </summary>
		public MappingTable AddMappingTable(string tableName)
		{
			SMTDataset.NewOldMappingsRow row = NewOldMappings.FindByMappingName(tableName);
			if(row == null)
			{
				row = NewOldMappings.NewNewOldMappingsRow();
				row.MappingName = tableName;
				NewOldMappings.Rows.Add(row);
			}
			if(!Tables.Contains(tableName))
			{
				return new SMTMappingTable(this, tableName, row);
			}
			else
			{
				throw new System.Exception(string.Format("The table {0} already exist.", tableName));
			}
		}
		
		public Report GetReport(string tableName)
		{
			SMTDataset.ReportsRow row;
			SMTDataset.ReportsInfoRow iRow;

			// The Estimate Report has no DataTable: its SMTReport wraps null, so its row methods
			// do nothing and its counts are 0.
			if(tableName == "Estimate Report")
			{
				row = Reports.FindByReportName(tableName);
				iRow = ReportsInfo.FindByReportName(tableName);
				return new SMTReport((System.Data.DataTable)null, row, iRow);
			}
			else {
				if(Tables.Contains(tableName)) {
					row = Reports.FindByReportName(tableName);
					iRow = ReportsInfo.FindByReportName(tableName);
					//Create reportsInfo row
					if(iRow==null) {
						iRow=(SMTDataset.ReportsInfoRow)ReportsInfo.NewRow();
						iRow.ReportName=tableName;
						// A new info row starts out with Pass set to true.
						iRow.Pass=true;
						ReportsInfo.AddReportsInfoRow(iRow);
					}
					return new SMTReport(Tables[tableName], row, iRow);
				}
			}
			// Any other name without a DataTable gives null.
			return null;
		}
		
		/// <summary>
		/// Creating the SMTReport adds the table with one string column per entry in columns.
		/// </summary>
		public Report AddReport(string tableName, string[] columns)
		{
			if(!Tables.Contains(tableName))
			{
				return new SMTReport(this, tableName, columns);
			}
			else
			{
				throw new System.Exception(string.Format("Table {0} already exists!", tableName));
			}
		}

		public Galdevia.ProVision.Common.CommonData.SourcePlatform FindSourcePlatform(string platformType)
		{
			// Returns null when no row has that platform key.
			SMTDataset.SourcePlatformsRow row = SourcePlatforms.FindByPlatform(platformType);
			if(row != null)
			{
				return new SMTSourcePlatform(row);
			}
			return null;
		}

		#region Event handlers
		//Event handler to force validation rules on the child data row
		private void platform_ColumnChanging(object sender, System.Data.DataColumnChangeEventArgs e)
		{
			// Runs before the value is stored; the proposed value must parse as a PlatformType
			// member, and an Enum.Parse failure is rethrown as PlatformNotSupportedException so
			// the change is rejected.
			if((e.Column == SourcePlatforms.PlatformColumn)
				|| (e.Column == TargetPlatforms.PlatformColumn))
			{
				try
				{
					System.Enum.Parse(typeof(PlatformType), (string)e.ProposedValue);
				}
				catch(System.ArgumentException)
				{
					throw new System.PlatformNotSupportedException(string.Format("Unknow platform ('{0}') in platform migration file!", e.ProposedValue));
				}
			}		
		}

		//Event handle that trigger parent row (Topics) state changes
		//when child row (Steps) state changes
		private void steps_ColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e)
		{		
			// Recomputes the parent topic's State after any step State change: true only when
			// every step under the topic has a non-null State of true. For example, steps true,
			// true and null give false. The children are read through the first parent relation of
			// Steps.
			if(e.Column == Steps.StateColumn)
			{			
				//Get parent row
				SMTDataset.TopicsRow topicRow = ((SMTDataset.StepsRow)e.Row).TopicsRow;
				//judge current step's parent topic complete state
				bool isComplete = true;
				foreach(SMTDataset.StepsRow stepRow in topicRow.GetChildRows(Steps.ParentRelations[0]))
				{
					if(stepRow.IsStateNull() || !stepRow.State)
					{
						isComplete = false;
						break;
					}
				}
				topicRow.State = isComplete;
			}
		}

		private void stepParams_RowChanging(object sender, System.Data.DataRowChangeEventArgs e)
		{
			SMTDataset.StepParametersRow row = (SMTDataset.StepParametersRow)e.Row;
			string errPosition = string.Format(" - Topic: {0}, Step: {1}, Form: {2}", row.Topic, row.Step, row.FormName);
			// A fresh SMTDataset holds only the built-in tables, so its table names serve as the
			// names Output may not use.
			SMTDataset ds = new SMTDataset();
			if(!row.IsOutputNull() && ds.Tables.Contains(row.Output))
			{
				throw new System.ArgumentException("The Output table may not be a built-in table!" + errPosition);			
			}
			// Input and Output are compared only when both are set.
			if(!row.IsInputNull() && !row.IsOutputNull() && row.Input == row.Output)
			{
				throw new System.ArgumentException("The Input and Output tables cannot be the same!" + errPosition);
			}
		}

		private void stepFields_RowChanging(object sender, System.Data.DataRowChangeEventArgs e)
		{
			SMTDataset.StepFieldsRow row = (SMTDataset.StepFieldsRow)e.Row;
			string errPosition = string.Format(" - Step field: {0}", row.Name);
			// FilterMode and ValueMode are stored as strings and must equal the name of a member
			// of the matching enum; null values pass.
			if(!row.IsFilterModeNull())
			{
				if(!System.Enum.IsDefined(typeof(FilterMode), row.FilterMode))
				{
					throw new System.ArgumentException("Invalid filter mode!" + errPosition);
				}
			}
			if(!row.IsValueModeNull())
			{
				if(!System.Enum.IsDefined(typeof(ValueMode), row.ValueMode))
				{
					throw new System.ArgumentException("Invalid value mode!" + errPosition);
				}
				else if(row.ValueMode == ValueMode.InputField.ToString()
						&& !row.IsFilterNull())
				{
					// An InputField value mode with a filter set needs the filter mode to be
					// InputField too; without a filter, any filter mode is accepted.
					if(row.IsFilterModeNull()
						|| row.FilterMode != FilterMode.InputField.ToString())
					{
						throw new System.ArgumentException("InputField value mode can only be used with InputField filter mode!" + errPosition);
					}
				}
			}
		}

		private void fields_RowChanging(object sender, System.Data.DataRowChangeEventArgs e)
		{
			SMTDataset.FieldsRow row = (SMTDataset.FieldsRow)e.Row;
			string errPosition = string.Format(" - Fid: {0}, Field: {1}", row.Fid, row.Name);
			try
			{
				// Field.GetFid decides whether the Fid text is valid; its FormatException is
				// rethrown with the row's position added.
				Galdevia.ProVision.Common.CommonData.Field.GetFid(row.Fid);
			}
			catch(System.FormatException)
			{
				throw new System.FormatException("Fid must be a hexadecimal value!" + errPosition);
			}
			if(row.IsNameNull())
			{
				throw new System.ArgumentNullException("Field Name is undefined!" + errPosition);
			}
			// Array settings are checked only when FieldArraySize is set: it must be at least 1
			// and the index name and base must be present, while the increment may stay null.
			if(!row.IsFieldArraySizeNull())
			{
				if(row.FieldArraySize < 1)
				{
					throw new System.ArgumentOutOfRangeException("Field Array Size must be a positive value!" + errPosition);
				}
				if(row.IsFieldArrayIndexNameNull())
				{
					throw new System.ArgumentNullException("Field Array Index Name is undefined!" + errPosition);
				}
				if(row.IsFieldArrayIndexBaseNull())
				{
					throw new System.ArgumentNullException("Field Array Index Base is undefined!" + errPosition);
				}
			}

		}
		#endregion
	}
}
