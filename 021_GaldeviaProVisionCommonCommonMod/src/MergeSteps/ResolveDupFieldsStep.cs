/*
 * Makes one field consistent across switches by overwriting it with the value given in the step
 * field. The switch that holds the core form under the form's merge rule acts as the reference and
 * is left unchanged. Every other switch has its form opened, its records rewritten by
 * ProcessRecords, and the form saved back.
 */
using System;
using System.Collections;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using System.Runtime.CompilerServices;
using PVN;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// Concrete implementation for step ResolveDuplicatedFields
    /// </summary>
    [StepAction(BaseStep.Actions.ResolveDupFields)]
    public class ResolveDupFieldsStep : MergeStep
    {
        protected override bool ExecutePrevailingRule(string formName)
        {
            ArrayList fields = this.m_stepParam.StepFields;

            // At least one step field is required, because both the field to overwrite and its new
            // value come from fields[0].
            if ((fields == null) || (fields.Count < 1))
            {
                this.LogEvent(Severity.Error, true, "Form {0} should contain {1} step field", new object[] { formName, 1 });
                return false;
            }
            StepField sField = (StepField)fields[0];
            MergeRule mergeRule = AbstractDataset.Instance.GetMergeRule(formName);
            BaseDevice sourceSwitch = this.FindSwitchWithCoreForm(mergeRule);           
            if (sourceSwitch == null)
            {
                this.LogEvent(Severity.Error, true, "No switch holds the core form {0}", new object[] { formName });
                return false;
            }
            foreach (BaseDevice switch2 in this.m_sourceSwitches)
            {
                // Switches are compared by DeviceName, so the core switch is skipped and its
                // records keep their values.
                if (sourceSwitch.DeviceName != switch2.DeviceName)
                {
                    TableRecords forms = BaseDevice.OpenForm(switch2.GetPath(formName));
                    if ((forms != null) && (forms.Count != 0))
                    {
                        if (this.ProcessRecords(formName, sField, switch2, forms))
                        {
                            BaseDevice.SaveForm(forms, switch2.GetPath(formName));
                        }
                        else
                        {
                            // A failure stops the loop at once. Switches processed before it have
                            // already been saved, and switches after it are not touched.
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        protected virtual bool ProcessRecords(string formName, StepField sField, BaseDevice aSwitch, TableRecords records)
        {
            foreach (TableRecord record in records)
            {
                // Records that FilterRecord accepts are left alone. Every other record gets the
                // step value, loses its generated flag, and has the old and new values reported.
                if (!aSwitch.FilterRecord(record, 0, sField))
                {
                    string val = record.Get(Field.GetFid(sField.Fid));
                    record.Set(Field.GetFid(sField.Fid), sField.Value);

                    BaseDevice.SetGenerated(record, false);

                    aSwitch.ReportAndLog(val, sField.Value, sField.Name, formName, this.m_report);
                }
            }
            // Always true here. A subclass that overrides this method can return false to stop
            // ExecutePrevailingRule before the form is saved.
            return true;
        }
    }
}
