namespace Galdevia.ProVision.SCT.Data
{
    /// <summary>
    /// Single access point that forwards calls to the registered ProjectDataset
    /// </summary>
    public class SCTAbstractDataset
    {
        private static SCTAbstractDataset instance;
        private ProjectDataset m_impl;
        public static SCTAbstractDataset Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SCTAbstractDataset();
                }
                return instance;
            }
        }
        /// <summary>
        /// SetDataSetImpl()
        /// set impl class, for LogEvent()
        /// </summary>
        public void SetDataSetImpl(ProjectDataset impl)
        {
            m_impl = impl;
        }
        /// <summary>
        /// LogEvent()
        /// </summary>
        public void LogEvent(string severity, string topicName, string stepName, string message)
        {
            m_impl.LogEvent(severity, topicName, stepName, message);
        }
    }
}
