/*
 * Merges one switch-wide record per source switch into a group form by giving each record a new,
 * unused group index. It then points the array slots of other forms on that switch at this index.
 * OnRun checks that there are at least two parameters: the first names the main form and its
 * mapping input, and the second names the group form and its index field. Preprocess must run
 * before processing: it picks the core switch, marks the mapped old values as used and reads the
 * index range from the group form. m_index and m_usedList carry over from switch to switch, so
 * each switch gets a distinct index.
 */
using System;
using System.Web.UI;
using System.Collections;
using Galdevia.ProVision.Common;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using TableRecord = PVN.TableRecord;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// MergeTemplateProcessor Step - This step is called in the Abbreviated Dialing group of reports
    /// </summary>
    [StepAction(BaseStep.Actions.MergeAbbDialSys)]
    public class MergeAbbDialSysStep : MergeStep
    {
        /// <summary>
        /// Keys are index strings and the values are null. Only membership matters, and
        /// SortedList.Add throws on a key that is already present.
        /// </summary>
        private SortedList m_usedList = new SortedList();    // list of used indexes
        private StepParameter m_grpStepParam;                // VC-SVC - system parameters
        /// <summary>
        /// Read from the group form's MaxKey in Preprocess. It is the highest index FindNewIndex
        /// may hand out.
        /// </summary>
        private int m_max;                                   // max Merge index
        /// <summary>
        /// Starts at the group form's MinKey and only moves upward. The last index handed out is
        /// also the value that UpdateForm writes.
        /// </summary>
        private int m_index;                                 // current Merge index

        protected override bool OnRun()
        {
            ArrayList param = m_stepRow.StepParameters;
            if (param == null || param.Count < 2)
            {
                LogEvent(Severity.Error, true, "This step requires at least 2 form parameter!");
                return false;
            }

            // CheckFormsInUse runs before any parameter is cast, so it sees the full parameter
            // list.
            CheckFormsInUse(param);

            m_stepParam = (StepParameter)param[0];
            if (m_stepParam.IsInputNull())
            {
                LogEvent(Severity.Error, true, "The first step parameter does not define input entry!");
                return false;
            }
            m_grpStepParam = (StepParameter)param[1];
            // The report is created before Preprocess, so rows logged during processing have a
            // report to go to.
            AddMergeReport();
            
            // Preprocess sets m_coreFormSwitch, m_usedList, m_max, m_index and the update forms,
            // which ExecutePrevailingRule and UpdateForm read later.
            if (!Preprocess(param))
                return false;

            OnProgressEvent(0, "Processing form {0}...", m_stepParam.FormName);

            if (!OnProcess())
                return false;
            return true;
        }

        protected override bool ExecutePrevailingRule(string formName)
        {
            // Each switch other than the core switch gets its own new index. A failure in any
            // switch returns false at once, and switches already handled keep their saved forms.
            for (int i = 0; i < m_sourceSwitches.Count; i++)
            {
                BaseDevice device = (BaseDevice)m_sourceSwitches[i];
                if (device.DeviceName == m_coreFormSwitch.DeviceName)
                    continue;

                TableRecords tr = BaseDevice.OpenForm(device.GetPath(formName));
                if (tr == null || tr.Count == 0)
                {
                    LogEvent("No record are present in form {0} in switch {1}.", formName, device.DeviceName);
                    continue;
                }

                // Only the first record of the main form is used. The same record object is
                // changed below and appended to the group form.
                TableRecord svcTr = tr[0];

                // open the VC_SVC record
                TableRecords vc_svc_rs = BaseDevice.OpenForm(device.GetPath(m_grpStepParam.FormName));
                // A missing group form is treated as empty, so the record becomes its first entry.
                if (vc_svc_rs == null)
                    vc_svc_rs = new TableRecords();

                StepField group = (StepField)m_grpStepParam.StepFields[0];
                // The index is chosen only after the switch is known to have a record, so switches
                // with empty forms use up no index.
                if (!FindNewIndex())
                    return false;
                
                // set the new group index
                svcTr.Set(Field.GetFid(group.Fid), m_index.ToString());
                // Marks the record as not generated once its group field has been overwritten.
                BaseDevice.SetGenerated(svcTr, false);

                // add the record
                vc_svc_rs.Add(svcTr);

                // save the vc_svc form
                if (!BaseDevice.SaveForm(vc_svc_rs, device.GetPath(m_grpStepParam.FormName)))
                {
                    LogEvent(Severity.Error, true, "Failed to save form {0} in swithc {1}",
                        m_grpStepParam.FormName, device.DeviceName);
                    return false;
                }

                LogEvent("Add record in form {0} to form {1} in switch.", formName,
                    m_grpStepParam.FormName, device.DeviceName);

                // The other forms are updated only after the group form has been saved, so they
                // refer to an index that now exists there.
                if (!UpdateForm(device))
                    return false;
            }

            // The core switch's main form is copied unchanged to the target switch. If there is no
            // such form, the step succeeds without writing anything.
            TableRecords tableRecords = BaseDevice.OpenForm(m_coreFormSwitch.GetPath(formName));
            return tableRecords == null ? true :
                BaseDevice.SaveForm(tableRecords, m_targetSwitch.GetPath(formName));
        }

        private bool UpdateForm(BaseDevice aSwitch)
        {
            // Starts at 2, skipping the first two entries of m_updateForms. A failure on any form
            // stops the loop.
            for (int i = 2; i < m_updateForms.Count; i++)
            {
                Pair pair = (Pair)m_updateForms[i];

                string formName = pair.First.ToString();
                ArrayList stepFields = (ArrayList)pair.Second;

                if (!UpdateForm(formName, stepFields, aSwitch))
                    return false;
            }
            return true;
        }

        private bool UpdateForm(string formName, ArrayList stepFields, BaseDevice aSwitch)
        {
            TableRecords tableRecords = BaseDevice.OpenForm(aSwitch.GetPath(formName));
            // A form that is missing or empty counts as success, so it never blocks the merge.
            if (tableRecords == null || tableRecords.Count == 0)
            {
                LogEvent(Severity.Info, true, "Form {0} in switch {1} doest not exist",
                    formName, aSwitch.DeviceName);
                return true;
            }

            // open the form
            Form form = AbstractDataset.Instance.GetForm(formName);

            // The first step field names the array field that is filtered and written; the second
            // step field names the field that receives the group index.
            StepField filterField = (StepField)stepFields[0];
            if (filterField.IsFilterModeNull())
            {
                LogEvent(Severity.Error, true, "Filter mode is undefined for form {0}", formName);
                return false;
            }

            Field lookup = form.FindField(filterField.Name);
            // A field without an array size is treated as one slot at index 0. For example, size 4
            // with base 1 visits slots 1 to 4.
            int size = 1;
            int ibase = 0;
            if (!lookup.IsFieldArraySizeNull())
            {
                size = lookup.FieldArraySize;
                ibase = lookup.FieldArrayIndexBase;
            }
            string svcFidStr = filterField.Fid;
            string vcFidStr = ((StepField)stepFields[1]).Fid;

            foreach (TableRecord tr in tableRecords)
            {
                bool modified = false;
                for (int i = ibase; i < ibase + size; i++)
                {
                    // Slots rejected by FilterRecord keep their existing values.
                    if (aSwitch.FilterRecord(tr, i, filterField))
                        continue;

                    // set the new group index
                    tr.Set(Field.GetFid(vcFidStr) + i, m_index.ToString());

                   // set the value
                    tr.Set(Field.GetFid(svcFidStr) + i, filterField.Value);

                    // SetGenerated is called once per changed record, not once per slot.
                    if (!modified)
                    {
                        modified = true;
                        BaseDevice.SetGenerated(tr, false);
                    }
                    // The report labels slots from i + 1, so with base 0 the slot at index 0
                    // appears as field 1.
                    aSwitch.ReportAndLog(filterField.Filter, string.Format("{0} {1}",
                        filterField.Value, m_index.ToString()), filterField.Name + " " + (i + 1),
                        formName, m_report);
                }
            }

            // The form is saved even if no slot changed, and the save result is returned as the
            // result.
            return BaseDevice.SaveForm(tableRecords, aSwitch.GetPath(formName));
        }

        private bool Preprocess(ArrayList parameters)
        {
            // find the core form switchName based on Prevailing rule
            MergeRule rule = AbstractDataset.Instance.GetMergeRule(m_stepParam.FormName);
            // The core switch comes from the merge rule of the main form. Its records are left as
            // they are and its form is copied to the target.
            m_coreFormSwitch = FindSwitchWithCoreForm(rule);

            // mark the mapped values as used
            MappingTable mapTable = AbstractDataset.Instance.GetMappingTable(m_stepParam.Input);
            if (mapTable != null && mapTable.MappingTableRows != null)
            {
                // Old values from the main parameter's mapping table are marked as used, so a new
                // group index never takes one of them.
                foreach (MappingTableRow row in mapTable.MappingTableRows)
                {
                    m_usedList.Add(row.OldValue, null);
                }
            }

            // get maximum number of groups
            Form form = AbstractDataset.Instance.GetForm(m_grpStepParam.FormName);
            // int.Parse throws if MaxKey or MinKey is not an integer string.
            m_max = int.Parse(form.MaxKey);
            m_index = int.Parse(form.MinKey);

            BuildUpdateForms(parameters);
            return true;
        }

        private bool FindNewIndex()
        {
            // Checks against the string form of m_index, the same form in which Preprocess and
            // this method store keys.
            while (m_usedList.Contains(m_index.ToString()))
            {
                // The check keeps m_index from going past m_max before running out. For example,
                // with max 10 and 10 already used, no further index can be taken.
                if (m_index < m_max)
                    m_index++;
                else
                {
                    LogEvent(Severity.Error, true, "There are not enough resources for merge");
                    return false;
                }
            }
            // Marks the index as used so the next switch moves past it.
            m_usedList.Add(m_index.ToString(), null);
            return true;
        }
    }
}
