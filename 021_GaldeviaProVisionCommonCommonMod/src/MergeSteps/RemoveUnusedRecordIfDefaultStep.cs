/*
 * Narrows the unused-record rule of RemoveUnusedRecordStep by one condition. A record is retained
 * while it still holds data, or while its key value was collected as a reference from the same
 * switch.
 */
using System;
using System.Collections;
using PVN;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// Concrete Implementation for Step Action: 
    ///     RemoveUnusedRecordIfDefault
    /// </summary>
    [StepAction(BaseStep.Actions.RemoveUnusedRecordIfDefault)]
    public class RemoveUnusedRecordIfDefaultStep : RemoveUnusedRecordStep
    {
        protected override bool RetainRecord(TableRecord record, ArrayList stepFields, Form form, BaseDevice aSwitch)
        {
            // Example: an empty record whose key sits in the key map under its own switch name is
            // still retained. An empty record with no such reference fails both tests.
            return (!this.IsRecordEmpty(record, stepFields, form, aSwitch)) ||
                this.IsRecordReferenced(record, stepFields, form, aSwitch.DeviceName);
        }
        protected override bool RetainRecord(NetTableRecord record, ArrayList stepFields, Form form, BaseDevice aSwitch)
        {
            return (!this.IsRecordEmpty(record, stepFields, form, aSwitch)) ||
                this.IsRecordReferenced(record, stepFields, form, aSwitch.DeviceName);
        }
    }
}
