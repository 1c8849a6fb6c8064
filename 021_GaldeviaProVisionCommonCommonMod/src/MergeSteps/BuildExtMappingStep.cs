/*
 * Remaps extension keys that clash or fall outside the dialplan across source switches, so that
 * every merged key ends up unique. OnRun first turns the dialplan rows of the first parameter's
 * form into valid ranges, then reads the core-form switch's available ranges and sets an
 * allocation cursor at the start of the first one. Next, for each remaining form, the switch
 * holding that form's core form is checked field by field. Each form is then handed to the
 * inherited OnProcess. All passes share m_usedList, so keys registered by the core-form pass are
 * taken before other switches are checked. Each conflicting key gets the next free extension from
 * the cursor held in m_strIndex and m_extRangeIndex, and the pair is written into the switch's
 * mapping table.
 */
using System;
using System.Collections;
using System.Web.UI;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using PVN;

using Galdevia.ProVision.Common.CommonModel;
using System.Windows.Forms;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// Bound to the BuildExtMapping action; the range lists and the cursor fields live on the
    /// instance and carry over between the passes of one run.
    /// </summary>
    [StepAction(BaseStep.Actions.BuildExtMapping)]
    public class BuildExtMappingStep : ResolveKeyConflictStep
    {
        #region Public Properties

        #endregion

        #region Public Methods

        /// <summary>
        /// Parameter 0 only supplies the dialplan that defines the valid ranges; parameters 1 and
        /// up are the forms to check. With three parameters, ProcessCoreForm handles indexes 1 and
        /// 2, then the loop calls OnProcess for 1 and 2. Any false result ends the step at once.
        /// </summary>
        protected override bool OnRun() //a different onrun because multiple forms are passed to the step
        {
            ArrayList stepParamList = m_stepRow.StepParameters;
            if (stepParamList == null || stepParamList.Count < 1)
            {
                LogEvent(Severity.Error, true, "This step requires at least 1 form parameter!");
                return false;
            }
            
            this.CheckFormsInUse(stepParamList);
            m_stepParam = (StepParameter)stepParamList[0];
            StepField stepField = (StepField)m_stepParam.StepFields[0];
            if (stepField == null)
            {
                LogEvent(Severity.Error, true, "The first step field is not specified.");
                return false;
            }

            // Must run before any conflict search, because FindConflicts treats every key outside
            // m_validExtRanges as invalid.
            if (!BuildValidExtRange((StepParameter)stepParamList[0]))
            {
                return false;
            }

            // Returns true even when no available ranges exist; the failure then surfaces only
            // when BuildOldNewList must allocate a replacement.
            if (!BuildAvailableExtRanges())
            {
                return false;
            }

            // Runs before the per-form loop so that the core-form keys are registered in
            // m_usedList first.
            if (!ProcessCoreForm(stepParamList))
            {
                return false;
            }

            AddMergeReport();

            // loop through the list of forms.
            bool pass = true;
            // Starts at 1 to skip the dialplan parameter; m_stepParam is reassigned because
            // OnProcess and GetDupInvalidList read it.
            for (int i = 1; i < stepParamList.Count; i++)
            {
                m_stepParam = (StepParameter)stepParamList[i];
                this.OnProgressEvent(0, "Processing form {0}...", m_stepParam.FormName);
                if (!OnProcess())
                {
                    return false;
                }
            }

            return pass;
        }

        /// <summary>
        /// For each source switch except the one holding the form's core form, gathers conflicting
        /// keys from all step fields into one list, logs them and maps them. The first switch in
        /// m_sourceSwitches to show a free valid value claims it, so a later switch with the same
        /// value gets that value remapped.
        /// </summary>
        protected override bool ExecutePrevailingRule(string formName)
        {
            ArrayList fields = m_stepParam.StepFields;
            // A null result means no switch holds the core form, and then no switch is skipped.
            BaseDevice formCoreSwitch = this.FindSwitchWithCoreForm(AbstractDataset.Instance.GetMergeRule(formName));
          
            for ( int i = 0; i < m_sourceSwitches.Count; i++ )
            {
                BaseDevice aSwitch = (BaseDevice) m_sourceSwitches[i];

                if (formCoreSwitch != null && aSwitch.DeviceName == formCoreSwitch.DeviceName)
                {
                    continue;
                }

                // Created per switch but shared across all fields. FindConflicts never adds a
                // value twice, so each key is mapped at most once per switch.
                ArrayList fieldList = new ArrayList();

                for (int j = 0; j < fields.Count; j++)
                {
                    // A failed extraction for any field aborts the whole step.
                    if (!this.GetDupInvalidList(formName, j, aSwitch, fieldList))
                    {
                        return false;
                    }
                }
            
                if (fieldList.Count > 0)
                {
                    if (fieldList.Count == 1)
                    {
                        this.LogEvent(Severity.Info, false,
                            "Form {0} of switch {1} contains key {2} conflicting with the key in another switch.",
                            formName, aSwitch.DeviceName, fieldList[0].ToString());
                    } 
                    else
                    {
                        // Keys are joined with a trailing space, for example "2001 2002 ".
                        string strList = "";
                        for (int j = 0; j < fieldList.Count; j++)
                        {
                            strList += fieldList[j].ToString() + " ";
                        }
                        this.LogEvent(Severity.Info, false,
                            "Form {0} of switch {1} contains keys {2} conflicting with keys in the other form.", 
                            formName, aSwitch.DeviceName, strList);
                    }

                    SortedList oldNewList = new SortedList();
                    // A false result here means the available extensions ran out or were never
                    // specified.
                    if (this.BuildOldNewList(fieldList, oldNewList))
                    {
                        if (!this.ProcessMapping(formName, oldNewList, aSwitch))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    this.LogEvent(Severity.Info, true,
                        "All keys in Form {0} of switch {1} are unique", formName, aSwitch.DeviceName);
                }
            }

            return true;
        }

        /// <summary>
        /// Writes into the switch's mapping table under the form name and always returns true. The
        /// last argument is passed as false.
        /// </summary>
        protected override bool ProcessMapping(string mappingName, SortedList oldNewList,
            BaseDevice aSwitch)
        {
            // Since we are building a build extension mapping step, we want the prevailing switch to
            // be changed instead, so we need to invert old and new for this step.
            aSwitch.PopulateMappingTable(mappingName, oldNewList, true, false);
            return true;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Checks only the switch holding each form's core form. Duplicates inside that form and
        /// out-of-range keys are remapped per field, while first occurrences of valid keys are
        /// registered as used. Forms whose core form no switch holds are skipped.
        /// </summary>
        private bool ProcessCoreForm(ArrayList parameters)
        {
            // parameter 1 starts from index 1, parameter 0 is Translation which is not a core form
            for (int i = 1; i < parameters.Count; i++)
            {
                m_stepParam = (StepParameter) parameters[i];
                string formName = m_stepParam.FormName;

                MergeRule mergeRule = AbstractDataset.Instance.GetMergeRule(formName);
                BaseDevice coreFormSwitch = this.FindSwitchWithCoreForm(mergeRule);

                if (coreFormSwitch == null)
                {
                    continue;
                }

                ArrayList invalidList = new ArrayList();

                // loop through fields
                for (int j = 0; j < m_stepParam.StepFields.Count; j++)
                {
                    // The list is reused for every field. Without clearing it, an earlier field's
                    // conflicts would be mapped again and would use up extra extensions.
                    invalidList.Clear();
                    if (!this.GetDupInvalidList(formName, j, coreFormSwitch, invalidList))
                    {
                        return false;
                    }

                    if (invalidList.Count > 0)
                    {
                        this.LogEvent(Severity.Info, false, "There is conflict in prevailing form {0} of switch {1}", formName, coreFormSwitch.DeviceName);
                        
                        SortedList oldNewList = new SortedList();
                        
						if (this.BuildOldNewList(invalidList, oldNewList))
                        {
                            this.ProcessMapping(formName, oldNewList, coreFormSwitch);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        this.LogEvent(Severity.Info, false, "There is no conflict in prevailing form {0} of switch {1}", formName, coreFormSwitch.DeviceName);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the field definition for the given index of the current m_stepParam, pulls its
        /// values from the switch and appends conflicts to dupInvalidList. Any exception inside the
        /// try returns false. A null result from ExtractSingleField means there is no data, and the
        /// method returns true.
        /// </summary>
        bool GetDupInvalidList(string formName, int index, 
            BaseDevice aSwitch, ArrayList dupInvalidList)
        {
            Field field =
                AbstractDataset.Instance.GetForm(formName).FindField(
                ((StepField)m_stepParam.StepFields[index]).Name);

            SortedList fieldList = new SortedList();

            try
            {
                // A field with no array size, or with size 0, is read as a single value. Otherwise
                // every element of every array record is read.
                if (field.IsFieldArraySizeNull() 
                    || field.FieldArraySize == 0)
                {
                    fieldList = aSwitch.ExtractSingleField(formName, field.Fid);
                }
                else
                {
                     ArrayList tempList = aSwitch.ExtractSingleArrayFields(formName, field.Name, false);
                    foreach (ArrayList list in tempList)
                    {
                        foreach (Pair p in list)
                        {
                            // The value becomes the key. A value repeated within this switch's
                            // array elements makes SortedList.Add throw, and the catch then
                            // returns false.
                            fieldList.Add(p.Second, aSwitch.DeviceName);
                        }
                    }
                }
            }
            catch
            {
                return false;
            }

            if (fieldList == null)
            {
                return true;
            }

            this.FindConflicts(fieldList, dupInvalidList);

            return true;
        }

        /// <summary>
        /// Walks the values in sorted key order. A valid value not yet in m_usedList is claimed; a
        /// value that is out of range or already used goes to invalidList once. For example, with
        /// range "2000".."2999" and "2001" already used, "2001" is invalid, "2500" is claimed, and
        /// "450" is invalid because of its length.
        /// </summary>
        private void FindConflicts(SortedList list, ArrayList invalidList)
        {
            foreach (string val in list.Keys)
            {
                //Empty string, skip.
                if (val == String.Empty)
                {
                    continue;
                }

                if (ValidateExtRule(val))
                {
                    if (m_usedList.Contains(val))
                    {
                        if (!invalidList.Contains(val))
                            invalidList.Add(val);
                    }
                    else
                    {
                        m_usedList.Add(val, null);
                    }
                }
                else
                {
                    if (!invalidList.Contains(val))
                        invalidList.Add(val);
                }
            }
        }

        /// <summary>
        /// With no valid ranges, this returns false for every value, so every non-empty key counts
        /// as invalid.
        /// </summary>
        private bool ValidateExtRule(string val)
        {
            for (int i = 0; i < m_validExtRanges.Count; i++)
            {
                Pair pair = (Pair) m_validExtRanges[i];
                // The comparison is ordinal-like string order, not numeric. Within a range of
                // fixed length, "2000".."2999" correctly holds "2500"; a shorter or longer
                // value is rejected by the length check.
                if (val.Length == pair.First.ToString().Length
                    && String.Compare(val, pair.First.ToString()) >= 0
                    && String.Compare(val, pair.Second.ToString()) <= 0)
                {
                    return true;
                }
            }

            return false;
        }

        // Build Valid Extension Ranges
        private bool BuildValidExtRange(StepParameter stepParam)
        {
            // now check core form - first get dialplan field info
            ArrayList fields = stepParam.StepFields;
            ArrayList fieldsToSearch = BuildStepFieldNames(fields);

            MergeRule mergeRule = AbstractDataset.Instance.GetMergeRule(stepParam.FormName);
            // Sets the core-form switch from parameter 0. BuildAvailableExtRanges later sets it
            // again from m_stepParam, which still holds parameter 0 at that point.
            m_coreFormSwitch = this.FindSwitchWithCoreForm(mergeRule);

            if (m_coreFormSwitch == null)
            {
                LogEvent(Severity.Error, true, "No switch holds the core form {0}.", stepParam.FormName);
                return false;
            }

            ArrayList dialPlanDataList = m_coreFormSwitch.ExtractMultArrayFields(stepParam.FormName,
                fieldsToSearch);

            // Returns false here without logging an error.
            if (dialPlanDataList == null || dialPlanDataList.Count == 0)
            {
                return false;
            }

            // Only the first extracted list is read.
            ArrayList dialPlanData = (ArrayList)dialPlanDataList[0];

            for (int i = 0; i < dialPlanData.Count; i++)
            {
                // Per the log message below, First is the dialing string, Second the length and
                // Third the call type; only rows whose type is CALL_TYPE add a range.
                Triplet triplet = (Triplet)dialPlanData[i];
                // calc valid extension ranges
                if (triplet.Third.ToString() == CALL_TYPE)
                {
                    try
                    {
                        // A dialing string "2" with length "4" gives "2000".."2999". If the length
                        // is shorter than the string, PadRight leaves it unchanged, so "12345"
                        // with length 4 gives "12345".."12345". A length that does not parse goes
                        // to the catch and fails the step.
                        int len = Int32.Parse(triplet.Second.ToString());
                        string offsetPattern = triplet.First.ToString().PadRight(len, '0');
                        string upperBoundPattern = triplet.First.ToString().PadRight(len, '9');

                        Pair range = new Pair(offsetPattern, upperBoundPattern);
                        this.m_validExtRanges.Add(range);
                    }
                    catch
                    {
                        this.LogEvent(Severity.Error, true,
                            "Incorect dialplan: Dialing String {0} String Length: {1} Call Type: {2}", 
                            triplet.First.ToString(), triplet.Second.ToString(), triplet.Third.ToString());
                        return false;
                    }
                }
            }

            return true;
        }

        private bool BuildAvailableExtRanges()
        {
            // now check core form - first get dialplan field info
            MergeRule mergeRule = AbstractDataset.Instance.GetMergeRule(m_stepParam.FormName);
            this.m_coreFormSwitch = this.FindSwitchWithCoreForm(mergeRule);

			// Each entry is a Pair whose First and Second are the lower and upper bounds, and
			// allocation follows the list's order.
			m_availableExtRanges = ((BaseSwitch)m_coreFormSwitch).GetAvailableExtRanges();

			if (m_availableExtRanges == null || m_availableExtRanges.Count == 0) 
			{
				LogEvent(Severity.Warning, true, "Available Extension Ranges for resolving conflicts are not specified.");
				// A null cursor is never used, because BuildOldNewList stops first when no ranges
				// exist.
				m_strIndex = null;
			}
			else
			{	
				m_strIndex = ((Pair) m_availableExtRanges[0]).First.ToString();
			}

            // The cursor always starts in the first available range.
            m_extRangeIndex = 0;

            return true;
        }

        /// <summary>
        /// For each invalid key, skips forward past used values, assigns the cursor value, marks it
        /// used, then advances. With available "3000".."3005" and "3000" already used, the first
        /// key maps to "3001" and the cursor moves to "3002". Running out of extensions returns
        /// false.
        /// </summary>
        protected override bool BuildOldNewList(ArrayList invalidList, SortedList oldNewList)
        {
            if (m_availableExtRanges == null || m_availableExtRanges.Count == 0)
            {
                LogEvent(Severity.Error, true, "Can not resolve any extension conflict because Available Extension Range is not specified.");
                return false;
            }

            for (int i = 0; i < invalidList.Count; i++)
            {
                // This guarantees that a replacement never equals any key registered so far, from
                // any switch or pass.
                while (m_usedList.Contains(m_strIndex))
                {
                    if (!this.IncrementStrIndex())
                    {
                        return false;
                    }
                }

                oldNewList.Add(invalidList[i], m_strIndex);
                m_usedList.Add(m_strIndex, null);
                LogEvent(Severity.Info, false, "Map extension {0} to {1}", invalidList[i], m_strIndex);

                if (!this.IncrementStrIndex())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Inside a range, adds one and left-pads to the current length, so "0099" becomes "0100".
        /// Once the cursor is not below the range's upper bound by string comparison, it jumps to
        /// the next range's lower bound. At the end of the last range, it logs and returns false.
        /// </summary>
        private bool IncrementStrIndex()
        {
            if (String.Compare(m_strIndex, ((Pair) m_availableExtRanges[m_extRangeIndex]).Second.ToString()) < 0)
            {
                int num = Int32.Parse(m_strIndex);
                num ++;
                string str = num.ToString().PadLeft(m_strIndex.Length, '0');
                m_strIndex = str;
            }
            else if (m_extRangeIndex < m_availableExtRanges.Count - 1)
            {
                m_strIndex = ((Pair)m_availableExtRanges[++m_extRangeIndex]).First.ToString();
            }
            else
            {
                LogEvent(Severity.Error, true,
                    "There are not enough available extensions for merge");
                return false;
            }

            return true;
        }
        #endregion

        #region Private Member Variables
        /// <summary>
        /// Pairs of equal-length lower and upper bound strings built from the dialplan.
        /// </summary>
        private ArrayList m_validExtRanges = new ArrayList();
        /// <summary>
        /// Ranges from the core-form switch that replacement extensions are drawn from, in list
        /// order.
        /// </summary>
        private ArrayList m_availableExtRanges = new ArrayList();

        /// <summary>
        /// Index into m_availableExtRanges of the range the cursor is in.
        /// </summary>
        private int m_extRangeIndex;
        /// <summary>
        /// The next candidate replacement extension; it is null when no available ranges exist.
        /// </summary>
        private string m_strIndex;
        /// <summary>
        /// The call-type value that marks a dialplan row as an extension range.
        /// </summary>
        private const string CALL_TYPE = "ext";
        #endregion
    }
}
