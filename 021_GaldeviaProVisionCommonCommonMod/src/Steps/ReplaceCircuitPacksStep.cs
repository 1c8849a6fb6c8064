/*
 * Narrows the base record selection to circuit-pack slots whose port text appears in a user-named
 * dataset table. OnProcessForm refuses to run without that Input table name. IsMatching adds
 * cabinet, port-validity and table-membership checks on top of the base match.
 */
using System.Data;
using PVN;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;


namespace Galdevia.ProVision.Common.CommonModel.Steps
{
	/// <summary>
	/// Summary description for ReplaceCircuitPacksStep.
	/// </summary>
	[StepAction(BaseStep.Actions.ReplaceCircuitPacks)]
	public class ReplaceCircuitPacksStep : UpdateRecordsStep
	{
		protected override bool OnProcessForm()
		{
			if (m_stepParam.IsInputNull())
			{
				Log.Instance().LogEvent(
					Severity.Error,
					m_stepRow,
					true,
					"Invalid Platform Migration configuration! This step requires a valid Input table configuration!");

				return false;
			}

			return base.OnProcessForm();
		}

		protected override bool IsMatching(TableRecord record, StepField fieldParam) 
		{
			if (!base.IsMatching(record, fieldParam))
			{
				return false;
			}

			int cabinetFid = AbstractDataset.Instance.CircuitPacks.CabinetFid;
			if (!record.Has(cabinetFid))
			{
				Log.Instance().LogEvent(
					Severity.Warning,
					m_stepRow,
					true,
					"Missing Cabinet field in circuit pack record!");
				return false;
			}

			// port is 0 based
			int carrier = m_index / 22;
			byte slot = (byte) (m_index - (carrier * 22));
			CarrierPort oldPort = new CarrierPort(record.Get(cabinetFid), "ABCDE"[carrier], slot);
			if (!oldPort.Valid) 
			{
				Log.Instance().LogEvent(
					Severity.Warning,
					m_stepRow,
					true,
					"Invalid circuit pack: {0}! Valid ports: {1}",
					oldPort.Port,
					"[cabinet(1-64)][carrier(A-E)][slot(00-20)]");

				return false;
			}

			// Check if port is in the input table list
			DataTable list = AbstractDataset.Instance.Dataset.Tables[m_stepParam.Input];
			// Every cell of every column is compared as text with the port string, so the port may
			// appear in any column. The first exact match accepts the record.
			foreach (DataRow row in list.Rows)
			{
				foreach (DataColumn column in list.Columns)
				{
					if (row[column].ToString() == oldPort.Port)
					{
						return true;
					}
				}
			}
            
			return false;
		}
	}
}
