/*
 * Runs the six class-of-restriction audit steps. RunStepForCOR picks one check by the exact step
 * name. Each check reads the shared static tables in CMTables.CMTableData, and most walk the
 * COR-used list and look up each entry in the COR form by its key. Per record, a check adds the
 * COR to the step's passed or failed list and writes a log line through RuleExecution.Instance. A
 * check returns NoActionRequired when a table it needs is null or empty, and FailedForAllRecords
 * when an exception is caught. The tables must be loaded before any step runs.
 */
using Galdevia.ProVision.CART.Data;
using System.Collections.Generic;
using System.Linq;
using static Galdevia.ProVision.CART.Data.CARTDataset;

namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// Contains static methods which in turn contain the steps to be executed for each line item in form COR.
    /// </summary>
    public static class CORRuleExecution
    {
        /// <summary>
        /// Number of steps in the form
        /// </summary>
        public const int STEP_COUNT = 6;

        /// <summary>
        /// Dispatches on an exact, case-sensitive match of ruleStep.StepName against six literal
        /// step texts, one per check below, which matches STEP_COUNT. If a step name differs by
        /// even one character, no check runs and the caller still gets Success.
        /// </summary>
        public static CARTSuccess RunStepForCOR(RuleStepDetails ruleStep)
        {
            // Success is the default, so an unrecognised step name reports success without logging
            // anything.
            CARTSuccess cartSuccess = CARTSuccess.Success;

            switch (ruleStep.StepName)
            {
                case "COR Called/Calling Party Restriction should be 'none'":
                    cartSuccess = RunCalledAndCallingPartyRestrictionCheck(ruleStep);
                    break;
                case "COR-COR calling restrictions should not be set, to enable calls between stations in different CORs":
                    cartSuccess = RunCallingRestrictionCheck(ruleStep);
                    break;
                case "'COR Description' should not be blank":
                    cartSuccess = RunCORDescCheck(ruleStep);
                    break;
                case "'COR/FRL check for Covered and Forwarded Calls' in system-parameters coverage-forwarding table should be enabled":
                    cartSuccess = RunFRLCheckForCoveredAndFwdCalls(ruleStep);
                    break;
                case "'Fully Restricted Service' should be disabled":
                    cartSuccess = RunFullyRestrictedServiceCheck(ruleStep);
                    break;
                case "'Mask CPN/Name for Internal Calls' should be disabled":
                    cartSuccess = RunMaskCpnInternalCallsCheck(ruleStep);
                    break;
            }

            return cartSuccess;
        }

        /// <summary>
        /// Checks the occurence of following step for records in form COR:
        /// 'COR/FRL check for Covered and Forwarded Calls' in system-parameters coverage-forwarding table should be enabled
        /// </summary>
        /// <param name="ruleStep"></param>
        /// <returns></returns>
        static CARTSuccess RunFRLCheckForCoveredAndFwdCalls(RuleStepDetails ruleStep)
        {
            // Inside the try block the method returns its result directly, so this variable is
            // only changed by the catch blocks.
            CARTSuccess cartSuccess = CARTSuccess.Success;
            try
            {
                // The system-parameters coverage-forwarding table must be present and hold at
                // least one row; otherwise the step is logged as an error and returns
                // NoActionRequired rather than a failure status.
                if (CMTables.CMTableData.CMSysParameterCoverageForwarding == null || CMTables.CMTableData.CMSysParameterCoverageForwarding.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName,
                        "No records found to execute step! Either form system-parameters coverage-forwarding not available in config or no data in that form.");

                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form system-parameters coverage-forwarding!");
                    return CARTSuccess.NoActionRequired;
                }

                // Only the first row is read. FirstOrDefault cannot return null here because the
                // row count was checked above.
                CARTDataset.CMSystemParametersCoverageForwardingRow parameter = CMTables.CMTableData.CMSysParameterCoverageForwarding.FirstOrDefault();
                // Only the exact lowercase "y" passes; "Y", "n" or an empty value all give
                // FailedForAllRecords. This check adds nothing to the passed or failed lists and
                // writes no per-record log line.
                return parameter.CORFRLCheckForCalls == "y" ?
                        CARTSuccess.Success : CARTSuccess.FailedForAllRecords;
            }
            catch (Common.CommonModel.TableInUseException tableInUseException)
            {
                // A TableInUseException is logged as Fatal, with its own message in both the
                // detail log and the summary log, and the whole step is marked failed.
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, tableInUseException.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, tableInUseException.Message);

                cartSuccess = CARTSuccess.FailedForAllRecords;
            }
            catch (System.Exception exception)
            {
                // Any other exception writes a generic line to the detail log, puts the
                // exception's message only in the summary, and fails the whole step.
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + exception.Message);

                cartSuccess = CARTSuccess.FailedForAllRecords;
            }

            // Reached only after one of the catch blocks has run, because the try block returns on
            // every path.
            return cartSuccess;
        }

        /// <summary>
        /// Checks the occurence of the following step in CM records in table list cor-used
        /// 'Mask CPN/Name for Internal Calls' should be disabled
        /// </summary>
        /// <param name="ruleStep"></param>
        /// <returns></returns>
        static CARTSuccess RunMaskCpnInternalCallsCheck(RuleStepDetails ruleStep)
        {
            // Stays Success unless at least one used COR fails; once set to FailedForSomeRecords
            // it is never reset by a later passing COR.
            CARTSuccess cartSuccess = CARTSuccess.Success;
            try
            {
                // The COR-used list is checked before the COR form. If either is null or empty,
                // the step returns NoActionRequired before any record is examined.
                if (CMTables.CMTableData.CMCORUsed == null || CMTables.CMTableData.CMCORUsed.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! List COR Used is empty.");

                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as list COR used is empty!");
                    return CARTSuccess.NoActionRequired;
                }

                if (CMTables.CMTableData.CMCOR == null || CMTables.CMTableData.CMCOR.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form COR not available in config or no data in that form.");

                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form COR!");
                    return CARTSuccess.NoActionRequired;
                }

                // Each COR in the used list is looked up by key in the COR form. Duplicate entries
                // in the used list are checked and added to the result lists once per entry,
                // because the lists are not deduplicated here.
                foreach (CARTDataset.CMCORUsedRow corUsedRecord in CMTables.CMTableData.CMCORUsed)
                {
                    CARTDataset.CMCORRow corRec = CMTables.CMTableData.CMCOR.FindByCOR(corUsedRecord.COR);
                    // A used COR with no matching row in the COR form is skipped: it is neither
                    // logged nor added to either list.
                    if (corRec != null)
                    {
                        //Step Success : Mask CPN/Name For Internal Calls = "n"

                        if (corRec.MaskCPNForInternalCalls == "n")
                        {
                            RuleExecution.Instance.DoLog(CARTSeverity.Success, ruleStep.TopicName, ruleStep.StepName,
                                                            string.Format("Step Successful for: {0} = {1}", ruleStep.KeyFieldValue, corUsedRecord.COR));
                            // Adds the COR value of the matched COR-form row, while the log lines
                            // above and below use the COR-used entry.
                            ruleStep.PassedRecordsList.Add(corRec.COR);
                        }
                        else
                        {
                            // Any value other than the exact lowercase "n" fails. For example,
                            // with CORs 1 and 2 where COR 1 has "y" and COR 2 has "n", COR 1 goes
                            // to the failed list, COR 2 to the passed list, and the method returns
                            // FailedForSomeRecords.
                            cartSuccess = CARTSuccess.FailedForSomeRecords;
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                                                        string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, corUsedRecord.COR));
                            ruleStep.FailedRecordsList.Add(corRec.COR);
                        }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException tableInUseException)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, tableInUseException.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, tableInUseException.Message);

                cartSuccess = CARTSuccess.FailedForAllRecords;
            }
            catch (System.Exception exception)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + exception.Message);

                cartSuccess = CARTSuccess.FailedForAllRecords;
            }

            return cartSuccess;
        }

        /// <summary>
        /// Checks the occurence of the following step in CM records in table list cor-used
        ///'Fully Restricted Service' should be disabled
        /// </summary>
        /// <param name="ruleStep"></param>
        /// <returns></returns>
        static CARTSuccess RunFullyRestrictedServiceCheck(RuleStepDetails ruleStep)
        {
            // Same flow as the masking check: Success unless a found COR fails, NoActionRequired
            // on a missing or empty table, FailedForAllRecords on any caught exception.
            CARTSuccess cartSuccess = CARTSuccess.Success;
            try
            {
                if (CMTables.CMTableData.CMCORUsed == null || CMTables.CMTableData.CMCORUsed.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! List COR Used is empty.");

                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as list COR used is empty!");
                    return CARTSuccess.NoActionRequired;
                }

                if (CMTables.CMTableData.CMCOR == null || CMTables.CMTableData.CMCOR.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form COR not available in config or no data in that form.");

                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form COR!");
                    return CARTSuccess.NoActionRequired;
                }

                // Walks the COR-used list in table order and resolves each entry to its COR-form
                // row by key.
                foreach (CARTDataset.CMCORUsedRow corUsedRecord in CMTables.CMTableData.CMCORUsed)
                {
                    CARTDataset.CMCORRow corRec = CMTables.CMTableData.CMCOR.FindByCOR(corUsedRecord.COR);
                    // Used CORs that are not in the COR form are silently skipped, so they count
                    // neither as passed nor as failed.
                    if (corRec != null)
                    {
                        //Step Success : Fully Restricted Service = "n"  
                        if (corRec.FullyRestrictedService == "n")
                        {
                            RuleExecution.Instance.DoLog(CARTSeverity.Success, ruleStep.TopicName, ruleStep.StepName,
                                                            string.Format("Step Successful for: {0} = {1}", ruleStep.KeyFieldValue, corUsedRecord.COR));
                            // Passed and failed entries are recorded by the COR-used value.
                            ruleStep.PassedRecordsList.Add(corUsedRecord.COR);
                        }
                        else
                        {
                            // Only the exact value "n" passes; anything else, including an empty
                            // field or "N", marks this COR as failed.
                            cartSuccess = CARTSuccess.FailedForSomeRecords;
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                                                        string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, corUsedRecord.COR));
                            ruleStep.FailedRecordsList.Add(corUsedRecord.COR);
                        }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException tableInUseException)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, tableInUseException.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, tableInUseException.Message);

                cartSuccess = CARTSuccess.FailedForAllRecords;
            }
            catch (System.Exception exception)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + exception.Message);

                cartSuccess = CARTSuccess.FailedForAllRecords;
            }

            return cartSuccess;
        }

        /// <summary>
        /// Checks the occurence of the following step in form COR: 
        /// 'COR Description' should not be blank
        /// </summary>
        /// <param name="ruleStep"></param>
        /// <returns></returns>
        static CARTSuccess RunCORDescCheck(RuleStepDetails ruleStep)
        {
            // The result becomes FailedForSomeRecords if any used COR has no description or has no
            // COR-form row at all.
            CARTSuccess cartSuccess = CARTSuccess.Success;
            try
            {
                if (CMTables.CMTableData.CMCORUsed == null || CMTables.CMTableData.CMCORUsed.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! List COR Used is empty.");

                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as list COR used is empty!");
                    return CARTSuccess.NoActionRequired;
                }

                if (CMTables.CMTableData.CMCOR == null || CMTables.CMTableData.CMCOR.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form COR not available in config or no data in that form.");

                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form COR!");
                    return CARTSuccess.NoActionRequired;
                }

                // Every entry of the COR-used list ends in exactly one of the two lists, because a
                // failed lookup is handled below rather than skipped.
                foreach (CARTDataset.CMCORUsedRow corUsedRecord in CMTables.CMTableData.CMCORUsed)
                {
                    CARTDataset.CMCORRow corRec = CMTables.CMTableData.CMCOR.FindByCOR(corUsedRecord.COR);
                    // A found COR passes when Description is neither null nor empty. A description
                    // made only of spaces still counts as filled in.
                    if (corRec != null)
                    {
                        //Step Success : 'COR Description' not blank
                        if (!string.IsNullOrEmpty(corRec.Description))
                        {
                            RuleExecution.Instance.DoLog(CARTSeverity.Success, ruleStep.TopicName, ruleStep.StepName,
                                                            string.Format("Step Successful for: {0} = {1}", ruleStep.KeyFieldValue, corUsedRecord.COR));
                            ruleStep.PassedRecordsList.Add(corUsedRecord.COR);
                        }
                        else
                        {
                            cartSuccess = CARTSuccess.FailedForSomeRecords;
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                                                        string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, corUsedRecord.COR));
                            ruleStep.FailedRecordsList.Add(corUsedRecord.COR);
                        }
                    }
                    else
                    {
                        // Unlike the other COR checks, a used COR missing from the COR form is
                        // treated as a failure, logged at the step's severity, and added to the
                        // failed list.
                        cartSuccess = CARTSuccess.FailedForSomeRecords;
                        RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                                                        string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, corUsedRecord.COR));
                        ruleStep.FailedRecordsList.Add(corUsedRecord.COR);

                    }

                }

            }
            catch (Common.CommonModel.TableInUseException tableInUseException)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, tableInUseException.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, tableInUseException.Message);

                cartSuccess = CARTSuccess.FailedForAllRecords;
            }
            catch (System.Exception exception)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + exception.Message);

                cartSuccess = CARTSuccess.FailedForAllRecords;
            }

            return cartSuccess;
        }

        /// <summary>
        /// Checks the occurence of the following step in form COR: 
        /// COR-COR calling restrictions should not be set, to enable calls between stations in different CORs
        /// </summary>
        /// <param name="ruleStep"></param>
        /// <returns></returns>
        static CARTSuccess RunCallingRestrictionCheck(RuleStepDetails ruleStep)
        {
            // A COR fails this check if it denies calling to any other COR in the
            // calling-permission table; otherwise it passes.
            CARTSuccess cartSuccess = CARTSuccess.Success;

            try
            {
                if (CMTables.CMTableData.CMCORUsed == null || CMTables.CMTableData.CMCORUsed.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! List COR Used is empty.");

                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as list COR used is empty!");
                    return CARTSuccess.NoActionRequired;
                }

                if (CMTables.CMTableData.CMCOR == null || CMTables.CMTableData.CMCOR.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form COR not available in config or no data in that form.");

                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form COR!");
                    return CARTSuccess.NoActionRequired;
                }

                foreach (CARTDataset.CMCORUsedRow corUsedRecord in CMTables.CMTableData.CMCORUsed)
                {
                    // The COR must exist in the COR form; used CORs with no form row are skipped
                    // without a log line.
                    CARTDataset.CMCORRow corRecord = CMTables.CMTableData.CMCOR.FindByCOR(corUsedRecord.COR);
                    if (corRecord != null)
                    {
                        // Selects every calling-permission row whose COR equals the current one,
                        // with each row naming one target COR in CORId. If there are no rows for
                        // this COR, nothing is collected and the COR passes.
                        IEnumerable<CARTDataset.CMCORCallingPermissionRow> query = CMTables.CMTableData.CMCORCallingPermission.Where(rec => rec.COR == corRecord.COR);
                        List<int> callingPermissions = new List<int>();
                        // The -1 start value never reaches the list, because int.TryParse always
                        // assigns its out value. A CORId that does not parse is set to 0 and
                        // recorded as target COR 0.
                        int corNum = -1;
                        foreach (CARTDataset.CMCORCallingPermissionRow corPermission in query)
                        {
                            //Calling to this COR is restricted when COR Calling Permission = "n"
                            if (corPermission.CallingPermission == "n")
                            {
                                int.TryParse(corPermission.CORId, out corNum);
                                // Several permission rows with the same target number are
                                // collapsed into one entry, so each restricted target is listed
                                // once.
                                if (!callingPermissions.Contains(corNum))
                                {
                                    callingPermissions.Add(corNum);
                                }

                            }
                        }

                        // A single restricted target is enough to fail this COR and to turn the
                        // method's result into FailedForSomeRecords.
                        if (callingPermissions.Count != 0)
                        {
                            cartSuccess = CARTSuccess.FailedForSomeRecords;
                            // Sorting is numeric, so targets 12, 3 and 7 are listed as 3, 7, 12,
                            // not in text order.
                            callingPermissions.Sort();
                            string permissions = string.Empty;
                            // Builds a comma-separated list with no trailing comma. For [3, 7, 12]
                            // the text grows from "3" to "3,7" to "3,7,12".
                            foreach (int i in callingPermissions)
                            {
                                if (string.IsNullOrEmpty(permissions))
                                {
                                    permissions = i.ToString();
                                }
                                else
                                {
                                    permissions = permissions + "," + i.ToString();
                                }
                            }

                            // Logs the restricted targets first, for example "COR-COR Calling
                            // Restrictions: In COR Number 5 for CORs : 3,7,12", and then the
                            // standard failed-record line.
                            RuleExecution.Instance.DoLog(
                                              ruleStep.StepSeverity,
                                              ruleStep.TopicName,
                                              ruleStep.StepName, "COR-COR Calling Restrictions: " +

                                                        string.Format("In COR Number {0} ", corRecord.COR) +
                                                        string.Format("for CORs : {0}", permissions));
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity,
                                                  ruleStep.TopicName,
                                                  ruleStep.StepName,
                                                  string.Format("Step Failed for record: {0} = {1}",
                                                  ruleStep.KeyFieldValue, corRecord.COR));
                            // The COR is added to the failed list once, however many targets it
                            // restricts.
                            ruleStep.FailedRecordsList.Add(corRecord.COR);

                        }
                        else
                        {
                            RuleExecution.Instance.DoLog(CARTSeverity.Success,
                                                                ruleStep.TopicName,
                                                                ruleStep.StepName,
                                                                string.Format("Step Successful for record: {0} = {1}",
                                                                ruleStep.KeyFieldValue, corRecord.COR));

                            // Reached only when no permission row for this COR had the value "n".
                            ruleStep.PassedRecordsList.Add(corRecord.COR);
                        }

                    }
                }
            }
            catch (Common.CommonModel.TableInUseException tableInUseException)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, tableInUseException.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, tableInUseException.Message);

                cartSuccess = CARTSuccess.FailedForAllRecords;
            }
            catch (System.Exception exception)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + exception.Message);

                cartSuccess = CARTSuccess.FailedForAllRecords;
            }

            return cartSuccess;
        }

        /// <summary>
        /// Checks the occurence of following step for records in form COR:
        /// Called/Calling Party Restriction should be 'none'
        /// </summary>
        /// <param name="ruleStep"></param>
        /// <returns></returns>
        static CARTSuccess RunCalledAndCallingPartyRestrictionCheck(RuleStepDetails ruleStep)
        {
            // Success unless some found COR has a restriction other than "none" on either the
            // called-party or the calling-party field.
            CARTSuccess cartSuccess = CARTSuccess.Success;
            try
            {
                if (CMTables.CMTableData.CMCORUsed == null || CMTables.CMTableData.CMCORUsed.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! List COR Used is empty.");

                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as list COR used is empty!");
                    return CARTSuccess.NoActionRequired;
                }

                if (CMTables.CMTableData.CMCOR == null || CMTables.CMTableData.CMCOR.Rows.Count == 0)
                {
                    RuleExecution.Instance.DoLog(CARTSeverity.Error, ruleStep.TopicName, ruleStep.StepName, "No records found to execute step! Either form COR not available in config or no data in that form.");

                    RuleExecution.Instance.DoSummaryLog(string.Empty, "Step failed as no record was found in the form COR!");
                    return CARTSuccess.NoActionRequired;
                }

                // Same lookup pattern as the other COR checks: each used COR is resolved by key,
                // and missing ones are skipped.
                foreach (CARTDataset.CMCORUsedRow corUsedRecord in CMTables.CMTableData.CMCORUsed)
                {
                    CARTDataset.CMCORRow corRec = CMTables.CMTableData.CMCOR.FindByCOR(corUsedRecord.COR);
                    // Both fields must equal "none" exactly and in lowercase; if either holds any
                    // other value, including blank, the COR fails.
                    if (corRec != null)
                    {
                        //Step Success : Both Restriction to 'none'
                        if (corRec.CalledPartyRestriction == "none" && corRec.CallingPartyRestrictions == "none")
                        {
                            RuleExecution.Instance.DoLog(CARTSeverity.Success, ruleStep.TopicName, ruleStep.StepName,
                                                            string.Format("Step Successful for: {0} = {1}", ruleStep.KeyFieldValue, corUsedRecord.COR));
                            ruleStep.PassedRecordsList.Add(corUsedRecord.COR);
                        }
                        else
                        {
                            // One failing COR turns the whole result into FailedForSomeRecords;
                            // the remaining CORs are still checked and logged.
                            cartSuccess = CARTSuccess.FailedForSomeRecords;
                            RuleExecution.Instance.DoLog(ruleStep.StepSeverity, ruleStep.TopicName, ruleStep.StepName,
                                                        string.Format("Step Failed for: {0} = {1}", ruleStep.KeyFieldValue, corUsedRecord.COR));
                            ruleStep.FailedRecordsList.Add(corUsedRecord.COR);
                        }
                    }
                }
            }
            catch (Common.CommonModel.TableInUseException tableInUseException)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, tableInUseException.Message);
                RuleExecution.Instance.DoSummaryLog(string.Empty, tableInUseException.Message);

                cartSuccess = CARTSuccess.FailedForAllRecords;
            }
            catch (System.Exception exception)
            {
                RuleExecution.Instance.DoLog(CARTSeverity.Fatal, ruleStep.TopicName, ruleStep.StepName, "An Exception has occurred. Step failed for all records.");
                RuleExecution.Instance.DoSummaryLog(string.Empty, "An Exception has occurred. " + exception.Message);

                cartSuccess = CARTSuccess.FailedForAllRecords;
            }

            return cartSuccess;
        }
    }
}
