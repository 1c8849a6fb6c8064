/*
 * Builds a greeting rules document in memory and writes it out. The constructor makes the XML
 * declaration and the Rules root, each Add...Greeting call appends one Rule, and SaveToFile writes
 * what has been added so far. The kinds of greeting differ only in which of the three conditions
 * (call type, time played, call response) is narrowed; the other two stay "any".
 */
using System.Xml;

namespace Galdevia.ProVision.MMT.MMTData
{
    /// <summary>
    /// A mailbox's greeting rules file (umGreetingRulesXML.xml): one Rule a greeting, played if
    /// the call type, time and call response fit. The layout is the one MmGreetingMap reads back.
    /// </summary>
    public class GreetingRulesXMLDoc
    {
        private readonly XmlDocument m_doc = new XmlDocument();
        private readonly XmlElement m_rules;

        public GreetingRulesXMLDoc()
        {
            m_doc.AppendChild(m_doc.CreateXmlDeclaration("1.0", null, null));
            m_rules = m_doc.CreateElement("Rules");
            m_doc.AppendChild(m_rules);
        }

        public void AddBusyGreeting(string greetingNumber, bool enabled)
        {
            AddRule(greetingNumber, enabled, "any", "any", "busy");
        }

        public void AddNoAnswerGreeting(string greetingNumber, bool enabled)
        {
            AddRule(greetingNumber, enabled, "any", "any", "noanswer");
        }

        public void AddOutOfHoursGreeting(string greetingNumber, bool enabled)
        {
            AddRule(greetingNumber, enabled, "any", "outsidebusinesshours", "any");
        }

        public void AddExternalGreeting(string greetingNumber, bool enabled)
        {
            AddRule(greetingNumber, enabled, "external", "any", "any");
        }

        public void AddInternalGreeting(string greetingNumber, bool enabled)
        {
            AddRule(greetingNumber, enabled, "internal", "any", "any");
        }

        public void SaveToFile(string path)
        {
            m_doc.Save(path);
        }

        /// <summary>
        /// Builds Rule(enabled) &gt; Predicate &gt; PlayedIf(calltype, playedduring, callresponse)
        /// and Rule &gt; Action &gt; PlayGreeting(number). AppendChild returns the child it
        /// appended, so each chain makes the wrapper and hands back the inner element whose
        /// attributes are set.
        /// </summary>
        private void AddRule(string greetingNumber, bool enabled, string callType, string playedDuring, string callResponse)
        {
            XmlElement rule = m_doc.CreateElement("Rule");
            rule.SetAttribute("enabled", enabled ? "true" : "false");
            XmlElement playedIf = (XmlElement)rule.AppendChild(m_doc.CreateElement("Predicate")).AppendChild(m_doc.CreateElement("PlayedIf"));
            playedIf.SetAttribute("calltype", callType);
            playedIf.SetAttribute("playedduring", playedDuring);
            playedIf.SetAttribute("callresponse", callResponse);
            XmlElement play = (XmlElement)rule.AppendChild(m_doc.CreateElement("Action")).AppendChild(m_doc.CreateElement("PlayGreeting"));
            play.SetAttribute("number", greetingNumber);
            // Rules keep the order of the Add calls, and a greeting number added twice gives two
            // Rules.
            m_rules.AppendChild(rule);
        }
    }
}
