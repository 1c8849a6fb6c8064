/*
 * Holds one Octel user's mailbox number, display name and class of service, copied from the child
 * elements of a single user XML node; the values cannot be changed after construction.
 */
using System.Xml;

namespace Galdevia.ProVision.OMT.Data
{
    class OctelMailbox : BaseOctel
    {
        private string m_Mailbox;
        private string m_DisplayName;
        private string m_ClassOfService;

        public string sMailbox
        {
            get { return m_Mailbox; }
        }
        public string sDisplayName
        {
            get { return m_DisplayName; }
        }
        public string sClassOfService
        {
            get { return m_ClassOfService; }
        }

        public OctelMailbox(XmlNode xmlUser)
        {
            if (xmlUser.HasChildNodes)
            {
                for (int i = 0; i < xmlUser.ChildNodes.Count; i++)
                {
                    // Children are matched by exact element name, which includes any prefix. Other
                    // names are ignored. A repeated name overwrites the earlier value. A missing
                    // one leaves its field null.
                    switch (xmlUser.ChildNodes[i].Name)
                    {
                        case "Mailbox":
                            m_Mailbox = xmlUser.ChildNodes[i].InnerText;
                            continue;

                        case "DisplayName":
                            this.m_DisplayName = xmlUser.ChildNodes[i].InnerText;
                            continue;

                        case "ClassOfService":
                            m_ClassOfService = xmlUser.ChildNodes[i].InnerText;
                            continue;
                    }
                }
            }
        }
    }
}
