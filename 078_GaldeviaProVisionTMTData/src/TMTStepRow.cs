using System.Collections;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.TMT.Data
{
	/// <summary>
	/// A migration step as the steps of CommonModel read it; reads and writes go to the row.
	/// </summary>
	public class TMTStepRow : StepRow
	{
		private TMTDataset.StepsRow m_stepsRow;

		public TMTStepRow(TMTDataset.StepsRow stepRow)
		{
			m_stepsRow = stepRow;
		}

		/// <summary>
		/// Null, not an empty list, when the step has no parameters.
		/// </summary>
		public override ArrayList StepParameters
		{
			get
			{
				ArrayList list = new ArrayList();
				foreach (TMTDataset.FormParametersRow row in m_stepsRow.GetFormParametersRows())
				{
					list.Add(new TMTStepParameter(row));
				}
				return list.Count > 0 ? list : null;
			}
		}

		public override TopicRow TopicRow
		{
			get { return new TMTTopicRow(m_stepsRow.TopicsRow); }
		}

		public override string Step
		{
			get { return m_stepsRow.Step.Trim(); }
		}

		public override string Topic
		{
			get { return m_stepsRow.Topic.Trim(); }
		}

		public override bool Automated
		{
			get { return m_stepsRow.Automated; }
		}

		public override string Action
		{
			get { return m_stepsRow.Action.Trim(); }
		}

		public override bool IsActionNull()
		{
			return m_stepsRow.IsActionNull();
		}

		public override bool State
		{
			get { return m_stepsRow.State; }
			set { m_stepsRow.State = value; }
		}

		public override string SourcePlatforms
		{
			get { return m_stepsRow.SourcePlatforms == null ? null : m_stepsRow.SourcePlatforms.Trim(); }
		}

		/// <summary>
		/// A step that lists no platforms is for every source platform. Each platform it lists
		/// must be a source platform of the migration.
		/// </summary>
		public override bool IsPlatformSupported(string sourcePlatform)
		{
			if (string.IsNullOrEmpty(SourcePlatforms))
			{
				return true;
			}
			bool supported = false;
			foreach (string platform in SourcePlatforms.Split(','))
			{
				string name = platform.Trim();
				if (((TMTDataset)m_stepsRow.Table.DataSet).SourcePlatforms.FindByPlatform(name) == null)
				{
					throw new System.NotSupportedException(string.Format("Unsupported platform ({0}) is specified by step {1}!", name, m_stepsRow.Step));
				}
				supported |= name == sourcePlatform;
			}
			return supported;
		}
	}

	public class TMTTopicRow : TopicRow
	{
		private TMTDataset.TopicsRow m_topicRow;

		public TMTTopicRow(TMTDataset.TopicsRow topicRow)
		{
			m_topicRow = topicRow;
		}

		public override string Topic
		{
			get { return m_topicRow.Topic; }
		}

		public override bool State
		{
			get { return m_topicRow.State; }
			set { m_topicRow.State = value; }
		}
	}

	/// <summary>
	/// A form a step works on, with the step's fields of that form.
	/// </summary>
	public class TMTStepParameter : StepParameter
	{
		private TMTDataset.FormParametersRow m_row;

		public TMTStepParameter(TMTDataset.FormParametersRow row)
		{
			m_row = row;
		}

		public override string StepName { get { return m_row.Step; } }
		public override string FormName { get { return m_row.Form; } }
		public override string Input { get { return m_row.Input; } }
		public override bool IsInputNull() { return m_row.IsInputNull(); }
		public override string Output { get { return m_row.Output; } }
		public override bool IsOutputNull() { return m_row.IsOutputNull(); }

		public override ArrayList StepFields
		{
			get
			{
				ArrayList list = new ArrayList();
				foreach (TMTDataset.FieldsRow row in m_row.GetFieldsRows())
				{
					list.Add(new TMTStepField(row));
				}
				return list;
			}
		}

		// The fields of a migration step are single fields, never arrays.
		public override int FieldArraySize { get { return 0; } }
		public override bool IsFieldArraySizeNull() { return true; }
		public override string FieldArrayIndexName { get { return null; } }
		public override bool IsFieldArrayIndexNameNull() { return true; }
		public override int FieldArrayIndexBase { get { return 0; } }
		public override bool IsFieldArrayIndexBaseNull() { return true; }
		public override int FieldArrayIndexInc { get { return 0; } }
		public override bool IsFieldArrayIndexIncNull() { return true; }
	}

	/// <summary>
	/// A field of a step parameter: its FID (hexadecimal) and name, with the filter and value the
	/// step applies. Fid writes go to the row.
	/// </summary>
	public class TMTStepField : StepField
	{
		private TMTDataset.FieldsRow m_row;

		public TMTStepField(TMTDataset.FieldsRow row)
		{
			m_row = row;
		}

		public override string Fid
		{
			get { return m_row.Fid; }
			set { m_row.Fid = value; }
		}

		public override string Name { get { return m_row.Field; } }
		public override bool IsNameNull() { return m_row.IsFieldNull(); }
		public override string Filter { get { return m_row.Filter; } }
		public override bool IsFilterNull() { return m_row.IsFilterNull(); }
		public override string FilterMode { get { return m_row.FilterMode; } }
		public override bool IsFilterModeNull() { return m_row.IsFilterModeNull(); }
		public override string Value { get { return m_row.Value; } }
		public override bool IsValueNull() { return m_row.IsValueNull(); }
		public override string ValueMode { get { return m_row.ValueMode; } }
		public override bool IsValueModeNull() { return m_row.IsValueModeNull(); }
		public override int Length { get { return 0; } }
		public override bool IsLengthNull() { return true; }
	}
}
