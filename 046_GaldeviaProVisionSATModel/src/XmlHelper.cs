namespace Galdevia.ProVision.SAT.Model
{
    using System.Collections.Generic;
    using System;
    using System.Collections;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using Galdevia.ProVision.SAT.Data;

    /// <summary>
    /// To handle the Xml reading and writing..
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// Loaded once, when the class is first touched, so any edit to SAT.xml is seen only after
        /// a restart. If the file is missing or malformed, type initialization fails and every
        /// member of this class throws from then on.
        /// </summary>
        private static XDocument xmlSAT = XDocument.Load(Config.SATRulesXMLPath + "\\SAT.xml");
        /// <summary>
        /// List of Topics..
        /// </summary>
        private static ArrayList topicList = new ArrayList();
        /// <summary>
        /// List of steps..
        /// </summary>
        private static ArrayList stepList = new ArrayList();
        /// <summary>
        /// Gets the topics list..
        /// </summary>
        public static ArrayList Topics
        {
            // Hands out the shared list itself, which ReadAllTopics clears and refills in place,
            // so callers holding it see those changes.
            get
            {
                return topicList;
            }
        }

        /// <summary>
        /// Gets the steps list..
        /// </summary>
        public static ArrayList Steps
        {
            // Same shared instance that ReadStepsForTopic clears and refills on every call;
            // callers must copy it if they need an earlier topic's steps.
            get
            {
                return stepList;
            }
        }

        /// <summary>
        /// Public interface to create RuleExecution instance..
        /// </summary>
        /// <param name="topic">Rule name</param>
        /// <param name="step">Step name</param>
        public static void PopulateStepData(string topic, string step)
        {
            // Step and rule names are stored even when no step matches below, in which case
            // StepSeverity keeps whatever value it held before.
            RuleExecution.Instance.StepName = step;
            RuleExecution.Instance.RuleName = topic;
            /// Getting the RuleType from XML..
            var ruleTypes = from elements in xmlSAT.Elements("rules").Elements("rule")
                            where (string)elements.Attribute("name") != null && (string)elements.Attribute("name") == topic
                            from steps in elements.Elements("steps").Elements("step")
                            select new { elements, steps };
            /// Get the Step element from XML based on the step name..
            var stepData = from p in ruleTypes
                           where (string)p.steps.Attribute("name") == step
                           select new { severity = p.steps.Attribute("ruleType") };

            // The step name is matched only within the named rule for the topic. If the same topic
            // and step pair appears more than once, the last one in document order sets the
            // severity.
            foreach (var specificStep in stepData)
            {
                /// Creating an instance out of RuleExecution..
                RuleExecution ruleObj = new RuleExecution();
                /// Getting the severity from XML and setting in the object. 
                if (specificStep.severity.Value.Equals(SATSeverity.error.ToString().ToLower()))
                {
                    // The comparison is exact and case sensitive against the lowercased enum name,
                    // so "error" matches but "Error" does not.
                    RuleExecution.Instance.StepSeverity = SATSeverity.error;
                }
                else if (specificStep.severity.Value.Equals(SATSeverity.warning.ToString().ToLower()))
                {
                    RuleExecution.Instance.StepSeverity = SATSeverity.warning;
                }
                else if (specificStep.severity.Value.Equals(SATSeverity.message.ToString().ToLower()))
                {
                    RuleExecution.Instance.StepSeverity = SATSeverity.message;
                }
                else
                {
                    // Any ruleType that is not exactly error, warning or message, including an
                    // empty value, is treated as pass.
                    RuleExecution.Instance.StepSeverity = SATSeverity.pass;
                }
            }
        }

        /// <summary>
        /// Retrieve the steps of each topic and populate it in some list..
        /// </summary>
        /// <param name="topic">Topic to be passed to retrive the steps..</param>
        public static void ReadStepsForTopic(string topic)
        {
            // Cleared first so the list only ever holds the steps of the latest topic; an unknown
            // topic leaves it empty.
            stepList.Clear();
            IEnumerable<XAttribute> ruleTypes =
            from elements in xmlSAT.Elements("rules").Elements("rule")
            where ((string)elements.Attribute("name")) == topic
            from stepDescription in elements.Elements("steps").Elements("step")
            select stepDescription.Attribute("name");
            /// Populating the step list associated with topic..
            foreach (XAttribute stepName in ruleTypes)
            {
                // With a null topic the query matches rules that have no name attribute, and this
                // check keeps their steps out of the list.
                if (topic != null)
                {
                    stepList.Add(stepName.Value);
                }
            }
        }

        /// <summary>
        /// Retrieving all the Topic names from Xml ..
        /// </summary>
        public static void ReadAllTopics()
        {
            /// Getting the topic name..
            var allRuleTypes = from elements in xmlSAT.Elements("rules").Elements("rule")
                               select elements.Attribute("name");
            /// Clearing the list of topics..
            topicList.Clear();
            ///Getting the list of topics from Xml..
            foreach (XAttribute stepName in allRuleTypes)
            {
                // Rules without a name attribute are skipped. Duplicate names are kept, and the
                // list follows document order.
                if (stepName != null)
                {
                    topicList.Add(stepName.Value);
                }
            }
        }

        /// <summary>
        /// Public method to retrieve the description for the passed topic name..
        /// </summary>
        /// <param name="Topic">Topic name</param>
        /// <param name="step">Step name</param>
        /// <returns>string</returns>
        public static string GetDescriptionForStep(string topic, string step)
        {
            // Stays null when the topic, the step or its stepDescription element is absent. An
            // empty element gives an empty string instead.
            string stepDescription = null;
            var stepData = from elements in xmlSAT.Elements("rules").Elements("rule")
                           where (string)elements.Attribute("name") == topic
                           from steps in elements.Elements("steps").Elements("step")
                           where (string)steps.Attribute("name") == step
                           select new { stepDescription = steps.Element("stepDescription") };
            // If the same topic and step pair appears more than once, the last match in document
            // order wins. Value joins all nested text of the element.
            foreach (var specificStep in stepData)
            {
                if (specificStep.stepDescription != null)
                {
                    stepDescription = specificStep.stepDescription.Value;
                }
            }
            return stepDescription;
        }

        /// <summary>
        /// Public method to retrieve the Feature description in overview tab based on topic selected..
        /// </summary>
        /// <param name="topic">topic name..</param>
        /// <returns>string</returns>
        public static string GetFeatureDescriptionForTopic(string topic)
        {
            // Null when the topic or its featureDescription is absent; with duplicate topic names
            // the last rule wins.
            string featureDescription = null;
            var stepData = from elements in xmlSAT.Elements("rules").Elements("rule")
                           where (string)elements.Attribute("name") == topic
                           select new { featureDescription = elements.Element("featureDescription") };
            foreach (var specificStep in stepData)
            {
                if (specificStep.featureDescription != null)
                {
                    featureDescription = specificStep.featureDescription.Value;
                }
            }
            return featureDescription;
        }

        /// <summary>
        ///  Public method to retrieve the Notes in overview tab based on topic selected..
        /// </summary>
        /// <param name="topic">topic name..</param>
        /// <returns>string</returns>
        public static string GetNotesForTopic(string topic)
        {
            // Null when the topic or its notes element is absent; with duplicate topic names the
            // last rule wins.
            string notes = null;
            var stepData = from elements in xmlSAT.Elements("rules").Elements("rule")
                           where (string)elements.Attribute("name") == topic
                           select new { notes = elements.Element("notes") };
            foreach (var specificStep in stepData)
            {
                if (specificStep.notes != null)
                {
                    notes = specificStep.notes.Value;
                }
            }
            return notes;
        }

        /// <summary>
        /// Public method to retrieve the Recommendation for the system based on topic selected..
        /// </summary>
        /// <param name="topic">topic name..</param>
        /// <returns>string</returns>
        public static string GetRecommendationDetailedForTopic(string topic)
        {
            // Reads recommendationAdv, the detailed text, as opposed to recommendationBasic read
            // by GetRecommendationBasicForTopic.
            string recommendation = null;
            var stepData = from elements in xmlSAT.Elements("rules").Elements("rule")
                           where (string)elements.Attribute("name") == topic
                           select new { recommendation = elements.Element("recommendationAdv") };
            foreach (var specificStep in stepData)
            {
                if (specificStep.recommendation != null)
                {
                    recommendation = specificStep.recommendation.Value;
                }
            }
            return recommendation;
        }

        /// <summary>
        /// Public method to retrieve the Recommendation for the system based on topic selected..
        /// </summary>
        /// <param name="topic">topic name..</param>
        /// <returns>string</returns>
        public static string GetRecommendationBasicForTopic(string topic)
        {
            // Reads recommendationBasic; null when the topic or the element is absent, and the
            // last duplicate topic wins.
            string recommendation = null;
            var stepData = from elements in xmlSAT.Elements("rules").Elements("rule")
                           where (string)elements.Attribute("name") == topic
                           select new { recommendation = elements.Element("recommendationBasic") };
            foreach (var specificStep in stepData)
            {
                if (specificStep.recommendation != null)
                {
                    recommendation = specificStep.recommendation.Value;
                }
            }
            return recommendation;
        }

        /// <summary>
        /// Public method to retrieve the security risk for a step..
        /// </summary>
        /// <param name="topic">Topic Name</param>
        /// <param name="step">Step Name</param>
        /// <returns></returns>
        public static string GetSecurityRiskForStep(string topic, string step)
        {
            // Null when the topic, the step or its securityRisk element is absent; the last
            // duplicate match wins.
            string securityRisk = null;
            var stepData = from elements in xmlSAT.Elements("rules").Elements("rule")
                           where (string)elements.Attribute("name") == topic
                           from steps in elements.Elements("steps").Elements("step")
                           where (string)steps.Attribute("name") == step
                           select new { securityRisk = steps.Element("securityRisk") };
            foreach (var specificStep in stepData)
            {
                if (specificStep.securityRisk != null)
                {
                    securityRisk = specificStep.securityRisk.Value;
                }
            }
            return securityRisk;
        }

        /// <summary>
        /// Public method to retrieve the action text..
        /// </summary>
        /// <param name="topic">Topic name..</param>
        /// <param name="step">Step name..</param>
        /// <returns>string</returns>
        public static string GetActionForStep(string topic, string step)
        {
            // Null when the topic, the step or its action element is absent; the last duplicate
            // match wins.
            string action = null;
            var stepData = from elements in xmlSAT.Elements("rules").Elements("rule")
                           where (string)elements.Attribute("name") == topic
                           from steps in elements.Elements("steps").Elements("step")
                           where (string)steps.Attribute("name") == step
                           select new { action = steps.Element("action") };
            foreach (var specificStep in stepData)
            {
                if (specificStep.action != null)
                {
                    action = specificStep.action.Value;
                }
            }
            return action;
        }
        /// <summary>
        /// Public method to retrieve the Executive Summary in detailed report tab..
        /// </summary>
        /// <returns></returns>
        public static string GetExecutiveSummary()
        {
            string executiveSummary = null;
            // Elements("rules") on the document yields at most the root element, so this reads a
            // direct child of the root, or nothing if the root has another name.
            var stepData = from elements in xmlSAT.Elements("rules")
                           select elements.Element("executiveSummary");
            foreach (var specificStep in stepData)
            {
                if (specificStep != null)
                {
                    executiveSummary = specificStep.Value;
                }
            }
            return executiveSummary;
        }

        /// <summary>
        /// Public method to retrieve the Detailed report 2 in detailed report tab..
        /// </summary>
        /// <returns></returns>
        public static string GetDetailedReportText()
        {
            // Null unless the root is named rules and has a detailedReport child.
            string detailedReport = null;
            var stepData = from elements in xmlSAT.Elements("rules")
                           select elements.Element("detailedReport");
            foreach (var specificStep in stepData)
            {
                if (specificStep != null)
                {
                    detailedReport = specificStep.Value;
                }
            }
            return detailedReport;
        }

        /// <summary>
        /// Public method to retrieve the TollFraud Header in detailed report tab..
        /// </summary>
        /// <returns></returns>
        public static string GetTollFraudHeader()
        {
            string tollFraudHeader = null;
            // Reads tollFraudHeader under tollFraudDestinations; if several such sections exist,
            // the last one that has a header wins.
            var stepData = from elements in xmlSAT.Elements("rules").Elements("tollFraudDestinations")
                           select elements.Element("tollFraudHeader");
            foreach (var specificStep in stepData)
            {
                if (specificStep != null)
                {
                    tollFraudHeader = specificStep.Value;
                }
            }
            return tollFraudHeader;
        }

        /// <summary>
        /// Public method to retrieve the TollFraud Text in detailed report tab..
        /// </summary>
        /// <returns></returns>
        public static string GetTollFraudText()
        {
            string tollFraudText = null;
            // As with the header, the last tollFraudDestinations section that has a tollFraudText
            // supplies the value.
            var stepData = from elements in xmlSAT.Elements("rules").Elements("tollFraudDestinations")
                           select elements.Element("tollFraudText");
            foreach (var specificStep in stepData)
            {
                if (specificStep != null)
                {
                    tollFraudText = specificStep.Value;
                }
            }
            return tollFraudText;
        }

        /// <summary>
        /// Public method to retrieve the Frequently distrupted site..
        /// </summary>
        public static void GetTollFraudDestinations()
        {
            // Cleared first so repeated calls do not duplicate rows in the report table.
            CMTables.ReportData.FrequentTollFraudDestinations.Clear();
            // Destinations from every tollFraudDestinations section are taken, in document order,
            // and each becomes one row.
            var stepData = from elements in xmlSAT.Elements("rules").Elements("tollFraudDestinations").Elements("destination")
                           select new { dialedString = elements.Element("dialedString"), code = elements.Element("countryCode"), country = elements.Element("country") };
            foreach (var specificStep in stepData)
            {
                if (specificStep != null)
                {
                    // Columns are filled in the order dialed string, country code, country; each
                    // destination is expected to carry all three child elements.
                    CMTables.ReportData.FrequentTollFraudDestinations.AddFrequentTollFraudDestinationsRow(specificStep.dialedString.Value, specificStep.code.Value, specificStep.country.Value);
                }
            }
        }

        /// <summary>
        /// Public method to retrieve the Galdevia Note in detailed report tab..
        /// </summary>
        /// <returns></returns>
        public static string GetGaldeviaNote()
        {
            string galdeviaNote = null;
            // Null unless the root is named rules and has a galdeviaNote child.
            var stepData = from elements in xmlSAT.Elements("rules")
                           select elements.Element("galdeviaNote");
            foreach (var specificStep in stepData)
            {
                if (specificStep != null)
                {
                    galdeviaNote = specificStep.Value;
                }
            }
            return galdeviaNote;
        }
    }
}
