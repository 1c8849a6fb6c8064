/*
 * Sends messages into the current TVProject's dataset log through a lazily created singleton, and
 * remembers whether any Error has been logged since the last clear. InitialiseLog must be called
 * with the project before Instance or LogEvent are used; LogEvent throws when no project has been
 * set.
 */
using System;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.TV.Data
{
    public class Log
    {
        private Log()
        {
        }

        public static void InitialiseLog(TVProject tvProject)
        {
            m_tvProject = tvProject;
        }

        public bool HasProcessedErrors
        {
            get { return m_bHasProcessedErrors; }
        }

        public static Log Instance
        {
            get
            {
                if (m_logInstance == null)
                {
                    // While the project has no dataset, Instance returns null and caches nothing,
                    // so a later call made after the dataset exists creates the instance then.
                    if (m_tvProject.TVDataset == null)
                    {
                        return null;
                    }

                    return m_logInstance = new Log();
                }
                else
                {
                    return m_logInstance;
                }
            }
        }

        public void ClearProcessedErrors()
        {
            m_bHasProcessedErrors = false;
        }

        public void LogEvent(Severity severity, string message, params object[] args)
        {
            if (m_tvProject == null)
            {
                throw new Exception("TVProject data member of Log class not set.");
            }

            // The flag is only ever set here, never reset by logging; it stays true through later
            // Info or Warning messages until ClearProcessedErrors is called.
            if (severity == Severity.Error)
            {
                m_bHasProcessedErrors = true;
            }

            m_tvProject.TVDataset.Log(severity, message, args);
        }

        private bool m_bHasProcessedErrors;
        private static Log m_logInstance;
        private static TVProject m_tvProject; // Access to the TVDataset
    }
}
