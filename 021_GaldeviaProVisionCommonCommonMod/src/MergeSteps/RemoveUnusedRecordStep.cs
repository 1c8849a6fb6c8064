/*
 * Finds the records of a form that nothing refers to, by first collecting the key values that
 * other forms reference in each switch. OnRun treats the first step parameter as the target form
 * and every later parameter as a referencing form. For each source switch, BuildKeyList reads the
 * referencing forms and fills m_keyMap, which maps a key value to the switches it was seen in.
 * That happens before OnProcess is called, so the RetainRecord overrides can look a record's key
 * up in the map for its own switch. The IfEnabled subclass reuses BuildKeyListFromSwitch but
 * limits it to switches it marks as enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Galdevia.ProVision.Common.CommonData;
using System.Web.UI;
using PVN;

namespace Galdevia.ProVision.Common.CommonModel.MergeSteps
{
    /// <summary>
    /// Concrete Implementation for Step Action: 
    ///     RemoveUnusedRecord
    /// </summary>
    [StepAction(BaseStep.Actions.RemoveUnusedRecord)]
    public class RemoveUnusedRecordStep : RemoveEmptyRecordStep
    {
        protected override bool OnRun()
        {
            ArrayList parameters = this.m_stepRow.StepParameters;
            // Two parameters are the minimum: one target form and at least one referencing form.
            // With fewer, there is nothing to compare against, so the step logs an error and
            // fails.
            if (parameters == null || parameters.Count < 2)
            {
                
                this.LogEvent(Severity.Error, true, "This step requires at least 2 form parameter!");
                return false;
            }
            this.CheckFormsInUse(parameters);
            this.m_stepParam = (StepParameter)parameters[0];
            
            this.OnProgressEvent(0, "Processing form {0}...", this.m_stepParam.FormName);
            
            // The loop starts at 1 because parameters[0] is the form being cleaned, not a source
            // of references.
            for (int i = 1; i < parameters.Count; i++)
            {
                StepParameter sParam = (StepParameter)parameters[i];
                
                this.BuildKeyList(sParam);
            }
            return this.OnProcess();
        }

        /// <summary>
        /// A record is kept only if its key was referenced in the same switch. A reference found in
        /// another switch does not keep it.
        /// </summary>
        protected override bool RetainRecord(TableRecord record, ArrayList stepFields, Form form, BaseDevice aSwitch)
        {
            //if the record is referenced by others, keep it.
            return this.IsRecordReferenced(record, stepFields, form, aSwitch.DeviceName);
        }
        protected override bool RetainRecord(NetTableRecord record, ArrayList stepFields, Form form, BaseDevice aSwitch)
        {
            //if the record is referenced by others, keep it.
            return this.IsRecordReferenced(record, stepFields, form, aSwitch.DeviceName);
        }

        /// <summary>
        /// Each key value maps to the switch names it was referenced in, stored without duplicates.
        /// Example: "5" read from switches A and B gives {"5": [A, B]}.
        /// </summary>
        private Dictionary<string, LinkedList<string>> m_keyMap = new Dictionary<string, LinkedList<string>>();

        /// <summary>
        /// Only the first step field is read, because the key is held in a single field.
        /// </summary>
        protected bool IsRecordReferenced(TableRecord record, ArrayList stepFields, Form form, string switchName)
        {
            //step field is single fid field list
            int fid = Field.GetFid(((StepField)stepFields[0]).Fid);
            string entryNum = record.Get(fid);
            return KeyMapContains(entryNum, switchName);
        }
        protected bool IsRecordReferenced(NetTableRecord record, ArrayList stepFields, Form form, string switchName)
        {
            //step field is single fid field list
            int fid = Field.GetFid(((StepField)stepFields[0]).Fid);
            string entryNum = record.Get(fid);
            return KeyMapContains(entryNum, switchName);
        }

        /// <summary>
        /// Concrete Implementation for Step Parameters.
        /// </summary>
        /// <param name="sParam"></param>
        protected virtual void BuildKeyList(StepParameter sParam)
        {
            foreach (BaseDevice sourceSwitch in m_sourceSwitches)
            {
                this.BuildKeyListFromSwitch(sParam, sourceSwitch);
            }
        }

        /// <summary>
        /// common method to build keylist.
        /// </summary>
        /// <param name="sParam"></param>
        /// <param name="aSwitch"></param>
        protected void BuildKeyListFromSwitch(StepParameter sParam, BaseDevice aSwitch)
        {
            // isDone is set only by the cor branch, which reads all of the step's fields at once,
            // so later fields need no separate pass.
            bool isDone = false;
            foreach (StepField sField in sParam.StepFields)
            {
                ArrayList refList = null;
                // For the cor form with several step fields, the references come from
                // BuildCORRefList instead of from one field at a time.
                if (sParam.FormName == "cor" && sParam.StepFields.Count > 1)//special processing for cor.
                {
                    ArrayList list = BuildCORRefList(sParam, aSwitch);
                    // The cor list is wrapped in an outer list so that it has the same
                    // list-of-lists shape as ExtractSingleArrayFields, and the loops below handle
                    // both cases the same way. If the list is empty, refList stays null and the
                    // break below is not reached.
                    if (list.Count != 0)
                    {
                        refList = new ArrayList();
                        refList.Add(list);
                    }
                    isDone = true;
                }
                else
                {
                    refList = aSwitch.ExtractSingleArrayFields(sParam.FormName, sField.Name, false);
                }
                if (refList != null)
                {
                    foreach (object dupRefs in refList)
                    {
                        foreach (object entryObj in (ArrayList)dupRefs)
                        {
                            Pair entry = (Pair)entryObj;
                            string val = (string)entry.Second;
                            // Values are trimmed before they are stored, so padded and unpadded
                            // copies of a value go in as one key.
                            val = val.Trim();
                            this.AddValueToKeyMap(val, aSwitch.DeviceName);
                        }
                    }
                    if (isDone) { break; }
                }
            }
        }

        private void AddValueToKeyMap(string val, string switchName)
        {
            LinkedList<string> list;
            if (!m_keyMap.ContainsKey(val))
            {
                list = new LinkedList<string>();
                list.AddLast(switchName);
                m_keyMap.Add(val, list);
            }
            else
            {
                m_keyMap.TryGetValue(val, out list);
                // This keeps each switch name in a value's list at most once, however often that
                // value appears.
                if(!list.Contains(switchName)) 
                    list.AddLast(switchName);
            }
        }

        /// <summary>
        /// Returns true only when the value was collected from the named switch. A value that is
        /// absent from the map returns false without a lookup.
        /// </summary>
        private bool KeyMapContains(string val, string switchName)
        {
            if (!m_keyMap.ContainsKey(val))
            {
                return false;
            }
            LinkedList<string> list;
            m_keyMap.TryGetValue(val, out list);
            return list.Contains(switchName);
        }
        private ArrayList BuildCORRefList(StepParameter sParam, BaseDevice aSwitch)
        {
            ArrayList list = new ArrayList();
            ArrayList corizations = aSwitch.ExtractFields(sParam.FormName, sParam.StepFields);
            // The extracted fields are read as consecutive pairs, and the first Pair of each
            // couple is kept when its value differs from the second's. Example: [A:"1", B:"1",
            // C:"2", D:"3"] keeps only C.
            for(int i=0; i<corizations.Count; i+=2)
            {
                object cor1 = corizations[i];
                // An odd count leaves the last entry with no partner. Five entries reach i=4,
                // where i+1=5 is not below the count, so the step throws.
                if (i + 1 >= corizations.Count)
                {
                    throw new Exception("data is corrupted");
                }
                object cor2 = corizations[i + 1];

                Pair p1 = (Pair)cor1;
                Pair p2 = (Pair)cor2;
                if (p1.Second.ToString() != p2.Second.ToString())
                {
                    list.Add(p1);
                }

            }
            return list;
        }
    }
}
