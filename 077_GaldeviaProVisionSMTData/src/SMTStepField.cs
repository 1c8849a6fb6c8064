/*
 * Builds the per-step view of fields. SMTStepRow lists the parameters of one step, each
 * SMTStepParameter resolves its step fields against the Fields rows of its form, and each
 * SMTStepField joins a step field row with the matching field definition. The parameter
 * constructor does the validation. It throws when the form is unknown, when a step field has no
 * matching field, or when array definitions differ, and these checks run again each time
 * StepParameters is read.
 */
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.SMT.Data
{
	public class SMTStepField : StepField
	{
		/// <summary>
		/// Holds an SMTField wrapper, so Fid and Length come from the form's field definition
		/// rather than from the step field row.
		/// </summary>
		private SMTField m_fieldsRow;
		private SMTDataset.StepFieldsRow m_stepFieldsRow;

		public SMTStepField(SMTDataset.StepFieldsRow stepFieldsRow, SMTDataset.FieldsRow fieldsRow)
		{
			m_stepFieldsRow = stepFieldsRow;
			m_fieldsRow = new SMTField(fieldsRow);
		}

		public override string Name
		{
			get{ return m_stepFieldsRow.Name;}
		}
		
		public override string Fid
		{
			get{ return m_fieldsRow.Fid;}
			set{ m_fieldsRow.Fid = value;}
		}

		public override bool IsNameNull()
		{
			return m_stepFieldsRow.IsNameNull();
		}
		
		public override string Filter
		{
			get{ return m_stepFieldsRow.Filter;}
		}

		public override bool IsFilterNull()
		{
			return m_stepFieldsRow.IsFilterNull();
		}

		public override string FilterMode
		{
			get{ return m_stepFieldsRow.FilterMode;}
		}

		public override bool IsFilterModeNull()
		{
			return m_stepFieldsRow.IsFilterModeNull();
		}
		
		public override string Value
		{
			get{ return m_stepFieldsRow.Value;}
		}

		public override bool IsValueNull()
		{
			return m_stepFieldsRow.IsValueNull();
		}
		
		public override string ValueMode
		{
			get{ return m_stepFieldsRow.ValueMode;}
		}

		public override bool IsValueModeNull()
		{
			return m_stepFieldsRow.IsValueModeNull();
		}

		/// <summary>
		/// A Length of 0 counts as null here.
		/// </summary>
		public override bool IsLengthNull()
		{
			return m_fieldsRow.Length == 0;
		}

		public override int Length
		{
			get{ return m_fieldsRow.Length;}
		}
	}

	public class SMTStepParameter : StepParameter
	{
		private SMTDataset.StepParametersRow m_stepParamsRow;
		private System.Collections.ArrayList m_stepFields;
		//Array definition
		private int m_arraySize;
		private string m_arrayIndexName;
		private int m_arrayIndexBase;
		private int m_arrayIndexInc;

		/// <summary>
		/// The row's dataset must be an SMTDataset; each step field is matched to the first form
		/// field for which Field.IsEqual holds.
		/// </summary>
		public SMTStepParameter(SMTDataset.StepParametersRow param)
		{
			m_stepParamsRow = param;
			SMTDataset.FormsRow formsRow;
			// The row must belong to a SMTDataset, since the cast throws otherwise.
			SMTDataset datasetDefinition = (SMTDataset)m_stepParamsRow.Table.DataSet;
			formsRow = datasetDefinition.Forms.FindByFormName(param.FormName);
			if(formsRow == null)
			{
				string errMsg = "The form '" + param.FormName + "' in this step parameter is not defined!";
				throw new System.FieldAccessException(errMsg);
			}

			m_stepFields = new System.Collections.ArrayList();
			bool dimFound = true;
			foreach(SMTDataset.StepFieldsRow stepFldRow in m_stepParamsRow.GetStepFieldsRows())
			{
				bool fldFound = false;
				foreach(SMTDataset.FieldsRow fldRow in formsRow.GetFieldsRows())
				{
					if(Field.IsEqual(stepFldRow.Name, fldRow.Name))
					{
						if(dimFound && !fldRow.IsFieldArraySizeNull())
						{
							//Saving the first found array definition
							//this definition will be used to test against
							//all other array definitions
							m_arrayIndexBase = fldRow.FieldArrayIndexBase;
							m_arrayIndexName = fldRow.FieldArrayIndexName;
							m_arraySize = fldRow.FieldArraySize;
							// A null increment defaults to 1.
							m_arrayIndexInc = fldRow.IsFieldArrayIndexIncrementNull()? 1:fldRow.FieldArrayIndexIncrement;
							//Finish the definition setup
							dimFound = false;
						}

						if(!fldRow.IsFieldArraySizeNull())
						{
							//Testing if the found definition matches the first definition (needed!)
							if(m_arrayIndexBase != fldRow.FieldArrayIndexBase
								|| m_arrayIndexName != fldRow.FieldArrayIndexName
								|| m_arraySize != fldRow.FieldArraySize)
							{
								// Only base, name and size are compared; the increment is taken
								// from the first array field found.
								throw new System.Exception("Step fields have not got same array definition");
							}
						}

						StepField stepField = new SMTStepField(stepFldRow, fldRow);
						m_stepFields.Add(stepField);
						fldFound = true;
						break;
					}
				}
				// Every step field must match a form field, or construction fails.
				if(!fldFound)
				{
					throw new System.FieldAccessException("No related field in Fields table for step field for form " + param.FormName);
				}
			}
		}

		public override string StepName
		{
			get{ return m_stepParamsRow.Step;}
		}

		public override string FormName
		{
			get{ return m_stepParamsRow.FormName;}
		}

		public override System.Collections.ArrayList StepFields
		{
			get{ return m_stepFields;}
		}

		public override string Output
		{
			get{ return m_stepParamsRow.Output;}
		}

		public override string Input
		{
			get{ return m_stepParamsRow.Input;}
		}

		public override bool IsInputNull()
		{
			return m_stepParamsRow.IsInputNull();
		}
		
		public override bool IsOutputNull()
		{
			return m_stepParamsRow.IsOutputNull();
		}
		
		/// <summary>
		/// The array members report 0 or null when no matched field had an array size, since the
		/// fields then keep their default values.
		/// </summary>
		public override int FieldArraySize
		{
			get{return m_arraySize;}
		}

		public override bool IsFieldArraySizeNull()
		{
			return (m_arraySize == 0);
		}

		public override string FieldArrayIndexName
		{
			// Trim on a null name throws, so check IsFieldArrayIndexNameNull first.
			get{return m_arrayIndexName.Trim();}
		}

		public override bool IsFieldArrayIndexNameNull()
		{
			return (m_arrayIndexName == null);
		}

		public override int FieldArrayIndexBase
		{
			get{return m_arrayIndexBase;}
		}

		public override bool IsFieldArrayIndexBaseNull()
		{
			return (m_arrayIndexBase==0);
		}

		public override bool IsFieldArrayIndexIncNull()
		{
			return (m_arrayIndexInc==0);
		}

		public override int FieldArrayIndexInc
		{
			get{return m_arrayIndexInc;}
		}
	}
	
	public class SMTStepRow : StepRow
	{
		private SMTDataset.StepsRow m_stepsRow;

		public SMTStepRow(SMTDataset.StepsRow stepRow)
		{
			m_stepsRow = stepRow;
		}

		public override System.Collections.ArrayList StepParameters
		{
			get
			{
				// Each read builds new SMTStepParameter objects, rerunning their checks, and
				// returns null rather than an empty list when the step has no parameters.
				SMTDataset.StepParametersRow[] rows = m_stepsRow.GetStepParametersRows();
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				foreach(SMTDataset.StepParametersRow childRow in rows)
				{
					SMTStepParameter param = new SMTStepParameter(childRow);
					list.Add(param);
				}
				if(list.Count > 0)
				{
					return list;
				}
				return null;
			}
		}

		public override TopicRow TopicRow
		{
			get
			{ 
				return new SMTTopicRow(m_stepsRow.TopicsRow);
		 	}
		}

		public override string Step
		{
			get{ return m_stepsRow.Step.Trim();}
		}

		public override string Topic
		{
			get { return m_stepsRow.Topic.Trim();}
		}
		
		public override bool Automated
		{
			get{ return m_stepsRow.Automated;}
		}
		
		public override string Action
		{
			get{ return m_stepsRow.Action.Trim();}
		}

		public override bool IsActionNull()
		{
			return m_stepsRow.IsActionNull();
		}

		public override bool State
		{
			get{ return m_stepsRow.State;}
			set{ m_stepsRow.State = value;}
		}

		public override string SourcePlatforms
		{
			get
			{ 
				if(!m_stepsRow.IsSourcePlatformsNull())
				{
					return m_stepsRow.SourcePlatforms.Trim();
				}
				return null;
			}
		}

		public override bool IsPlatformSupported(string sourcePlatform)
		{
			// A step with no platform list supports every platform. Otherwise each trimmed
			// comma-separated name must exist in SourcePlatforms or NotSupportedException is
			// thrown, even after a match. Example: "A, B" with sourcePlatform "B" returns true
			// when both exist.
			if(this.SourcePlatforms == null || this.SourcePlatforms.Length ==0)
			{
				return true;
			}
			bool supported = false;
			string[] platforms = this.SourcePlatforms.Split(',');
			foreach(string plat in platforms)
			{
				string platName = plat.Trim();
				if((m_stepsRow.Table.DataSet as SMTDataset).SourcePlatforms.FindByPlatform(platName) == null)
				{
					throw new System.NotSupportedException(string.Format("Unsupported platform ({0}) is specified by step {1}!", platName, m_stepsRow.Step));
				}
				else if(platName.Trim() == sourcePlatform)
				{
					supported = true;
				}
			}
			return supported;
		}
	}
}
