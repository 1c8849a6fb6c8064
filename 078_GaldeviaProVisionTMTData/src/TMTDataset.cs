/*
 * Builds the TMT typed dataset by hand. The constructor makes eleven tables, and each nested table
 * class adds its text columns through AddColumns, its flags through AddFlag and its key. The
 * constructor then joins the tables with five named relations. Row classes read text through Text,
 * which turns DBNull into null, and cast the flag, number and time columns directly. Parent and
 * child accessors find rows through the relation names set here, so those names and the column
 * names must match whatever code reads the dataset by name.
 */
using System;
using System.Data;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.TMT.Data
{
	/// <summary>
	/// The typed dataset of TMT; its XML is both file formats. A platform migration (.tmd) holds
	/// the source and target platforms, the target software types, the topics, their steps and
	/// each step's form parameters and fields. A TMT project (.tmt) holds the project properties,
	/// the circuit pack slot and gateway number mappings, the event log and the mapping tables
	/// the steps add. Relations are not nested, so each row is one flat element.
	/// </summary>
	public class TMTDataset : DataSet
	{
		/// <summary>
		/// Each table gets its name here; the dataset's XML uses it as the element name, and
		/// Tables[name] lookups use it too.
		/// </summary>
		private readonly ProjectPropertiesDataTable m_projectProperties = new ProjectPropertiesDataTable("ProjectProperties");
		private readonly SourcePlatformsDataTable m_sourcePlatforms = new SourcePlatformsDataTable("SourcePlatforms");
		private readonly TargetPlatformsDataTable m_targetPlatforms = new TargetPlatformsDataTable("TargetPlatforms");
		private readonly TargetSoftwareDataTable m_targetSoftware = new TargetSoftwareDataTable("TargetSoftware");
		private readonly TopicsDataTable m_topics = new TopicsDataTable("Topics");
		private readonly StepsDataTable m_steps = new StepsDataTable("Steps");
		private readonly FormParametersDataTable m_formParameters = new FormParametersDataTable("FormParameters");
		private readonly FieldsDataTable m_fields = new FieldsDataTable("Fields");
		private readonly EventLogDataTable m_eventLog = new EventLogDataTable("EventLog");
		private readonly CircuitPackSlotsDataTable m_circuitPackSlots = new CircuitPackSlotsDataTable("CircuitPackSlots");
		private readonly GatewayNumbersDataTable m_gatewayNumbers = new GatewayNumbersDataTable("GatewayNumbers");

		public TMTDataset()
		{
			DataSetName = "TMTDataset";
			// The tables must join the dataset before the relations below are added, since a
			// relation can only link tables of its own dataset.
			Tables.AddRange(new DataTable[] { m_projectProperties, m_sourcePlatforms, m_targetPlatforms, m_targetSoftware, m_topics,
				m_steps, m_formParameters, m_fields, m_eventLog, m_circuitPackSlots, m_gatewayNumbers });
			// Relations added this way also create constraints: a unique one on the parent column
			// and a foreign key on the child. With constraints on, a ProjectProperties row whose
			// SourcePlatform is "X" needs a SourcePlatforms row whose Platform is "X"; a null
			// value needs no parent.
			Relations.Add("SourcePlatforms_ProjectProperties", m_sourcePlatforms.Columns["Platform"], m_projectProperties.Columns["SourcePlatform"]);
			Relations.Add("TargetPlatforms_ProjectProperties", m_targetPlatforms.Columns["Platform"], m_projectProperties.Columns["TargetPlatform"]);
			// StepsRow.TopicsRow and ProjectDataset's step-state handler both find rows by this
			// relation name, so renaming it breaks them.
			Relations.Add("Topics_Steps", m_topics.Columns["Topic"], m_steps.Columns["Topic"]);
			Relations.Add("Steps_FormParameters", m_steps.Columns["Step"], m_formParameters.Columns["Step"]);
			// A two-column relation: a Fields row belongs to the FormParameters row with the same
			// Step and the same Form. A field of step "S" on form "F" therefore needs a
			// FormParameters row for ("S", "F").
			Relations.Add("FormParameters_Fields", new DataColumn[] { m_formParameters.Columns["Step"], m_formParameters.Columns["Form"] },
				new DataColumn[] { m_fields.Columns["Step"], m_fields.Columns["Form"] });
		}

		public ProjectPropertiesDataTable ProjectProperties { get { return m_projectProperties; } }
		public SourcePlatformsDataTable SourcePlatforms { get { return m_sourcePlatforms; } }
		public TargetPlatformsDataTable TargetPlatforms { get { return m_targetPlatforms; } }
		public TargetSoftwareDataTable TargetSoftware { get { return m_targetSoftware; } }
		public TopicsDataTable Topics { get { return m_topics; } }
		public StepsDataTable Steps { get { return m_steps; } }
		public FormParametersDataTable FormParameters { get { return m_formParameters; } }
		public FieldsDataTable Fields { get { return m_fields; } }
		public EventLogDataTable EventLog { get { return m_eventLog; } }
		public CircuitPackSlotsDataTable CircuitPackSlots { get { return m_circuitPackSlots; } }
		public GatewayNumbersDataTable GatewayNumbers { get { return m_gatewayNumbers; } }

		/// <summary>
		/// The text of a column, null where it is empty.
		/// </summary>
		internal static string Text(DataRow row, string column)
		{
			// The cast assumes a string column; flag, number and time columns are read with their
			// own casts instead.
			return row.IsNull(column) ? null : (string)row[column];
		}

		private static void AddColumns(DataTable table, params string[] names)
		{
			foreach (string name in names)
			{
				table.Columns.Add(name, typeof(string));
			}
		}

		private static void AddFlag(DataTable table, string name)
		{
			// Rows made by NewRow start at false rather than DBNull, so the (bool) casts in the
			// row getters work on a row that was never given the flag.
			table.Columns.Add(name, typeof(bool)).DefaultValue = false;
		}

		#region Tables

		public class ProjectPropertiesDataTable : TypedTable<ProjectPropertiesRow>
		{
			public ProjectPropertiesDataTable(string tableName) : base(tableName)
			{
				// The order of these calls sets the column order, which AddProjectPropertiesRow's
				// item array relies on.
				AddColumns(this, "PlatformMigration", "SourcePlatform", "SourceConfig", "TargetPlatform", "TargetConfig", "Description");
				// A new project row starts at step 0, the first step. ProjectDataset.CurrentStepNo
				// reads this value and returns -1 only when the table has no row.
				Columns.Add("CurrentStep", typeof(int)).DefaultValue = 0;
			}

			/// <summary>
			/// Only the Platform key of each platform row is stored, so both platform rows must be
			/// non-null, or reading .Platform throws.
			/// </summary>
			public ProjectPropertiesRow AddProjectPropertiesRow(string platformMigration, SourcePlatformsRow sourcePlatform, string sourceConfig,
				TargetPlatformsRow targetPlatform, string targetConfig, string description, int currentStep)
			{
				ProjectPropertiesRow row = (ProjectPropertiesRow)NewRow();
				// Values go in column order: the six text columns, then CurrentStep.
				row.ItemArray = new object[] { platformMigration, sourcePlatform.Platform, sourceConfig, targetPlatform.Platform, targetConfig,
					description, currentStep };
				Rows.Add(row);
				return row;
			}
		}

		public class SourcePlatformsDataTable : TypedTable<SourcePlatformsRow>
		{
			public SourcePlatformsDataTable(string tableName) : base(tableName)
			{
				AddColumns(this, "Platform", "SplitPadding");
				// The key makes Rows.Find work, and adding a second row with the same Platform
				// throws a ConstraintException.
				PrimaryKey = new DataColumn[] { Columns["Platform"] };
			}

			public SourcePlatformsRow FindByPlatform(string platform)
			{
				// Rows.Find returns null when no row has the key;
				// ProjectDataset.FindSourcePlatform passes that null on.
				return (SourcePlatformsRow)Rows.Find(platform);
			}
		}

		public class TargetPlatformsDataTable : TypedTable<TargetPlatformsRow>
		{
			public TargetPlatformsDataTable(string tableName) : base(tableName)
			{
				AddColumns(this, "Platform");
				PrimaryKey = new DataColumn[] { Columns["Platform"] };
			}

			public TargetPlatformsRow FindByPlatform(string platform)
			{
				return (TargetPlatformsRow)Rows.Find(platform);
			}
		}

		public class TargetSoftwareDataTable : TypedTable<TargetSoftwareRow>
		{
			public TargetSoftwareDataTable(string tableName) : base(tableName)
			{
				// There is no key, so the same Type and Version may appear more than once.
				AddColumns(this, "Type", "Version");
			}
		}

		public class TopicsDataTable : TypedTable<TopicsRow>
		{
			public TopicsDataTable(string tableName) : base(tableName)
			{
				AddColumns(this, "Topic");
				AddFlag(this, "State");
				// Topic is both the key and the parent column of Topics_Steps.
				PrimaryKey = new DataColumn[] { Columns["Topic"] };
			}
		}

		public class StepsDataTable : TypedTable<StepsRow>
		{
			public StepsDataTable(string tableName) : base(tableName)
			{
				// Columns are added in this order: Topic, Step, Automated, Action, State,
				// SourcePlatforms, Description.
				AddColumns(this, "Topic", "Step");
				AddFlag(this, "Automated");
				AddColumns(this, "Action");
				AddFlag(this, "State");
				AddColumns(this, "SourcePlatforms", "Description");
				// Step is unique across the whole table, not just within a topic: two topics
				// cannot both have a step of the same name.
				PrimaryKey = new DataColumn[] { Columns["Step"] };
			}

			public DataColumn StateColumn
			{
				get { return Columns["State"]; }
			}
		}

		public class FormParametersDataTable : TypedTable<FormParametersRow>
		{
			public FormParametersDataTable(string tableName) : base(tableName)
			{
				AddColumns(this, "Step", "Form", "Input", "Output");
				// The two-column key allows one row per step and form, matching the parent side of
				// FormParameters_Fields.
				PrimaryKey = new DataColumn[] { Columns["Step"], Columns["Form"] };
			}
		}

		public class FieldsDataTable : TypedTable<FieldsRow>
		{
			public FieldsDataTable(string tableName) : base(tableName)
			{
				// There is no key, so one step and form may name the same field more than once;
				// ProjectDataset.FormFields keeps the first row for each name. Fid is kept as
				// text.
				AddColumns(this, "Step", "Form", "Fid", "Field", "Value", "Filter", "FilterMode", "ValueMode");
			}
		}

		public class EventLogDataTable : TypedTable<EventLogRow>
		{
			public EventLogDataTable(string tableName) : base(tableName)
			{
				AddColumns(this, "Severity");
				// Time has no default; AddEventLogRow always supplies it.
				Columns.Add("Time", typeof(DateTime));
				AddColumns(this, "Description", "Step", "Topic");
				AddFlag(this, "Summary");
			}

			public EventLogRow AddEventLogRow(string severity, DateTime time, string description, string step, string topic, bool summary)
			{
				// Rows.Add places its values by column order (Severity, Time, Description, Step,
				// Topic, Summary), so the arguments are passed in that order and not in the
				// parameter order of the callers.
				return (EventLogRow)Rows.Add(severity, time, description, step, topic, summary);
			}
		}

		/// <summary>
		/// Old and new circuit pack slots ("01A05"); a new slot is taken once.
		/// </summary>
		public class CircuitPackSlotsDataTable : TypedTable<CircuitPackSlotsRow>
		{
			public CircuitPackSlotsDataTable(string tableName) : base(tableName)
			{
				AddColumns(this, "OldSlot", "NewSlot");
				// A second row with a NewSlot already in the table throws a ConstraintException;
				// OldSlot values may repeat.
				Columns["NewSlot"].Unique = true;
			}
		}

		/// <summary>
		/// Old and new media gateway numbers ("007"); a new number is taken once.
		/// </summary>
		public class GatewayNumbersDataTable : TypedTable<GatewayNumbersRow>
		{
			public GatewayNumbersDataTable(string tableName) : base(tableName)
			{
				AddColumns(this, "OldNumber", "NewNumber");
				// A second row with a NewNumber already in the table throws a ConstraintException;
				// OldNumber values may repeat.
				Columns["NewNumber"].Unique = true;
			}
		}

		#endregion

		#region Rows

		public class ProjectPropertiesRow : DataRow
		{
			internal ProjectPropertiesRow(DataRowBuilder builder) : base(builder) { }

			public string PlatformMigration { get { return Text(this, "PlatformMigration"); } set { this["PlatformMigration"] = value; } }
			public string SourcePlatform { get { return Text(this, "SourcePlatform"); } set { this["SourcePlatform"] = value; } }
			public string SourceConfig { get { return Text(this, "SourceConfig"); } set { this["SourceConfig"] = value; } }
			public string TargetPlatform { get { return Text(this, "TargetPlatform"); } set { this["TargetPlatform"] = value; } }
			public string TargetConfig { get { return Text(this, "TargetConfig"); } set { this["TargetConfig"] = value; } }
			public string Description { get { return Text(this, "Description"); } set { this["Description"] = value; } }
			/// <summary>
			/// The cast throws on DBNull; the column default of 0 covers rows made through NewRow.
			/// </summary>
			public int CurrentStep { get { return (int)this["CurrentStep"]; } set { this["CurrentStep"] = value; } }
		}

		public class SourcePlatformsRow : DataRow
		{
			internal SourcePlatformsRow(DataRowBuilder builder) : base(builder) { }

			public string Platform { get { return Text(this, "Platform"); } }
			public string SplitPadding { get { return Text(this, "SplitPadding"); } }
			public bool IsSplitPaddingNull() { return IsNull("SplitPadding"); }
		}

		public class TargetPlatformsRow : DataRow
		{
			internal TargetPlatformsRow(DataRowBuilder builder) : base(builder) { }

			public string Platform { get { return Text(this, "Platform"); } }
		}

		public class TargetSoftwareRow : DataRow
		{
			internal TargetSoftwareRow(DataRowBuilder builder) : base(builder) { }

			public string Type { get { return Text(this, "Type"); } }
			public string Version { get { return Text(this, "Version"); } }
		}

		public class TopicsRow : DataRow
		{
			internal TopicsRow(DataRowBuilder builder) : base(builder) { }

			public string Topic { get { return Text(this, "Topic"); } }
			/// <summary>
			/// The cast throws when State is DBNull; the AddFlag default prevents that only for
			/// rows made without a value.
			/// </summary>
			public bool State { get { return (bool)this["State"]; } set { this["State"] = value; } }
		}

		public class StepsRow : DataRow
		{
			internal StepsRow(DataRowBuilder builder) : base(builder) { }

			public string Topic { get { return Text(this, "Topic"); } }
			public string Step { get { return Text(this, "Step"); } }
			public bool Automated { get { return (bool)this["Automated"]; } }
			public string Action { get { return Text(this, "Action"); } }
			public bool IsActionNull() { return IsNull("Action"); }
			/// <summary>
			/// ProjectDataset checks IsNull on this column before reading State, and treats a null
			/// state as not done.
			/// </summary>
			public bool State { get { return (bool)this["State"]; } set { this["State"] = value; } }
			public string SourcePlatforms { get { return Text(this, "SourcePlatforms"); } }
			public string Description { get { return Text(this, "Description"); } }

			public TopicsRow TopicsRow
			{
				// Returns the Topics row whose Topic matches this step's Topic, or null when this
				// step's Topic is null.
				get { return (TopicsRow)GetParentRow("Topics_Steps"); }
			}

			public FormParametersRow[] GetFormParametersRows()
			{
				// The rows of FormParameters whose Step equals this row's Step.
				return (FormParametersRow[])GetChildRows("Steps_FormParameters");
			}
		}

		public class FormParametersRow : DataRow
		{
			internal FormParametersRow(DataRowBuilder builder) : base(builder) { }

			public string Step { get { return Text(this, "Step"); } }
			public string Form { get { return Text(this, "Form"); } }
			public string Input { get { return Text(this, "Input"); } }
			public bool IsInputNull() { return IsNull("Input"); }
			public string Output { get { return Text(this, "Output"); } }
			public bool IsOutputNull() { return IsNull("Output"); }

			public FieldsRow[] GetFieldsRows()
			{
				// The Fields rows whose Step and Form both equal this row's.
				return (FieldsRow[])GetChildRows("FormParameters_Fields");
			}
		}

		public class FieldsRow : DataRow
		{
			internal FieldsRow(DataRowBuilder builder) : base(builder) { }

			public string Form { get { return Text(this, "Form"); } }
			/// <summary>
			/// The value is stored as given; TMTField trims it when read.
			/// </summary>
			public string Fid { get { return Text(this, "Fid"); } set { this["Fid"] = value; } }
			public string Field { get { return Text(this, "Field"); } set { this["Field"] = value; } }
			public bool IsFieldNull() { return IsNull("Field"); }
			public string Value { get { return Text(this, "Value"); } }
			public bool IsValueNull() { return IsNull("Value"); }
			public string Filter { get { return Text(this, "Filter"); } }
			public bool IsFilterNull() { return IsNull("Filter"); }
			public string FilterMode { get { return Text(this, "FilterMode"); } }
			public bool IsFilterModeNull() { return IsNull("FilterMode"); }
			public string ValueMode { get { return Text(this, "ValueMode"); } }
			public bool IsValueModeNull() { return IsNull("ValueMode"); }
		}

		public class EventLogRow : DataRow
		{
			internal EventLogRow(DataRowBuilder builder) : base(builder) { }

			public string Severity { get { return Text(this, "Severity"); } }
			/// <summary>
			/// The cast throws on DBNull, since the column has no default.
			/// </summary>
			public DateTime Time { get { return (DateTime)this["Time"]; } }
			public string Description { get { return Text(this, "Description"); } }
		}

		public class CircuitPackSlotsRow : DataRow
		{
			internal CircuitPackSlotsRow(DataRowBuilder builder) : base(builder) { }
		}

		public class GatewayNumbersRow : DataRow
		{
			internal GatewayNumbersRow(DataRowBuilder builder) : base(builder) { }
		}

		#endregion
	}
}
