namespace Galdevia.ProVision.SAT.Data
{
    /// <summary>
    /// Single access point that forwards calls to the registered ProjectDataset
    /// </summary>
    public class SATAbstractDataset
    {
        private static SATAbstractDataset instance;
        private ProjectDataset m_impl;
        public static SATAbstractDataset Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SATAbstractDataset();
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
        /// <summary>
        /// show summary through the registered dataset
        /// </summary>
        public void showSummary(string strEmpty, string description)
        {
            m_impl.showSummary(strEmpty, description);
        }
    }
}
