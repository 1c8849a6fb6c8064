using System;
using System.Collections;
using System.Collections.Generic;
using PVN;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// Concrete Implementation for Step Action: 
    ///     RemoveUnusedRecordIfDefaultIfEnabled
    ///     Removes records which are empty and not referenced, but only if
    ///     a specified switch parameter is enabled.
    /// </summary>
    [StepAction(BaseStep.Actions.RemoveUnusedRecordIfDefaultIfEnabled)]
    public class RemoveUnusedRecordIfDefaultIfEnabledStep : RemoveUnusedRecordIfDefaultStep
    {
        /// <summary>
        /// Maps each source switch name to whether its enabling setting matched; switches absent
        /// from the map count as disabled.
        /// </summary>
        private Dictionary<string, bool> m_switchEnabledMap = new Dictionary<string, bool>();

        protected override bool OnRun()
        {
            // Parameter 0 is the form to clean, parameter 1 is the enabling setting, and any from
            // index 2 on name the referencing forms.
            ArrayList parameters = this.m_stepRow.StepParameters;
            if (parameters == null || parameters.Count < 2)
            {
                this.LogEvent(Severity.Error, true, "This step requires at least 2 form parameter!");
                return false;
            }
            this.CheckFormsInUse(parameters);
            this.m_stepParam = (StepParameter)parameters[0];

            this.OnProgressEvent(0, "Processing form {0}...", this.m_stepParam.FormName);

            StepParameter enabledSwitchParam = (StepParameter)parameters[1];
            // The enabled map must be filled before the key lists, because BuildKeyList and
            // SkipSwitch both consult it.
            BuildEnableSwitchRefList(enabledSwitchParam);

            for (int i = 2; i < parameters.Count; i++)
            {
                StepParameter sParam = (StepParameter)parameters[i];

                this.BuildKeyList(sParam);
            }
            return this.OnProcess();
        }
        
        /// <summary>
        /// Builds a list of key/value pairs of records to not remove
        /// </summary>
        /// <param name="sParam"></param>
        protected override void BuildKeyList(StepParameter sParam)
        {
            // References are only collected from enabled switches, so records on disabled switches
            // are never kept as referenced, and SkipSwitch keeps them from being processed at all.
            foreach (BaseDevice sourceSwitch in m_sourceSwitches)
            {
                if (IsSwitchEnabled(sourceSwitch.DeviceName))
                {
                    this.BuildKeyListFromSwitch(sParam, sourceSwitch);
                }
            }
        }
        
        /// <summary>
        /// Returns whether the given switch should be skipped
        /// </summary>
        /// <param name="switchName"></param>
        /// <returns></returns>
        protected override bool SkipSwitch(string switchName)
        {
            return !IsSwitchEnabled(switchName);
        }


        private bool IsSwitchEnabled(string switchName)
        {
            bool result = false;
            // A missing name returns false rather than throwing, so a switch whose form could not
            // be read is treated as disabled.
            if (m_switchEnabledMap.ContainsKey(switchName))
            {
                m_switchEnabledMap.TryGetValue(switchName, out result);
            }
            return result;
        }

        /// <summary>
        /// Concrete Implementation for Step Parameters
        /// </summary>
        /// <param name="param"></param>
        private void BuildEnableSwitchRefList(StepParameter param)
        {
            string formName = param.FormName;
            ArrayList sFields = param.StepFields;

            // Every source switch gets exactly one entry; Add throws on a duplicate device name,
            // so names must be unique.
            foreach (BaseDevice aSwitch in m_sourceSwitches)
            {
                //open switch form
                TableRecords records = BaseDevice.OpenForm(aSwitch.GetPath(formName));
                // Only the first record and the first step field are checked; an absent form, an
                // empty form or no step fields leave the switch disabled.
                if (records != null && records.Count != 0 && sFields.Count != 0)
                {
                    PVN.TableRecord record = records[0];
                    StepField sField = (StepField)sFields[0];
                    int fid = Field.GetFid(sField.Fid);

                    // The comparison is an ordinal string equality, so a stored value with
                    // different case or padding does not enable the switch.
                    if (record.Has(fid) && !sField.IsValueNull() && record.Get(fid) == sField.Value)
                    {
                        //this record is active, so always remove
                        m_switchEnabledMap.Add(aSwitch.DeviceName, true);
                        continue;
                    }
                }
                m_switchEnabledMap.Add(aSwitch.DeviceName, false);
            }
        }
    }
}
