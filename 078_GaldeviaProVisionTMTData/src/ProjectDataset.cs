using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.TMT.Data
{
	/// <summary>
	/// The dataset of an open TMT project, as CommonModel's steps reach it through
	/// AbstractDataset: the current step, the event log, the forms and fields the migration
	/// names, reports and the old/new mapping tables.
	/// </summary>
	public class ProjectDataset : TMTDataset, DatasetImpl
	{
		private CircuitPacks m_circuitPacks;

		public ProjectDataset()
		{
			Steps.ColumnChanged += new DataColumnChangeEventHandler(steps_ColumnChanged);
		}

		/// <summary>
		/// -1 while no project is open.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public int CurrentStepNo
		{
			get { return ProjectProperties.Count > 0 ? ProjectProperties[0].CurrentStep : -1; }
			set { ProjectProperties[0].CurrentStep = value; }
		}

		/// <summary>
		/// Null before the first and after the last step.
		/// </summary>
		public StepRow CurrentStep
		{
			get
			{
				int step = CurrentStepNo;
				return (step >= 0 && step < Steps.Count) ? new TMTStepRow(Steps[step]) : null;
			}
		}

		public bool IsProjectComplete
		{
			get { return CurrentStepNo == Steps.Count; }
		}

		public DataSet Dataset
		{
			get { return this; }
		}

		/// <summary>
		/// The form with the fields the migration's steps name of it; null where no step names it.
		/// </summary>
		public Form GetForm(string formName)
		{
			foreach (FormParametersRow row in FormParameters)
			{
				if (row.Form == formName)
				{
					return new TMTForm(formName, FormFields(formName).ToArray());
				}
			}
			return null;
		}

		/// <summary>
		/// A migration has no merge rules.
		/// </summary>
		public MergeRule GetMergeRule(string formName)
		{
			return null;
		}

		public void LogEvent(string severity, string topicName, string stepName, string message, bool summary)
		{
			LogEvent(this, severity, topicName, stepName, message, summary);
		}

		/// <summary>
		/// Each entry's time follows the last one's, so the log keeps its order within a clock tick.
		/// </summary>
		public void LogEvent(DataSet ds, string severity, string topicName, string stepName, string message, bool summary)
		{
			EventLogDataTable log = ((TMTDataset)ds).EventLog;
			DateTime time = log.Count > 0 ? BaseConfig.NextTimeStamp(log[log.Count - 1].Time) : DateTime.Now;
			log.AddEventLogRow(severity, time, message, stepName, topicName, summary);
		}

		public SourcePlatform FindSourcePlatform(string platformType)
		{
			SourcePlatformsRow row = SourcePlatforms.FindByPlatform(platformType);
			return row == null ? null : new TMTSourcePlatform(row);
		}

		public Report GetReport(string reportName)
		{
			return Tables.Contains(reportName) ? new TMTReport(Tables[reportName]) : null;
		}

		public Report AddReport(string reportName, string[] columns)
		{
			DataTable table = Tables.Add(reportName);
			foreach (string column in columns)
			{
				table.Columns.Add(column, typeof(string));
			}
			return new TMTReport(table);
		}

		public MappingTable GetMappingTable(string tableName)
		{
			return Tables.Contains(tableName) ? new TMTMappingTable(Tables[tableName]) : null;
		}

		/// <summary>
		/// Adds the table "Old Value", "New Value"; the name must be new.
		/// </summary>
		public MappingTable AddMappingTable(string tableName)
		{
			DataTable table = Tables.Add(tableName);
			table.Columns.Add(MappingTable.OLD_VAL_COL, typeof(string));
			table.Columns.Add(MappingTable.NEW_VAL_COL, typeof(string));
			return new TMTMappingTable(table);
		}

		/// <summary>
		/// The circuit-packs form as the migration's steps name its fields; made when first asked
		/// for after it is cleared.
		/// </summary>
		public CircuitPacks CircuitPacks
		{
			get
			{
				if (m_circuitPacks == null)
				{
					m_circuitPacks = new TMTCircuitPacks(this);
				}
				return m_circuitPacks;
			}
			set { m_circuitPacks = value; }
		}

		public MediaGateway MediaGateway
		{
			get { return new TMTMediaGateway(this); }
		}

		public MappingTable CircuitPackSlotMapping
		{
			get { return new TMTMappingTable(CircuitPackSlots); }
		}

		public MappingTable GatewayNumberMapping
		{
			get { return new TMTMappingTable(GatewayNumbers); }
		}

		/// <summary>
		/// The fields the migration's steps name of a form, each name once.
		/// </summary>
		internal List<FieldsRow> FormFields(string formName)
		{
			List<FieldsRow> fields = new List<FieldsRow>();
			List<string> names = new List<string>();
			foreach (FieldsRow row in Fields)
			{
				if (row.Form == formName && !row.IsFieldNull() && !names.Contains(row.Field))
				{
					names.Add(row.Field);
					fields.Add(row);
				}
			}
			return fields;
		}

		internal int FindFid(string formName, string fieldName)
		{
			foreach (FieldsRow row in FormFields(formName))
			{
				if (Field.IsEqual(row.Field, fieldName))
				{
					return Field.GetFid(row.Fid);
				}
			}
			throw new MissingFieldException(string.Format("The platform migration names no {0} field of the {1} form!", fieldName, formName));
		}

		/// <summary>
		/// A topic is done when all its steps are (a step whose state is not set yet is not).
		/// </summary>
		private void steps_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			if (e.Column == Steps.StateColumn)
			{
				TopicsRow topic = ((StepsRow)e.Row).TopicsRow;
				bool complete = true;
				foreach (StepsRow step in topic.GetChildRows("Topics_Steps"))
				{
					complete &= !step.IsNull(Steps.StateColumn) && step.State;
				}
				topic.State = complete;
			}
		}
	}

	/// <summary>
	/// The circuit-packs form: a record per cabinet (field Cabinet), a board FID per carrier and
	/// slot from the Board field's FID, and the other fields of a slot the same way.
	/// </summary>
	public class TMTCircuitPacks : CircuitPacks
	{
		private ProjectDataset m_dataset;

		public TMTCircuitPacks(ProjectDataset dataset)
		{
			m_dataset = dataset;
		}

		public override string Name { get { return Form.CIRCUIT_PACKS; } }
		public override int CabinetFid { get { return m_dataset.FindFid(Name, CABINET_FIELD_NAME); } }
		public override int BoardFid { get { return m_dataset.FindFid(Name, BOARD_FIELD_NAME); } }

		public override ArrayList CircuitPackFileds
		{
			get
			{
				ArrayList fields = new ArrayList();
				foreach (TMTDataset.FieldsRow row in m_dataset.FormFields(Name))
				{
					if (!Field.IsEqual(row.Field, CABINET_FIELD_NAME) && !Field.IsEqual(row.Field, BOARD_FIELD_NAME))
					{
						fields.Add(new TMTStepField(row));
					}
				}
				return fields;
			}
		}
	}

	/// <summary>
	/// The media-gateway form, a record per gateway (field Number).
	/// </summary>
	public class TMTMediaGateway : MediaGateway
	{
		private ProjectDataset m_dataset;

		public TMTMediaGateway(ProjectDataset dataset)
		{
			m_dataset = dataset;
		}

		public override string Name { get { return Form.MEDIA_GATEWAY; } }
		public override int NumberFid { get { return m_dataset.FindFid(Name, NUMBER_FIELD_NAME); } }
	}
}
