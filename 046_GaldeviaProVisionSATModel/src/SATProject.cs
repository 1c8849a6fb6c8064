/*
 * Holds a ProjectDataset for a Project subtype and hands it to the shared
 * SATAbstractDataset.Instance whenever a project is constructed.
 */
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.SAT.Data;

namespace Galdevia.ProVision.SAT.Model
{
    public class SATProject : Project
    {
        private ProjectDataset m_projectDataset;

        public SATProject(ProjectDataset dataset)
        {
            m_projectDataset = dataset;
            SATAbstractDataset.Instance.SetDataSetImpl(m_projectDataset);
        }

        public SATProject()
        {
            // With no dataset supplied, a fresh ProjectDataset is created before registration.
            m_projectDataset = new ProjectDataset();
            SATAbstractDataset.Instance.SetDataSetImpl(m_projectDataset);
        }

        public ProjectDataset ProjectDS { get { return m_projectDataset; } }
    }
}
