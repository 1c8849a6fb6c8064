using System;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using PVN;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    /// <summary>
    /// This step is used for the COM6 to COM7 conversion process.  It is used to save the source switch's
    /// circuit pack location information as a MappingTable.  After the 3rd layer database (MOREXPJ341) is opened for MERLIM11,
    /// the slot locations are not there.  We need to save the current slots to use for the CircuitPackSlotChangeStep.
    /// </summary>
    [StepAction(BaseStep.Actions.DetermineCircuitPacks)]
    public class DetermineCircuitPacksStep : SelectRecordsStep
    {
        /// <summary>
        /// This is the shared dataset's slot mapping, cleared on each run, so only the last run's
        /// slots are kept.
        /// </summary>
        private MappingTable m_table = null;

        protected override bool OnRun()
        {
            m_table = AbstractDataset.Instance.CircuitPackSlotMapping;
            m_table.Clear();
            TableRecords circuitPacks = BaseDevice.OpenForm(m_targetSwitch.GetPath(AbstractDataset.Instance.CircuitPacks.Name));
            if (circuitPacks == null)
                return false;

            // An empty circuit pack form is a warning, not a failure, and leaves the mapping
            // empty.
            if (circuitPacks.Count < 1)
            {
                Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "The circuit packs form is empty!");
                return true;
            }

            foreach(TableRecord record in circuitPacks)
            {
                if (!OnProcessRecords(record))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Scans carriers A to E and slots 0 to 20 of one cabinet and records each slot that holds
        /// a board.
        /// </summary>
        protected bool OnProcessRecords(TableRecord record)
        {
            CircuitPacks circuitPacks = AbstractDataset.Instance.CircuitPacks;

            // Without a cabinet no slot can be located, so the whole step fails.
            if (!record.Has(circuitPacks.CabinetFid))
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Missing cabinet field in record!");
                return false;
            }

            // Get the cabinet, the formatted cabinet is always 2 digits
            string cabinet = record.Get(circuitPacks.CabinetFid).PadLeft(2, '0');

            foreach (char carrier in "ABCDE".ToCharArray())
            {
                for (byte slot = 0; slot <= 20; slot++)
                {
                    int boardFid = CircuitPacks.GetCircuitPackFid(carrier, slot, circuitPacks.BoardFid);
                    // Slots with no board or only whitespace are skipped.
                    string board = record.Has(boardFid) ? record.Get(boardFid).Trim() : String.Empty;
                    if(board != String.Empty)
                        SetCurrentSlotValue(board, cabinet, carrier, slot);               
                }
            }
            return true;
        }

        /// <summary>
        /// Save the current slot value in a MappingTable that will be used by the CircuitPackSlotChangeStep step
        /// </summary>
        /// <param name="board"></param>
        /// <param name="cabinet"></param>
        /// <param name="carrier"></param>
        /// <param name="slot"></param>
        private void SetCurrentSlotValue(string board, string cabinet, char carrier, byte slot)
        {
            string port = new CarrierPort(cabinet, carrier, slot).Port;
            // Old and new slot start out equal; the later slot change step works from these rows.
            m_table.AddRow(port, port);
            m_table.AcceptChanges();
            Log.Instance().LogEvent(m_stepRow, false, "Board={0}, Current Slot={1}", board, port);
        }
    }
}
