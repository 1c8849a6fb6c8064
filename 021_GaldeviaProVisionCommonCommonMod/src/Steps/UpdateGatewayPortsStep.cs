/*
 * Renumbers the gateway part of port values written as a number, "V" and the rest. When a step
 * field's Value names the mapping table's new-value column, the number before the first "V" is
 * looked up in the gateway number mapping and replaced. Other step fields use the inherited
 * matching and processing.
 */
namespace Galdevia.ProVision.Common.CommonModel.Steps {
    using System;
    using System.Collections;

    using Galdevia.ProVision.Common.CommonData;
    using Galdevia.ProVision.Common.CommonData.Second_Layer;
    using PVN;

    [StepAction(BaseStep.Actions.UpdateGatewayPorts)]
    public class UpdateGatewayPortsStep : UpdateRecordsStep {
        protected override bool IsMatching(TableRecord record, StepField fieldParam) {
            if (fieldParam.IsValueNull() || fieldParam.Value != MappingTable.NewValueColumnName) {
                return base.IsMatching(record, fieldParam);
            }

            int fid = GetFid(fieldParam.Fid);
            if (!record.Has(fid)) {
                return false;
            }
            
            string gatewayNumber = GetGatewayNumber(record, fid);
            if (gatewayNumber == null) {
                return false;
            }

            string newGatewayNumber = FindNewGatewayNumber(gatewayNumber);
            if (newGatewayNumber == null) {
                return false;
            }
            
            // Numbers are compared as integers, so "03" mapped to "3" counts as unchanged and the
            // record is not matched. Non-numeric text throws.
            if (int.Parse(newGatewayNumber) == int.Parse(gatewayNumber)) {
                return false;
            }

            return true;
        }

        protected override bool OnProcessField(TableRecord record, StepField fieldParam) {
            if (fieldParam.IsValueNull() || fieldParam.Value != MappingTable.NewValueColumnName) {
                return base.OnProcessField(record, fieldParam);
            }

            int fieldID = GetFid(fieldParam.Fid);
            string oldValue = record.Get(fieldID);
            
            string gatewayNumber = GetGatewayNumber(record, fieldID);
            string newGatewayNumber = FindNewGatewayNumber(gatewayNumber);

            // A "V" at index 0 gives no gateway number, so such a value is left as it is.
            if (oldValue.IndexOf("V") > 0) {
                // Every occurrence of the old number followed by "V" is replaced; mapping 3 to 7
                // turns "3V12" into "7V12".
                string newValue = oldValue.Replace(gatewayNumber + "V", newGatewayNumber + "V");
                record.Set(fieldID, newValue);
                Log.Instance().LogEvent(m_stepRow, false, "Slot {0} is updated to {1}", new object[]{gatewayNumber, newGatewayNumber});
                BaseDevice.SetGenerated(record, false);
            }

            return true;
        }

        private string GetGatewayNumber(TableRecord record, int fid) {
            string gatewayNumber = null;
            string oldValue = record.Get(fid);
            // Returns null when "V" is missing or comes first: "12V4" gives "12" and "V4" gives
            // null.
            int dataSeperatorIndex = oldValue.IndexOf("V");
            if (dataSeperatorIndex > 0) {
                gatewayNumber = oldValue.Substring(0, dataSeperatorIndex);
            }
            return gatewayNumber;
        }

        /// <summary>
        /// Returns the NewValue of the first row whose OldValue equals the number as an integer, or
        /// null when the mapping is empty or no row matches.
        /// </summary>
        private string FindNewGatewayNumber(string gatewayNumber) {
            string newGatewayNumber = null;
            ArrayList rows = AbstractDataset.Instance.GatewayNumberMapping.MappingTableRows;
            if (rows == null || rows.Count == 0) {
                return newGatewayNumber; 
            }

            for (int i = 0; i < rows.Count; i++) {
                MappingTableRow row = (MappingTableRow)rows[i];
                if (int.Parse(gatewayNumber) == int.Parse(row.OldValue)) {
                    newGatewayNumber = row.NewValue;
                    break;
                }
            }

            return newGatewayNumber;
        }      
    }
}
