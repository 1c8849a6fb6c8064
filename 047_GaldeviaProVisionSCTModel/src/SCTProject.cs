using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.SCT.Data;

/// <summary>
/// This class duplicate the project-wise functionality that exist in OSSClient.
/// As is, there is no real use for it, so it is being kept here so that when the
/// Project concept gets used, all the code can be migrated up into the Project class.
/// </summary>
namespace Galdevia.ProVision.SCT.Model
{
    /// <summary>
    /// This class holds information about the current project.
    /// </summary>
    public class SCTProject : Project
    {
        /// <summary>
        /// Dataset that contains information about the current project.
        /// </summary>
        ProjectDataset m_projectDataset;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SCTProject"/> class.
        /// </summary>
        /// <param name="dataset">Dataset that has the information currently stored in the database.</param>
        public SCTProject(ProjectDataset dataset)
        {
            // The dataset passed in is kept by reference, not copied.
            m_projectDataset = dataset;
            //also make abstract dataset point to the same instance
            //so that all applications share the same instance.
            SCTAbstractDataset.Instance.SetDataSetImpl(m_projectDataset);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SCTProject"/> class.
        /// </summary>
        public SCTProject()
        {
            // Starts from an empty dataset; the shared abstract dataset is switched to it below.
            m_projectDataset = new ProjectDataset();
            //also make abstract dataset point to the same instance
            //so that all applications share the same instance.
            SCTAbstractDataset.Instance.SetDataSetImpl(m_projectDataset);
        }

        /// <summary>
        /// Gets the current project dataset.
        /// </summary>
        public ProjectDataset ProjectDS
        {
            // Same instance that was handed to SCTAbstractDataset, so changes here are seen by the
            // logger and other users of that singleton.
            get { return m_projectDataset; }
        }
    }
}
