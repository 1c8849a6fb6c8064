/*
 * Holds one feature name with its auxiliary field values, as FeaturesAdapter fills them from the
 * button changer text file.
 */
using System;

namespace Galdevia.ProVision.ReportHub.Data
{
    public class Feature
    {
        private String m_sName;
        public String Name
        {
            set { m_sName = value; }
            get { return m_sName; }
        }
        private String[] m_aAuxFields;
        public String[] AuxFields
        {
            set { m_aAuxFields = value; }
            get { return m_aAuxFields; }
        }
    }
}
