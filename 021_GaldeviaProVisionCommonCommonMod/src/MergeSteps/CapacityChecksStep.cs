/*
 * Compares feature usage summed across source switches with the target switch's capacity and
 * reports one row per feature. Each row has a column per switch, then Total Used and System Limit.
 * OnProcess extracts and validates the lists, then CheckCapacities records pass or fail in the
 * report. Subclasses supply their own lists through AddIntoLists or override GetCapacity.
 */
using System;
using System.Collections;
using System.Web.UI;
using PVN;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    [StepAction(BaseStep.Actions.CapacityChecks)]
    public class CapacityChecksStep : CommonMergeStep
    {
        #region Public Methods
        #region Merge Step Call Back Methods
        protected override bool OnProcess()
        {
            ArrayList stepFields = m_stepParam.StepFields;
            ArrayList originalLists = ExtractFields(m_stepParam.FormName, stepFields);

            // A null extraction fails the step without logging here.
            if (originalLists == null)
            {
                return false;
            }

            //number of source extracted not same as over all sources
            if(originalLists.Count < m_sourceSwitches.Count)
            {
                LogEvent(Severity.Error, true, "Display Capacity form not present for all source switches.");
                return false;
            }

            //one of the list does not contian any data
            foreach (ArrayList list in originalLists)
            {
                // Any switch with an empty list fails the step, because rows are matched across
                // lists by index.
                if(list.Count == 0)
                {
                    LogEvent(Severity.Error, true, "The Display Capacity form does not contain valid data for all source switches.");
                    return false;
                }
            }
            
            this.CreateReport(m_stepParam.StepName, null);
            return CheckCapacities(originalLists);
        }

        /// <summary>
        /// Returns true even when the check fails; the failure is kept in m_report.Pass and logged
        /// only as a warning.
        /// </summary>
        protected virtual bool CheckCapacities(ArrayList lists)
        {
            m_report.Pass = DoCheckCapacities(lists);

            m_report.AcceptChanges();

            if (!m_report.Pass)
            {
                LogEvent(Severity.Warning, true,
                    "System Capacity check failed. Please see the report for details");
            }

            this.OnReportEvent(m_report, false);
            return true;
        }

        /// <summary>
        /// Ignores cols and always builds switch names plus two summary columns; with switches A
        /// and B, the columns are A, B, Total Used and System Limit.
        /// </summary>
        protected override void CreateReport(string reportName, string[] cols)
        {
            string[] colNames = new string[m_sourceSwitches.Count + 2];
            int i = 0;
            for (; i < m_sourceSwitches.Count; i++)
            {
                colNames[i] = ((BaseDevice)m_sourceSwitches[i]).DeviceName;
            }
            colNames[i ++] = "Total Used";
            colNames[i] = "System Limit";

            AddReport(reportName, colNames);
        }
        #endregion

        #region Virtual methods
        /// <summary>
        /// The first list sets the row count and each row's feature name and limit, and the other
        /// lists are read at the same index. Pairs ("x","3") and ("x","4") against a limit of 6
        /// give a total of 7, and that row fails.
        /// </summary>
        protected virtual bool DoCheckCapacities(ArrayList lists)
        {
            ArrayList fieldInfoList = (ArrayList)lists[0];
            ArrayList rowValues = new ArrayList();
            bool pass = true;

            for (int i = 0; i < fieldInfoList.Count; i++)
            {
                int total = 0;
                rowValues.Clear();
                Pair pairOne = (Pair)fieldInfoList[i];
                int limit = this.GetCapacity((string)pairOne.First);

                // loop through list (ie. the feature)
                for (int j = 0; j < lists.Count; j++)
                {
                    ArrayList currentList = (ArrayList)lists[j];
                    // A list shorter than the first one fails the whole check.
                    if ( i >= currentList.Count )
                    {
                        LogEvent(Severity.Error, true, "Number of list elements is incorrect.");
                        return false;
                    }
                    Pair pair = (Pair)currentList[i];
                    string val = pair.Second.ToString();
                    rowValues.Add(pair);

                    // An empty value adds nothing to the total.
                    if (val != null && val.Length > 0)
                    {
                        try
                        {
                            total += Int32.Parse(val);
                        }
                        catch
                        {
                            LogEvent(Severity.Error, true, String.Format("Cannot parse string {0} to int", val));
                            return false;
                        }
                    }
                }

                this.AddReportRow(rowValues, total, limit);
                // Every row is still reported after a failure; pass only records whether any row
                // went over its limit.
                pass &= (limit >= total);
            }

            return pass;
        }

        protected virtual int GetCapacity(string featureName)
        {
            return m_targetSwitch.GetFeatureCapacity(featureName);
        }

        /// <summary>
        /// Wraps one value as a single-row list, so one call stands for one switch.
        /// </summary>
        protected virtual void AddIntoLists(string field, int val, ArrayList lists)
        {
            ArrayList fieldList = new ArrayList();
            Pair onlyPair = new Pair(field, val);
            fieldList.Add(onlyPair);
            lists.Add(fieldList);
        }
        #endregion

        #region Private Methods

        private void AddReportRow(ArrayList features, int total, int limit)
        {
            string[] cols = new string[m_report.ColCount];
            int i = 0;
            for (; i < features.Count; i ++)
            {
                Pair pair = (Pair)features[i];
                // Each switch cell shows the pair as "name, value".
                string val = string.Format("{0}, {1}", pair.First, pair.Second);
                cols[i] = val;
            }

            cols[i ++] = total.ToString();
            cols[i] = limit.ToString();

            m_report.AddRow(cols);
        }
        #endregion
        #endregion
    }
}
