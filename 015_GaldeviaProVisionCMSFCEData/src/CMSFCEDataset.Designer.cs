using System;
using System.Data;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.CMSFCE.Data
{
	/// <summary>
	/// The typed dataset of CMS-FCE. One instance holds a project (.fct: properties, CMSs, merge
	/// rules, event log, mappings, extension ranges, reports) together with its CMS merge (.fcd:
	/// topics, steps and their parameters, platforms, reports, mapping validations) and its form
	/// properties (forms and fields). Each file is DataSet XML whose elements are the tables below,
	/// one element per row, one child element per column. Mapping and report tables are added by
	/// name while a project runs.
	/// </summary>
	public class CMSFCEDataset : DataSet
	{
		public CMSFCEDataset()
		{
			DataSetName = "CMSFCEDataset";
			Add(ProjectProperties, "CMSMerge", "ProjectName", "ProjectType", "Description", "CurrentStep:int", "CoreCMS",
				"SourceACDToMerge", "TargetACDToMerge", "MappingExcelFile");
			Add(CMSs, "CMSName", "ConfigName", "ConfigPath", "Platform", "Type", "ProjectName", "CMSVersion");
			Add(Topics, "Topic", "State:bool");
			Add(Steps, "Topic", "Step", "Type", "Automated:bool", "Action", "State:bool", "SourcePlatforms", "Description");
			Add(StepParameters, "Topic", "Step", "FormName", "Input", "Output");
			Add(StepFields, "Topic", "Step", "FormName", "Name", "Filter", "FilterMode", "Value", "ValueMode");
			Add(Forms, "FormName", "MergeOptions", "GroupName", "MinKey", "MaxKey");
			Add(Fields, "FormName", "Fid", "Name", "Type", "Length:int", "FieldArraySize:int", "FieldArrayIndexName",
				"FieldArrayIndexBase:int", "FieldArrayIndexIncrement:int");
			Add(MergeRule, "FormName", "SelectedRule", "AvailableRules");
			Add(EventLog, "Severity", "Time:DateTime", "Description", "Step", "Topic", "Summary:bool");
			Add(NewOldMappings, "MappingName", "Prevailing:bool");
			Add(MappingValidations, "FormName", "MappingName", "ValidationType");
			Add(ExtRanges, "Start", "End");
			Add(ReportsInfo, "ReportName", "Pass:bool");
			Add(Reports, "ReportName", "Type", "Header", "Footer");
			Add(SourcePlatforms, "Platform", "SplitPadding");
			Add(TargetPlatforms, "Platform");
			Add(TargetSoftware, "Type");

			Topics.Columns["State"].DefaultValue = false;
			Steps.Columns["State"].DefaultValue = false;
			Key(Topics, "Topic");
			Key(Forms, "FormName");
			Key(MergeRule, "FormName");
			Key(NewOldMappings, "MappingName");
			Key(ReportsInfo, "ReportName");
			Key(Reports, "ReportName");
			Key(SourcePlatforms, "Platform");
			Relate("Topics_Steps", Topics, Steps, "Topic");
			Relate("Steps_StepParameters", Steps, StepParameters, "Topic", "Step");
			Relate("StepParameters_StepFields", StepParameters, StepFields, "Topic", "Step", "FormName");
			Relate("Forms_Fields", Forms, Fields, "FormName");
		}

		/// <summary>
		/// Adds a table and its columns: "Name" is text, "Name:int", "Name:bool" and
		/// "Name:DateTime" are typed.
		/// </summary>
		private void Add(DataTable table, params string[] columns)
		{
			foreach (string column in columns)
			{
				string[] spec = column.Split(':');
				Type type = (spec.Length == 1) ? typeof(string) : Type.GetType("System." + spec[1].Replace("int", "Int32").Replace("bool", "Boolean"));
				table.Columns.Add(spec[0], type);
			}
			Tables.Add(table);
		}

		private static void Key(DataTable table, string column)
		{
			table.PrimaryKey = new DataColumn[] { table.Columns[column] };
		}

		private void Relate(string name, DataTable parent, DataTable child, params string[] columns)
		{
			DataColumn[] parentColumns = new DataColumn[columns.Length];
			DataColumn[] childColumns = new DataColumn[columns.Length];
			for (int i = 0; i < columns.Length; i++)
			{
				parentColumns[i] = parent.Columns[columns[i]];
				childColumns[i] = child.Columns[columns[i]];
			}
			// The relations join rows only: the steps a project type does not use are deleted without
			// their parameters.
			Relations.Add(name, parentColumns, childColumns, false);
		}

		#region Tables

		public ProjectPropertiesDataTable ProjectProperties { get; } = new ProjectPropertiesDataTable("ProjectProperties");
		public CMSsDataTable CMSs { get; } = new CMSsDataTable("CMSs");
		public TopicsDataTable Topics { get; } = new TopicsDataTable("Topics");
		public StepsDataTable Steps { get; } = new StepsDataTable("Steps");
		public StepParametersDataTable StepParameters { get; } = new StepParametersDataTable("StepParameters");
		public StepFieldsDataTable StepFields { get; } = new StepFieldsDataTable("StepFields");
		public FormsDataTable Forms { get; } = new FormsDataTable("Forms");
		public FieldsDataTable Fields { get; } = new FieldsDataTable("Fields");
		public MergeRuleDataTable MergeRule { get; } = new MergeRuleDataTable("MergeRule");
		public EventLogDataTable EventLog { get; } = new EventLogDataTable("EventLog");
		public NewOldMappingsDataTable NewOldMappings { get; } = new NewOldMappingsDataTable("NewOldMappings");
		public MappingValidationsDataTable MappingValidations { get; } = new MappingValidationsDataTable("MappingValidations");
		public ExtRangesDataTable ExtRanges { get; } = new ExtRangesDataTable("ExtRanges");
		public ReportsInfoDataTable ReportsInfo { get; } = new ReportsInfoDataTable("ReportsInfo");
		public ReportsDataTable Reports { get; } = new ReportsDataTable("Reports");
		public SourcePlatformsDataTable SourcePlatforms { get; } = new SourcePlatformsDataTable("SourcePlatforms");
		public TargetPlatformsDataTable TargetPlatforms { get; } = new TargetPlatformsDataTable("TargetPlatforms");
		public TargetSoftwareDataTable TargetSoftware { get; } = new TargetSoftwareDataTable("TargetSoftware");

		public class ProjectPropertiesDataTable : TypedTable<ProjectPropertiesRow>
		{
			public ProjectPropertiesDataTable(string tableName) : base(tableName) { }

			public ProjectPropertiesRow AddProjectPropertiesRow(string cmsMerge, string projectName, string projectType, string description,
				int currentStep, string coreCMS, string sourceACDToMerge, string targetACDToMerge, string mappingExcelFile)
			{
				return (ProjectPropertiesRow)Rows.Add(cmsMerge, projectName, projectType, description, currentStep, coreCMS,
					sourceACDToMerge, targetACDToMerge, mappingExcelFile);
			}
		}

		public class CMSsDataTable : TypedTable<CMSsRow>
		{
			public CMSsDataTable(string tableName) : base(tableName) { }

			public CMSsRow NewCMSsRow() { return (CMSsRow)NewRow(); }

			/// <summary>
			/// A project has one properties row, which every CMS belongs to.
			/// </summary>
			public CMSsRow AddCMSsRow(string cmsName, string configName, string configPath, string platform, string type,
				string projectName, string cmsVersion, ProjectPropertiesRow parentProjectPropertiesRow)
			{
				return (CMSsRow)Rows.Add(cmsName, configName, configPath, platform, type, projectName, cmsVersion);
			}
		}

		public class TopicsDataTable : TypedTable<TopicsRow>
		{
			public TopicsDataTable(string tableName) : base(tableName) { }
		}

		public class StepsDataTable : TypedTable<StepsRow>
		{
			public StepsDataTable(string tableName) : base(tableName) { }
			public DataColumn StateColumn { get { return Columns["State"]; } }
		}

		public class StepParametersDataTable : TypedTable<StepParametersRow>
		{
			public StepParametersDataTable(string tableName) : base(tableName) { }
			public event StepParametersRowChangeEventHandler StepParametersRowChanging;

			protected override void OnRowChanging(DataRowChangeEventArgs e)
			{
				base.OnRowChanging(e);
				if (StepParametersRowChanging != null)
					StepParametersRowChanging(this, new StepParametersRowChangeEvent((StepParametersRow)e.Row, e.Action));
			}
		}

		public class StepFieldsDataTable : TypedTable<StepFieldsRow>
		{
			public StepFieldsDataTable(string tableName) : base(tableName) { }
			public event StepFieldsRowChangeEventHandler StepFieldsRowChanging;

			protected override void OnRowChanging(DataRowChangeEventArgs e)
			{
				base.OnRowChanging(e);
				if (StepFieldsRowChanging != null)
					StepFieldsRowChanging(this, new StepFieldsRowChangeEvent((StepFieldsRow)e.Row, e.Action));
			}
		}

		public class FormsDataTable : TypedTable<FormsRow>
		{
			public FormsDataTable(string tableName) : base(tableName) { }
			public FormsRow FindByFormName(string formName) { return (FormsRow)Rows.Find(formName); }
			public event FormsRowChangeEventHandler FormsRowChanging;

			protected override void OnRowChanging(DataRowChangeEventArgs e)
			{
				base.OnRowChanging(e);
				if (FormsRowChanging != null)
					FormsRowChanging(this, new FormsRowChangeEvent((FormsRow)e.Row, e.Action));
			}
		}

		public class FieldsDataTable : TypedTable<FieldsRow>
		{
			public FieldsDataTable(string tableName) : base(tableName) { }
			public event FieldsRowChangeEventHandler FieldsRowChanging;

			protected override void OnRowChanging(DataRowChangeEventArgs e)
			{
				base.OnRowChanging(e);
				if (FieldsRowChanging != null)
					FieldsRowChanging(this, new FieldsRowChangeEvent((FieldsRow)e.Row, e.Action));
			}
		}

		public class MergeRuleDataTable : TypedTable<MergeRuleRow>
		{
			public MergeRuleDataTable(string tableName) : base(tableName) { }
			public MergeRuleRow FindByFormName(string formName) { return (MergeRuleRow)Rows.Find(formName); }

			public MergeRuleRow AddMergeRuleRow(FormsRow parentFormsRow, string selectedRule, string availableRules)
			{
				return (MergeRuleRow)Rows.Add(parentFormsRow.FormName, selectedRule, availableRules);
			}
		}

		public class EventLogDataTable : TypedTable<EventLogRow>
		{
			public EventLogDataTable(string tableName) : base(tableName) { }

			public EventLogRow AddEventLogRow(string severity, DateTime time, string description, string step, string topic, bool summary)
			{
				return (EventLogRow)Rows.Add(severity, time, description, step, topic, summary);
			}
		}

		public class NewOldMappingsDataTable : TypedTable<NewOldMappingsRow>
		{
			public NewOldMappingsDataTable(string tableName) : base(tableName) { }
			public NewOldMappingsRow NewNewOldMappingsRow() { return (NewOldMappingsRow)NewRow(); }
			public NewOldMappingsRow FindByMappingName(string mappingName) { return (NewOldMappingsRow)Rows.Find(mappingName); }
		}

		public class MappingValidationsDataTable : TypedTable<MappingValidationsRow>
		{
			public MappingValidationsDataTable(string tableName) : base(tableName) { }
		}

		public class ExtRangesDataTable : TypedTable<ExtRangesRow>
		{
			public ExtRangesDataTable(string tableName) : base(tableName) { }
		}

		public class ReportsInfoDataTable : TypedTable<ReportsInfoRow>
		{
			public ReportsInfoDataTable(string tableName) : base(tableName) { }
			public ReportsInfoRow FindByReportName(string reportName) { return (ReportsInfoRow)Rows.Find(reportName); }
			public void AddReportsInfoRow(ReportsInfoRow row) { Rows.Add(row); }
		}

		public class ReportsDataTable : TypedTable<ReportsRow>
		{
			public ReportsDataTable(string tableName) : base(tableName) { }
			public ReportsRow FindByReportName(string reportName) { return (ReportsRow)Rows.Find(reportName); }
		}

		public class SourcePlatformsDataTable : TypedTable<SourcePlatformsRow>
		{
			public SourcePlatformsDataTable(string tableName) : base(tableName) { }
			public DataColumn PlatformColumn { get { return Columns["Platform"]; } }
			public SourcePlatformsRow FindByPlatform(string platform) { return (SourcePlatformsRow)Rows.Find(platform); }
		}

		public class TargetPlatformsDataTable : TypedTable<TargetPlatformsRow>
		{
			public TargetPlatformsDataTable(string tableName) : base(tableName) { }
			public DataColumn PlatformColumn { get { return Columns["Platform"]; } }
		}

		public class TargetSoftwareDataTable : TypedTable<TargetSoftwareRow>
		{
			public TargetSoftwareDataTable(string tableName) : base(tableName) { }
		}

		#endregion

		#region Row change events

		/// <summary>
		/// What a typed table's RowChanging event gives: the typed row and what is done to it.
		/// </summary>
		public class RowChangeEvent<TRow> : EventArgs where TRow : DataRow
		{
			public RowChangeEvent(TRow row, DataRowAction action)
			{
				Row = row;
				Action = action;
			}

			public TRow Row { get; }
			public DataRowAction Action { get; }
		}

		public class StepParametersRowChangeEvent : RowChangeEvent<StepParametersRow>
		{
			public StepParametersRowChangeEvent(StepParametersRow row, DataRowAction action) : base(row, action) { }
		}

		public class StepFieldsRowChangeEvent : RowChangeEvent<StepFieldsRow>
		{
			public StepFieldsRowChangeEvent(StepFieldsRow row, DataRowAction action) : base(row, action) { }
		}

		public class FormsRowChangeEvent : RowChangeEvent<FormsRow>
		{
			public FormsRowChangeEvent(FormsRow row, DataRowAction action) : base(row, action) { }
		}

		public class FieldsRowChangeEvent : RowChangeEvent<FieldsRow>
		{
			public FieldsRowChangeEvent(FieldsRow row, DataRowAction action) : base(row, action) { }
		}

		public delegate void StepParametersRowChangeEventHandler(object sender, StepParametersRowChangeEvent e);
		public delegate void StepFieldsRowChangeEventHandler(object sender, StepFieldsRowChangeEvent e);
		public delegate void FormsRowChangeEventHandler(object sender, FormsRowChangeEvent e);
		public delegate void FieldsRowChangeEventHandler(object sender, FieldsRowChangeEvent e);

		#endregion

		#region Rows

		/// <summary>
		/// As in a typed DataSet, reading a column that holds no value throws; Is...Null tells first.
		/// </summary>
		public abstract class CMSFCERow : DataRow
		{
			protected CMSFCERow(DataRowBuilder builder) : base(builder) { }

			protected T Get<T>(string column)
			{
				if (IsNull(column))
				{
					throw new StrongTypingException(string.Format("The value for column '{0}' in table '{1}' is DBNull.", column, Table.TableName), null);
				}
				return (T)this[column];
			}
		}

		public class ProjectPropertiesRow : CMSFCERow
		{
			internal ProjectPropertiesRow(DataRowBuilder builder) : base(builder) { }
			public string CMSMerge { get { return Get<string>("CMSMerge"); } set { this["CMSMerge"] = value; } }
			public string ProjectName { get { return Get<string>("ProjectName"); } set { this["ProjectName"] = value; } }
			public string ProjectType { get { return Get<string>("ProjectType"); } set { this["ProjectType"] = value; } }
			public string Description { get { return Get<string>("Description"); } set { this["Description"] = value; } }
			public int CurrentStep { get { return Get<int>("CurrentStep"); } set { this["CurrentStep"] = value; } }
			public string CoreCMS { get { return Get<string>("CoreCMS"); } set { this["CoreCMS"] = value; } }
			public string SourceACDToMerge { get { return Get<string>("SourceACDToMerge"); } set { this["SourceACDToMerge"] = value; } }
			public string TargetACDToMerge { get { return Get<string>("TargetACDToMerge"); } set { this["TargetACDToMerge"] = value; } }
			public string MappingExcelFile { get { return Get<string>("MappingExcelFile"); } set { this["MappingExcelFile"] = value; } }

			/// <summary>
			/// The CMSs of the project, which has this one properties row.
			/// </summary>
			public CMSsRow[] GetCMSsRows() { return (CMSsRow[])((CMSFCEDataset)Table.DataSet).CMSs.Select(); }
		}

		public class CMSsRow : CMSFCERow
		{
			internal CMSsRow(DataRowBuilder builder) : base(builder) { }
			public string CMSName { get { return Get<string>("CMSName"); } set { this["CMSName"] = value; } }
			public string ConfigName { get { return Get<string>("ConfigName"); } set { this["ConfigName"] = value; } }
			public string ConfigPath { get { return Get<string>("ConfigPath"); } set { this["ConfigPath"] = value; } }
			public string Platform { get { return Get<string>("Platform"); } set { this["Platform"] = value; } }
			public string Type { get { return Get<string>("Type"); } set { this["Type"] = value; } }
			public string ProjectName { get { return Get<string>("ProjectName"); } set { this["ProjectName"] = value; } }
			public string CMSVersion { get { return Get<string>("CMSVersion"); } set { this["CMSVersion"] = value; } }
		}

		public class TopicsRow : CMSFCERow
		{
			internal TopicsRow(DataRowBuilder builder) : base(builder) { }
			public string Topic { get { return Get<string>("Topic"); } set { this["Topic"] = value; } }
			public bool State { get { return Get<bool>("State"); } set { this["State"] = value; } }
		}

		public class StepsRow : CMSFCERow
		{
			internal StepsRow(DataRowBuilder builder) : base(builder) { }
			public string Topic { get { return Get<string>("Topic"); } set { this["Topic"] = value; } }
			public string Step { get { return Get<string>("Step"); } set { this["Step"] = value; } }
			public string Type { get { return Get<string>("Type"); } set { this["Type"] = value; } }
			public bool Automated { get { return Get<bool>("Automated"); } set { this["Automated"] = value; } }
			public string Action { get { return Get<string>("Action"); } set { this["Action"] = value; } }
			public bool State { get { return Get<bool>("State"); } set { this["State"] = value; } }
			public string SourcePlatforms { get { return Get<string>("SourcePlatforms"); } set { this["SourcePlatforms"] = value; } }
			public string Description { get { return Get<string>("Description"); } set { this["Description"] = value; } }
			public bool IsActionNull() { return IsNull("Action"); }
			public bool IsStateNull() { return IsNull("State"); }
			public bool IsSourcePlatformsNull() { return IsNull("SourcePlatforms"); }
			public TopicsRow TopicsRow { get { return (TopicsRow)GetParentRow("Topics_Steps"); } }
			public StepParametersRow[] GetStepParametersRows() { return (StepParametersRow[])GetChildRows("Steps_StepParameters"); }
		}

		public class StepParametersRow : CMSFCERow
		{
			internal StepParametersRow(DataRowBuilder builder) : base(builder) { }
			public string Topic { get { return Get<string>("Topic"); } set { this["Topic"] = value; } }
			public string Step { get { return Get<string>("Step"); } set { this["Step"] = value; } }
			public string FormName { get { return Get<string>("FormName"); } set { this["FormName"] = value; } }
			public string Input { get { return Get<string>("Input"); } set { this["Input"] = value; } }
			public string Output { get { return Get<string>("Output"); } set { this["Output"] = value; } }
			public bool IsInputNull() { return IsNull("Input"); }
			public bool IsOutputNull() { return IsNull("Output"); }
			public StepsRow StepsRowParent { get { return (StepsRow)GetParentRow("Steps_StepParameters"); } }
			public StepFieldsRow[] GetStepFieldsRows() { return (StepFieldsRow[])GetChildRows("StepParameters_StepFields"); }
		}

		public class StepFieldsRow : CMSFCERow
		{
			internal StepFieldsRow(DataRowBuilder builder) : base(builder) { }
			public string Name { get { return Get<string>("Name"); } set { this["Name"] = value; } }
			public string Filter { get { return Get<string>("Filter"); } set { this["Filter"] = value; } }
			public string FilterMode { get { return Get<string>("FilterMode"); } set { this["FilterMode"] = value; } }
			public string Value { get { return Get<string>("Value"); } set { this["Value"] = value; } }
			public string ValueMode { get { return Get<string>("ValueMode"); } set { this["ValueMode"] = value; } }
			public bool IsNameNull() { return IsNull("Name"); }
			public bool IsFilterNull() { return IsNull("Filter"); }
			public bool IsFilterModeNull() { return IsNull("FilterMode"); }
			public bool IsValueNull() { return IsNull("Value"); }
			public bool IsValueModeNull() { return IsNull("ValueMode"); }
		}

		public class FormsRow : CMSFCERow
		{
			internal FormsRow(DataRowBuilder builder) : base(builder) { }
			public string FormName { get { return Get<string>("FormName"); } set { this["FormName"] = value; } }
			public string MergeOptions { get { return Get<string>("MergeOptions"); } set { this["MergeOptions"] = value; } }
			public string GroupName { get { return Get<string>("GroupName"); } set { this["GroupName"] = value; } }
			public string MinKey { get { return Get<string>("MinKey"); } set { this["MinKey"] = value; } }
			public string MaxKey { get { return Get<string>("MaxKey"); } set { this["MaxKey"] = value; } }
			public bool IsGroupNameNull() { return IsNull("GroupName"); }
			public FieldsRow[] GetFieldsRows() { return (FieldsRow[])GetChildRows("Forms_Fields"); }
		}

		public class FieldsRow : CMSFCERow
		{
			internal FieldsRow(DataRowBuilder builder) : base(builder) { }
			public string FormName { get { return Get<string>("FormName"); } set { this["FormName"] = value; } }
			public string Fid { get { return Get<string>("Fid"); } set { this["Fid"] = value; } }
			public string Name { get { return Get<string>("Name"); } set { this["Name"] = value; } }
			public string Type { get { return Get<string>("Type"); } set { this["Type"] = value; } }
			public int Length { get { return Get<int>("Length"); } set { this["Length"] = value; } }
			public int FieldArraySize { get { return Get<int>("FieldArraySize"); } set { this["FieldArraySize"] = value; } }
			public string FieldArrayIndexName { get { return Get<string>("FieldArrayIndexName"); } set { this["FieldArrayIndexName"] = value; } }
			public int FieldArrayIndexBase { get { return Get<int>("FieldArrayIndexBase"); } set { this["FieldArrayIndexBase"] = value; } }
			public int FieldArrayIndexIncrement { get { return Get<int>("FieldArrayIndexIncrement"); } set { this["FieldArrayIndexIncrement"] = value; } }
			public bool IsNameNull() { return IsNull("Name"); }
			public bool IsTypeNull() { return IsNull("Type"); }
			public bool IsLengthNull() { return IsNull("Length"); }
			public bool IsFieldArraySizeNull() { return IsNull("FieldArraySize"); }
			public bool IsFieldArrayIndexNameNull() { return IsNull("FieldArrayIndexName"); }
			public bool IsFieldArrayIndexBaseNull() { return IsNull("FieldArrayIndexBase"); }
			public bool IsFieldArrayIndexIncrementNull() { return IsNull("FieldArrayIndexIncrement"); }
		}

		public class MergeRuleRow : CMSFCERow
		{
			internal MergeRuleRow(DataRowBuilder builder) : base(builder) { }
			public string FormName { get { return Get<string>("FormName"); } set { this["FormName"] = value; } }
			public string SelectedRule { get { return Get<string>("SelectedRule"); } set { this["SelectedRule"] = value; } }
			public string AvailableRules { get { return Get<string>("AvailableRules"); } set { this["AvailableRules"] = value; } }
		}

		public class EventLogRow : CMSFCERow
		{
			internal EventLogRow(DataRowBuilder builder) : base(builder) { }
			public string Severity { get { return Get<string>("Severity"); } set { this["Severity"] = value; } }
			public DateTime Time { get { return Get<DateTime>("Time"); } set { this["Time"] = value; } }
			public string Description { get { return Get<string>("Description"); } set { this["Description"] = value; } }
			public string Step { get { return Get<string>("Step"); } set { this["Step"] = value; } }
			public string Topic { get { return Get<string>("Topic"); } set { this["Topic"] = value; } }
			public bool Summary { get { return Get<bool>("Summary"); } set { this["Summary"] = value; } }
		}

		public class NewOldMappingsRow : CMSFCERow
		{
			internal NewOldMappingsRow(DataRowBuilder builder) : base(builder) { }
			public string MappingName { get { return Get<string>("MappingName"); } set { this["MappingName"] = value; } }
			public bool Prevailing { get { return Get<bool>("Prevailing"); } set { this["Prevailing"] = value; } }
		}

		public class MappingValidationsRow : CMSFCERow
		{
			internal MappingValidationsRow(DataRowBuilder builder) : base(builder) { }
			public string FormName { get { return Get<string>("FormName"); } set { this["FormName"] = value; } }
			public string MappingName { get { return Get<string>("MappingName"); } set { this["MappingName"] = value; } }
			public string ValidationType { get { return Get<string>("ValidationType"); } set { this["ValidationType"] = value; } }
		}

		public class ExtRangesRow : CMSFCERow
		{
			internal ExtRangesRow(DataRowBuilder builder) : base(builder) { }
			public string Start { get { return Get<string>("Start"); } set { this["Start"] = value; } }
			public string End { get { return Get<string>("End"); } set { this["End"] = value; } }
		}

		public class ReportsInfoRow : CMSFCERow
		{
			internal ReportsInfoRow(DataRowBuilder builder) : base(builder) { }
			public string ReportName { get { return Get<string>("ReportName"); } set { this["ReportName"] = value; } }
			public bool Pass { get { return Get<bool>("Pass"); } set { this["Pass"] = value; } }
		}

		public class ReportsRow : CMSFCERow
		{
			internal ReportsRow(DataRowBuilder builder) : base(builder) { }
			public string ReportName { get { return Get<string>("ReportName"); } set { this["ReportName"] = value; } }
			public string Type { get { return Get<string>("Type"); } set { this["Type"] = value; } }
			public string Header { get { return Get<string>("Header"); } set { this["Header"] = value; } }
			public string Footer { get { return Get<string>("Footer"); } set { this["Footer"] = value; } }
			public bool IsHeaderNull() { return IsNull("Header"); }
			public bool IsFooterNull() { return IsNull("Footer"); }
		}

		public class SourcePlatformsRow : CMSFCERow
		{
			internal SourcePlatformsRow(DataRowBuilder builder) : base(builder) { }
			public string Platform { get { return Get<string>("Platform"); } set { this["Platform"] = value; } }
			public string SplitPadding { get { return Get<string>("SplitPadding"); } set { this["SplitPadding"] = value; } }
			public bool IsSplitPaddingNull() { return IsNull("SplitPadding"); }
		}

		public class TargetPlatformsRow : CMSFCERow
		{
			internal TargetPlatformsRow(DataRowBuilder builder) : base(builder) { }
			public string Platform { get { return Get<string>("Platform"); } set { this["Platform"] = value; } }
		}

		public class TargetSoftwareRow : CMSFCERow
		{
			internal TargetSoftwareRow(DataRowBuilder builder) : base(builder) { }
			public string Type { get { return Get<string>("Type"); } set { this["Type"] = value; } }
		}

		#endregion
	}
}
