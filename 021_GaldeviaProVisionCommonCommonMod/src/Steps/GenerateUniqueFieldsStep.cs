using System;
using System.Collections.Specialized;

using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    // This step is used for the COM6 to COM7 conversion process.  A list of fields in the Physical Configuration
    // database (VAL_IDS form of the MOREXPJ331 database) need to be tested to ensure they are all unique.  VERITAS will
    // already be configured to rename board identifiers in the target switch upon import (see COM6_TO_COM7_MAPPINGS step in
    // ConfigurationConversionTasks step set) but we need to ensure that there are no duplicates of these names on the
    // target (from the base load) or source (imported data) as it would cause a field moulder exception upon import.
    [StepAction(BaseStep.Actions.GenerateUniqueFields)]
    public class GenerateUniqueFieldsStep : UpdateRecordsStep
    {
        /// <summary>
        /// Keys are "fid\value", so one value may be repeated across different fields but not
        /// within a field. The list is reset for each form.
        /// </summary>
        protected StringDictionary m_uniqueList = new StringDictionary();

        protected override bool OnProcessForm()
        {
            m_uniqueList.Clear();
            return base.OnProcessForm();
        }
        /// <summary>
        /// Adding to m_uniqueList is a side effect: the first occurrence of a value claims it, and
        /// only later copies are passed on to be renamed.
        /// </summary>
        protected override bool IsMatching(PVN.TableRecord record, StepField fieldParam)
        {
            int fid = GetFid(fieldParam.Fid);
            // Go on to the next record if there is no field
            if (!record.Has(fid))
                return false;

            // Ignore the field that is empty
            string strVal = record.Get(fid);
            if (strVal.Trim() == String.Empty)
                return false;

            // Ignore fields that are unique and only change duplicates
            return !IsUnique(fieldParam, strVal);
        }

        protected override bool OnProcessField(PVN.TableRecord record, StepField fieldParam)
        {
            // The configured value is the largest allowed length; with none set, there is no
            // limit.
            int nMaxLength = int.MaxValue;
            if (!fieldParam.IsValueNull())
            {
                try
                {
                    nMaxLength = int.Parse(fieldParam.Value);
                }
                catch
                {
                    Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Invalid configured maximum length value! {0}",
                        fieldParam.Value);
                    return false;
                }
            }

            int fid = GetFid(fieldParam.Fid);
            string oldVal = record.Get(fid).Trim();
            string newVal = oldVal;

            string newValUnique = newVal;
            // Tries suffixes 2, 3, ... and trims the base to fit. For "ABCDEF" with a limit of 6,
            // suffix 2 gives "ABCDE2". Each test also claims the name it tests.
            for (int index = 2; !IsUnique(fieldParam, newValUnique); index++)
            {
                string suffix = index.ToString();
                int nExcessLength = newVal.Length + suffix.Length - nMaxLength;
                if (nExcessLength > 0)
                {
                    // If trimming would remove the whole base, no name can be made and the step
                    // fails.
                    if (nExcessLength >= newVal.Length)
                    {
                        Log.Instance().LogEvent(Severity.Error, m_stepRow, true,
                            "Unable to generate a unique name for {0} that is not longer than {1} character(s)!", oldVal, nMaxLength);
                        return false;
                    }
                    newVal = newVal.Remove(newVal.Length - nExcessLength, nExcessLength);
                }
                newValUnique = newVal + suffix;
            }

            record.Set(fid, newValUnique);
            BaseDevice.SetGenerated(record, false);
            Log.Instance().LogEvent(m_stepRow, false, "{0} is changed from '{1}' to '{2}'", fieldParam.Name, oldVal, newValUnique);
            return true;
        }

        protected bool IsUnique(StepField fieldParam, string val)
        {
            string key = string.Format("{0}\\{1}", fieldParam.Fid, val);
            try
            {
                m_uniqueList.Add(key, val);
            }
            catch (ArgumentException)
            {
                return false;
            }
            return true;
        }
    }
}
