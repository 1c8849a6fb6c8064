/*
 * Clears the carrier and slot fields in the target's circuit pack form for every slot mapping row
 * whose new value names a gateway. OnRun checks the step parameter and the slot mapping table,
 * opens the form and lets RemoveCircuitSlots edit the records in memory. The form is saved only if
 * no exception was raised, and FindRecord locates the cabinet record each row refers to.
 */
using System;
using System.Collections;
using PVN;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;


namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.RemoveCircuitSlots)]
    public class RemoveCircuitSlotsStep : SelectRecordsStep
    {
        protected override Boolean OnRun()
        {

            ArrayList stepParams = m_stepRow.StepParameters;
            if ((stepParams == null) || (stepParams.Count == 0))
            {
                Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "No step parameter defined ");
                return true;
            }

            // Only the first parameter is used; its step fields list the base field ids to clear
            // in each slot.
            m_stepParam = (StepParameter)stepParams[0];

            MappingTable circuitPackHardwareMappingTable = AbstractDataset.Instance.CircuitPackSlotMapping;

            // A missing or empty mapping table is logged at error severity but returns true,
            // leaving the form untouched.
            if ((circuitPackHardwareMappingTable == null) || (circuitPackHardwareMappingTable.Count < 1))
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Circuit pack mapping table does not exist.");
                return true;
            }

            string circuitPackFormPath = m_targetSwitch.GetPath(AbstractDataset.Instance.CircuitPacks.Name);

            TableRecords circuitPackRecords = BaseDevice.OpenForm(circuitPackFormPath);

            if (circuitPackRecords == null)
            {
                return false;
            }


            try
            {
                RemoveCircuitSlots(circuitPackRecords);

            }
            catch (Exception e)
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Failed to remove circuit pack slots! {0}", e.Message);
                return false;
            }

            return BaseDevice.SaveForm(circuitPackRecords, circuitPackFormPath);
        }

        /// <summary>
        /// 
        /// 1a. Get a list of cabinets from circuit pack slot mapping table. Do the following steps for each cabinet:
        /// 1b. Find the matching record. If the matching record is not found throw an exception.
        /// 1c. Remove the carrier and slot reference by updating fields.
        /// </summary>
        /// <param name="circuitPackRecords"></param>
        private void RemoveCircuitSlots(TableRecords circuitPackRecords)
        {
            ArrayList circuitPackSlotMappingTableRows = AbstractDataset.Instance.CircuitPackSlotMapping.MappingTableRows;

            ArrayList stepFields = m_stepParam.StepFields;

            for (int index = 0; index < circuitPackSlotMappingTableRows.Count; index++)

            {
                MappingTableRow circuitPackMappingRow = (MappingTableRow)circuitPackSlotMappingTableRows[index];

                // colonDex holds the position of "V" in the upper-cased new value. For "3v1" it is
                // 1, so "3" is checked as the gateway number. Rows without a V are skipped.
                int colonDex = circuitPackMappingRow.NewValue.ToUpper().IndexOf("V");

                if (colonDex != -1)
                {
                    // An invalid gateway number aborts the whole removal; OnRun logs it and does
                    // not save, so changes from earlier rows are discarded.
                    if (!MediaGateway.IsValidGatewayNumber(circuitPackMappingRow.NewValue.Substring(0, colonDex), m_targetSwitch.DevicePlatformType))
                    {
                        throw new Exception(string.Format("New value {0} is invalid gateway number.", circuitPackMappingRow.NewValue));
                    }


                    // The old value is parsed into cabinet, carrier and slot. The cabinet picks
                    // the record, and the carrier plus slot pick the field ids.
                    CarrierPort carrierPort = new CarrierPort(circuitPackMappingRow.OldValue);
                    TableRecord record = FindRecord(circuitPackRecords, carrierPort.Cabinet);

                    for (int i = 0; i < stepFields.Count; i++)
                    {
                        StepField stepField = (StepField)stepFields[i];
                        int fid = GetFid(stepField.Fid);

                        // Each configured base fid is turned into the id for this carrier and
                        // slot, and that field is set to an empty string.
                        int fidFinal = CircuitPacks.GetCircuitPackFid(carrierPort.Carrier, carrierPort.Slot, fid);                       
                        record.Set(fidFinal, "");                     
                    }

                    Log.Instance().LogEvent(m_stepRow, false, "Removed slot {0}", carrierPort.Port);
                }

            }
        }

        /// <summary>
        /// Finds the first record whose cabinet field equals the cabinet number as text, so cabinet
        /// 1 matches "1" but not "01". No match throws, which aborts the step without saving.
        /// </summary>
        private TableRecord FindRecord(TableRecords circuitPackRecords, int cabinetNo)
        {
            string searchVal = cabinetNo.ToString();            
            int fid = AbstractDataset.Instance.CircuitPacks.CabinetFid;

            foreach (TableRecord circuitPackRecord in circuitPackRecords)
            {
                if (circuitPackRecord.Has(fid) && (circuitPackRecord.Get(fid) == searchVal))
                {
                    return circuitPackRecord;
                }
            }

            throw new ArgumentException(string.Format("Cabinet {0} not found! Cabinet records must be created by the user!", cabinetNo));
        }
    }       
}
