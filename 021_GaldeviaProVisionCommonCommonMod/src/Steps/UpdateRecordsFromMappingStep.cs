/*
 * Replaces old values with new ones in forms using a named mapping table. OnRun reads the table
 * named by parameter 0, builds m_newOldPairs and hands over to UpdateRecordsStep.OnRun.
 * OnProcessForm then splits each parameter's fields into search and update lists and passes them,
 * with the pairs, to the target switch's ReplaceOldValues.
 */
using System;
using System.Collections;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.UpdateRecordsFromMapping)]
    internal class UpdateRecordsFromMappingStep : UpdateRecordsStep
    {
        private bool isFirstParameterProcessed;
        private string m_mappingTable;
        /// <summary>
        /// Keys are old values and values are new ones, both without leading zeros.
        /// </summary>
        private System.Collections.SortedList m_newOldPairs;

        protected override Boolean OnRun()
        {
            string tableName = ((StepParameter)m_stepRow.StepParameters[0]).FormName;

            MappingTable mapping = AbstractDataset.Instance.GetMappingTable(tableName);
            if (mapping == null)
            {
                Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "Mapping table for {0} does not exist!", tableName);
                return true;
            }

            if (mapping.MappingTableRows == null)
            {
                Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "Mapping table for {0} is empty!", tableName);
                return true;
            }

            m_mappingTable = tableName;
            m_newOldPairs = new System.Collections.SortedList();

            foreach (MappingTableRow row in mapping.MappingTableRows)
            {
                // Unchanged rows are left out. Trimming turns old "007" and new "012" into the
                // pair 7 and 12. Two old values that trim alike, such as "07" and "7", make
                // SortedList.Add throw.
                if (row.OldValue != row.NewValue)
                {
                    m_newOldPairs.Add(row.OldValue.ToString().TrimStart(new char[] { '0' }), row.NewValue.ToString().TrimStart(new char[] { '0' }));
                }
            }

            return base.OnRun();
        }

        protected override Boolean OnProcessForm()
        {
            string formName = m_stepParam.FormName;

            // we are processing a mapping table.
            // there may be more than 1 step parameter, but we only need to
            // process if they are rollback steps for other forms.
            if (!isFirstParameterProcessed)
            {
                // first step parameter is mapping table, ignore
                if ((m_stepRow.StepParameters.Count != 1) && (formName == m_mappingTable))
                {
                    // The flag makes this skip happen once; with a single parameter the table form
                    // is processed like any other form.
                    isFirstParameterProcessed = true;
                    return true;
                }
            }

            // sifter out fields used for filtering and used for update/search
            ArrayList searchFields = new ArrayList();
            ArrayList updateFields = new ArrayList();

            for (int i = 0; i < m_stepParam.StepFields.Count; i++)
            {
                StepField stepField = (StepField)m_stepParam.StepFields[i];

                // Fields without a filter mode hold values to replace, and fields with one are
                // passed as search fields.
                if (stepField.IsFilterModeNull())
                {
                    updateFields.Add(stepField);
                }
                else
                {
                    searchFields.Add(stepField);
                }
            }

            return m_targetSwitch.ReplaceOldValues(m_stepParam.FormName, updateFields, searchFields, m_newOldPairs, false, null);
        }
    }
}
