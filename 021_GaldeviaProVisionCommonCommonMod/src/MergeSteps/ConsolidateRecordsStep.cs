using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
	/// <summary>
	/// This class consolidate the mapped records after merge.
	/// The source records that are mapped into new records will be deleted.
	/// </summary>
	[StepAction(BaseStep.Actions.ConsolidateRecords )]
	public class ConsolidateRecordsStep : MappedRecordUpdateStep
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ConsolidateRecordsStep()
		{
		}
		/// <summary>
		/// Deletes, from each source switch, the records whose keys were mapped to new values. The
		/// first step field is the key.
		/// </summary>
		protected override bool RemoveMappedRecords()
		{
			string formName = m_stepParam.FormName;
			StepField keyStepField = (StepField)m_stepParam.StepFields[0];
			//Delete mapped records
			foreach( BaseDevice sw in m_sourceSwitches )
			{
				string mappingTableName = MappingTable.GetMappingTableName( StepName, sw.DeviceName );
				MappingTable mapTbl = AbstractDataset.Instance.GetMappingTable( mappingTableName );
				// A switch with no mapping rows is skipped with a warning. The others are still
				// processed.
				if( mapTbl == null || mapTbl.Count == 0 )
				{
					LogEvent( Severity.Warning, true, "Mapping table for form {0} does not exist in switch: {1}", formName, sw.DeviceName );
					continue;
				}
				//Save the new values into a collection, in case one value was mapped more than once
				StringCollection newValues = new StringCollection();
				foreach( MappingTableRow mtRow in mapTbl.MappingTableRows )
				{
					newValues.Add( mtRow.NewValue );
				}

				List<NetTableRecord> records = BaseDevice.LoadForm( sw.GetPath( formName ) );
				//If user deleted some mapped records, thus these deleted records might not exist any more
				foreach( MappingTableRow mtRow in mapTbl.MappingTableRows )
				{
					// A key that some row also uses as a new value is kept. For example, with A→B
					// and B→C, A is deleted but B stays.
					if(!newValues.Contains(mtRow.OldValue))
					{
						int recordIndex;
						NetTableRecord record = FindRecord( records, keyStepField.Fid, mtRow.OldValue, out recordIndex );
						if (record == null)
						{
							LogEvent( Severity.Warning, true, "Form {0} does not contain record with key {1} in switch: {2}", formName, mtRow.OldValue, sw.DeviceName);
							continue;
						}

						//remove the record
						records.RemoveAt(recordIndex);
						LogEvent( Severity.Info, false, "Delete the mapped record with key = {0} in form {1} of switch {2}.", mtRow.OldValue.ToString(), formName, sw.DeviceName );
						string line = string.Format("Delete the mapped record with key = {0}",mtRow.OldValue.ToString());
						m_report.AddMergeReportRow(sw.DeviceName, formName, keyStepField.Name, line);
					}
				}

				// Each switch's form is saved before the next switch is read. A failed save stops
				// the step, and switches already saved stay changed.
				if( !BaseDevice.SaveForm( records, sw.GetPath(formName) ))
				{
					LogEvent( Severity.Error, true, "Failed to save form {0} in swithc {1}", formName, sw.DeviceName);
					return false;
				}
				m_report.AddEmptyLine();
			}
			return true;
		}
	}
}
