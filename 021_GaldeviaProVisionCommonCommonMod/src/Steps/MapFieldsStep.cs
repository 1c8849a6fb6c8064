/*
 * Renames a form and then moves field values inside it from one set of field ids to another. Step
 * parameters come as consecutive old/new pairs. VerifyParameters checks the pairing. On the first
 * pair OnRun moves the old form file to the new name and opens it once; every pair then runs
 * ProcessMapping and ProcessFields over that same record set, which is saved at the end.
 * ProcessFields walks array-style fields by setting the shared m_oldIndex and m_newIndex before
 * each ProcessField call, which derived steps override to change how a value is carried over.
 */
using System;
using System.Collections;
using PVN;
using Galdevia.ProVision.Common.CommonData;
using System.IO;
using Galdevia.ProVision.Common.CommonData.Second_Layer;


namespace Galdevia.ProVision.Common.CommonModel.Steps
{
    [StepAction(BaseStep.Actions.MapFields)]
    public class MapFieldsStep : UpdateRecordsStep
    {
        /// <summary>
        /// Returns false on bad parameters or a failed rename, open or mapping. Returns true
        /// without saving when the old form is missing or the first pair has no fields. Otherwise
        /// it returns the result of saving the new form.
        /// </summary>
        protected override Boolean OnRun()
        {
            ArrayList formParams = m_stepRow.StepParameters;

            if (!VerifyParameters(formParams))
            {
                return false;
            }

            TableRecords newFormRecords = null;
            string newFormPath = string.Empty;

            for (int index = 0; index < formParams.Count; index++)
            {
                // While verifying parameters, we have already ensured that there is
                // an even number of parameters in total, so every parameter has a pair.
                StepParameter oldFormParams = (StepParameter)formParams[index];
                // The pre-increment moves index onto the new parameter of the pair, so with four
                // parameters the loop body sees index 1 and then 3.
                StepParameter newFormParams = (StepParameter)formParams[++index]; // for loop will do ++.

                // Only the new form parameters define the file to which the changes will be saved.
                string newForm = GetNewForm(formParams, index);

                if (newForm == null)
                {
                    Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Failed to get new form name in form parameter!");
                    return false;
                }

                // the index at this point can only be 1 or larger, since the loop incremented the value,
                // so it is safe to state that we will do our work with the first parameter pair.
                if (index == 1)
                {
                    string oldForm = oldFormParams.FormName;
                    string oldFormPath = GetFormPath(oldForm);

                    // A missing source form is logged as a warning and ends the step with success,
                    // so no pair is mapped.
                    if (!File.Exists(oldFormPath))
                    {
                        Log.Instance().LogEvent(Severity.Warning, m_stepRow, true, "{0} form not found!", oldForm);
                        return true;
                    }

                    // After this call the data exists only under the new name, which is why the
                    // field work below opens the new path.
                    if (!MoveFile(oldForm, newForm))
                    {
                        return false;
                    }

                    // if no fields are defined for the first parameter, we don't need to open and save the form.
                    // this is not an error since it may be the initialization of destination form.
                    if ((oldFormParams.StepFields == null) || (newFormParams.StepFields == null))
                    {
                        return true;
                    }

                    // all following processing will be done on the new file, since more than
                    // one parameter pair may be defined.
                    newFormPath = GetFormPath(newForm);
                  
                    newFormRecords = BaseDevice.OpenForm(newFormPath);
                    
                    if (newFormRecords == null)
                    {
                        return false;
                    }
                }

                // Each pair is mapped in place on the shared record set and nothing is written
                // until the final SaveForm, so a failure in a later pair leaves the renamed file
                // with its contents unchanged.
                if (!ProcessMapping(oldFormParams, newFormParams, newForm, newFormRecords))
                {
                    return false;
                }
            }

            return BaseDevice.SaveForm(newFormRecords, newFormPath);
        }

        /// <summary>
        /// index points at the new parameter of the current pair, and this version returns that
        /// parameter's form name; derived steps may choose the form another way and return null to
        /// stop the step.
        /// </summary>
        protected virtual string GetNewForm(ArrayList parameters, int index)
        {
            return ((StepParameter)parameters[index]).FormName;
        }

        /// <summary>
        /// GetFidInArray combines the configured fid with the current m_oldIndex or m_newIndex, the
        /// value is read from the old id, removed and set under the new id, and the record is
        /// marked as not generated. Returns false when the record lacks the old field.
        /// </summary>
        protected virtual Boolean ProcessField(StepField oldFieldRow, StepField newFieldRow, TableRecord record)
        {
            int oldFid = GetFidInArray(oldFieldRow.Fid, m_oldIndex);
            
            if (record.Has(oldFid))
            {
                string fieldValue = record.Get(oldFid);
                int newFid = GetFidInArray(newFieldRow.Fid, m_newIndex);
                // Removing before setting keeps the value when the old and new ids are equal; in
                // the other order the Remove would delete the value just written.
                record.Remove(oldFid);
                record.SetAppend(newFid, fieldValue);

                BaseDevice.SetGenerated(record, false);

                return true;
            }           
            
            return false;
        }

        /// <summary>
        /// Unset array sizes and increments default to 1, so plain fields run exactly once. Any
        /// exception from ProcessFields is logged with the form name and turned into false.
        /// </summary>
        private Boolean ProcessMapping(StepParameter oldParam,
                                       StepParameter newParam, 
                                       string newForm,
                                       TableRecords records)
        {
            string newFormPath = GetFormPath(newForm);

            try
            {
                ProcessFields(oldParam.StepFields,
                              newParam.StepFields,
                              records,
                              oldParam.IsFieldArraySizeNull() ? 1 : oldParam.FieldArraySize,
                              oldParam.IsFieldArrayIndexIncNull() ? 1 : oldParam.FieldArrayIndexInc,
                              newParam.IsFieldArraySizeNull() ? 1 : newParam.FieldArraySize,
                              newParam.IsFieldArrayIndexIncNull() ? 1 : newParam.FieldArrayIndexInc);
            }
            catch (Exception Ex)
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Failed to re-map fields in {0}! {1}", newForm, Ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true without touching the disk when both names resolve to the same path.
        /// Otherwise an existing target file is deleted first, because File.Move throws when the
        /// destination exists, and any IO error is logged and returns false.
        /// </summary>
        private Boolean MoveFile(string oldForm, string newForm)
        {
            string oldFormPath = GetFormPath(oldForm);          
            string newFormPath = GetFormPath(newForm);

            if (newForm == null)
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Failed to get new form name in form parameter!");
                return false;
            }         

            if (oldFormPath != newFormPath)
            {
                try
                {
                    if (File.Exists(newFormPath))
                    {
                        File.Delete(newFormPath);
                    }

                    File.Move(oldFormPath, newFormPath);
                    Log.Instance().LogEvent(m_stepRow, true, "Renamed {0} form to {1}", oldForm, newForm);
                }
                catch (Exception Ex)
                {
                    Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Failed to rename {0} to {1}! {2}",oldForm, newForm, Ex.Message);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Needs a non-null list of even length. Within each pair both field lists must be null, or
        /// both non-null with equal counts. The element counts size / increment must also match
        /// under integer division: size 10 with increment 2 gives 5 and matches size 5 with
        /// increment 1, while size 7 with increment 2 gives 3.
        /// </summary>
        private Boolean VerifyParameters(ArrayList parameters)
        {
            if ((parameters == null) || (parameters.Count % 2 != 0))
            {
                Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "This step requires 2 form parameters!");
                return false;
            }

            for (int index = 0; index < parameters.Count; index++)
            {
                StepParameter oldParams = (StepParameter)parameters[index];
                StepParameter newParams = (StepParameter)parameters[++index];

                ArrayList oldStepFields = oldParams.StepFields;
                ArrayList newStepFields = newParams.StepFields;

                bool validParameter  = false;

                if ((oldStepFields != null) && (newStepFields != null))
                {
                    if (oldStepFields.Count == newStepFields.Count)
                    {
                        validParameter = true;
                    }
                }
                else if ((oldStepFields == null) && (newStepFields == null))
                {
                    validParameter = true;
                }

                if (!validParameter)
                {
                    Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Mismatching field parameter numbers!");
                    return false;
                }

                int oldSize = oldParams.IsFieldArraySizeNull() ? 1 : oldParams.FieldArraySize;
                int oldInc = oldParams.IsFieldArrayIndexIncNull() ? 1 : oldParams.FieldArrayIndexInc;

                int newSize = newParams.IsFieldArraySizeNull() ? 1 : newParams.FieldArraySize;
                int newInc = newParams.IsFieldArrayIndexIncNull() ? 1 : newParams.FieldArrayIndexInc;

                if (oldSize / oldInc != newSize / newInc)
                {
                    Log.Instance().LogEvent(Severity.Error, m_stepRow, true, "Mismatching field array and index increment in parameters!");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// For every record and field pair, the old array index steps 0, oldIndexInc and so on
        /// while it is below oldArraySize, and the new index advances in lockstep. With
        /// oldArraySize 6, oldIndexInc 2 and newIndexInc 3, the calls use old positions 0, 2, 4 and
        /// new positions 0, 3, 6.
        /// </summary>
        private void ProcessFields(ArrayList oldFieldParams,
                                   ArrayList newFieldParams,
                                   TableRecords records,
                                   int oldArraySize,
                                   int oldIndexInc,
                                   int newArraySize,
                                   int newIndexInc)
        {
            foreach (TableRecord record in records)
            {
                for (int field = 0; field < oldFieldParams.Count; field++)
                {
                    bool fieldProcessed = false;
                    // The indexes are reset for each field so every field starts at array position
                    // 0. They are fields rather than locals so that an overriding ProcessField can
                    // read them.
                    m_oldIndex = 0;
                    m_newIndex = 0;

                    while (m_oldIndex < oldArraySize ) 
                    {
                        fieldProcessed = ProcessField((StepField)oldFieldParams[field], (StepField)newFieldParams[field], record);

                        m_oldIndex += oldIndexInc;
                        m_newIndex += newIndexInc;
                    }

                    // fieldProcessed holds the result of the last ProcessField call in the while
                    // loop. The log uses LogMessage so derived steps can change the wording.
                    if (fieldProcessed)
                    {
                        Log.Instance().LogEvent(m_stepRow, false, LogMessage, ((StepField)newFieldParams[field]).Name);
                    }
                }
            }
        }

        #region Properties

        public virtual string LogMessage
        {
            get
            {
                return "Replaced field {0}";
            }
        }

        #endregion

        #region Variables

        protected int m_oldIndex = 0;

        protected int m_newIndex = 0;

        #endregion
    }
}
