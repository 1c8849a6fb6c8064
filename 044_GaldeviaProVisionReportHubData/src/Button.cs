/*
 * Holds one button read from the station buttons file: its name, its feature text and its numeric
 * Fid, which ButtonsAdapter parses from hexadecimal.
 */
using System;

namespace Galdevia.ProVision.ReportHub.Data
{
    public class Button
    {
        private String m_sName;
        public String Name
        {
            set { m_sName = value; }
            get { return m_sName; }
        }
        private String m_sFeature;
        public String Feature
        {
            set { m_sFeature = value; }
            get { return m_sFeature; }
        }
 
        private Int32 m_iFid;
        public Int32 Fid
        {
            set { m_iFid = value; }
            get { return m_iFid; }
        }
    }
}
