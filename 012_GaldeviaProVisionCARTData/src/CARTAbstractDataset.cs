namespace Galdevia.ProVision.CART.Data
{
    /// <summary>
    /// Single access point that forwards calls to the registered ProjectDataset
    /// </summary>
    public class CARTAbstractDataset
    {
        private static CARTAbstractDataset instance;
        private ProjectDataset m_impl;
        public static CARTAbstractDataset Instance
        {
            get
            {
                if (instance == null)
                {
                    // Created on first access, then reused.
                    instance = new CARTAbstractDataset();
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
            // Replaces any dataset registered earlier; all later calls forward to this one.
            m_impl = impl;
        }
        /// <summary>
        /// LogEvent()
        /// </summary>
        public void LogEvent(string severity, string config, string topicName, string stepName, string message)
        {
            // SetDataSetImpl must run first; until then m_impl is null and this throws
            // NullReferenceException.
            m_impl.LogEvent(severity, config, topicName, stepName, message);
        }
        /// <summary>
        /// show summary through the registered dataset
        /// </summary>
        public void showSummary(string strEmpty, string description)
        {
            // Needs a registered dataset, like LogEvent.
            m_impl.showSummary(strEmpty, description);
        }
    }
}
