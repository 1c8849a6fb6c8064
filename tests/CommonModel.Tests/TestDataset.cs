/*
 * Stub implementations of the dataset, project, step, form, field, rule and report types, backed
 * by lists and dictionaries that tests fill and inspect. Constructing TestDataset registers it
 * with AbstractDataset.Instance. AddStep builds a TestStepRow whose TestParams each carry one key
 * TestStepField, and it stores a TestForm of the same name, so GetForm resolves every parameter's
 * form. Steps are indexed by CurrentStepNo until it reaches Steps.Count. WriteForm and ReadKeys
 * store and read record keys under the one Key FID, and TestSwitch creates its config folder on
 * disk, which TestProject uses as both source and target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using Galdevia.ProVision.Common.CommonModel;
using PVN;

namespace CommonModel.Tests
{
	// The tool's side of the model, as a tool's project dataset gives it to CommonModel: steps, forms, merge rules,
	// reports and the event log; plus a project of switches in config folders under a temp folder.
	class TestDataset : DatasetImpl
	{
		public List<StepRow> Steps = new List<StepRow>();
		public Dictionary<string, Form> Forms = new Dictionary<string, Form>();
		public Dictionary<string, MergeRule> Rules = new Dictionary<string, MergeRule>();
		public Dictionary<string, Report> Reports = new Dictionary<string, Report>();
		public List<string> Events = new List<string>();

		public int CurrentStepNo { get; set; }
		/// <summary>
		/// Checking completion first keeps Steps from being indexed past its end: with two steps,
		/// CurrentStepNo 2 gives null instead of throwing.
		/// </summary>
		public StepRow CurrentStep { get { return IsProjectComplete ? null : Steps[CurrentStepNo]; } }
		public bool IsProjectComplete { get { return CurrentStepNo >= Steps.Count; } }
		public DataSet Dataset { get; } = new DataSet();
		public Form GetForm(string formName) { return Forms.TryGetValue(formName, out Form f) ? f : null; }
		public MergeRule GetMergeRule(string formName) { return Rules.TryGetValue(formName, out MergeRule r) ? r : null; }
		/// <summary>
		/// Only the severity and message are kept, as "severity: message", so tests can match
		/// events without the topic, step or summary flag.
		/// </summary>
		public void LogEvent(string severity, string topicName, string stepName, string message, bool summary) { Events.Add(severity + ": " + message); }
		/// <summary>
		/// The DataSet argument is dropped and the call goes to the overload above, so both
		/// overloads fill the same Events list.
		/// </summary>
		public void LogEvent(DataSet ds, string severity, string topicName, string stepName, string message, bool summary) { LogEvent(severity, topicName, stepName, message, summary); }
		public SourcePlatform FindSourcePlatform(string platformType) { return null; }
		public Report GetReport(string reportName) { return Reports.TryGetValue(reportName, out Report r) ? r : null; }
		/// <summary>
		/// The columns are ignored, and a report already held under the same name is replaced by a
		/// fresh, empty TestReport.
		/// </summary>
		public Report AddReport(string reportName, string[] columns) { return Reports[reportName] = new TestReport(); }
		public MappingTable GetMappingTable(string tableName) { return null; }
		public MappingTable AddMappingTable(string tableName) { throw new NotSupportedException(); }
		public CircuitPacks CircuitPacks { get { return null; } }
		public MediaGateway MediaGateway { get { return null; } }
		public MappingTable CircuitPackSlotMapping { get { return null; } }
		public MappingTable GatewayNumberMapping { get { return null; } }

		public TestDataset()
		{
			// Registration happens in the constructor, so it comes before any steps or forms are
			// added.
			AbstractDataset.Instance.SetDataSetImpl(this);
		}

		// One step running an action on form parameters, each parameter naming its form and key field (FID 0x0001ff00).
		public void AddStep(string action, params string[] formNames)
		{
			ArrayList parameters = new ArrayList();
			foreach (string formName in formNames)
			{
				parameters.Add(new TestParam(formName, new TestStepField("Key", KeyFid)));
				// Writing by index means a repeated form name replaces the earlier form, while a
				// parameter is still added for each occurrence.
				Forms[formName] = new TestForm(formName, new TestField { Name = "Key", Fid = KeyFid });
			}
			Steps.Add(new TestStepRow(action, parameters));
		}

		public const string KeyFid = "0x0001ff00";
		/// <summary>
		/// Key is the integer that record Get and Set calls take, derived once from KeyFid;
		/// WriteForm and ReadKeys both rely on it.
		/// </summary>
		public static readonly int Key = Field.GetFid(KeyFid);

		// Writes a form file of records, each given as its key value.
		public static void WriteForm(string path, params string[] keys)
		{
			Table table = new TableClass();
			// The table is named after the file without its extension: "dir\station.tbl" opens as
			// "station".
			table.Open(Path.GetFileNameWithoutExtension(path), path);
			foreach (string key in keys)
			{
				TableRecord record = new TableRecordClass();
				record.Set(Key, key);
				table.Append(record);
			}
			// Records are appended one per key in argument order, and the table is closed only
			// after the last append.
			table.Close();
		}

		public static List<string> ReadKeys(string path)
		{
			// Keys come back in the order the records are enumerated, one entry per record.
			TableRecords records = BaseDevice.OpenForm(path);
			List<string> keys = new List<string>();
			foreach (TableRecord record in records)
				keys.Add(record.Get(Key));
			return keys;
		}
	}

	class TestSwitch : BaseSwitch
	{
		private readonly string m_name, m_path;
		public TestSwitch(string root, string name)
		{
			m_name = name;
			// For root "R" and name "Sw1" this gives R\proj.prj\Sw1.swi\cfg.cfg; CreateDirectory
			// also makes the missing parent folders.
			m_path = Path.Combine(root, "proj.prj", name + ".swi", "cfg.cfg");
			Directory.CreateDirectory(m_path);
		}
		public override string ConfigPath { get { return m_path; } }
		public override string DeviceName { get { return m_name; } }
	}

	class TestProject : Project
	{
		public TestProject(params BaseDevice[] sources)
		{
			m_sourceDevices = new ArrayList(sources);
			// The first source device is the only target, so at least one source must be passed or
			// indexing throws.
			m_targetDevices = new ArrayList { sources[0] };
		}
		public override ProjectType CurrentProjectType { get { return ProjectType.Merge; } }
	}

	class TestStepRow : StepRow
	{
		/// <summary>
		/// The step name is derived from the action: action "Merge" gives "Merge step".
		/// </summary>
		public TestStepRow(string action, ArrayList parameters) { Step = action + " step"; Action = action; StepParameters = parameters; }
		public override ArrayList StepParameters { get; }
		public override TopicRow TopicRow { get; } = new TestTopic();
		public override string Step { get; }
		/// <summary>
		/// The topic always comes from TestTopic, so every step reports "Merge".
		/// </summary>
		public override string Topic { get { return TopicRow.Topic; } }
		public override bool Automated { get { return true; } }
		public override string Action { get; }
		public override bool IsActionNull() { return Action == null; }
		public override bool State { get; set; }
		public override string SourcePlatforms { get { return ""; } }
		public override bool IsPlatformSupported(string platform) { return true; }
	}

	class TestTopic : TopicRow
	{
		public override string Topic { get { return "Merge"; } }
		public override bool State { get; set; }
	}

	class TestParam : StepParameter
	{
		public TestParam(string formName, params StepField[] fields) { FormName = formName; StepFields = new ArrayList(fields); }
		public override string StepName { get { return ""; } }
		public override string FormName { get; }
		public override ArrayList StepFields { get; }
		public override string Input { get { return null; } }
		public override bool IsInputNull() { return true; }
		/// <summary>
		/// OutputName starts as null, so IsOutputNull stays true until a test sets it.
		/// </summary>
		public string OutputName;
		public override string Output { get { return OutputName; } }
		public override bool IsOutputNull() { return OutputName == null; }
		public override int FieldArraySize { get { return 0; } }
		public override bool IsFieldArraySizeNull() { return true; }
		public override string FieldArrayIndexName { get { return null; } }
		public override bool IsFieldArrayIndexNameNull() { return true; }
		public override int FieldArrayIndexBase { get { return 0; } }
		public override bool IsFieldArrayIndexBaseNull() { return true; }
		public override int FieldArrayIndexInc { get { return 0; } }
		public override bool IsFieldArrayIndexIncNull() { return true; }
	}

	class TestStepField : StepField
	{
		public TestStepField(string name, string fid, string filterMode = null) { Name = name; Fid = fid; FilterMode = filterMode; }
		public override string Fid { get; set; }
		public override string Name { get; }
		public override bool IsNameNull() { return false; }
		public override string Filter { get { return null; } }
		public override bool IsFilterNull() { return true; }
		public override string FilterMode { get; }
		public override bool IsFilterModeNull() { return FilterMode == null; }
		public override string Value { get { return null; } }
		public override bool IsValueNull() { return true; }
		public override string ValueMode { get { return null; } }
		public override bool IsValueModeNull() { return true; }
		public override int Length { get { return 0; } }
		public override bool IsLengthNull() { return true; }
	}

	class TestForm : Form
	{
		/// <summary>
		/// Every form gets the fixed key range "1" to "10", whatever its fields.
		/// </summary>
		public TestForm(string name, params Field[] fields) { Name = name; MinKey = "1"; MaxKey = "10"; Fields = new ArrayList(fields); }
		public override string Name { get; }
		public override string MergeOptions { get { return ""; } }
		public override string GroupName { get { return ""; } }
		public override string MinKey { get; }
		public override string MaxKey { get; }
		public override ArrayList Fields { get; }
		/// <summary>
		/// An unknown field name makes FindField throw FieldAccessException carrying that name, and
		/// FindFid passes the exception on.
		/// </summary>
		public override string FindFid(string fieldName) { return FindField(fieldName).Fid; }
		public override Field FindField(string fieldName)
		{
			foreach (Field field in Fields)
				if (field.Name == fieldName)
					return field;
			throw new FieldAccessException(fieldName);
		}
		/// <summary>
		/// No field is ever found by type; the exception carries the requested type.
		/// </summary>
		public override Field FindFieldWithType(string fieldType) { throw new FieldAccessException(fieldType); }
	}

	class TestField : Field
	{
		public override string Fid { get; set; }
		public override string Name { get; set; }
		public override string Type { get { return null; } }
		public override bool IsFiedTypeNull() { return true; }
		public override int Length { get { return 0; } }
		public override int FieldArraySize { get { return 0; } }
		public override bool IsFieldArraySizeNull() { return true; }
		public override string FieldArrayIndexName { get { return null; } }
		public override int FieldArrayIndexBase { get { return 0; } }
		public override int FieldArrayIncrement { get { return 0; } }
	}

	class TestRule : MergeRule
	{
		public TestRule(string formName, string rule) { FormName = formName; SelectedRule = rule; }
		public override string FormName { get; }
		public override string SelectedRule { get; }
		/// <summary>
		/// The available rule mirrors the selected one, so the only rule offered is the one chosen.
		/// </summary>
		public override string AvailableRule { get { return SelectedRule; } }
		public override string SwitchName { get { return ""; } }
	}

	class TestReport : Report
	{
		public List<string> Rows = new List<string>();
		public override string ReportName { get { return "Merge Report"; } }
		public override int Count { get { return Rows.Count; } }
		/// <summary>
		/// The fixed four columns match the four values that AddMergeReportRow passes.
		/// </summary>
		public override int ColCount { get { return 4; } }
		public override bool Pass { get; set; }
		public override void Clear() { Rows.Clear(); }
		public override void AcceptChanges() { }
		/// <summary>
		/// Each row is kept as one string joined with "|": {"Sw1", "f", "Key", "x"} becomes
		/// "Sw1|f|Key|x".
		/// </summary>
		public override void AddRow(string[] row) { Rows.Add(string.Join("|", row)); }
		public override void AddMergeReportRow(string switchName, string formName, string fieldName, string desc) { AddRow(new[] { switchName, formName, fieldName, desc }); }
		/// <summary>
		/// Headers, empty lines and single fields are not recorded, so Rows and Count reflect only
		/// rows added through AddRow.
		/// </summary>
		public override void AddMergeStepHeader(string strStep) { }
		public override void AddEmptyLine() { }
		public override void AddField(string val, int row, int col) { }
		public override string HeaderNote { get { return ""; } }
		public override string FooterNote { get { return ""; } }
		public override string ReportType { get { return ""; } }
	}
}
