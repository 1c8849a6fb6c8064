/*
 * Keeps the option errors by mailbox, with the error texts as each mailbox's list. GetErrorMap
 * returns the dictionary itself, so entries callers add are seen by both counts.
 */
using System.Collections.Generic;
using System.Linq;

namespace Galdevia.ProVision.MMT.MMTData
{
    /// <summary>
    /// The subscriber option settings that conflict with ProVision's restrictions, by mailbox.
    /// </summary>
    public class SubscriberOptionsErrorsReport
    {
        private readonly Dictionary<string, List<string>> m_errorMap = new Dictionary<string, List<string>>();

        public Dictionary<string, List<string>> GetErrorMap()
        {
            return m_errorMap;
        }

        public int GetSubscriberCount()
        {
            return m_errorMap.Count;
        }

        public int GetErrorStringCount()
        {
            // Two mailboxes with 3 and 1 errors give 4; an empty map gives 0.
            return m_errorMap.Values.Sum(errors => errors.Count);
        }
    }
}
