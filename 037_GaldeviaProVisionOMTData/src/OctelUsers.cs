/*
 * Loads an Octel export file into the shared static document. Extract then turns each mango:User
 * node into an OctelMailbox, in document order, and reports progress as it goes. Construction must
 * come first, because GetNodes queries whichever document was loaded last.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Galdevia.ProVision.OMT.Data
{
    class OctelUsers : BaseOctel
    {
        private List<OctelMailbox> lMailboxes;

        public OctelUsers(string sXmlFile)
        {
            try
            {
                lMailboxes = new List<OctelMailbox>();
                xmlDoc = new XmlDocument();
                // With no resolver set, external resources such as DTDs are not fetched during
                // loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(sXmlFile);
            }
            catch(Exception e)
            {
                DoLog("Error", "Cannot proceed, " + sXmlFile + "has errors.");
                ReportProgress(100, "");
                throw e;
            }
        }

        public void Extract()
        {
            AddUserConfig();
        }

        public List<OctelMailbox> MailboxList()
        {
            return lMailboxes;
        }

        private void AddUserConfig()
        {
            XmlNodeList userNodes = GetNodes(FILTERUSER);

            int i = 0,iUserCount = userNodes.Count;

            if (iUserCount != 0)
            {
                // Reports 0 before the loop. The divisor is count+1, so with 4 users the last step
                // shows 4*100/5 = 80.
                ReportSetProgress("Loading individual Octel User data", i, iUserCount);

                foreach (XmlNode userIter in userNodes)
                {
                    OctelMailbox mailbox = new OctelMailbox(userIter);
                    lMailboxes.Add(mailbox);
                    ReportSetProgress("", ++i, iUserCount);
                }
            }
        }
    }
}
