using System;
using System.Collections;
using System.Data;
using System.Web.UI;
using PVN;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using Field = Galdevia.ProVision.Common.CommonData.Field;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	/// <summary>
	/// Extends the filter step by also writing, for each source switch, a two-column table of the
	/// current values of the first two step fields of every parameter that has an Output.
	/// </summary>
	[StepAction(BaseStep.Actions.ResolveKeyConflictWithOutput)]
	public class ResolveKeyConflictWithOutputStep : ResolveKeyConflictWithFilterStep
	{
		/// <summary>
		/// check memory of all devices for
		/// data and output tables
		/// </summary>
		protected override bool OnProcess()
		{
			// The base step runs first so the output tables reflect the records after remapping.
			bool bStatus = base.OnProcess();
			
			ArrayList parameters = m_stepRow.StepParameters;
			string formName =  m_stepParam.FormName;
			
			//build all table names and get data from devices
			foreach(StepParameter sp in parameters)
			{
				//If the form needs to output the mapping table between the key conflict and the new keys
				if( sp.IsOutputNull() == false)
				{
					//Build new tables
					foreach(BaseDevice aSwitch in m_sourceSwitches)
					{
						// One table is kept per parameter and switch, under the name Output plus
						// the device name; an existing table is emptied and refilled.
						string tableName = sp.Output + aSwitch.DeviceName;

						DataTable dataTable = null;
						//Get data table					
						int idx = AbstractDataset.Instance.Dataset.Tables.IndexOf(tableName);
						if(idx == -1)
						{
							dataTable = new DataTable(tableName);
							dataTable.Columns.Add("key");
							dataTable.Columns.Add();
							AbstractDataset.Instance.Dataset.Tables.Add(dataTable);
						}
						else
						{
							dataTable = AbstractDataset.Instance.Dataset.Tables[idx];
							dataTable.Rows.Clear();
						}
						
						//get the device records of the form
						TableRecords records = BaseDevice.OpenForm(aSwitch.GetPath(formName));
						// A form that cannot be opened aborts the step, even though the remapping
						// in the base step has already been applied.
						if(records == null)
						{
							return false;
						}
						
						//put the data into the output table
						foreach(TableRecord record in records)
						{
							// Every parameter with an Output needs at least two step fields,
							// otherwise the index lookup throws.
							StepField key1 = (StepField)sp.StepFields[0];
							StepField key2 = (StepField)sp.StepFields[1];
							string value1 = record.Get(Field.GetFid(key1.Fid));
							string value2 = record.Get(Field.GetFid(key2.Fid));
							DataRow newRow = dataTable.NewRow();
							newRow[0] = value1;
							newRow[1] = value2;
							dataTable.Rows.Add(newRow);
						}
						
						//save the changes
						AbstractDataset.Instance.Dataset.AcceptChanges();
					}
				}
			}
			return bStatus;
		}

		/// <summary>
		/// We need to identify those forms which will be updated based on mapping Table 
		/// which has an OutputTable;However, the forms with the OutTable as input don't
		/// need to be updated.
		/// </summary>
		protected override void BuildUpdateForms(ArrayList parameters)
		{
			// Parameters that have an Output only produce mapping tables and are left out of the
			// update list.
			m_stepParam = (StepParameter)parameters[0];
			
			for (int i=0; i<parameters.Count;i++)
			{
				StepParameter stepParam = (StepParameter)parameters[i];
				if (stepParam.IsOutputNull())
				{
					m_updateForms.Add(new Pair(stepParam.FormName, stepParam));
				}
			}
		}
	}
}
