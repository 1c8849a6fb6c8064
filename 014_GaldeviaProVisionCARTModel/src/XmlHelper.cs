/*
 * Loads two rule documents, a predefined one and a user-defined one, and answers queries over
 * their rules/rule/steps/step structure. A rule is matched by its name attribute, passed in as the
 * topic, and a step is matched by its own name attribute. LoadXMLData must run for a document
 * before any query on it, or the query reads a null document. Topic and step names go into two
 * shared static lists that callers read through Topics and Steps, so each refill replaces what the
 * previous call left. For predefined rules, which steps and topics are offered depends on the
 * isSLC attribute ("yes" or "no"), LicenseHelper.IsCARTSLCLicensed and the Config run flags.
 */
namespace Galdevia.ProVision.CART.Model
{
    using System.Collections;
    using System.Linq;
    using System.Xml.Linq;
    using Galdevia.ProVision.CART.Data;

    public static class XmlHelper
    {
        /// <summary>
        /// Predefined rules document, set by LoadXMLData for any path that does not name the
        /// user-defined file; every query except the user-defined ones reads it.
        /// </summary>
        private static XDocument xmlCARTPreDefinedRules;
        /// <summary>
        /// User-defined rules document, read only by ReadUserDefinedRuleSteps, GetUDRStepsCount and
        /// GetUserDefinedRuleStepDetails.
        /// </summary>
        private static XDocument xmlCARTUserDefinedRules;
        /// <summary>
        /// Shared topic names filled by ReadAllTopics; Topics hands out this same instance, so a
        /// caller holding it sees later clears and refills.
        /// </summary>
        private static ArrayList topicList = new ArrayList();
        /// <summary>
        /// Shared step names. ReadStepsForTopic and ReadUserDefinedRuleSteps refill it, and
        /// TopicHasOnlySLCSteps and TopicHasOnlyCARTSteps empty it as a side effect, so Steps read
        /// after either check is empty.
        /// </summary>
        private static ArrayList stepList = new ArrayList();

        /// <summary>
        /// Gets the Topics.
        /// </summary>
        public static ArrayList Topics
        {
            get { return topicList; }
        }

        /// <summary>
        /// Gets the Steps.
        /// </summary>
        public static ArrayList Steps
        {
            get { return stepList; }
        }

        /// <summary>
        /// Chooses the target by a case-sensitive substring test: a path containing
        /// "userDefinedRules.xml" replaces the user-defined document, and any other path replaces
        /// the predefined one. A null or empty path does nothing. If XDocument.Load throws, no
        /// assignment happens and the previously loaded document stays.
        /// </summary>
        public static void LoadXMLData(string xmlConfigPath)
        {
            if (!string.IsNullOrEmpty(xmlConfigPath))
            {
                if (xmlConfigPath.Contains("userDefinedRules.xml"))
                {
                    xmlCARTUserDefinedRules = XDocument.Load(xmlConfigPath);
                }
                else
                {
                    xmlCARTPreDefinedRules = XDocument.Load(xmlConfigPath);
                }
            }
        }

        /// <summary>
        /// Rebuilds Steps, in document order, with the names of the steps of every predefined rule
        /// named topic that pass the license and run-flag filter; steps from rules that share a
        /// name are all added.
        /// </summary>
        public static void ReadStepsForTopic(string topic)
        {
            stepList.Clear();
            var stepListt = from elements in xmlCARTPreDefinedRules.Elements("rules").Elements("rule")
                            where (string)elements.Attribute("name") == topic
                            from cc in elements.Elements("steps").Elements("step")
                            select new { stepName = cc.Attribute("name"), isSLC = cc.Attribute("isSLC") };
            foreach (var list in stepListt)
            {
                if (list != null)
                {
                    // Unlicensed, only "no" steps pass, whatever the run flags. Licensed, "no"
                    // steps need Run CART checked and "yes" steps need Run SLC checked, so with
                    // both flags unchecked nothing is added. The value is lowercased first, so
                    // "YES" counts as "yes". A step without an isSLC attribute makes Value throw.
                    if ((LicenseHelper.IsCARTSLCLicensed == false && list.isSLC.Value.ToLower() == "no")
                        || (LicenseHelper.IsCARTSLCLicensed && list.isSLC.Value.ToLower() == "no" && Config.IsRunCARTChecked)
                        || (LicenseHelper.IsCARTSLCLicensed && list.isSLC.Value.ToLower() == "yes" && Config.IsRunSLCChecked))
                    {
                        stepList.Add(list.stepName.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds Steps from the user-defined document with the names of all steps of rules named
        /// stopic, without any license or isSLC filtering.
        /// </summary>
        public static void ReadUserDefinedRuleSteps(string stopic)
        {
            stepList.Clear();
            var stepListt = from elements in xmlCARTUserDefinedRules.Elements("rules").Elements("rule")
                            where (string)elements.Attribute("name") == stopic
                            from cc in elements.Elements("steps").Elements("step")
                            select new { stepName = cc.Attribute("name") };
            foreach (var list in stepListt)
            {
                // With a null stopic the query matches rules that lack a name attribute; this test
                // keeps their steps out, so Steps stays empty.
                if (stopic != null)
                {
                    stepList.Add(list.stepName.Value);
                }
            }
        }

        /// <summary>
        /// Counts step elements under every user-defined rule named topic; rules with the same name
        /// add up, and an unknown topic gives 0.
        /// </summary>
        public static int GetUDRStepsCount(string topic)
        {
            return
            (from elements in xmlCARTUserDefinedRules.Elements("rules").Elements("rule")
                            where (string)elements.Attribute("name") == topic
                            from cc in elements.Elements("steps").Elements("step")
                            select new { }).Count();
        }

        /// <summary>
        /// Rebuilds Topics with the name of each predefined rule that passes the filter below;
        /// rules without a name attribute are skipped.
        /// </summary>
        public static void ReadAllTopics()
        {
            var mTopics = from elements in xmlCARTPreDefinedRules.Elements("rules").Elements("rule")
                          select elements.Attribute("name");
            topicList.Clear();
            foreach (var list in mTopics)
            {
                if (list != null)
                {
                    // Because && binds tighter than ||, only the first two clauses test the
                    // license, and the last three apply whether licensed or not. For example,
                    // unlicensed with Run SLC checked, a rule whose steps are all "yes" fails the
                    // first clause but passes on only-SLC plus Run SLC. A rule with no steps
                    // counts as both only-SLC and only-CART, so it is listed whenever either run
                    // flag is checked. Each check reruns a query and clears Steps.
                    if ((LicenseHelper.IsCARTSLCLicensed == false && TopicHasOnlySLCSteps(list.Value) == false) ||
                        (LicenseHelper.IsCARTSLCLicensed && (TopicHasOnlySLCSteps(list.Value) == false && Config.IsRunCARTChecked == true) ||
                        (TopicHasOnlyCARTSteps(list.Value) && Config.IsRunCARTChecked == true) || (TopicHasOnlySLCSteps(list.Value) && Config.IsRunSLCChecked == true) || ((TopicHasOnlyCARTSteps(list.Value) == false) && (Config.IsRunSLCChecked == true))))
                    {
                        topicList.Add(list.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true unless some step of the named predefined rules has isSLC "no" in any case,
        /// and it stops at the first such step. An unknown topic or a rule with no steps also
        /// yields true.
        /// </summary>
        public static bool TopicHasOnlySLCSteps(string topic)
        {
            bool topicHasOnlySLCSteps = true;
            stepList.Clear();
            var stepListt = from elements in xmlCARTPreDefinedRules.Elements("rules").Elements("rule")
                            where (string)elements.Attribute("name") == topic
                            from cc in elements.Elements("steps").Elements("step")
                            select new { isSLC = cc.Attribute("isSLC") };
            foreach (var list in stepListt)
            {
                if (list != null)
                {
                    if (list.isSLC.Value.ToLower() == "no")
                    {
                        topicHasOnlySLCSteps = false;
                        break;
                    }
                }
            }
            return topicHasOnlySLCSteps;
        }

        /// <summary>
        /// The mirror of TopicHasOnlySLCSteps: it returns false at the first step whose isSLC is
        /// "yes", and true otherwise, including for an unknown or stepless topic.
        /// </summary>
        public static bool TopicHasOnlyCARTSteps(string topic)
        {
            bool topicHasOnlyCARTSteps = true;
            stepList.Clear();
            var stepListt = from elements in xmlCARTPreDefinedRules.Elements("rules").Elements("rule")
                            where (string)elements.Attribute("name") == topic
                            from cc in elements.Elements("steps").Elements("step")
                            select new { isSLC = cc.Attribute("isSLC") };
            foreach (var list in stepListt)
            {
                if (list != null)
                {
                    if (list.isSLC.Value.ToLower() == "yes")
                    {
                        topicHasOnlyCARTSteps = false;
                        break;
                    }
                }
            }
            return topicHasOnlyCARTSteps;
        }

        /// <summary>
        /// Reads the stepDescription child of the named step within the named rule. If several
        /// steps match, the last one that has that child wins. With no match the result is null,
        /// whereas the one-argument overload returns an empty string.
        /// </summary>
        public static string GetDescriptionForStep(string topic, string step)
        {
            string description = null;
            var stepDescription = from elements in xmlCARTPreDefinedRules.Elements("rules").Elements("rule")
                                  where (string)elements.Attribute("name") == topic
                                  from cc in elements.Elements("steps").Elements("step")
                                  where (string)cc.Attribute("name") == step
                                  select cc.Element("stepDescription");
            foreach (var returnData in stepDescription)
            {
                if (returnData != null)
                {
                    description = returnData.Value;
                }
            }
            return description;
        }

        /// <summary>
        /// Searches every named predefined rule and returns the description child of the first step
        /// with this name in document order. A step name used in two rules yields the first rule's
        /// text. No matching step, or a match without a description element, gives an empty string.
        /// </summary>
        public static string GetDescriptionForStep(string selectedStep)
        {
            var description = string.Empty;
            var firstOrDefault = (from elements in xmlCARTPreDefinedRules.Elements("rules").Elements("rule")
                where (string) elements.Attribute("name") != null
                from cc in elements.Elements("steps").Elements("step")
                select new
                {
                    elements,
                    cc
                }
                into a
                where (string) a.cc.Attribute("name") == selectedStep
                select a.cc.Element("description")).FirstOrDefault();
            if (firstOrDefault != null)
            {
                description = firstOrDefault.Value.ToString();
            }
            return description;
        }

        /// <summary>
        /// Builds one RuleStepDataBlock for each child-bearing dataBlock of every step with this
        /// name in any named predefined rule, so blocks from same-named steps in different rules
        /// are merged in document order. Each block needs table, fieldName and fid children, or
        /// Value throws. With no match the result is an empty list.
        /// </summary>
        public static System.Collections.Generic.List<RuleStepDataBlock> GetStepDataBlockInfo(string selectedStep)
        {
            var dataBlockInfo = from elements in xmlCARTPreDefinedRules.Elements("rules").Elements("rule")
                                where (string)elements.Attribute("name") != null
                                from cc in elements.Elements("steps").Elements("step")
                                from dd in cc.Elements("dataBlock")
                                where (string)cc.Attribute("name") == selectedStep
                                where dd.HasElements
                                select new { table = dd.Element("table"), fieldName = dd.Element("fieldName"), fid = dd.Element("fid") };
            System.Collections.Generic.List<RuleStepDataBlock> blockList = new System.Collections.Generic.List<RuleStepDataBlock>();
            foreach (var returnData in dataBlockInfo)
            {
                RuleStepDataBlock block = new RuleStepDataBlock();
                block.TableName = returnData.table.Value.ToString();
                block.FieldName = returnData.fieldName.Value.ToString();
                block.FidValue = returnData.fid.Value.ToString();
                blockList.Add(block);
            }
            return blockList;
        }

        /// <summary>
        /// Folds every child-bearing dataBlock of one step into a single RuleStepDetails. The
        /// step-level fields are reassigned on each block, so the last row's values remain. With no
        /// such block the loop never runs, and the returned object keeps whatever its constructor
        /// set.
        /// </summary>
        public static RuleStepDetails GetRuleStepDetails(string topicName, string selectedStep)
        {
            var ruleStepDetails = from elements in xmlCARTPreDefinedRules.Elements("rules").Elements("rule")
                                  from cc in elements.Elements("steps").Elements("step")
                                  from dd in cc.Elements("dataBlock")
                                  where (string)elements.Attribute("name") == topicName
                                  where (string)cc.Attribute("name") == selectedStep
                                  where dd.HasElements
                                  select new
                                  {
                                      // Each row pairs step-level values with one block's values.
                                      // Because keyField and fid are dereferenced here, a matching
                                      // step without keyField, or a block without fid, throws as
                                      // soon as the loop enumerates the query.
                                      severity = cc.Attribute("ruleType"),
                                      isSLC = cc.Attribute("isSLC"),
                                      description = cc.Element("description"),
                                      recommendation = cc.Element("recommendation"),
                                      keyField = cc.Element("keyField"),
                                      keyFieldId = cc.Element("keyField").Attribute("fid"),
                                      criteria = cc.Element("validationCondition"),
                                      tableName = dd.Element("table"),
                                      fieldName = dd.Element("fieldName"),
                                      fidName = dd.Element("fid").Attribute("id"),
                                      fidValue = dd.Element("fid"),
                                      check = dd.Element("check")
                                  };

            RuleStepDetails stepDetails = new RuleStepDetails();

            foreach (var returnData in ruleStepDetails)
            {
                RuleStepDataBlock stepDataBlock = new RuleStepDataBlock();

                stepDataBlock.TableName = returnData.tableName.Value;
                stepDataBlock.FieldName = returnData.fieldName.Value;
                stepDataBlock.FidID = returnData.fidName.Value;
                stepDataBlock.FidValue = returnData.fidValue.Value;

                if (returnData.check != null)
                {
                    // The check text is split on single spaces. For example, "a op b" gives
                    // ArgsFirst "a", CheckType "op" and ArgsSecond "b"; "a op" leaves ArgsSecond
                    // unset; a single token makes check[1] throw; four or more tokens set no
                    // ArgsSecond at all.
                    string[] check = returnData.check.Value.Split(' ');
                    stepDataBlock.ArgsFirst = check[0];
                    stepDataBlock.CheckType = check[1];
                    if (check.Length == 3)
                    {
                        stepDataBlock.ArgsSecond = check[2];
                    }
                }

                stepDetails.DataBlockList.Add(stepDataBlock);
                stepDetails.TopicName = topicName;
                stepDetails.StepName = selectedStep;
                // Any casing of "yes" gives true; every other value gives false.
                stepDetails.StepIsSLC = returnData.isSLC.Value.ToLower() == "yes" ? true : false;
                stepDetails.Description = returnData.description.Value;
                stepDetails.Recommendation = returnData.recommendation.Value;
                stepDetails.KeyFieldFid = returnData.keyFieldId.Value;
                stepDetails.KeyFieldValue = returnData.keyField.Value;
                stepDetails.ValidationCondition = returnData.criteria.Value;

                // ruleType is compared with case-sensitive Equals against the lowercased enum
                // names, so "error" maps to Error but "Error" falls through to Unknown.
                if (returnData.severity.Value.Equals(CARTSeverity.Critical.ToString().ToLower()))
                {
                    stepDetails.StepSeverity = CARTSeverity.Critical;
                }
                else if (returnData.severity.Value.Equals(CARTSeverity.Error.ToString().ToLower()))
                {
                    stepDetails.StepSeverity = CARTSeverity.Error;
                }
                else if (returnData.severity.Value.Equals(CARTSeverity.Warning.ToString().ToLower()))
                {
                    stepDetails.StepSeverity = CARTSeverity.Warning;
                }
                else if (returnData.severity.Value.Equals(CARTSeverity.Info.ToString().ToLower()))
                {
                    stepDetails.StepSeverity = CARTSeverity.Info;
                }
                else
                {
                    stepDetails.StepSeverity = CARTSeverity.Unknown;
                }
            }
            return stepDetails;
        }

        /// <summary>
        /// Returns one UserDefinedRuleStepDetails per child-bearing dataBlock of the named step in
        /// the user-defined rules named topicName, and each entry repeats the step-level fields. An
        /// empty ArrayList means no match. No isSLC value is read.
        /// </summary>
        public static ArrayList GetUserDefinedRuleStepDetails(string topicName, string selectedStep)
        {
            var ruleStepDetails = from elements in xmlCARTUserDefinedRules.Elements("rules").Elements("rule")
                                  from cc in elements.Elements("steps").Elements("step")
                                  from dd in cc.Elements("dataBlock")
                                  where (string)elements.Attribute("name") == topicName
                                  where (string)cc.Attribute("name") == selectedStep
                                  where dd.HasElements
                                  select new
                                  {
                                      severity = cc.Attribute("ruleType"),
                                      description = cc.Element("description"),
                                      recommendation = cc.Element("recommendation"),
                                      keyField = cc.Element("keyField"),
                                      keyFieldId = cc.Element("keyField").Attribute("fid"),
                                      criteria = cc.Element("validationCondition"),
                                      tableName = dd.Element("table"),
                                      fieldName = dd.Element("fieldName"),
                                      fidName = dd.Element("fid").Attribute("id"),
                                      fidValue = dd.Element("fid"),
                                      check = dd.Element("check")
                                  };
            ArrayList stepDetails = new ArrayList();

            foreach (var returnData in ruleStepDetails)
            {
                UserDefinedRuleStepDetails userDefinedRuleStepDetails = new UserDefinedRuleStepDetails();
                userDefinedRuleStepDetails.RuleName = topicName;
                userDefinedRuleStepDetails.StepName = selectedStep;
                userDefinedRuleStepDetails.Description = returnData.description.Value;
                userDefinedRuleStepDetails.Recommendation = returnData.recommendation.Value;
                userDefinedRuleStepDetails.Table = returnData.tableName.Value;
                userDefinedRuleStepDetails.FieldName = returnData.fieldName.Value;
                // A comma-separated fid fills FidArray and leaves FieldId unset, while a single
                // value fills only FieldId. For example, "12,15" gives {"12","15"}; the parts are
                // not trimmed, so "12, 15" keeps " 15".
                if (returnData.fidValue.Value.Contains(","))
                {
                    userDefinedRuleStepDetails.FidArray = returnData.fidValue.Value.Split(',');
                }
                else
                {
                    userDefinedRuleStepDetails.FieldId = returnData.fidValue.Value;
                }
                userDefinedRuleStepDetails.FidName = returnData.fidName.Value;
                userDefinedRuleStepDetails.KeyField = returnData.keyField.Value;
                userDefinedRuleStepDetails.KeyFieldId = returnData.keyFieldId.Value;
                userDefinedRuleStepDetails.ValidationCondition = returnData.criteria.Value;

                if (returnData.severity.Value.Equals(CARTSeverity.Critical.ToString().ToLower()))
                {
                    userDefinedRuleStepDetails.StepSeverity = CARTSeverity.Critical;
                }
                else if (returnData.severity.Value.Equals(CARTSeverity.Error.ToString().ToLower()))
                {
                    userDefinedRuleStepDetails.StepSeverity = CARTSeverity.Error;
                }
                else if (returnData.severity.Value.Equals(CARTSeverity.Warning.ToString().ToLower()))
                {
                    userDefinedRuleStepDetails.StepSeverity = CARTSeverity.Warning;
                }
                else if (returnData.severity.Value.Equals(CARTSeverity.Info.ToString().ToLower()))
                {
                    userDefinedRuleStepDetails.StepSeverity = CARTSeverity.Info;
                }
                else
                {
                    userDefinedRuleStepDetails.StepSeverity = CARTSeverity.Unknown;
                }

                // Same space-separated parsing as GetRuleStepDetails: three tokens set ArgFirst,
                // CheckType and ArgSecond; two tokens leave ArgSecond unset; one token throws.
                if (returnData.check != null)
                {
                    string[] checkType = returnData.check.Value.Split(' ');
                    userDefinedRuleStepDetails.ArgFirst = checkType[0];
                    userDefinedRuleStepDetails.CheckType = checkType[1];
                    if (checkType.Length == 3)
                    {
                        userDefinedRuleStepDetails.ArgSecond = checkType[2];
                    }
                }

                stepDetails.Add(userDefinedRuleStepDetails);
            }
            return stepDetails;
        }

        /// <summary>
        /// Check if New Step Name is already Exist in Cart Predefine list
        /// </summary>
        public static bool CheckIfStepAlreadyExistsInPreDefinedCARTXML(string checkRuleName, string checkStepName)
        {
            // Returns true if a step named checkStepName sits under any predefined rule named
            // checkRuleName. A null argument or an unknown rule gives false.
            if (checkRuleName != null && checkStepName != null)
            {
                var rules = from element in xmlCARTPreDefinedRules.Elements("rules").Elements("rule")
                            select element.Attribute("name");
                foreach (var rule in rules)
                {
                    if (rule.Value == checkRuleName)
                    {
                        var steps = from elements in xmlCARTPreDefinedRules.Elements("rules").Elements("rule")
                                    where (string)elements.Attribute("name") == checkRuleName
                                    from cc in elements.Elements("steps").Elements("step")
                                    select new { stepName = cc.Attribute("name"), ifRun = cc.Attribute("ifRun") };
                        foreach (var step in steps)
                        {
                            if (step.stepName.Value == checkStepName)
                            {
                                return true;
                            }
                        }
                        // The inner query already covered every rule with this name, so the outer
                        // loop ends after the first name match and does not repeat the search.
                        break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Get Pre Define Rules Count
        /// </summary>
        public static int GetPreDefinedRuleStepsCount(string topic)
        {
            int count = 0;
            try
            {
                // Counts by run flags alone, without consulting the license. With only Run SLC
                // checked it counts "yes" steps, with only Run CART checked it counts "no" steps,
                // with both checked it counts all steps, and with neither it stays 0. For example,
                // a rule with steps no, yes, yes gives 2, 1 and 3.
                if (Config.IsRunSLCChecked == true && Config.IsRunCARTChecked == false)
                {
                    count = (from elements in xmlCARTPreDefinedRules.Elements("rules").Elements("rule")
                             where (string)elements.Attribute("name") == topic
                             from cc in elements.Elements("steps").Elements("step")
                             where ((string)cc.Attribute("isSLC")).ToLower() == "yes"
                             select new { }).Count();
                }
                else if (Config.IsRunCARTChecked == true && Config.IsRunSLCChecked == false)
                {
                    count = (from elements in xmlCARTPreDefinedRules.Elements("rules").Elements("rule")
                             where (string)elements.Attribute("name") == topic
                             from cc in elements.Elements("steps").Elements("step")
                             where ((string)cc.Attribute("isSLC")).ToLower() == "no"
                             select new { }).Count();
                }
                else if (Config.IsRunCARTChecked == true && Config.IsRunSLCChecked == true)
                {
                    count = (from elements in xmlCARTPreDefinedRules.Elements("rules").Elements("rule")
                             where (string)elements.Attribute("name") == topic
                             from cc in elements.Elements("steps").Elements("step")
                             select new { }).Count();
                }
            }
            catch
            {
                // Any exception is turned into a count of 0. Examples are an unloaded predefined
                // document, or, in the single-flag branches, a step without isSLC, whose null cast
                // makes ToLower throw.
                count = 0;
            }
            return count;
        }
    }
}
