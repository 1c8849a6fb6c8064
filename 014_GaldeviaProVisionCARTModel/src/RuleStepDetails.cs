using System.Collections.Generic;
using Galdevia.ProVision.CART.Data;

namespace Galdevia.ProVision.CART.Model
{
    /// <summary>
    /// One predefined rule step of CART.xml (XmlHelper.GetRuleStepDetails) and, once a topic
    /// executor has run it, the key values of the records that passed and failed.
    /// </summary>
    public class RuleStepDetails
    {
        private List<RuleStepDataBlock> dataBlockList = new List<RuleStepDataBlock>();
        private List<string> failedRecordsList = new List<string>();
        private List<string> passedRecordsList = new List<string>();

        public string TopicName { get; set; }
        public string StepName { get; set; }
        public string Description { get; set; }
        public string Recommendation { get; set; }
        public CARTSeverity StepSeverity { get; set; }
        public bool StepIsSLC { get; set; }

        /// <summary>
        /// Name of the key field that names a record in the log (e.g. "Node Name").
        /// </summary>
        public string KeyFieldValue { get; set; }
        public string KeyFieldFid { get; set; }
        public string ValidationCondition { get; set; }

        public List<RuleStepDataBlock> DataBlockList
        {
            get { return dataBlockList; }
        }

        public List<string> FailedRecordsList
        {
            get { return failedRecordsList; }
            set { failedRecordsList = value; }
        }

        public List<string> PassedRecordsList
        {
            get { return passedRecordsList; }
            set { passedRecordsList = value; }
        }
    }

    /// <summary>
    /// A dataBlock of a rule step: the form field it reads and its check ("arg check arg").
    /// </summary>
    public class RuleStepDataBlock
    {
        public string TableName { get; set; }
        public string FieldName { get; set; }
        public string FidID { get; set; }
        public string FidValue { get; set; }
        public string ArgsFirst { get; set; }
        public string CheckType { get; set; }
        public string ArgsSecond { get; set; }
    }

    /// <summary>
    /// A dataBlock of a user defined rule step (userDefinedRules.xml), as
    /// UserDefinedRuleExecution runs it; the rule-wide values (rule, step, key field, validation
    /// condition, severity) are the step's own.
    /// </summary>
    public class UserDefinedRuleStepDetails : UserDefinedRuleExecution
    {
        public new string RuleName { get; set; }
        public new string StepName { get; set; }
        public string Description { get; set; }
        public string Recommendation { get; set; }
        public new string KeyField { get; set; }
        public new string KeyFieldId { get; set; }
        public new string ValidationCondition { get; set; }
        public new CARTSeverity StepSeverity { get; set; }

        public string ArgFirst
        {
            get { return Arg1; }
            set { Arg1 = value; }
        }

        public string ArgSecond
        {
            get { return Arg2; }
            set { Arg2 = value; }
        }
    }
}
