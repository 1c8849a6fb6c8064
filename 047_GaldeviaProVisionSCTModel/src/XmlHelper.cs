using System;
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.SCT.Data;



/// <summary>
/// Read Rules XML file and Utility function that operate xml file.
/// Initialization of class instance are read from Rules File (format XML) stored in the specified
/// directory.
/// </summary>
namespace Galdevia.ProVision.SCT.Model
{
    /// <summary>
    /// This class helps to read the rule xml file and to access values from the xml file.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// Loaded in the type initializer on first use of XmlHelper; a missing or malformed file
        /// surfaces as TypeInitializationException, and the class stays unusable for the rest of
        /// the process.
        /// </summary>
        static XDocument xmlSCT = XDocument.Load(Config.SCTRulesXMLPath + "\\SCT.xml");

        /// <summary>
        /// Shared static lists: each read clears and refills them, so callers see only the last
        /// query's result.
        /// </summary>
        static ArrayList topicList = new ArrayList();
        static ArrayList stepList = new ArrayList();

        /// <summary>
        /// Gets the topic names read by ReadAllTopics.
        /// </summary>
        public static ArrayList Topics
        {
            get { return topicList; }
        }

        /// <summary>
        /// Gets the step names read by ReadStepsForTopic.
        /// </summary>
        public static ArrayList Steps
        {
            get { return stepList; }
        }

        /// <summary>
        /// Function to populate step data with the corresponding values from the xml file with the
        /// given topic and step name.
        /// </summary>
        /// <param name="topic">Topic name</param>
        /// <param name="step">Step Name</param>
        public static void PopulateStepData(string topic, string step)
        {
            // Filters by topic and step name, so only the step under the given rule matches.
            var query = from rules in xmlSCT.Elements("rules").Elements("rule")
                        where ((string)rules.Attribute("name") == topic)
                        from steps in rules.Elements("steps").Elements("step")
                        select new { TopicName = rules, StepName = steps } into stp
                        where (string)stp.StepName.Attribute("name") == step
                        select new
                        {
                            RuleTypeAttribut = stp.StepName.Attribute("ruleType")
                        };

            // Names are set even when no step matches, in which case StepSeverity keeps its
            // previous value.
            RuleExecution.Instance.StepName = step;
            RuleExecution.Instance.RuleName = topic;
            // With several matches, the last one wins. A step without a ruleType attribute throws
            // NullReferenceException on .Value.
            foreach (var q in query)
            {
                // This local instance is not used; all results go to RuleExecution.Instance.
                RuleExecution ruleEx = new RuleExecution();
                // ruleType must equal the lower-cased enum name, e.g. "error"; any other value,
                // including different casing, gives None.
                if (q.RuleTypeAttribut.Value.Equals(SCTSeverity.PROCESS_EXCEPTION.ToString().ToLower()))
                {
                    RuleExecution.Instance.StepSeverity = SCTSeverity.PROCESS_EXCEPTION;
                    continue;
                }
                if (q.RuleTypeAttribut.Value.Equals(SCTSeverity.ERROR.ToString().ToLower()))
                {
                    RuleExecution.Instance.StepSeverity = SCTSeverity.ERROR;
                    continue;
                }
                if (q.RuleTypeAttribut.Value.Equals(SCTSeverity.CRITICAL.ToString().ToLower()))
                {
                    RuleExecution.Instance.StepSeverity = SCTSeverity.CRITICAL;
                    continue;
                }
                RuleExecution.Instance.StepSeverity = SCTSeverity.None;
            }
        }

        /// <summary>
        /// Function to read all the steps from the XML database for the given
        /// rule(topic) name and add those step names to a list.
        /// </summary>
        /// <param name="topic">Topic name to get the step names.</param>
        public static void ReadStepsForTopic(string topic)
        {
            // Steps are added in document order; a rule that is missing or has no steps leaves the
            // list empty.
            var query = from rules in xmlSCT.Elements("rules").Elements("rule")
                        where (string)rules.Attribute("name") == topic
                        from steps in rules.Elements("steps").Elements("step")
                        select new { TopicName = rules, StepName = steps } into stp
                        select new
                        {
                            StepNameAttribute = stp.StepName.Attribute("name")
                        };

            stepList.Clear();
            foreach (var q in query)
            {
                // Only a null topic skips adding; with a null topic the query matches only rules
                // that have no name attribute.
                if (topic != null)
                {
                    // A step without a name attribute throws NullReferenceException here.
                    stepList.Add(q.StepNameAttribute.Value);
                }
            }
        }
       

        /// <summary>
        /// Function to read all the topic names from the XML database.
        /// These topic names will be added to a list.
        /// </summary>
        public static void ReadAllTopics()
        {
            var topicNames = from elements in xmlSCT.Elements("rules").Elements("rule")
                             select elements.Attribute("name");

            topicList.Clear();
            foreach (var topics in topicNames)
            {
                // Rules without a name attribute are skipped, so Topics can be shorter than the
                // number of rule elements.
                if (topics != null)
                {
                    topicList.Add(topics.Value);
                }
            }
        }

        /// <summary>
        /// Function to read the number of steps that are there for a given topic.
        /// </summary>
        /// <param name="topic">Topic name to read the number of steps for.</param>
        /// <returns>Returns an integer count.</returns>
        public static int GetStepCountForTopic(string topic)
        {
            // Counts step elements whether or not they have a name attribute.
            var query = from elements in xmlSCT.Elements("rules").Elements("rule")
                        where (string)elements.Attribute("name") == topic
                        select new
                        {
                            count = new
                            {
                                StepCount = elements.Elements("steps").Elements("step").Count()
                            }
                        };

            int count = 0;
            foreach (var q in query)
            {
                if (topic != null)
                {
                    // With duplicate rule names, the count of the last matching rule is returned;
                    // 0 when none match.
                    count = int.Parse(q.count.StepCount.ToString());
                }
            }
            return count;
        }

        /// <summary>
        /// Function to get a recommended steps for the given topic and step name.
        /// Value returned will be used in GUI action(Recommendation button click event)
        /// </summary>
        /// <param name="topic">Topic</param>
        /// <param name="step">Step</param>
        /// <returns>Recommended steps</returns>
        public static string GetRecommendationForStep(string topic, string step)
        {
            var query = from elements in xmlSCT.Elements("rules").Elements("rule")
                        where (string)elements.Attribute("name") == topic
                        from steps in elements.Elements("steps").Elements("step")
                        select new { TopicName = elements, StepName = steps } into stp
                        where (string)stp.StepName.Attribute("name") == step
                        select new
                        {
                            RecommendationTag = stp.StepName.Element("recommendation")
                        };

            // Null when the step or its recommendation element is missing; the last match wins if
            // names repeat.
            string recommended = null;
            foreach (var q in query)
            {
                if (q.RecommendationTag != null)
                {
                    recommended = q.RecommendationTag.Value;
                }
            }
            return recommended;
        }

        /// <summary>
        /// Function to get the feature description for the given topic name.
        /// </summary>
        /// <param name="topic">Topic Name</param>
        /// <returns>Feature Description for the rule</returns>
        public static string GetFeatureDescriptionForTopic(string topic)
        {
            var query = from elements in xmlSCT.Elements("rules").Elements("rule")
                        where (string)elements.Attribute("name") == topic
                        select new { FeatureDescription = elements.Element("featureDescription") };

            // Null when the topic or the featureDescription element is absent.
            string featureDescription = null;
            foreach (var q in query)
            {
                if (q.FeatureDescription != null)
                {
                    featureDescription = q.FeatureDescription.Value;
                }
            }
            return featureDescription;
        }

        /// <summary>
        /// Function to get the Executive summary content for the
        /// currently running migration tool. This will be displayed in the dialog form.
        /// </summary>
        /// <returns>Executive Summary</returns>
        public static string GetExecutiveSummary()
        {
            string executiveSummary = null;
            // Reads only from the root rules element; null when executiveSummary is absent.
            var executiveSummaryQuery = from elements in xmlSCT.Elements("rules")
                                        select elements.Element("executiveSummary");
            foreach (var q in executiveSummaryQuery)
            {
                if (q != null)
                {
                    executiveSummary = q.Value;
                }
            }
            return executiveSummary;
        }

        /// <summary>
        /// Function to get the content of the Detailed Report.
        /// </summary>
        /// <returns>Detaild Report</returns>
        public static string GetDetailedReportText()
        {
            string detailedReport = null;
            // Null when detailedReport is absent from the root rules element.
            var detailedReportQuery = from elements in xmlSCT.Elements("rules")
                                      select elements.Element("detailedReport");
            foreach (var q in detailedReportQuery)
            {
                if (q != null)
                {
                    detailedReport = q.Value;
                }
            }
            return detailedReport;
        }

        /// <summary>
        /// Function to get the parmaters of the given step
        /// </summary>
        /// <param name="topic">Topic</param>
        /// <param name="step">Step</param>
        /// <returns>Parameters</returns>
        public static string GetStepParameters(string topic, string step)
        {
            // Returns only the formName text of the stepParameters element; with several
            // stepParameters, the last one holding a formName wins.
            var query = from elements in xmlSCT.Elements("rules").Elements("rule")
                        where (string)elements.Attribute("name") == topic
                        from steps in elements.Elements("steps").Elements("step")
                        select new { TopicName = elements, StepName = steps } into stp
                        where (string)stp.StepName.Attribute("name") == step
                        from parames in stp.StepName.Elements("stepParameters")
                        select new { ParameterList = parames } into parameter
                        select new
                        {
                            FormNameTag = parameter.ParameterList.Element("formName")
                        };

            string parameters = null;
            foreach (var q in query)
            {
                if (q.FormNameTag != null)
                {
                    parameters = q.FormNameTag.Value;
                }
            }
            return parameters;
        }

        /// <summary>
        /// Function to get the description for the given topic name and
        /// step name, for displaying the step description in the
        /// detailed report.
        /// </summary>
        /// <param name="topic">Topic Name</param>
        /// <param name="step">Step Name</param>
        /// <returns>Step description</returns>
        public static string GetDescriptionForStep(string topic, string step)
        {
            // Null when the step or its stepDescription element is absent.
            var query = from elements in xmlSCT.Elements("rules").Elements("rule")
                        where (string)elements.Attribute("name") == topic
                        from steps in elements.Elements("steps").Elements("step")
                        select new { TopicName = elements, StepName = steps } into stp
                        where (string)stp.StepName.Attribute("name") == step
                        select new
                        {
                            StepDescripitonTag = stp.StepName.Element("stepDescription")
                        };

            string description = null;
            foreach (var q in query)
            {
                if (q.StepDescripitonTag != null)
                {
                    description = q.StepDescripitonTag.Value;
                }
            }
            return description;
        }
    }
}
