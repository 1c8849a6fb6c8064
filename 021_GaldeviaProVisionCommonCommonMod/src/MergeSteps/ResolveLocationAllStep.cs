/*
 * Expands records whose location field means all locations into one record per location defined on
 * the switch. For each source switch except the core-form switch, ExecutePrevailingRule opens the
 * form and builds the location list. ProcessRecords takes the all-location records out and adds
 * back a copy per location that is not already present, then the form is saved. Capacity comes
 * from the target switch and is shared through m_max.
 */
using System;
using System.Collections;
using System.Web.UI;   // Pair
using System.Collections.Specialized;
using Galdevia.ProVision.Common.CommonData;
using PVN;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    [StepAction(BaseStep.Actions.ResolveLocationAll)]
    public class ResolveLocationAllStep : MergeStep
    {
        private const int LocationFid = 1644494593;

        /// <summary>
        /// Target form capacity, set before the switch loop and compared with the number of
        /// distinct value strings in ProcessRecords.
        /// </summary>
        private int m_max;

        public ResolveLocationAllStep()
        {
        }

        #region Required overriden methods

        override protected bool ExecutePrevailingRule(string formName)
        {
            ArrayList fields = m_stepParam.StepFields;
			
            m_max = m_targetSwitch.GetFormCapacity(formName);
            for(int i = 0; i < m_sourceSwitches.Count; i++)
            {
                BaseDevice aSwitch = (BaseDevice)m_sourceSwitches[i];
                if(aSwitch.DeviceName == m_coreFormSwitch.DeviceName)
                {
                    continue; //the core form has already been processed, so skip it
                }
                
                //get the form records
                TableRecords records = BaseDevice.OpenForm(aSwitch.GetPath(formName));

                if(records == null || records.Count == 0)
                {
                    LogEvent("No records are present in form {0} in switch {1}.", formName, aSwitch.DeviceName);
                    continue;
                }

                LogEvent("Processing form {0} of switch {1}.", formName, aSwitch.DeviceName);

                //The list contain locations that need to be added to the form
                StringCollection locList = new StringCollection();
                // A missing location list returns false at once, so later switches are not
                // processed; switches already handled have been saved.
                if(!BuildLocationList(aSwitch, locList))
                {
                    //no location defined
                    return false;
                }

                // Runs before the save, because ProcessRecords adds the per-location copies to the
                // records it is given.
                ProcessRecords(records, locList, fields, formName, aSwitch);
                m_report.AddEmptyLine();
                BaseDevice.SaveForm(records, aSwitch.GetPath(formName));
            }
            return true;
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// The all-location records are removed from records and never added back, so only their
        /// per-location copies reach the saved form.
        /// </summary>
        virtual protected void ProcessRecords(TableRecords records, StringCollection locList,
            ArrayList stepFields, string formName, BaseDevice aSwitch)
        {
            ArrayList    allLocRecords = new ArrayList();
            StringCollection existedList = new StringCollection();
            StepField    locField =(StepField)stepFields[0];

            //get records whose location field is "ALL"
            bool done = false;
            // The scan restarts after each removal because RemoveAt shifts the later indices; it
            // ends when a full pass finds no match.
            while(!done)
            {
                bool foundRecord =false;
                for(int i = 0; i < records.Count; i++)
                {
                    TableRecord record = records[i];
                    if(HasLocAll(record, locField, aSwitch))
                    {
                        allLocRecords.Add(record);
                        records.RemoveAt(i);
                        foundRecord = true;
                        break;
                    }
                }

                if(!foundRecord)
                {
                    done = true;
                }
            }

            // Each remaining record is keyed by its location followed by its other step field
            // values, so copies that already exist are not added twice.
            foreach(TableRecord record in records)
            {
                string values = GetFieldValues(record, stepFields, true);
                existedList.Add(values);
            }

            //Resolve the form with "ALL" field
            for(int i = 0; i < allLocRecords.Count; i++)
            {
                TableRecord allRecord = (TableRecord)allLocRecords[i];
                // The message reads step fields 0 to 3, so the step needs at least four fields.
                string s = string.Format("Resolve record with {0} {1}, {2} {3}, {4} {5}  and Location {6} in form {7} of switch {8}.",
                    ((StepField)stepFields[1]).Name, allRecord.Get(Field.GetFid(((StepField)stepFields[1]).Fid)), 
                    ((StepField)stepFields[2]).Name, allRecord.Get(Field.GetFid(((StepField)stepFields[2]).Fid)), 
                    ((StepField)stepFields[3]).Name, allRecord.Get(Field.GetFid(((StepField)stepFields[3]).Fid)),
                    allRecord.Get(Field.GetFid(((StepField)stepFields[0]).Fid)),
                    formName, aSwitch.DeviceName);
                LogEvent(s);
                
                //report
                m_report.AddMergeReportRow(aSwitch.DeviceName, formName, "", s);

                for(int j = 0; j < locList.Count; j++)
                {
                    // Worked case: other values "x","y","z" and location "5" give key "5xyz",
                    // which is checked against existedList.
                    string combineVal = GetFieldValues(allRecord, stepFields, false);
                    combineVal = locList[j]+combineVal;
                    if(!existedList.Contains(combineVal))
                    {
                        // When capacity is reached the method logs an error and returns, leaving
                        // the remaining all-location records out; the caller still saves the form.
                        if(existedList.Count < m_max)
                        {
                            TableRecord newRecord = new TableRecord();
                            TableRecords.CopyRecord(allRecord, newRecord);
                            records.Add(newRecord);
                            newRecord.Set(Field.GetFid(locField.Fid), locList[j]);
                            // Copies are marked as not generated, like the other records changed
                            // by merge steps.
                            BaseDevice.SetGenerated(newRecord, false);
                            existedList.Add(combineVal);
                        }
                        else
                        {
                            LogEvent(Severity.Error, "Cannot resolve location field in form {0}. The capacity has been excceded ", formName);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Build a location list from location form.
        /// </summary>
        private bool BuildLocationList(BaseDevice aSwitch, StringCollection list)
        {
            // Before "6.3" (string comparison) locations come from the array field Location; later
            // versions read LocationFid from each locations record.
            if(aSwitch.DeviceVersion.CompareTo("6.3") < 0)
            {
                ArrayList tmp = aSwitch.ExtractSingleArrayFields("locations", "Location", true);
                if((tmp == null)||(tmp[0] == null))
                {
                    LogEvent(Severity.Error, "No records are present in form {0} in switch {1}. Location fields cannot be resolved", 
                        "locations", aSwitch.DeviceName);
                    return false;
                }
                // The first element of the extracted result holds Pairs whose First is the
                // location value.
                ArrayList locList = (ArrayList)tmp[0];
                for(int j = 0; j < locList.Count; j++)
                {
                    Pair p = (Pair)locList[j];
                    list.Add(p.First.ToString());
                }
            }
            else
            {
                TableRecords records = BaseDevice.OpenForm(aSwitch.GetPath("locations"));
                if(records == null ||  records.Count == 0)
                {
                    LogEvent(Severity.Error, "No records are present in form {0} in switch {1}. Location fields cannot be resolved", 
                        "locations", aSwitch.DeviceName);
                    return false;
                }
                foreach(TableRecord record in records)
                {
                    list.Add(record.Get(LocationFid).ToString());
                }
            }
            return true;
        }

        /// <summary>
        /// addLoc true starts at field 0 (the location) and false starts at field 1, so the two
        /// keys differ only by the location prefix.
        /// </summary>
        private string GetFieldValues(TableRecord record, ArrayList stepFields, bool addLoc)
        {
            string combine="";
            int start = addLoc ? 0 : 1;
            for(int i = start; i < stepFields.Count; i++)
            {
                StepField sField = (StepField)stepFields[i];
                combine += record.Get(Field.GetFid(sField.Fid));
            }
            return combine;
        }

        virtual protected bool HasLocAll(TableRecord record, StepField locField,  BaseDevice aSwitch)
        {
            // A record is treated as all-location when FilterRecord rejects it for index 0 on the
            // location field.
            if(!aSwitch.FilterRecord(record, 0, locField))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
