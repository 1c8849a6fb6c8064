/*
 * Runs a user-defined rule, made of an ordered list of step data blocks, against every record of a
 * form file read from the current config. For each record of the first block's form, every block
 * is run in list order. Each block picks a target block through Arg1 and, when needed, a key block
 * through Arg2, then applies its CheckType. It keeps its outcome in its own result fields, where
 * later blocks read it. After the last block, the rule's validation condition, a string of step
 * numbers joined by and, or and not, is filled with each block's pass or fail and evaluated
 * through a DataTable expression column, and the record is logged and listed as passed or failed.
 * Rule-wide values such as names, key field, failed records and the dialplan flag are static and
 * are reset when a run starts, so two runs at once would share them.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.CART.Data;

namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// Each instance is one step data block. The per-instance fields hold that step's definition
    /// and its latest results. Later steps reach a block by its 1-based position in the list, named
    /// as "fid00N" in their Arg1 or Arg2.
    /// </summary>
    public class UserDefinedRuleExecution
    {
        public static bool StopExecution
        {
            get { return UserDefinedRuleExecution.stopExecution; }
            set { UserDefinedRuleExecution.stopExecution = value; }
        }
        public static string StepName
        {
            get { return UserDefinedRuleExecution.stepName; }
            set { UserDefinedRuleExecution.stepName = value; }
        }
        public static string RuleName
        {
            get { return UserDefinedRuleExecution.ruleName; }
            set { UserDefinedRuleExecution.ruleName = value; }
        }
        public static string ValidationCondition
        {
            get { return UserDefinedRuleExecution.validationCondition; }
            set { UserDefinedRuleExecution.validationCondition = value; }
        }
        public string Table
        {
            get { return table; }
            set { table = value; }
        }
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }
        public string FieldId
        {
            get { return fieldId; }
            set { fieldId = value; }
        }
        /// <summary>
        /// When set, checks loop over every hex fid in this array and ignore FieldId, and most of
        /// them fill stepResultStrArray with one entry per fid position.
        /// </summary>
        public string[] FidArray
        {
            get { return fidArray; }
            set { fidArray = value; }
        }
        public string FidName
        {
            get { return fidName; }
            set { fidName = value; }
        }
        public static string KeyField
        {
            get { return UserDefinedRuleExecution.keyField; }
            set { UserDefinedRuleExecution.keyField = value; }
        }
        public static string KeyFieldId
        {
            get { return UserDefinedRuleExecution.keyFieldId; }
            set { UserDefinedRuleExecution.keyFieldId = value; }
        }
        public string CheckType
        {
            get { return checkType; }
            set { checkType = value; }
        }
        public string Arg1
        {
            get { return arg1; }
            set { arg1 = value; }
        }
        public string Arg2
        {
            get { return arg2; }
            set { arg2 = value; }
        }
        public static string FailedRecords
        {
            get { return UserDefinedRuleExecution.failedRecords; }
            set { UserDefinedRuleExecution.failedRecords = value; }
        }
        /// <summary>
        /// Pass or fail of this block for the current record. ValidateStepExecution reads it by
        /// step number, so it must be set by the time the last block has run.
        /// </summary>
        public bool StepResult
        {
            get { return stepResult; }
            set { stepResult = value; }
        }
        public string StepResultStr
        {
            get { return stepResultStr; }
            set { stepResultStr = value; }
        }
        public static CARTSeverity StepSeverity
        {
            get { return UserDefinedRuleExecution.severity; }
            set { UserDefinedRuleExecution.severity = value; }
        }
        /// <summary>
        /// Uses the static config name, so every block opens its forms from the same folder under
        /// BaseConfig.PVProjectsPath.
        /// </summary>
        public string FullConfigPath
        {
            get { return Path.Combine(BaseConfig.PVProjectsPath, config); }
        }

        /// <summary>
        /// Write-only. A value set here lasts only until the next run, because
        /// ExecuteUserDefinedRuleStep replaces config with CMTables.GetConfig() before it opens any
        /// form.
        /// </summary>
        public static string ConfigName
        {
            set { config = value; }
        }
        /// <summary>
        /// True after a run in which checkForAllEntries found a dialed string with no matching
        /// entry. It is cleared only when the next run gets past opening its first form.
        /// </summary>
        public static bool FailDialplan
        {
            get { return failDialplan; }
        }

        /// <summary>
        /// Appended to a form name to build the file path in OpenForm, so the form "cor" is read
        /// from "cor.tbl" in the config folder.
        /// </summary>
        public const string PV_TABLE_EXT = ".tbl";

        /// <summary>
        /// The list's first element supplies the rule-wide settings and the form whose records are
        /// walked. Returns CART_SUCCESS when every record passes. Any failed record sets
        /// CART_STEP_FAILED, and a later pass does not undo it. A missing form for a later block
        /// returns CART_STEP_FAILED_TO_EXECUTE at once. Exceptions inside the try end the whole run
        /// with CART_STEP_EXCEPTION_OCCURED. The first element is read both as
        /// UserDefinedRuleStepDetails and as UserDefinedRuleExecution. The settings lines run
        /// before the try, so a failure there reaches the caller.
        /// </summary>
        public static CARTSuccess ExecuteUserDefinedRuleStep(ArrayList ruleStepDatablocks)
        {
            CARTSuccess returnValue = CARTSuccess.CART_SUCCESS;

            // Position of the block being run for the current record. It is reset to 0 after each
            // record so the next record starts again at the first block.
            int index = 0;
            // 1-based record number used in every message. It grows only for records that reach
            // the result section, so ip-interface records skipped with continue do not use up a
            // number.
            int recountInd = 1;
            // Set by a "contains" step to the matched fid position plus one, and read by a later
            // "hasValue" step as its starting offset. It is zeroed at the top of every record.
            int skipRecordsInd = 0;
            // Cleared so the failed list of a previous run, held in this static field, does not
            // leak into this one.
            failedRecords = null;
            // The rule-wide values are those of the step's first data block; the forms are read
            // from the config the audit runs on.
            UserDefinedRuleStepDetails stepDetails = ruleStepDatablocks[0] as UserDefinedRuleStepDetails;
            // These static copies are what the log messages and the result section use for the
            // rest of the run.
            ruleName = stepDetails.RuleName;
            stepName = stepDetails.StepName;
            keyField = stepDetails.KeyField;
            keyFieldId = stepDetails.KeyFieldId;
            validationCondition = stepDetails.ValidationCondition;
            severity = stepDetails.StepSeverity;
            // Read fresh each run, and FullConfigPath builds on it, so every OpenForm call below
            // looks in the folder of this config.
            config = CMTables.GetConfig();
            // Both prefixes are also compared word for word at the end of each record to clear
            // FirstFailure and FirstSuccess, so a change here must be made there too.
            string resultStr = "Failed Records : ";
            string successStr = "Passed Records : ";
            bool FirstFailure = true;                                           //First failure in the record
            bool FirstSuccess = true;                                           //First success in the record
            // Set only by the "dialplan analysis" equals branch when no fid of the record matched.
            // A failed record with this flag set is neither logged nor added to failedRecords.
            bool NoEntryFound = false;
            string ipInterface = null;                                          //A string of (slot,port) for a Circuit-pack
            // Starts as the first block, whose form decides which records are walked.
            UserDefinedRuleExecution rowDataBlock = ruleStepDatablocks[index] as UserDefinedRuleExecution;
            //Opening the required form
            try
            {
                // Loaded before the record loop, and cached on the first block so the do-while
                // below does not load it again. OpenForm returns null for a missing file or an
                // empty form, which leads to the error branch at the end.
                rowDataBlock.stepTableRecords = rowDataBlock.OpenForm(rowDataBlock.table);

                // Reset only after the first form has opened without throwing. A run that ends
                // earlier leaves the previous run's value in place.
                failDialplan = false;
                // With no records the loop is skipped and the run reports
                // CART_STEP_FAILED_TO_EXECUTE.
                if (rowDataBlock.stepTableRecords != null)
                {
                    NoEntryFound = false;
                    foreach (PVN.TableRecord record in rowDataBlock.stepTableRecords)
                    {
                        // Per-record markers start clean, so a dialplan no-entry result or a fid
                        // offset from one record cannot affect the next.
                        NoEntryFound = false;
                        skipRecordsInd = 0;
                        // Check if the IP-Interface Entry for a Circuit-pack exists if False go to next Record
                        #region EnsureuniqueSlots
                        ///Check if the IP-Interface for ( slot , port ) exists
                        if (rowDataBlock.table.Equals("ip-interface"))
                        {
                            // Value of the first block's field for this record, used to skip
                            // repeats. A record lacking the field gives null, which is not "", so
                            // it goes on and is recorded as "()".
                            string ipiCircuitSlot = GetFieldValue(record, ToHex(rowDataBlock.fieldId));
                            if (ipiCircuitSlot == "")
                                continue;
                            else
                            {
                                // The first accepted value starts the list that later records are
                                // checked against.
                                if (ipInterface == null)
                                {
                                    ipInterface = "(" + ipiCircuitSlot + ")";
                                }
                                else
                                {
                                    // A plain substring test on the joined list. With "(a),(b)"
                                    // already held, a record whose value is "b" is skipped and
                                    // gets no record number.
                                    if (ipInterface.Contains("(" + ipiCircuitSlot + ")"))
                                        continue;
                                    else
                                        ipInterface = ipInterface + ",(" + ipiCircuitSlot + ")";
                                }
                            }
                        }
                        ///End Check if the IP-Interface for ( slot , port ) exists
                        #endregion

                        // Only Executes a Step if the Table Exists and has atleast 1 entry
                        do
                        {
                            // Runs once per block per record. The first pass of every record gets
                            // the first block again.
                            rowDataBlock = ruleStepDatablocks[index] as UserDefinedRuleExecution;
                            // Each block's form is loaded once on the first record and then reused
                            // for all later records.
                            if (rowDataBlock.stepTableRecords == null)
                            {
                                // use table records from previous step if the table is same, for performance improvement
                                if (index > 0 && (rowDataBlock.table == (ruleStepDatablocks[index - 1] as UserDefinedRuleExecution).table))
                                    rowDataBlock.stepTableRecords = (ruleStepDatablocks[index - 1] as UserDefinedRuleExecution).stepTableRecords;
                                else
                                    rowDataBlock.stepTableRecords = rowDataBlock.OpenForm(rowDataBlock.table);

                                // A later block whose form is missing or empty returns at once.
                                // Later records are not run, and the summary shows only this
                                // failure, not the results gathered so far.
                                if (rowDataBlock.stepTableRecords == null)
                                {
                                    returnValue = CARTSuccess.CART_STEP_FAILED_TO_EXECUTE;
                                    Logger.Instance().LogEvent(CARTSeverity.Error, ruleName, stepName, "No records found to execute step! Either form " + rowDataBlock.table + " not available in config or no data in that form.");
                                    Logger.Instance().DisplaySummary("", "Failed Step as no record found to execute step in form " + rowDataBlock.table + "!");
                                    return returnValue;
                                }
                            }
                            #region Steps
                            // Create datablocks for Target and Key Fields if any
                            UserDefinedRuleExecution targetDataBlock = null; // None by default
                            UserDefinedRuleExecution keyDataBlock = null;    // None by default

                            // Only a block with a CheckType resolves its target and key blocks. A
                            // block without one falls to the invalid check type branch below.
                            if (rowDataBlock.CheckType != null)
                            {
                                int numIndex;
                                // Arg1 names the target step as "fid00N" with N 1-based. For
                                // example "fid003" becomes 3, and block 2 is used. A null or
                                // non-numeric Arg1 throws and ends the run through the catch.
                                numIndex = int.Parse(rowDataBlock.Arg1.Replace("fid00", ""));
                                targetDataBlock = ruleStepDatablocks[numIndex - 1] as UserDefinedRuleExecution;

                                // Picks the record the target is read from. A target on the first
                                // block's table reads the current loop record. A target on the
                                // same table as the block just before it copies that block's found
                                // record. Otherwise it reads row 0 of this block's own form. When
                                // N is 1 the first test always holds, so N-2 is never used as -1.
                                if (targetDataBlock.table == (ruleStepDatablocks[0] as UserDefinedRuleExecution).table)
                                    targetDataBlock.stepResultRecord = record;
                                else if (targetDataBlock.table == (ruleStepDatablocks[numIndex - 2] as UserDefinedRuleExecution).table)
                                {
                                    // The record list is copied only when the earlier block has
                                    // one, and otherwise the target keeps whatever list it held.
                                    // The single record is always copied, null included.
                                    if ((ruleStepDatablocks[numIndex - 2] as UserDefinedRuleExecution).stepResultRecords != null)
                                        targetDataBlock.stepResultRecords = (ruleStepDatablocks[numIndex - 2] as UserDefinedRuleExecution).stepResultRecords;
                                    targetDataBlock.stepResultRecord = (ruleStepDatablocks[numIndex - 2] as UserDefinedRuleExecution).stepResultRecord;
                                }
                                else
                                    targetDataBlock.stepResultRecord = rowDataBlock.stepTableRecords[0];

                                // Arg2 in "fid00N" form names a key block whose stored result is
                                // the value to compare. Any other Arg2 is taken as a literal
                                // value.
                                if (rowDataBlock.Arg2 != null && rowDataBlock.Arg2.StartsWith("fid00"))
                                {
                                    numIndex = int.Parse(rowDataBlock.Arg2.Replace("fid00", ""));
                                    keyDataBlock = ruleStepDatablocks[numIndex - 1] as UserDefinedRuleExecution;
                                }
                            }

                            // Passes whenever the field exists in the record, even if its value is
                            // empty, because only an absent field gives null.
                            if (rowDataBlock.CheckType == "ifPresent")
                            {
                                rowDataBlock.StepResult = rowDataBlock.IsPresentRule(targetDataBlock.stepResultRecord, ToHex(targetDataBlock.FieldId));
                            }
                            else if (rowDataBlock.CheckType == "equals")
                            {
                                if (rowDataBlock.Arg2 != null && (rowDataBlock.Arg2.StartsWith("fid00")))
                                {
                                    if (targetDataBlock.FidArray != null)
                                    {
                                        // IsFieldEqualsValueMultiFid returns true when no fid
                                        // matched, so the negation makes this pass when at least
                                        // one fid equals the key block's value.
                                        rowDataBlock.StepResult = !rowDataBlock.IsFieldEqualsValueMultiFid(targetDataBlock.stepResultRecord, targetDataBlock.fidArray, keyDataBlock.stepResultStr);
                                        // For this table, any fid that holds a value other than
                                        // the key value fails the step. Empty fids leave null
                                        // entries in the array and are ignored.
                                        if (rowDataBlock.table.Equals("ip-network-region"))
                                        {
                                            foreach (string resultValue in rowDataBlock.stepResultStrArray)
                                            {
                                                if (resultValue == Convert.ToString(false))
                                                {
                                                    rowDataBlock.stepResult = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else
                                        rowDataBlock.StepResult = rowDataBlock.IsFieldEqualsValue(targetDataBlock.stepResultRecord, ToHex(targetDataBlock.FieldId), keyDataBlock.stepResultStr);
                                }
                                else
                                {
                                    //Check if any out of multiple fids EQUALS the arg2
                                    if (targetDataBlock.FidArray != null)
                                    {
                                        // Here the raw result is kept. The step passes only when
                                        // no fid equals Arg2. On failure stepResultStr lists the
                                        // matching 0-based fid positions, for example "0,2", in
                                        // the warning.
                                        if (rowDataBlock.table.Equals("cos-group"))
                                        {
                                            rowDataBlock.StepResult = rowDataBlock.IsFieldEqualsValueMultiFid(targetDataBlock.stepResultRecord, targetDataBlock.fidArray, rowDataBlock.Arg2);
                                            if (rowDataBlock.StepResult == false)
                                            {
                                                Logger.Instance().LogEvent(CARTSeverity.Warning, ruleName, stepName, rowDataBlock.fieldName + " Disabled in Record Number " + recountInd.ToString() + " for COS Numbers: " + rowDataBlock.stepResultStr);
                                            }
                                            // Runs for each cos-group record while FirstFailure
                                            // holds, whether or not the step failed. The changed
                                            // text then clears FirstFailure at the end of that
                                            // record, and the COS Group key stops record numbers
                                            // from being appended.
                                            if (FirstFailure)
                                                resultStr = "Check the COS Excel Sheet for details ";
                                        }
                                        else if (rowDataBlock.table.Equals("cor"))
                                        {
                                            rowDataBlock.StepResult = rowDataBlock.IsFieldEqualsValueMultiFid(targetDataBlock.stepResultRecord, targetDataBlock.fidArray, rowDataBlock.Arg2);
                                            if (rowDataBlock.StepResult == false)
                                            {
                                                // The name comes from this block's own
                                                // stepResultRecord, the one last set on it, read
                                                // with the rule's key fid.
                                                string corName = GetFieldValue(rowDataBlock.stepResultRecord, ToHex(keyFieldId));
                                                Logger.Instance().LogEvent(CARTSeverity.Warning, ruleName, stepName, "COR-COR Calling Restrictions: In " + rowDataBlock.fieldName + " " + corName + " for CORs : " + rowDataBlock.stepResultStr);
                                            }
                                        }
                                        else if (rowDataBlock.fieldName.Equals("IGAR"))
                                        {
                                            // Negated like the key-block case, so this passes when
                                            // any fid equals Arg2.
                                            rowDataBlock.StepResult = !rowDataBlock.IsFieldEqualsValueMultiFid(targetDataBlock.stepResultRecord, targetDataBlock.fidArray, rowDataBlock.Arg2);
                                        }
                                        else if (rowDataBlock.table.Equals("dialplan analysis"))
                                        {
                                            // innerIndex walks the target's fid positions.
                                            // innerCount packs the matches to the front. Example:
                                            // with 4 fids matching at positions 1 and 3, entries 0
                                            // and 1 get the previous block's entries 1 and 3, and
                                            // the rest stay null.
                                            int innerIndex = 0, innerCount = 0;
                                            rowDataBlock.stepResultStrArray = new string[targetDataBlock.fidArray.Length];
                                            foreach (string fid in targetDataBlock.fidArray)
                                            {
                                                rowDataBlock.StepResult = rowDataBlock.IsFieldEqualsValue(targetDataBlock.stepResultRecord, ToHex(fid), rowDataBlock.Arg2);

                                                if (rowDataBlock.StepResult == true)
                                                {
                                                    // Copies by fid position from the block just before
                                                    // this one. That block must exist and its array must
                                                    // be at least as long as the fid list.
                                                    rowDataBlock.stepResultStrArray[innerCount] = (ruleStepDatablocks[index - 1] as UserDefinedRuleExecution).stepResultStrArray[innerIndex];
                                                    innerCount++;
                                                }
                                                innerIndex++;
                                            }

                                            // The loop leaves StepResult holding only the last
                                            // fid's comparison, so any match is turned into a pass
                                            // here.
                                            if (innerCount > 0)
                                            {
                                                rowDataBlock.StepResult = true;
                                            }
                                            else if (keyField == "Dialplan Analysis")
                                            {
                                                // With the Dialplan Analysis key, a record with no
                                                // match is flagged rather than failed. The result
                                                // section then neither logs nor lists it.
                                                NoEntryFound = true;
                                                Logger.Instance().LogEvent(CARTSeverity.Info, ruleName, stepName, "Record Number " + recountInd.ToString() + ": No " + rowDataBlock.Arg2 + " entry found.");
                                            }
                                        }
                                        else
                                        {
                                            // Every fid gets "True" or "False". A missing fid also
                                            // compares as false, so the step passes only when
                                            // every fid equals Arg2.
                                            int ind = 0;
                                            rowDataBlock.stepResult = true;
                                            rowDataBlock.stepResultStrArray = new string[targetDataBlock.fidArray.Length];
                                            foreach (string fid in targetDataBlock.fidArray)
                                            {
                                                rowDataBlock.stepResultStrArray[ind] = Convert.ToString(rowDataBlock.IsFieldEqualsValue(targetDataBlock.stepResultRecord, ToHex(fid), rowDataBlock.Arg2));
                                                if (rowDataBlock.stepResultStrArray[ind] == Convert.ToString(false))
                                                    rowDataBlock.stepResult = false;
                                                ind++;
                                            }

                                            // For ip-network-region the all-fids result above is
                                            // replaced by one of two any-match rules.
                                            if (rowDataBlock.table.Equals("ip-network-region"))
                                            {

                                                // With the "NoLimit" value only the fid positions
                                                // listed in the first block's stepResultStr count.
                                                // For example "1,3" passes if entry 1 or entry 3 is
                                                // "True". Each listed item must parse as an int
                                                // inside the array.
                                                if (rowDataBlock.arg2 == "NoLimit")
                                                {
                                                    rowDataBlock.StepResult = false;
                                                    if ((ruleStepDatablocks[0] as UserDefinedRuleExecution).stepResultStr != null && (ruleStepDatablocks[0] as UserDefinedRuleExecution).stepResultStr != "")
                                                    {
                                                        foreach (string index1 in (ruleStepDatablocks[0] as UserDefinedRuleExecution).stepResultStr.Split(','))
                                                        {
                                                            if (rowDataBlock.stepResultStrArray[int.Parse(index1)] == Convert.ToString(true))
                                                                rowDataBlock.StepResult = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // For any other value, one equal fid anywhere is
                                                    // enough to pass.
                                                    rowDataBlock.StepResult = false;
                                                    foreach (string resultValue in rowDataBlock.stepResultStrArray)
                                                    {
                                                        if (resultValue == Convert.ToString(true))
                                                            rowDataBlock.StepResult = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (rowDataBlock.table.Equals("trunk-group") && RuleName.Equals("Route-Pattern"))
                                    {
                                        #region Route-Pattern
                                        // Pairs the records matched by the previous step with the
                                        // positions selected in the first block. Example:
                                        // first-block entries [null,"x",null,"y"] with two matched
                                        // records put their results at positions 1 and 3. The step
                                        // passes if any of them equals Arg2. There must be at
                                        // least as many selected positions as records.
                                        rowDataBlock.stepResult = false;
                                        UserDefinedRuleExecution previousStepResult = ruleStepDatablocks[index - 1] as UserDefinedRuleExecution;
                                        UserDefinedRuleExecution startStepResult = ruleStepDatablocks[0] as UserDefinedRuleExecution;

                                        if (previousStepResult.stepResultRecords != null)
                                        {
                                            int innerCount = 0;
                                            // Sized by the first block's fid count, so result
                                            // positions line up with that block's fids.
                                            rowDataBlock.stepResultStrArray = new string[startStepResult.fidArray.Length];

                                            foreach (PVN.TableRecord resultRecord in previousStepResult.stepResultRecords)
                                            {
                                                while (startStepResult.stepResultStrArray[innerCount] == null || startStepResult.stepResultStrArray[innerCount] == "") innerCount++;//record was not selected

                                                // Every matched record is read with the target's
                                                // single FieldId, not with a fid list.
                                                rowDataBlock.stepResultStrArray[innerCount] = Convert.ToString(rowDataBlock.IsFieldEqualsValue(resultRecord, ToHex(targetDataBlock.FieldId), rowDataBlock.Arg2));
                                                if (rowDataBlock.stepResultStrArray[innerCount] == "True")
                                                    rowDataBlock.stepResult = true;
                                                innerCount++;
                                            }//for
                                        }//if
                                        #endregion
                                    }
                                    else
                                    { rowDataBlock.StepResult = rowDataBlock.IsFieldEqualsValue(targetDataBlock.stepResultRecord, ToHex(targetDataBlock.FieldId), rowDataBlock.Arg2); }
                                }
                            }
                            else if (rowDataBlock.CheckType == "isLessThan")
                            {
                                // Arg2 can name a key block whose single string must parse as an
                                // int. Otherwise Arg2 itself is parsed. A non-numeric value throws
                                // and ends the run.
                                if (rowDataBlock.arg2.Contains("fid00"))
                                {
                                    // The comparison includes the limit: a field value of 5 passes
                                    // against 5. An empty or missing field fails.
                                    rowDataBlock.StepResult = rowDataBlock.IsFieldLessThan(targetDataBlock.stepResultRecord, ToHex(targetDataBlock.FieldId), int.Parse(keyDataBlock.stepResultStr));
                                }
                                else
                                { rowDataBlock.StepResult = rowDataBlock.IsFieldLessThan(targetDataBlock.stepResultRecord, ToHex(targetDataBlock.FieldId), int.Parse(rowDataBlock.arg2)); }
                            }
                            else if (rowDataBlock.CheckType == "isGreaterThan")
                            {
                                // With a key block there are three cases: a list of records
                                // against a list of key values, a single key value, or no usable
                                // key, which fails.
                                if (rowDataBlock.arg2.Contains("fid00"))
                                {
                                    if (targetDataBlock.stepResultRecords != null && keyDataBlock.stepResultStrArray != null)
                                    {
                                        // This is the list-against-list case. The target must hold
                                        // matched records, and the key array must have at least
                                        // one entry that is not "".
                                        if (targetDataBlock.stepResultRecords.Count > 0 && ArrayHasValue(keyDataBlock.stepResultStrArray))                                                            //for BCA, FRL
                                        {
                                            rowDataBlock.stepResult = true;
                                            rowDataBlock.stepResultStrArray = new string[targetDataBlock.stepResultRecords.Count];
                                            // This step depends on step 6 (index 5) holding a
                                            // "True"/"False" string for every matched record.
                                            // A null entry counts as false. Every other entry read
                                            // must parse as bool, otherwise the exception handler
                                            // ends the rule.
                                            UserDefinedRuleExecution secondRDB = ruleStepDatablocks[5] as UserDefinedRuleExecution;
                                            // If step 6's entry count differs from the number of
                                            // matched records, the counts no longer line up and the
                                            // step fails without comparing anything.
                                            if (secondRDB.stepResultStrArray.Length != targetDataBlock.stepResultRecords.Count)
                                                rowDataBlock.stepResult = false;
                                            else
                                            {
                                                // Walks the key array apart from index2, skipping
                                                // null and empty entries, so each matched record is
                                                // paired with the next key value that is present.
                                                int index1 = 0;
                                                for (int index2 = 0; index2 < targetDataBlock.stepResultRecords.Count; index2++)
                                                {
                                                    string val = null; ;
                                                    bool stepResult = secondRDB.stepResultStrArray[index2] != null && bool.Parse(secondRDB.stepResultStrArray[index2]);

                                                    while (index1 < keyDataBlock.stepResultStrArray.Length && (keyDataBlock.stepResultStrArray[index1] == null || keyDataBlock.stepResultStrArray[index1] == "")) index1++;//Record was not selected
                                                    // Example: key entries ["", "3", "", "5"] with two
                                                    // records compare record 0 against 3 and record 1
                                                    // against 5.
                                                    if (index1 < keyDataBlock.stepResultStrArray.Length && keyDataBlock.stepResultStrArray[index1] != null && keyDataBlock.stepResultStrArray[index1] != "")
                                                        val = keyDataBlock.stepResultStrArray[index1];
                                                    index1++;

                                                    if (val != null && val != "")
                                                    {
                                                        // When step 6's entry is not true, no comparison is
                                                        // made and the entry stays null. The null does not
                                                        // equal "False" below, so that record is passed
                                                        // over.
                                                        if (stepResult == true)//for BCA, else continue
                                                            rowDataBlock.stepResultStrArray[index2] = Convert.ToString(rowDataBlock.IsFieldGreaterThan(targetDataBlock.stepResultRecords[index2], ToHex(targetDataBlock.FieldId), int.Parse(val)));

                                                        // The first record that is not greater fails the
                                                        // step and stops the walk.
                                                        if (rowDataBlock.stepResultStrArray[index2] == Convert.ToString(false))
                                                        {
                                                            rowDataBlock.stepResult = false;//for FRL
                                                            break;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Running out of key values before the records end
                                                        // also fails the step.
                                                        rowDataBlock.stepResult = false;//for FRL
                                                        break;
                                                    }

                                                }
                                            }
                                        }
                                        else
                                            rowDataBlock.stepResult = false;
                                    }
                                    else if (keyDataBlock.StepResultStr != null && keyDataBlock.stepResultStr != "")
                                        rowDataBlock.StepResult = rowDataBlock.IsFieldGreaterThan(targetDataBlock.stepResultRecord, ToHex(targetDataBlock.FieldId), int.Parse(keyDataBlock.stepResultStr));
                                    else
                                        rowDataBlock.StepResult = false;
                                }
                                else
                                { rowDataBlock.StepResult = rowDataBlock.IsFieldGreaterThan(targetDataBlock.stepResultRecord, ToHex(targetDataBlock.FieldId), int.Parse(rowDataBlock.arg2)); }
                            }
                            else if (rowDataBlock.CheckType == "hasValue")
                            {
                                // Checks whether fields hold a value. With a fid list, a pass
                                // needs only one non-empty fid, except on route-pattern, where
                                // every selected fid must be filled.
                                if (targetDataBlock.fidArray != null)
                                {
                                    // Positions the previous block marked "True" must each have a
                                    // non-empty fid at the same position in the target. The first
                                    // empty one fails and stops the walk.
                                    if (rowDataBlock.table.Equals("route-pattern") && index > 0)
                                    {
                                        int innerCount = 0;
                                        foreach (string stepResult in (ruleStepDatablocks[index - 1] as UserDefinedRuleExecution).stepResultStrArray)
                                        {
                                            if (stepResult == "True")
                                            {
                                                rowDataBlock.StepResult = !rowDataBlock.IsFieldEmpty(targetDataBlock.stepResultRecord, ToHex(targetDataBlock.fidArray[innerCount]));
                                                if (rowDataBlock.stepResult == false)
                                                    break;
                                            }
                                            innerCount++;
                                        }
                                    }
                                    else
                                    {
                                        // For other tables, any non-empty fid passes.
                                        // skipRecordsInd is set by an earlier "contains" step and
                                        // shifts the start. Example: skipRecordsInd 2 starts at
                                        // fid[1]. The loop stops at the end of the array.
                                        string fid = null;
                                        for (int innerCount = 0; innerCount + Math.Max(skipRecordsInd - 1, 0) < targetDataBlock.fidArray.Length; innerCount++)
                                        {
                                            if (skipRecordsInd != 0) fid = targetDataBlock.fidArray[innerCount + skipRecordsInd - 1];
                                            else fid = targetDataBlock.fidArray[innerCount];


                                            // skipRecordsInd is reset at the start of each record, so
                                            // the offset from one record does not carry over.
                                            rowDataBlock.StepResult = !rowDataBlock.IsFieldEmpty(targetDataBlock.stepResultRecord, ToHex(fid));
                                            // The first filled fid ends the search with a pass. If
                                            // every fid is empty, the last one read leaves the
                                            // result false.
                                            if (rowDataBlock.StepResult == true)
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Single-field form: passes when the target record's field
                                    // exists and is not "".
                                    rowDataBlock.StepResult = !rowDataBlock.IsFieldEmpty(targetDataBlock.stepResultRecord, ToHex(targetDataBlock.FieldId));
                                }
                            }
                            else if (rowDataBlock.CheckType == "isEmpty")
                            {
                                // The opposite of hasValue. Here every checked fid must be empty
                                // to pass.
                                if (targetDataBlock.fidArray != null)
                                {
                                    // Only the positions filled in the previous block's array are
                                    // checked. Each gets "True" or "False" for emptiness, and any
                                    // "False" fails the step.
                                    if (rowDataBlock.table.Equals("route-pattern"))
                                    {
                                        int innerCount = 0;
                                        rowDataBlock.stepResult = true;

                                        UserDefinedRuleExecution previousStepResult = ruleStepDatablocks[index - 1] as UserDefinedRuleExecution;

                                        // Sized from the previous block, whose array must not be
                                        // longer than the target's fid list.
                                        rowDataBlock.stepResultStrArray = new string[previousStepResult.stepResultStrArray.Length];
                                        foreach (string stepResult in previousStepResult.stepResultStrArray)
                                        {
                                            if (stepResult != null && stepResult != "")
                                                rowDataBlock.stepResultStrArray[innerCount] = Convert.ToString(rowDataBlock.IsFieldEmpty(targetDataBlock.stepResultRecord, ToHex(targetDataBlock.fidArray[innerCount])));

                                            innerCount++;
                                        }

                                        // Unchecked positions stay null and never equal "False",
                                        // so only fids that were checked can fail the step.
                                        foreach (string resultValue in rowDataBlock.stepResultStrArray)
                                        {
                                            if (resultValue == Convert.ToString(false))
                                            {
                                                rowDataBlock.stepResult = false;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Stops at the first filled fid. Entries after it stay
                                        // null, and StepResult keeps the false from that fid.
                                        int ind = 0;
                                        rowDataBlock.stepResultStrArray = new string[targetDataBlock.fidArray.Length];
                                        foreach (string fid in targetDataBlock.fidArray)
                                        {
                                            rowDataBlock.StepResult = rowDataBlock.IsFieldEmpty(targetDataBlock.stepResultRecord, ToHex(fid));
                                            rowDataBlock.stepResultStrArray[ind] = Convert.ToString(rowDataBlock.stepResult);

                                            if (rowDataBlock.StepResult == false)
                                                break;
                                            ind++;
                                        }
                                    }
                                }
                                else
                                {
                                    // Single-field form: passes when the field is absent or "".
                                    rowDataBlock.StepResult = rowDataBlock.IsFieldEmpty(targetDataBlock.stepResultRecord, ToHex(targetDataBlock.FieldId));
                                }
                            }
                            else if (rowDataBlock.CheckType == "getValue")
                            {
                                if (targetDataBlock.fidArray != null)
                                {
                                    // Reads the target's fids from several rows of the target's
                                    // form, chosen by the previous block. That block's
                                    // stepResultStr is a comma list of 0-based row positions, such
                                    // as "2,5", and its record list gives how many to take.
                                    if (rowDataBlock.table.Equals("circuit-packs"))
                                    {
                                        UserDefinedRuleExecution keyStepResult = ruleStepDatablocks[index - 1] as UserDefinedRuleExecution;
                                        rowDataBlock.stepResultStrArray = null;
                                        if (keyStepResult.stepResultRecords != null && keyStepResult.stepResultRecords.Count != 0)
                                        {
                                            // One flat array of fid count times record count. With
                                            // 3 fids and 2 records there are 6 entries, and record
                                            // 1's fid 2 lands at 2 + 3 × 1 = 5.
                                            rowDataBlock.stepResultStrArray = new string[targetDataBlock.fidArray.Length * keyStepResult.stepResultRecords.Count];
                                            string[] keyIndex = keyStepResult.stepResultStr.Split(',');
                                            for (int innerCount = 0; innerCount < keyStepResult.stepResultRecords.Count; innerCount++)
                                            {
                                                // Changes the target's stepResultRecord. Later steps
                                                // that read the target see the last row chosen here.
                                                targetDataBlock.stepResultRecord = targetDataBlock.stepTableRecords[Int32.Parse(keyIndex[innerCount])];
                                                for (int ind = 0; ind < targetDataBlock.fidArray.Length; ind++)
                                                {
                                                    // A missing field gives null here.
                                                    rowDataBlock.stepResultStrArray[ind + targetDataBlock.fidArray.Length * innerCount] = GetFieldValue(targetDataBlock.stepResultRecord, ToHex(targetDataBlock.fidArray[ind]));
                                                }
                                            }
                                            rowDataBlock.stepResult = false;

                                            // Any entry that is not "" passes, and that includes
                                            // the null of a missing field.
                                            foreach (string resultValue in rowDataBlock.stepResultStrArray)
                                            {
                                                if (resultValue != "")
                                                {
                                                    rowDataBlock.StepResult = true;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                            rowDataBlock.stepResult = false;
                                    }
                                    else
                                    {
                                        // Other tables read every fid of the target record into an
                                        // array aligned with the fid list.
                                        rowDataBlock.stepResultStrArray = new string[targetDataBlock.fidArray.Length];
                                        for (int innerInd = 0; innerInd < targetDataBlock.fidArray.Length; innerInd++)
                                        {
                                            rowDataBlock.stepResultStrArray[innerInd] = GetFieldValue(targetDataBlock.stepResultRecord, ToHex(targetDataBlock.fidArray[innerInd]));
                                        }
                                        // The single string is cleared so later blocks that use
                                        // this one as a key take the array branches.
                                        rowDataBlock.StepResultStr = null;
                                        if (rowDataBlock.stepResultStrArray != null && ArrayHasValue(rowDataBlock.stepResultStrArray))
                                            rowDataBlock.StepResult = true;
                                        else
                                            rowDataBlock.StepResult = false;
                                    }
                                }
                                else if (targetDataBlock.stepResultRecords != null)
                                {
                                    // A target carrying matched records yields one value per
                                    // record, read with its single FieldId.
                                    if (targetDataBlock.stepResultRecords.Count > 0)
                                    {
                                        rowDataBlock.stepResultStrArray = new string[targetDataBlock.stepResultRecords.Count];
                                        for (int innerInd = 0; innerInd < targetDataBlock.stepResultRecords.Count; innerInd++)
                                        {
                                            rowDataBlock.stepResultStrArray[innerInd] = GetFieldValue(targetDataBlock.stepResultRecords[innerInd], ToHex(targetDataBlock.fieldId));
                                        }
                                        rowDataBlock.StepResultStr = null;
                                        // Only the first record's value decides the pass. Values
                                        // ["", "7"] fail even though the second is filled.
                                        if (rowDataBlock.stepResultStrArray != null && rowDataBlock.stepResultStrArray[0] != "")
                                            rowDataBlock.StepResult = true;
                                        else
                                            rowDataBlock.StepResult = false;

                                    }
                                    else
                                        rowDataBlock.stepResult = false;
                                }
                                else
                                {
                                    // Single-record form: the field's value is kept in
                                    // StepResultStr for later key reads, and the step passes when
                                    // that value is not empty.
                                    rowDataBlock.StepResultStr = GetFieldValue(targetDataBlock.stepResultRecord, ToHex(targetDataBlock.FieldId));
                                    if (rowDataBlock.stepResultStr != null && rowDataBlock.stepResultStr != "")
                                        rowDataBlock.StepResult = true;
                                    else
                                        rowDataBlock.StepResult = false;
                                }
                            }
                            else if (rowDataBlock.CheckType == "contains")
                            {
                                // Checks whether the target's whole form has a row matching the
                                // key. With a fid list, each fid is tried in turn until one finds
                                // a row.
                                if (targetDataBlock.fidArray != null)
                                {
                                    for (int ind = 0; ind < targetDataBlock.fidArray.Length; ind++)
                                    {
                                        string fid = targetDataBlock.fidArray[ind];
                                        // Which IsTableContainField overload runs depends on what
                                        // the key block carries: an array, a single string, a
                                        // record list or only a record.
                                        if (keyDataBlock.fidArray != null)
                                        {
                                            if (keyField == "Dialplan Analysis")
                                            {
                                                rowDataBlock.StepResult = rowDataBlock.IsTableContainField(targetDataBlock.stepTableRecords, ToHex(fid), keyDataBlock.stepResultStrArray, recountInd.ToString());
                                            }
                                            else
                                            {
                                                rowDataBlock.StepResult = rowDataBlock.IsTableContainField(targetDataBlock.stepTableRecords, ToHex(fid), keyDataBlock.stepResultStrArray);
                                            }
                                        }
                                        else
                                            rowDataBlock.StepResult = rowDataBlock.IsTableContainField(targetDataBlock.stepTableRecords, ToHex(fid), keyDataBlock.stepResultRecord, ToHex(keyDataBlock.FieldId));

                                        // Records which fid matched, 1-based, so a later
                                        // "hasValue" step starts there. A match on fid[2] gives 3,
                                        // and hasValue then starts at fid[2].
                                        if (rowDataBlock.stepResult == true)
                                        {
                                            skipRecordsInd = ind + 1;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Single target fid. Here the key block's result shape chooses
                                    // the overload in the same way as above.
                                    if (keyDataBlock.fidArray != null)
                                    {
                                        if (keyField == "Dialplan Analysis")
                                        {
                                            rowDataBlock.StepResult = rowDataBlock.IsTableContainField(targetDataBlock.stepTableRecords, ToHex(targetDataBlock.FieldId), keyDataBlock.stepResultStrArray, recountInd.ToString());
                                        }
                                        else
                                        {
                                            rowDataBlock.StepResult = rowDataBlock.IsTableContainField(targetDataBlock.stepTableRecords, ToHex(targetDataBlock.FieldId), keyDataBlock.stepResultStrArray);
                                        }
                                    }
                                    else if (keyDataBlock.stepResultStr != null)
                                        rowDataBlock.StepResult = rowDataBlock.IsTableContainField(targetDataBlock.stepTableRecords, ToHex(targetDataBlock.FieldId), keyDataBlock.stepResultStr);
                                    else if (keyDataBlock.stepResultRecords != null)
                                    {
                                        // A key whose record list is empty fails without
                                        // searching. Otherwise its array holds the values to look
                                        // for.
                                        if (keyDataBlock.stepResultRecords.Count > 0)
                                            rowDataBlock.StepResult = rowDataBlock.IsTableContainField(targetDataBlock.stepTableRecords, ToHex(targetDataBlock.FieldId), keyDataBlock.stepResultStrArray);
                                        else
                                            rowDataBlock.stepResult = false;
                                    }
                                    else
                                        rowDataBlock.StepResult = rowDataBlock.IsTableContainField(targetDataBlock.stepTableRecords, ToHex(targetDataBlock.FieldId), keyDataBlock.stepResultRecord, ToHex(keyDataBlock.FieldId));
                                }
                            }
                            else if (rowDataBlock.CheckType == "delete")
                            {
                                // The cut text is stored on the target block, not on this one.
                                // DeleteString sets this block's StepResult. Both field ids come
                                // from the target's record.
                                targetDataBlock.StepResultStr = rowDataBlock.DeleteString(targetDataBlock.stepResultRecord, ToHex(targetDataBlock.FieldId), ToHex(keyDataBlock.FieldId));
                            }
                            else if (rowDataBlock.CheckType == "insert")
                            {
                                // Prefixes the value of the key block's field, read from the
                                // target's record, onto the target's current string and stores the
                                // result back on the target. This step always passes.
                                targetDataBlock.StepResultStr = rowDataBlock.InsertString(targetDataBlock.stepResultRecord, targetDataBlock.StepResultStr, ToHex(keyDataBlock.FieldId));
                            }
                            else if (rowDataBlock.CheckType == "like")
                            {
                                // Prefix matching in three forms: several fids over every row, one
                                // fid over every row, or one record with a '#' pattern. A key
                                // block supplies the pattern when Arg2 names one.
                                if (targetDataBlock.fidArray != null)
                                {
                                    if (rowDataBlock.Arg2.Contains("fid00"))
                                    {
                                        // The table decides which side must be the prefix, as
                                        // described at the called method.
                                        rowDataBlock.StepResult = rowDataBlock.IsFieldMatchPattern(targetDataBlock.stepTableRecords, targetDataBlock.fidArray, keyDataBlock.stepResultStr);
                                    }
                                    else
                                    {
                                        rowDataBlock.StepResult = rowDataBlock.IsFieldMatchPattern(targetDataBlock.stepTableRecords, targetDataBlock.fidArray, rowDataBlock.Arg2);
                                    }
                                }
                                else
                                {
                                    if (rowDataBlock.Arg2.Contains("fid00"))
                                    {
                                        rowDataBlock.StepResult = rowDataBlock.IsFieldMatchPattern(targetDataBlock.stepTableRecords, ToHex(targetDataBlock.FieldId), keyDataBlock.stepResultStr);
                                    }
                                    else
                                    {
                                        // Only this form reads '#' in the pattern. A pattern
                                        // without '#' never matches.
                                        rowDataBlock.StepResult = rowDataBlock.IsFieldMatchPattern(targetDataBlock.stepResultRecord, ToHex(targetDataBlock.FieldId), rowDataBlock.Arg2);
                                    }
                                }
                            }
                            else if (rowDataBlock.CheckType == "in")
                            {
                                // Checks whether values are found in a list, given either by Arg2
                                // or by the key block's string.
                                if (targetDataBlock.fidArray != null)
                                {
                                    // Walks the previous block's entries together with the
                                    // target's array by position. The walk stops at the first
                                    // blank entry, or where the block two back holds "", and fails
                                    // at the first target value not found in arg2. It needs at
                                    // least two blocks before this one.
                                    if (rowDataBlock.table.Equals("route-pattern"))
                                    {
                                        int innerCount = 0;
                                        UserDefinedRuleExecution previousRuleStep = ruleStepDatablocks[index - 2] as UserDefinedRuleExecution;
                                        foreach (string prevResultValue in (ruleStepDatablocks[index - 1] as UserDefinedRuleExecution).stepResultStrArray)
                                        {
                                            if (prevResultValue == null || prevResultValue == "" || previousRuleStep.stepResultStrArray[innerCount] == "")
                                                break;
                                            rowDataBlock.StepResult = rowDataBlock.IsValueIn(targetDataBlock.stepResultStrArray[innerCount], rowDataBlock.arg2);
                                            if (rowDataBlock.StepResult == false)
                                                break;
                                            innerCount++;
                                        }
                                    }
                                    else
                                    {
                                        // Passes at the first position the previous block filled
                                        // whose target value is in the list. With no previous
                                        // array it fails.
                                        int ind = 0;
                                        if ((ruleStepDatablocks[index - 1] as UserDefinedRuleExecution).stepResultStrArray != null)
                                        {
                                            foreach (string prevResultValue in (ruleStepDatablocks[index - 1] as UserDefinedRuleExecution).stepResultStrArray)
                                            {
                                                // Positions the previous block left null or empty
                                                // are skipped but still counted, so ind stays
                                                // aligned with the target array.
                                                if ((prevResultValue != null && prevResultValue != ""))
                                                {
                                                    rowDataBlock.StepResult = rowDataBlock.IsValueIn(targetDataBlock.stepResultStrArray[ind], rowDataBlock.arg2);
                                                    if (rowDataBlock.stepResult == true)
                                                        break;
                                                }
                                                ind++;
                                            }
                                        }
                                        else
                                            rowDataBlock.StepResult = false;
                                    }
                                }
                                else if (targetDataBlock.stepResultRecords != null)
                                {
                                    // Each matched record's field is tested on its own, and "True"
                                    // or "False" is stored by record position.
                                    if (targetDataBlock.stepResultRecords.Count > 0)
                                    {
                                        rowDataBlock.stepResultStrArray = new string[targetDataBlock.stepResultRecords.Count];
                                        for (int innerInd = 0; innerInd < targetDataBlock.stepResultRecords.Count; innerInd++)
                                        {
                                            string value = GetFieldValue(targetDataBlock.stepResultRecords[innerInd], ToHex(targetDataBlock.fieldId));
                                            rowDataBlock.stepResultStrArray[innerInd] = Convert.ToString(rowDataBlock.IsValueIn(value, rowDataBlock.arg2));
                                        }
                                        rowDataBlock.StepResultStr = null;
                                        if (rowDataBlock.stepResultStrArray != null && ArrayHasValue(rowDataBlock.stepResultStrArray))
                                        {
                                            // One record whose value is in the list is enough to
                                            // pass.
                                            foreach (string resultValue in rowDataBlock.stepResultStrArray)
                                            {
                                                if (resultValue == Convert.ToString(true))
                                                {
                                                    rowDataBlock.stepResult = true;
                                                    break;
                                                }
                                                else
                                                    rowDataBlock.StepResult = false;
                                            }
                                        }
                                        else
                                            rowDataBlock.StepResult = false;
                                    }
                                    else
                                        rowDataBlock.stepResult = false;
                                }
                                else if (targetDataBlock.stepResultStr == null && targetDataBlock.stepResultStrArray != null)
                                {
                                    // This branch handles a target with only an array result. Each
                                    // non-null value of the array is tested, and the first one
                                    // found in the list passes the step.
                                    rowDataBlock.stepResult = false;
                                    foreach (string resultValue in targetDataBlock.stepResultStrArray)
                                    {
                                        if (resultValue != null)
                                        {
                                            if (rowDataBlock.Arg2.Contains("fid00"))
                                                rowDataBlock.stepResult = rowDataBlock.IsValueIn(resultValue, keyDataBlock.stepResultStr);
                                            else
                                                rowDataBlock.stepResult = rowDataBlock.IsValueIn(resultValue, rowDataBlock.Arg2);
                                        }
                                        if (rowDataBlock.stepResult == true)
                                            break;
                                    }
                                }
                                else if (rowDataBlock.Arg2.Contains("fid00"))
                                    rowDataBlock.stepResult = rowDataBlock.IsValueIn(targetDataBlock.stepResultStr, keyDataBlock.stepResultStr);
                                else
                                    rowDataBlock.stepResult = rowDataBlock.IsValueIn(targetDataBlock.stepResultStr, rowDataBlock.Arg2);
                            }
                            else if (rowDataBlock.CheckType == "getValidIndex")
                            {
                                // Works on this block's own form and fids, not the target's, and
                                // leaves the 1-based positions of filled fids in this block's
                                // stepResultStr.
                                rowDataBlock.stepResult = rowDataBlock.GetValidIndex(rowDataBlock.stepTableRecords, rowDataBlock.fidArray);

                            }
                            else
                            {
                                // The run goes on with the next block. A later failed record
                                // overwrites this return code with CART_STEP_FAILED, and the
                                // appended text clears FirstFailure.
                                returnValue = CARTSuccess.CART_STEP_INVALID_CHECK_TYPE;
                                Logger.Instance().LogEvent(CARTSeverity.Warning, ruleName, stepName, "Step Failed: Invalid Check Type");
                                resultStr = resultStr + "Step Failed: Invalid Check Type";
                            }

                            // Blocks run strictly in list order, so a block reading a later block
                            // sees the value that block kept from the previous record.
                            index++;
                            #endregion
                        }
                        while (index < ruleStepDatablocks.Count);
                        //Resetting the Index Value
                        index = 0;

                        #region TestResults
                        // Uses every block's StepResult from this record, so a block that did not
                        // set it this time gives its old value.
                        bool validStepExecution = ValidateStepExecution(validationCondition, ruleStepDatablocks);
                        // Reports use the first block's stepResultRecord, which steps set when the
                        // first block is their target.
                        rowDataBlock = ruleStepDatablocks[0] as UserDefinedRuleExecution;
                        //Validating the Step Output for multiple condition

                        if (validStepExecution)
                        {
                            // A key id in "fid00" form means records are reported by number.
                            // Otherwise the key is a hex fid whose value in the record names it.
                            if (keyFieldId.Contains("fid00"))
                            {
                                // Dialplan Analysis successes are logged per dialed string inside
                                // checkForAllEntries instead of here.
                                if (keyField != "Dialplan Analysis")
                                    Logger.Instance().LogEvent(CARTSeverity.Info, ruleName, stepName, "Step Successful for: " + keyField + " Record Number " + recountInd.ToString());
                                if (FirstSuccess)
                                {
                                    if (keyField != "Dialplan Analysis")
                                        successStr = successStr + "For " + KeyField + "s Record Number " + recountInd.ToString();
                                }
                                else if (keyField != "Dialplan Analysis")
                                    successStr = successStr + ", " + recountInd.ToString();
                            }
                            else
                            {
                                // Reads the key value from the first block's found record. Every
                                // pass adds it, after a comma, to successStr, which is built but
                                // not shown in the summary below.
                                Logger.Instance().LogEvent(CARTSeverity.Info, ruleName, stepName, "Step Successful for: " + keyField + " = " + GetFieldValue(rowDataBlock.stepResultRecord, ToHex(keyFieldId)));
                                if (FirstSuccess)
                                    successStr = successStr + "For " + keyField + " = " + GetFieldValue(rowDataBlock.stepResultRecord, ToHex(keyFieldId));
                                else
                                    successStr = successStr + ", " + GetFieldValue(rowDataBlock.stepResultRecord, ToHex(keyFieldId));
                            }
                        }
                        else
                        {
                            // Set for every failed record, and only the Dialplan Analysis no-entry
                            // case below can turn it back.
                            returnValue = CARTSuccess.CART_STEP_FAILED;

                            if (keyFieldId.Contains("fid00"))
                            {
                                // Records flagged as having no dialplan entry skip the failure log
                                // and the failed list.
                                if (!NoEntryFound)
                                {
                                    Logger.Instance().LogEvent(severity, ruleName, stepName, "Step Failed for record: " + keyField + "- Record Number " + recountInd.ToString());
                                    if (failedRecords == null)
                                        failedRecords = "Record Number " + recountInd.ToString();
                                    else
                                        failedRecords = failedRecords + " , Record Number " + recountInd.ToString();

                                    if (FirstFailure)
                                    {
                                        // COS Group records do not add numbers, because the
                                        // cos-group branch has already put its own text in
                                        // resultStr.
                                        if (keyField != "COS Group")
                                            resultStr = resultStr + "For " + keyField + " Record Numbers " + recountInd.ToString();
                                    }
                                    else if (keyField != "COS Group")
                                        resultStr = resultStr + ", " + recountInd.ToString();
                                }
                                else if ((keyField == "Dialplan Analysis") && (failedRecords == null))
                                {
                                    // A no-entry record with nothing failed so far counts as
                                    // success, but only until a later record fails.
                                    returnValue = CARTSuccess.CART_SUCCESS;
                                }
                            }
                            else
                            {
                                // Added to the static failedRecords, so callers can read the list
                                // through FailedRecords after the run returns.
                                string failedValue = GetFieldValue(rowDataBlock.stepResultRecord, ToHex(keyFieldId));
                                if (failedRecords == null)
                                    failedRecords = failedValue;
                                else
                                    failedRecords = failedRecords + "," + failedValue;

                                Logger.Instance().LogEvent(severity, ruleName, stepName, "Step Failed for record: " + keyField + " = " + failedValue);

                                if (FirstFailure)
                                    resultStr = resultStr + "For " + keyField + " = " + failedValue;
                                else
                                    resultStr = resultStr + ", " + failedValue;
                            }
                        }
                        //Increment Record Count
                        recountInd++;

                        #endregion
                        //Resetting the markers
                        if (resultStr != "Failed Records : ") FirstFailure = false;
                        // Once a result string has grown beyond its prefix, later entries are
                        // joined with ", ".
                        if (successStr != "Passed Records : ") FirstSuccess = false;
                    }//foreach(TableRecords record in stepTableRecords)

                    // When checkForAllEntries flagged a missing dialed string, the summary shows
                    // the failedRecords list built there instead of resultStr.
                    if (failDialplan)
                    {
                        Logger.Instance().DisplaySummary("", "Failed Records : " + failedRecords);
                    }
                    else
                    {
                        Logger.Instance().DisplaySummary("", resultStr);
                    }
                }
                else
                {
                    returnValue = CARTSuccess.CART_STEP_FAILED_TO_EXECUTE;
                    Logger.Instance().LogEvent(CARTSeverity.Error, ruleName, stepName, "No records found to execute step! Either form " + rowDataBlock.table + " not available in config or no data in that form.");
                    Logger.Instance().DisplaySummary("", "Failed Step as no record found to execute step in form " + rowDataBlock.table + "!");
                }
            }
            catch (Exception e)
            {
                Logger.Instance().LogEvent(CARTSeverity.Error, ruleName, stepName, "An Exception has occurred. " + e.Message);
                Logger.Instance().DisplaySummary("", "An Exception has occurred. " + e.Message);
                returnValue = CARTSuccess.CART_STEP_EXCEPTION_OCCURED;
            }
            return returnValue;
        }


        #region Private Attributes
        /// <summary>
        /// Fields marked static are shared by every step and every rule. They are set once per rule
        /// when ExecuteUserDefinedRuleStep starts.
        /// </summary>
        private static bool stopExecution;  //Stop Execution of the Step as conditions not satisfied
        private static string stepName;
        private static string ruleName;
        private static string keyFieldId; //Key Field Id to be passed in with Combination of HEX
        private static string keyField; // Eg: Extension
        private string table;  //Table in which the FId's for a Step Exists
        private string fieldName;
        private string fieldId;
        private string fidName; // In case of  multiple FID's are to be padded , the FID name string needs to be stored to allow for concatenation
        private string[] fidArray; // In case of multiple FID's, array to store the fieldId array
        /// <summary>
        /// Reset to null at the start of each run. Joined with commas as records fail, or with the
        /// dialed-string text from checkForAllEntries.
        /// </summary>
        private static string failedRecords;  //Name of the Failed Record Or Key Field 
        /// <summary>
        /// The severity used when logging a failed record. It is copied from the first block's
        /// details each run.
        /// </summary>
        private static CARTSeverity severity;
        private string checkType;
        private string arg1; //FID or Value to Compare
        private string arg2; //Value to Compare
        //Step Result Attributes
        private bool stepResult;
        /// <summary>
        /// Holds either a single field value read by a check, or a comma list built by it: 0-based
        /// fid or row positions, 1-based fid positions from GetValidIndex, or matched values. Which
        /// one it holds depends on the check that last ran.
        /// </summary>
        private string stepResultStr;
        /// <summary>
        /// Entries line up with fid positions or record positions. They hold "True" or "False" from
        /// Convert.ToString, or field values, and null marks a position that was not checked.
        /// </summary>
        private string[] stepResultStrArray; //Array of Step Result Strings 
        /// <summary>
        /// Step numbers and the words and, or and not, all separated by single spaces, for example
        /// "1 and not 2".
        /// </summary>
        private static string validationCondition;
        /// <summary>
        /// Folder name under BaseConfig.PVProjectsPath for the current config. It is set from
        /// CMTables.GetConfig() each run.
        /// </summary>
        private static string config;
        /// <summary>
        /// The record a later step reads when this block is its target. Checks that find a matching
        /// row also set it.
        /// </summary>
        private PVN.TableRecord stepResultRecord;
        /// <summary>
        /// Records gathered by a contains check: every match on cabinet, or one match per value for
        /// array lookups.
        /// </summary>
        private TableRecords stepResultRecords;
        /// <summary>
        /// This block's loaded form. It is cached across records and may be the same object as the
        /// previous block's when both use one table.
        /// </summary>
        private TableRecords stepTableRecords;
        /// <summary>
        /// Static, so it survives between runs until the next run clears it.
        /// </summary>
        private static bool failDialplan = false;
        #endregion

        #region Private Methods
        /// <summary>
        /// Passes on presence alone. An existing field with an empty value still passes, and only
        /// an absent field gives null.
        /// </summary>
        private bool IsPresentRule(PVN.TableRecord record, int fieldId1)
        {
            bool result = false;
            if (GetFieldValue(record, fieldId1) != null)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// A substring test on the list text. "2" passes against "1,2,3", and "1" also passes
        /// against "10". A null or empty value fails, and a null list throws.
        /// </summary>
        private bool IsValueIn(string value, string valueList)
        {
            bool result = false;
            if (value != null && value != "")
            {
                if (valueList.Contains(value))
                    result = true;
            }
            else
                result = false;

            return result;
        }
        /// <summary>
        /// Looks for filled fids and appends their 1-based positions to this block's stepResultStr
        /// without clearing it first. With three fids where the first and third are filled, "1,3"
        /// is added and the result is true.
        /// </summary>
        private bool GetValidIndex(TableRecords records, string[] fids)
        {
            bool retVal = false;
            int ind = 0;
            foreach (PVN.TableRecord tableRecord in records)
            {
                while (ind < fids.Length)
                {

                    if (!IsFieldEmpty(tableRecord, ToHex(fids[ind])))
                    {
                        retVal = true;
                        if (stepResultStr == null)
                            stepResultStr = (ind + 1).ToString();
                        else
                            stepResultStr += "," + (ind + 1).ToString();

                    }//if
                    ind++;
                }//for
            }
            return retVal;
        }
        /// <summary>
        /// Leaves the field's value in stepResultStr as a side effect, and later steps read it as
        /// the key. An absent field gives false. Values are compared as exact strings.
        /// </summary>
        private bool IsFieldEqualsValue(PVN.TableRecord record, int fieldId1, string value)
        {
            bool result = false;
            stepResultStr = GetFieldValue(record, fieldId1);
            if (stepResultStr != null)
            {
                result = (value == stepResultStr);
            }
            return result;
        }

        /// <summary>
        /// Returns true when no fid equals value, so callers negate it for an any-match test. For
        /// fid values ["5","","5"] against "5": stepResultStr becomes "0,2", the array is
        /// ["True",null,"True"], and the result is false. Empty or missing fids leave null entries.
        /// </summary>
        private bool IsFieldEqualsValueMultiFid(PVN.TableRecord record, string[] fidArrayList, string value)
        {
            bool FinalResult = false;
            string result = null;
            int ind = 0;
            stepResultStr = null;
            stepResultStrArray = new string[fidArrayList.Length];

            foreach (string fid in fidArrayList)
            {
                result = GetFieldValue(record, ToHex(fid));
                if (result != null && result != "")
                {
                    if (value == result)
                    {
                        if (stepResultStr == null)
                            stepResultStr = ind.ToString();
                        else
                            stepResultStr = stepResultStr + "," + ind.ToString();
                        stepResultStrArray[ind] = Convert.ToString(true);
                    }
                    else
                        stepResultStrArray[ind] = Convert.ToString(false);
                }
                ind++;
            }
            if (stepResultStr == null)
                FinalResult = true;
            return FinalResult;
        }

        /// <summary>
        /// Passes when the parsed field is at most value, so 5 against 5 passes. An empty or
        /// missing field fails, and a non-numeric one throws.
        /// </summary>
        private bool IsFieldLessThan(PVN.TableRecord record, int fieldId1, int value)
        {
            bool result = false;
            stepResultStr = GetFieldValue(record, fieldId1);
            if (stepResultStr != null && stepResultStr != "")
            {
                result = Int32.Parse(stepResultStr) <= value;
            }
            return result;
        }

        /// <summary>
        /// FRL includes the bound and every other field does not. A value of 3 against 3 passes for
        /// FRL and fails otherwise. An empty field fails, and the value read stays in
        /// stepResultStr.
        /// </summary>
        private bool IsFieldGreaterThan(PVN.TableRecord record, int fieldId1, int value)
        {
            bool result = false;
            stepResultStr = GetFieldValue(record, fieldId1);
            if (stepResultStr != null && stepResultStr != "")
            {
                if (fieldName == "FRL")
                    result = Int32.Parse(stepResultStr) >= value;
                else
                    result = Int32.Parse(stepResultStr) > value;
            }
            return result;
        }

        /// <summary>
        /// An absent field and a present empty field both count as empty.
        /// </summary>
        private bool IsFieldEmpty(PVN.TableRecord record, int fieldId1)
        {
            bool result;

            string outputFieldValue = GetFieldValue(record, fieldId1);

            result = (outputFieldValue == null) || (outputFieldValue == "");

            return result;
        }

        /// <summary>
        /// Returns the first row whose fid1 value equals the key record's fid2 value, and keeps
        /// that value and row on this block. A miss leaves the earlier stepResultStr and
        /// stepResultRecord as they were.
        /// </summary>
        private bool IsTableContainField(TableRecords tableRecords, int fieldId1, PVN.TableRecord record, int fieldId2)
        {
            bool result = false;
            string fieldValue = null;

            //Concatenating 2 tables to get the Record fieldValue

            string fieldValue2 = GetFieldValue(record, fieldId2); //Key

            // If the key record lacks fid2, its null matches the first row that also lacks fid1.
            if (tableRecords != null)
            {
                foreach (PVN.TableRecord tableRecord in tableRecords)
                {
                    fieldValue = GetFieldValue(tableRecord, fieldId1);//Target Table

                    if (fieldValue == fieldValue2)
                    {
                        stepResultStr = fieldValue;
                        stepResultRecord = tableRecord;
                        result = true;
                        break;
                    }

                }
            }

            return result;
        }

        /// <summary>
        /// Collects the 0-based positions of matching rows in stepResultStr. For cabinet every
        /// match is also kept in stepResultRecords, so rows 2 and 5 give "2,5" and two records. Any
        /// other table stops at the first match, giving "2". The getValue step on circuit-packs
        /// reads these positions.
        /// </summary>
        private bool IsTableContainField(TableRecords tableRecords, int fieldId1, string value)
        {
            bool result = false;
            int index = 0;
            stepResultStr = null;
            stepResultRecords = null;
            if (tableRecords != null)
            {
                foreach (PVN.TableRecord tableRecord in tableRecords)
                {

                    if (GetFieldValue(tableRecord, fieldId1) == value)                  //Target Table
                    {
                        if (stepResultStr == null)
                            stepResultStr = index.ToString();
                        else
                            stepResultStr = stepResultStr + "," + index.ToString();

                        stepResultRecord = tableRecord;
                        result = true;

                        // Only cabinet gathers all matching rows, and the record list is created
                        // only when the first match is found.
                        if (this.table == "cabinet")
                        {
                            if (stepResultRecords == null)
                                stepResultRecords = new TableRecords();
                            stepResultRecords.Add(tableRecord); //record storing
                        }
                        else
                        {
                            break;
                        }

                    }
                    index++;
                }
            }
            return result;
        }

        /// <summary>
        /// For each wanted value in order, keeps the first matching row and joins the found values
        /// into stepResultStr. For example, ["a","b","c"] with rows for a and c gives "a,c". The
        /// result is true if anything was found.
        /// </summary>
        private bool IsTableContainField(TableRecords tableRecords, int fieldId1, string[] strResultArray)
        {
            bool result = false;
            stepResultStr = null;
            if (tableRecords != null)
            {
                // The record list is rebuilt on each call that has a form. A null form leaves the
                // previous list in place.
                stepResultRecords = new TableRecords();
                foreach (string resultValue in strResultArray)
                {
                    foreach (PVN.TableRecord tableRecord in tableRecords)
                    {

                        // A null wanted value matches a row that lacks the field, since both sides
                        // are then null.
                        if (GetFieldValue(tableRecord, fieldId1) == resultValue)
                        {
                            stepResultRecords.Add(tableRecord);
                            if (stepResultStr == null)
                            {
                                stepResultStr = resultValue;
                                break;
                            }
                            stepResultStr = stepResultStr + "," + resultValue;
                            break;
                        }

                    }
                }
            }
            if (stepResultStr != null)
            {
                result = true;
            }
            return result;
        }
        //Overloaded method for dialplan Analysis
        private bool IsTableContainField(TableRecords tableRecords, int fieldId1, string[] strResultArray, string recordCount)
        {
            // Unlike the other array overload, this one stops at the first null value and does not
            // fill stepResultRecords. For Dialplan Analysis with any match, each dialed string is
            // then checked on its own.
            bool result = false;
            stepResultStr = null;
            if (tableRecords != null)
            {
                foreach (string resultValue in strResultArray)
                {
                    if (resultValue == null)
                        break;
                    foreach (PVN.TableRecord tableRecord in tableRecords)
                    {
                        if (GetFieldValue(tableRecord, fieldId1) == resultValue)
                        {
                            if (stepResultStr == null)
                            {
                                stepResultStr = resultValue;
                                break;
                            }
                            stepResultStr = stepResultStr + "," + resultValue;
                            break;
                        }
                    }
                }
            }
            //For Dialplan Analysis Test Plan the entire array need to be iterated to verify if exempt for the particular string is present
            if (keyField == "Dialplan Analysis" && stepResultStr != null)
            { checkForAllEntries(strResultArray, recordCount); }
            // Passes when at least one dialed string was found, even if checkForAllEntries flagged
            // others as missing.
            if (stepResultStr != null)
            {
                result = true;
            }
            return result;
        }


        private void checkForAllEntries(string[] strResultArray, string recordCount)
        {
            // Checks every dialed string up to the first null against the found list. Each one is
            // logged as found or missing. Missing ones are joined and added to failedRecords, and
            // failDialplan is set. Example: strings ["11","22",null] with "11" found on record 4
            // give "Record Number 4 with Dialed String 22".
            string[] resultArr = stepResultStr.Split(',');
            string resultString = null;
            bool fail = true;
            for (int ind = 0; ind < strResultArray.Length; ind++)
            {
                fail = true;
                if (strResultArray[ind] == null)
                    break;
                foreach (string result in resultArr)
                {
                    if (result == strResultArray[ind])
                    {
                        fail = false;
                        Logger.Instance().LogEvent(CARTSeverity.Info, ruleName, stepName, "Step Successful for: Record Number " + recordCount + " with Dialed String " + result);
                        break;
                    }
                }
                if (fail)
                {
                    Logger.Instance().LogEvent(CARTSeverity.Warning, ruleName, stepName, "Step Failed for: Record Number " + recordCount + " with Dialed String " + strResultArray[ind]);

                    if (resultString == null)
                        resultString = "Record Number " + recordCount + " with Dialed String " + strResultArray[ind];
                    else
                        resultString = resultString + ", " + strResultArray[ind];

                }

            }
            // Runs only when something was missing, so a fully matched record leaves failDialplan
            // as it was.
            if (resultString != null)
            {
                failDialplan = true;
                if (failedRecords == null)
                    failedRecords = resultString;
                else
                    failedRecords = failedRecords + ", " + resultString;
            }
        }

        /// <summary>
        /// Returns the field1 text from the position given by the key field onward. "98765" with a
        /// key of "2" gives "765". An empty or missing field returns "" and fails the step. The
        /// local keyField hides the static field of the same name here.
        /// </summary>
        private string DeleteString(PVN.TableRecord record, int fieldId1, int fieldId2)
        {
            string currentString = "";
            string targetField = null;
            string keyField = null;
            targetField = GetFieldValue(record, fieldId1);
            keyField = GetFieldValue(record, fieldId2);
            if (targetField != null && targetField != "" && keyField != null && keyField != "")
            {
                // A key that is not a number, or is past the end of the text, throws and ends the
                // run.
                currentString = targetField.Substring(Int32.Parse(keyField), (targetField.Length - Int32.Parse(keyField)));

                StepResult = true;
            }
            else
                StepResult = false;
            return currentString;

        }

        /// <summary>
        /// Puts the record's fieldId2 value in front of field1. A prior value of "9" with "123"
        /// gives "9123". Without a prior value field1 is returned as it is, and the step always
        /// passes.
        /// </summary>
        private string InsertString(PVN.TableRecord record, string field1, int fieldId2)
        {
            string currentString = "";
            string prior = null;
            prior = GetFieldValue(record, fieldId2);
            if (prior != null && prior != "")
            {
                currentString = prior + field1;
            }
            else
            {
                currentString = field1;
            }
            StepResult = true;
            return currentString;
        }

        /// <summary>
        /// Stops at the first record and fid that match. On dialplan analysis the field value must
        /// be a prefix of the pattern: value "91" matches pattern "9123". On other tables the
        /// pattern must be a prefix of the value. stepResultStr keeps the last value read.
        /// </summary>
        private bool IsFieldMatchPattern(TableRecords records, string[] fieldIds, string pattern)
        {
            bool result = false;


            foreach (PVN.TableRecord record in records)
            {

                foreach (string fieldId1 in fieldIds)
                {
                    stepResultStr = GetFieldValue(record, ToHex(fieldId1));
                    if (stepResultStr != null && stepResultStr != "")
                    {
                        if (this.table.Equals("dialplan analysis"))
                            result = pattern.StartsWith(stepResultStr);
                        else
                            result = stepResultStr.StartsWith(pattern);

                        if (result)
                            break;
                    }

                }
                if (result)
                    break;
            }
            return result;
        }

        /// <summary>
        /// The field value must be a prefix of the pattern, on any row. Empty and missing fields
        /// are skipped.
        /// </summary>
        private bool IsFieldMatchPattern(TableRecords records, int fieldId, string pattern)
        {
            bool result = false;


            foreach (PVN.TableRecord record in records)
            {
                stepResultStr = GetFieldValue(record, fieldId);
                if (stepResultStr != null && stepResultStr != "")
                {
                    result = pattern.StartsWith(stepResultStr);
                    if (result)
                        break;
                }

            }
            return result;
        }

        /// <summary>
        /// '#' marks the free part of the pattern: "#45" needs the value to end in 45, "12#" to
        /// start with 12, and "12#45" both. Replace removes every '#'. In the middle form only the
        /// first two pieces of the split are used. After matching, every "p" is removed from
        /// stepResultStr, so "p123" becomes "123".
        /// </summary>
        private bool IsFieldMatchPattern(PVN.TableRecord record, int fieldId, string pattern)
        {
            bool result = false;
            stepResultStr = GetFieldValue(record, fieldId);
            if (stepResultStr != null && stepResultStr != "")
            {

                if (pattern.StartsWith("#"))
                {
                    pattern = pattern.Replace("#", "");
                    result = stepResultStr.EndsWith(pattern);
                }
                else if (pattern.EndsWith("#"))
                {
                    pattern = pattern.Replace("#", "");
                    result = stepResultStr.StartsWith(pattern);
                }
                else if (pattern.Contains("#"))
                {
                    string[] patternEndsWith = pattern.Split('#');
                    result = stepResultStr.StartsWith(patternEndsWith[0]) & stepResultStr.EndsWith(patternEndsWith[1]);
                }
                //Trimming the FAC for Agent-Login
                stepResultStr = stepResultStr.Replace("p", "");
            }
            return result;
        }



        private TableRecords OpenForm(string formName)
        {

            // The file is <config folder>/<formName>.tbl. A missing file returns null, and callers
            // treat null as "no records".
            string tablePath = Path.Combine(FullConfigPath, formName + PV_TABLE_EXT);
            //Check if the Table exists within the Config
            if (File.Exists(tablePath) == false)
                return null;
            //Load the Form
            TableRecords tableRecords = new TableRecords();
            // cor and ip-network-region rows are read through their own loading methods, and every
            // other form through Load.
            if (formName == "cor")
            {
                tableRecords.LoadValidCorRows(tablePath);
            }
            else if (formName == "ip-network-region")
            {
                tableRecords.LoadValidIpNetworkRegionRows(tablePath);
            }
            else
            {
                tableRecords.Load(tablePath);
            }
            // An empty form is also returned as null, so callers cannot tell it apart from a
            // missing file.
            if (tableRecords.Count == 0)
                return null;

            return tableRecords;
        }

        private static string GetFieldValue(PVN.TableRecord record, int fid)
        {
            // null marks an absent field. Checks rely on this to tell an absent field from one
            // that is present but empty.
            if (!record.Has(fid))
            {
                return null;
            }
            return record.Get(fid);
        }
        static int ToHex(string value)
        {
            // Fid strings are read as hexadecimal, so "1f" gives 31. Text that is not hex, such as
            // a "fid00" reference, throws a FormatException.
            return Int32.Parse(value, System.Globalization.NumberStyles.HexNumber);
        }
        private static bool ValidateStepExecution(string criteria, ArrayList ruleStepDatablocks)
        {
            // Tokens are split on single spaces. A step number stuck to a bracket, as in "(1",
            // does not parse and is left as it is.
            string[] criteriaArr = criteria.Split(' ');
            Int32 number;
            for (int ind = 0; ind < criteriaArr.Length; ind++)
            {
                if (Int32.TryParse(criteriaArr[ind], out number) == true)
                {
                    // Each number N becomes block N-1's pass or fail as "True" or "False". A
                    // number larger than the list throws, and the run's catch ends the run.
                    criteriaArr[ind] = (ruleStepDatablocks[number - 1] as UserDefinedRuleExecution).stepResult.ToString();
                }
            }

            criteria = String.Join(" ", criteriaArr);

            // Example: "1 and not 2" with step 1 passing and step 2 failing becomes "True AND NOT
            // False", which evaluates to true. The replacements act on substrings anywhere in the
            // text.
            return Evaluate(criteria.Replace("and", "AND").Replace("or", "OR").Replace("not", "NOT"));
        }
        private static bool Evaluate(string expression)
        {
            // Uses a DataTable computed column as an expression evaluator. Any parse or type error
            // is logged and returns false, so that record counts as failed.
            bool retVal = false;
            try
            {

                DataTable dt = new DataTable();
                //creates an expression type column and adds it to the data table
                DataColumn dtExpression = new DataColumn("Eval", typeof(bool), expression);
                dt.Columns.Add(dtExpression);
                // One row is added so the computed column has a cell to read.
                dt.Rows.Add(new object[] { 0 });
                //sets the column value to the evaluated expression
                retVal = (bool)dt.Rows[0]["Eval"];
            }
            catch (Exception)
            {
                Logger.Instance().LogEvent(CARTSeverity.Error, "Step Validation condition not defined properly. Please check for appropriate spaces between each token");
            }
            return retVal;
        }
        //Private method to check all values of string array if any value present
         private static bool ArrayHasValue(string[] stringArray)
        {
            // A null entry is not "", so it counts as a value. [null] returns true, [""] returns
            // false, and an empty array returns false.
            foreach (string str in stringArray) {
                if (str != "")
                {
                    return true;
                }
            }
            return false;
        }
        #endregion


    }


}
