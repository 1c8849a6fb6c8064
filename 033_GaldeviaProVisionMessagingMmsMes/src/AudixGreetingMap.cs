using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using MMSIMAPCOM;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.MMT.MMTData;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    /// <summary>
    /// Mailbox greeting mapping class for MMS.
    /// </summary>
    public class AudixGreetingMap : MmGreetingMap
    {
        /// <summary>
        /// This method loads from a specified file.
        /// </summary>
        /// <param name="filePath">the absolute path to the mapping file</param>
        /// <param name="topic">the topic information to load</param>
        /// <returns>true for successful load</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", MessageId = "nlc")]
        public override bool Load(String filePath, string topic)
        {
            bool isLoaded = false;

                   // The result depends entirely on the inner map's Load; nothing else is loaded
                   // here.
                   isLoaded = m_greetingMap.Load(filePath, topic);          
       
            return isLoaded;
        }

        /// <summary>
        /// This method gets the greeting file map, and includes all known greetings available for the Greeting Map type.
        /// </summary>
        /// <param name="greetingFolderPath">path to the temporary audio conversion file folder</param>
        /// <param name="msg_Version">MM version</param>
        /// <returns>the greeting file map</returns>
        public override Dictionary<GREETING_TYPE, string> GetGreetingFileMap(string greetingFolderPath, MM_VERSION msg_Version)
        {
            // Starts from the full base map so every known greeting type has an entry, and only
            // the ones assigned below change.
            Dictionary<GREETING_TYPE, string> greetFileMap = GetGreetingMap();

            string[] files = Directory.GetFiles(greetingFolderPath);

            // Later greetings and leftover files take consecutive enum values from this start, so
            // the GREETING_TYPE enum order decides which slot each file lands in.
            GREETING_TYPE currentGreeting;
            //Handle the ANY.
            if (msg_Version > MM_VERSION.MM_VER_7_1)
            {
                currentGreeting = GREETING_TYPE.GT_71_TUI_ANY;
            }
            else
            {
                currentGreeting = GREETING_TYPE.GT_TUI_ANY;
            }

            // A map id of 0 gives a null path, so the null never equals a real file and is stored
            // as the value of its slot.
            string allCallGreetingFile = GetGreetingFilePath(greetingFolderPath, m_greetingMap.AllCallGreetingId);
            string busyGreetingFile = GetGreetingFilePath(greetingFolderPath, m_greetingMap.BusyGreetingId);
            string noAnswerGreetingFile = GetGreetingFilePath(greetingFolderPath, m_greetingMap.NoAnswerGreetingId);
            string internalGreetingFile = GetGreetingFilePath(greetingFolderPath, m_greetingMap.InternalGreetingId);
            string externalGreetingFile = GetGreetingFilePath(greetingFolderPath, m_greetingMap.ExternalGreetingId);
            string afterHourGreetingFile = GetGreetingFilePath(greetingFolderPath, m_greetingMap.AfterHourGreetingId);

            // The recorded name always sits in the folder and is never treated as a greeting.
            string nameFile = Path.Combine(greetingFolderPath, "RecordedName.wav");
            // retrieve the greetings
            switch (m_greetingMap.GreetingType)
            {
                case GreetingMap.GREETING_TYPE.AllCall:
                    // the greeting is always the All Call greeting
                    if (msg_Version >= MM_VERSION.MM_VER_7_1)
                    {
                        greetFileMap[GREETING_TYPE.GT_71_TUI_ALL] = allCallGreetingFile;
                    }
                    else
                    {
                        greetFileMap[GREETING_TYPE.GT_TUI_ALL] = allCallGreetingFile;
                    }
                    // check any files in the folder that wasn't mentioned as the 
                    // greetings and put them in the "Any" greetings for MMS
                    // we're ignoring the name as that will always be present
                    // Only for PNSS 5.x
                    if (msg_Version != MM_VERSION.MM_VER_7_1)
                    {
                        foreach (string file in files)
                        {
                            if (((Path.GetExtension(file) == ".wav")) &&
                                (file != allCallGreetingFile) &&
                                (file != nameFile))
                            {
                                // Each extra file moves the enum on one step; a folder with more
                                // leftovers than "any" slots writes into the enum values that
                                // follow.
                                greetFileMap[currentGreeting++] = file;
                            }
                        }
                    }
                    break;

                case GreetingMap.GREETING_TYPE.BusyNoAnswer:
                    // the first greeting is always the Busy greeting
                    // the second greeting is always the Not Available greeting
                    if (msg_Version == MM_VERSION.MM_VER_7_1)
                    {
                        greetFileMap[GREETING_TYPE.GT_71_TUI_BUSY] = busyGreetingFile;
                        greetFileMap[GREETING_TYPE.GT_71_TUI_NO_ANSWER] = noAnswerGreetingFile;
                    }
                    else
                    {
                        // Outside 7.1 the busy and no-answer files take the first two "any" slots,
                        // so busy is "any" 1 and no-answer is "any" 2.
                        greetFileMap[currentGreeting++] = busyGreetingFile;
                        greetFileMap[currentGreeting++] = noAnswerGreetingFile;
                    }

                    // check any files in the folder that wasn't mentioned as the 
                    // greetings and put them in the "Any" greetings for MMS
                    // we're ignoring the name as that will always be present
                    // Only for PNSS 5.x
                    if (msg_Version != MM_VERSION.MM_VER_7_1)
                    {
                        foreach (string file in files)
                        {
                            if (((Path.GetExtension(file) == ".wav")) &&
                                (file != busyGreetingFile) &&
                                (file != noAnswerGreetingFile) &&
                                (file != nameFile))
                            {
                                greetFileMap[currentGreeting++] = file;
                            }
                        }
                    }
                    break;

                case GreetingMap.GREETING_TYPE.BusyNoAnswerAfterHour:
                    // the first greeting is always the Busy greeting
                    // the second greeting is always the Not Available greeting
                    // the third greeting is always the Out of Hours greeting
                    if (msg_Version == MM_VERSION.MM_VER_7_1)
                    {
                        greetFileMap[GREETING_TYPE.GT_71_TUI_BUSY] = busyGreetingFile;
                        greetFileMap[GREETING_TYPE.GT_71_TUI_NO_ANSWER] = noAnswerGreetingFile;
                    }
                    else
                    {
                        greetFileMap[currentGreeting++] = busyGreetingFile;
                        greetFileMap[currentGreeting++] = noAnswerGreetingFile;
                        // The after-hours file only has a place outside 7.1; at 7.1 it is neither
                        // mapped nor scanned.
                        greetFileMap[currentGreeting++] = afterHourGreetingFile;
                    }

                    // check any files in the folder that wasn't mentioned as the 
                    // greetings and put them in the "Any" greetings for MMS
                    // we're ignoring the name as that will always be present
                     // Only for PNSS 5.x
                     if (msg_Version != MM_VERSION.MM_VER_7_1)
                     {
                    foreach (string file in files)
                    {
                        if ((Path.GetExtension(file) == ".wav") &&
                            (file != busyGreetingFile) &&
                            (file != noAnswerGreetingFile) &&
                            (file != afterHourGreetingFile) &&
                            (file != nameFile))
                        {
                            greetFileMap[currentGreeting++] = file;
                        }
                    }
                    }
                    break;

                case GreetingMap.GREETING_TYPE.IntExt:
                    // the first greeting is always the Internal greeting
                    // the second greeting is always the External greeting
                    if (msg_Version == MM_VERSION.MM_VER_7_1)
                    {
                        greetFileMap[GREETING_TYPE.GT_71_TUI_INT] = internalGreetingFile;
                        greetFileMap[GREETING_TYPE.GT_71_TUI_EXT] = externalGreetingFile;
                    }
                    else
                    {
                        greetFileMap[currentGreeting++] = internalGreetingFile;
                        greetFileMap[currentGreeting++] = externalGreetingFile;
                    }
                    // check any files in the folder that wasn't mentioned as the 
                    // greetings and put them in the "Any" greetings for MMS
                    // we're ignoring the name as that will always be present
                    // Only for PNSS 5.x
                    if (msg_Version != MM_VERSION.MM_VER_7_1)
                    {
                        foreach (string file in files)
                        {
                            if ((Path.GetExtension(file) == ".wav") &&
                                (file != internalGreetingFile) &&
                                (file != externalGreetingFile) &&
                                (file != nameFile))
                            {
                                greetFileMap[currentGreeting++] = file;
                            }
                        }
                    }
                    break;

                case GreetingMap.GREETING_TYPE.IntExtAfterHour:
                    // the first greeting is always the Internal greeting
                    // the second greeting is always the External greeting
                    // the third greeting is always the Out of Hours greeting
                    if (msg_Version == MM_VERSION.MM_VER_7_1)
                    {
                        greetFileMap[GREETING_TYPE.GT_71_TUI_INT] = internalGreetingFile;
                        greetFileMap[GREETING_TYPE.GT_71_TUI_EXT] = externalGreetingFile;
                    }
                    else
                    {
                        greetFileMap[currentGreeting++] = internalGreetingFile;
                        greetFileMap[currentGreeting++] = externalGreetingFile;
                        // Above 7.1 the external file is also put in the named 7.1 external slot,
                        // besides its "any" slot.
                        if (msg_Version > MM_VERSION.MM_VER_7_1)
                        {
                            greetFileMap[GREETING_TYPE.GT_71_TUI_EXT] = externalGreetingFile;
                        }
                        greetFileMap[currentGreeting++] = afterHourGreetingFile;
                    }

                    // check any files in the folder that wasn't mentioned as the 
                    // greetings and put them in the "Any" greetings for MMS
                    // we're ignoring the name as that will always be present
                    // Only for PNSS 5.x
                    if (msg_Version != MM_VERSION.MM_VER_7_1)
                    {
                        foreach (string file in files)
                        {
                            if ((Path.GetExtension(file) == ".wav") &&
                                (file != internalGreetingFile) &&
                                (file != externalGreetingFile) &&
                                (file != afterHourGreetingFile) &&
                                (file != nameFile))
                            {
                                greetFileMap[currentGreeting++] = file;
                            }
                        }
                    }
                    break;
            }

            // Any greeting-format file other than the recorded name means the mailbox already has
            // greetings; GenerateGreetingRulesValues reads this flag later.
            foreach (string file in files)
            {
                if ((Path.GetExtension(file) == ".wav") && (file != nameFile))
                {   // mailbox is not new, they have og
                    m_bHaveGreetings = true;
                    break;
                }
            }

            return greetFileMap;
        }

        /// <summary>
        /// Same mapping keyed by target greeting names, for any audio extension, with no version
        /// split; leftover files become CustomGreeting1, CustomGreeting2 and so on.
        /// </summary>
        public override Dictionary<string, string> GetGreetingFileMap(string greetingFolderPath, bool IsDefaultGreetingMap, List<String> GreetingSource, string extension)
        {
            Dictionary<string, string> greetFileMap = GetGreetingMapOL();

            string[] files = Directory.GetFiles(greetingFolderPath);
            // Pre-incremented below, so numbering starts at 1: the first leftover is
            // "CustomGreeting1".
            int currentGreeting = 0;
           
            string allCallGreetingFile = GetGreetingFilePath(greetingFolderPath, m_greetingMap.AllCallGreetingId, extension);
            string busyGreetingFile = GetGreetingFilePath(greetingFolderPath, m_greetingMap.BusyGreetingId, extension);
            string noAnswerGreetingFile = GetGreetingFilePath(greetingFolderPath, m_greetingMap.NoAnswerGreetingId, extension);
            string internalGreetingFile = GetGreetingFilePath(greetingFolderPath, m_greetingMap.InternalGreetingId, extension);
            string externalGreetingFile = GetGreetingFilePath(greetingFolderPath, m_greetingMap.ExternalGreetingId, extension);
            string afterHourGreetingFile = GetGreetingFilePath(greetingFolderPath, m_greetingMap.AfterHourGreetingId, extension);

            // The name file uses the same extension as the greetings, so it is left out of the
            // scan whatever the format.
            string nameFile = Path.Combine(greetingFolderPath, "RecordedName" + extension);
            // retrieve the greetings
            switch (m_greetingMap.GreetingType)
            {
                case GreetingMap.GREETING_TYPE.AllCall:
                    // the greeting is always the All Call greeting
                    greetFileMap["External Personal"] = allCallGreetingFile;
                    
                    // check any files in the folder that wasn't mentioned as the 
                    // greetings and put them in the "Any" greetings for MMS
                    // we're ignoring the name as that will always be present
   
                        foreach (string file in files)
                        {
                            if (((Path.GetExtension(file) == extension)) &&
                                (file != allCallGreetingFile) &&
                                (file != nameFile))
                            {
                                greetFileMap[string.Format("CustomGreeting{0}", ++currentGreeting)] = file;
                            }
                        }
                    
                    break;

                case GreetingMap.GREETING_TYPE.BusyNoAnswer:
                    // the first greeting is always the Busy greeting
                    // the second greeting is always the Not Available greeting

                    greetFileMap["External Busy"] = busyGreetingFile;
                    // The source no-answer greeting lands in the target's unavailable slot.
                    greetFileMap["External Unavailable"] = noAnswerGreetingFile;

                    // check any files in the folder that wasn't mentioned as the 
                    // greetings and put them in the "Any" greetings for MMS
                    // we're ignoring the name as that will always be present
                    
                        foreach (string file in files)
                        {
                            if (((Path.GetExtension(file) == extension)) &&
                                (file != busyGreetingFile) &&
                                (file != noAnswerGreetingFile) &&
                                (file != nameFile))
                            {
                                greetFileMap[string.Format("CustomGreeting{0}", ++currentGreeting)] = file;
                            }
                        }
                    
                    break;

                case GreetingMap.GREETING_TYPE.BusyNoAnswerAfterHour:
                    // the first greeting is always the Busy greeting
                    // the second greeting is always the Not Available greeting
               
                    greetFileMap["External Busy"] = busyGreetingFile;
                    greetFileMap["External Unavailable"] = noAnswerGreetingFile;

                    // check any files in the folder that wasn't mentioned as the 
                    // greetings and put them in the "Any" greetings for MMS
                    // we're ignoring the name as that will always be present
                    
                        foreach (string file in files)
                        {
                            if (((Path.GetExtension(file) == extension)) &&
                                (file != busyGreetingFile) &&
                                (file != noAnswerGreetingFile) &&
                                (file != nameFile))
                            {
                                greetFileMap[string.Format("CustomGreeting{0}", ++currentGreeting)] = file;
                            }
                        }
                     
                    break;

                case GreetingMap.GREETING_TYPE.IntExt:

                    // Only the external greeting gets a named slot; the internal file is left out
                    // of the scan but mapped nowhere.
                    greetFileMap["External Personal"] = externalGreetingFile;

                    // check any files in the folder that wasn't mentioned as the 
                    // greetings and put them in the "Any" greetings for MMS
                    // we're ignoring the name as that will always be present
                        foreach (string file in files)
                        {
                            if (((Path.GetExtension(file) == extension)) &&
                                (file != internalGreetingFile) &&
                                (file != externalGreetingFile) &&
                                (file != nameFile))
                            {
                                greetFileMap[string.Format("CustomGreeting{0}", ++currentGreeting)] = file;
                            }
                        }
                    
                    break;

                case GreetingMap.GREETING_TYPE.IntExtAfterHour:
                    

                    // The after-hours file is not excluded here, so if it exists it becomes a
                    // custom greeting.
                    greetFileMap["External Personal"] = externalGreetingFile;
                    // check any files in the folder that wasn't mentioned as the 
                    // greetings and put them in the "Any" greetings for MMS
                    // we're ignoring the name as that will always be present
                        foreach (string file in files)
                        {
                            if (((Path.GetExtension(file) == extension)) &&
                                (file != internalGreetingFile) &&
                                (file != externalGreetingFile) &&
                                (file != nameFile))
                            {
                                greetFileMap[string.Format("CustomGreeting{0}", ++currentGreeting)] = file;
                            }
                        }
                    
                    break;
            }

            // Like the other overload, sets m_bHaveGreetings, which is never reset, so one mailbox
            // with greetings keeps the flag set for later calls on this instance.
            foreach (string file in files)
            {
                if ((Path.GetExtension(file) == extension) && (file != nameFile))
                {   // mailbox is not new, they have og
                    m_bHaveGreetings = true;
                    break;
                }
            }

            return greetFileMap;
        }

        /// <summary>
        /// This method calculates the greeting file names and uploads the greeting rules
        /// for the *listed* values.
        /// </summary>
        /// <param name="mmsComms">MMS commns interface</param>
        /// <param name="greetingFolderPath">path to the temporary audio conversion file folder</param>
        /// <param name="mailboxNumber">the target mailbox</param>
        /// <param name="hasOptGrtTUI">is the OG TUI present</param>
        /// <param name="setEduState">set the Edu state</param>
        public override void GenerateGreetingRulesValues(CommsInterface mmsComms,
            string greetingFolderPath,
            string mailboxNumber,
            bool hasOptGrtTUI,
            bool setEduState)
        {
            bool bHasOptGrt = false;
            AAM_MAILBOX_VALUES amv = new AAM_MAILBOX_VALUES();

           // Optional-greeting rules are written only when the TUI supports them; the active
           // greeting below is set either way.
           if (hasOptGrtTUI) {
                // Generate the optional greetings from the greeting type.
                AAM_OPTIONAL_GREETINGS[] aog = new AAM_OPTIONAL_GREETINGS[9];
                int index = 0;
                switch (m_greetingMap.GreetingType)
                {
                    case GreetingMap.GREETING_TYPE.IntExt:
                        aog[index].GreetingNumber = "1";
                        aog[index++].GreetingRule = 61;
                        aog[index].GreetingNumber = "2";
                        aog[index++].GreetingRule = 62;
                        aog[index].GreetingNumber = "3";
                        // The third entry is written but index stops at 2; the loop from 3 leaves
                        // it as set here.
                        aog[index].GreetingRule = 0;
                        break;

                    case GreetingMap.GREETING_TYPE.BusyNoAnswerAfterHour:
                        aog[index].GreetingNumber = "1";
                        aog[index++].GreetingRule = 23;
                        aog[index].GreetingNumber = "2";
                        aog[index++].GreetingRule = 39;
                        aog[index].GreetingNumber = "3";
                        aog[index].GreetingRule = 59;
                        break;

                    case GreetingMap.GREETING_TYPE.BusyNoAnswer:
                        aog[index].GreetingNumber = "1";
                        aog[index++].GreetingRule = 31;
                        aog[index].GreetingNumber = "2";
                        aog[index++].GreetingRule = 47;
                        aog[index].GreetingNumber = "3";
                        aog[index].GreetingRule = 0;
                        break;

                    case GreetingMap.GREETING_TYPE.IntExtAfterHour:
                        aog[index].GreetingNumber = "1";
                        aog[index++].GreetingRule = 53;
                        aog[index].GreetingNumber = "2";
                        aog[index++].GreetingRule = 54;
                        aog[index].GreetingNumber = "3";
                        aog[index].GreetingRule = 59;
                        break;

                    // All-call leaves index at 0, so no optional-greeting rules are written and
                    // the active greeting falls back to personal.
                    case GreetingMap.GREETING_TYPE.AllCall:
                        break;
                }
                if (index > 0)
                {
                    // now fill in the blanks in the array
                    for (int i = 3; i < 9; i++)
                    {
                        int len = i + 1;
                        aog[i].GreetingNumber = len.ToString();
                        aog[i].GreetingRule = 0;
                    }

                    for (int i = 0; i < aog.Length; i++)
                    {
                        // Every rule set here is 0 or more, so all nine are written; only a
                        // positive rule counts as an active optional greeting.
                        if (aog[i].GreetingRule >= 0)
                        {
                            mmsComms.SetSubscriberVariable(mailboxNumber, string.Format(AAM_OPT_GRT_RULE_TEMPLATE, aog[i].GreetingNumber), aog[i].GreetingRule.ToString());
                            if (aog[i].GreetingRule > 0)
                            {
                                DisplayOptionalGreeting(mailboxNumber, string.Format(AAM_OPT_GRT_RULE_TEMPLATE, aog[i].GreetingNumber));
                                bHasOptGrt = true; // return the state of the optional greeting
                            }
                        }
                    }
                }
            }
            // Now active greeting from optional greeting
            if (m_bHaveGreetings)
            {
                if (bHasOptGrt)
                {
                    amv.ActiveGreeting = OPTIONAL_ENABLED;
                }
                else
                {
                    amv.ActiveGreeting = PERSONAL_ENABLED;
                }
                mmsComms.SetSubscriberVariable(mailboxNumber, ACTIVE_GREETING_ENTRY, amv.ActiveGreeting);
                DisplayActGreeting(amv.ActiveGreeting, mailboxNumber);
                if (setEduState)
                {
                    // The educator value is written as given to the init-status attribute; its
                    // meaning is not shown here.
                    amv.EducatorState = "131079";
                    mmsComms.SetSubscriberVariable(mailboxNumber, "msgVoiceMailBoxInitStatus", amv.EducatorState);
                    DisplayInitStatus(mailboxNumber, "msgVoiceMailBoxInitStatus", amv.EducatorState);
                }
            }
        } // GenerateGreetingRulesValues

        /// <summary>
        /// This method generates a greeting rules XML document file.
        /// </summary>
        /// <param name="mmsComms">MMS commns interface</param>
        /// <param name="greetingFolderPath">path to the temporary audio conversion file folder</param>
        /// <param name="mailboxNumber">the target mailbox</param>
        /// <param name="setEduState">set the Edu state</param>
        public override void GenerateGreetingRulesFile(CommsInterface mmsComms, 
            string greetingFolderPath, 
            string mailboxNumber,
            bool setEduState)
        {
            // only executed for the MMT.
            GreetingRulesXMLDoc grt = new GreetingRulesXMLDoc();
            // Each case adds rules in reverse greeting-number order, so the highest-numbered
            // greeting is added first.
            switch (m_greetingMap.GreetingType)
            {
                case GreetingMap.GREETING_TYPE.BusyNoAnswer:
                    grt.AddNoAnswerGreeting("2", true);
                    grt.AddBusyGreeting("1", true);
                    break;

                case GreetingMap.GREETING_TYPE.BusyNoAnswerAfterHour:
                    grt.AddOutOfHoursGreeting("3", true);
                    grt.AddNoAnswerGreeting("2", true);
                    grt.AddBusyGreeting("1", true);
                    break;

                case GreetingMap.GREETING_TYPE.IntExt:
                    grt.AddExternalGreeting("2", true);
                    grt.AddInternalGreeting("1", true);
                    break;

                case GreetingMap.GREETING_TYPE.IntExtAfterHour:
                    grt.AddOutOfHoursGreeting("3", true);
                    grt.AddExternalGreeting("2", true);
                    grt.AddInternalGreeting("1", true);
                    break;

                // All-call adds no rules, so an empty rules document is still saved.
                case GreetingMap.GREETING_TYPE.AllCall:
                    break;
            }

            if (setEduState)
            {
                // This path writes the educator state to a different attribute than
                // GenerateGreetingRulesValues does.
                mmsComms.SetSubscriberVariable(mailboxNumber, "umEducatorState", "7");
                DisplayInitStatus(mailboxNumber, "umEducatorState", "7");
            }
            // Always written to this fixed name in the greeting folder, replacing any earlier file
            // there.
            grt.SaveToFile(Path.Combine(greetingFolderPath, "umGreetingRulesXML.xml"));
        } // GenerateGreetingRulesFile

        /// <summary>
        /// This method creates the mailbox properties file.
        /// </summary>
        /// <param name="mmsComms">MMS commns interface</param>
        /// <param name="mailboxNumber">the target mailbox</param>
        /// <returns>The mailbox properties XML file.</returns>
        public override string GenerateMailboxPropertiesFile(CommsInterface mmsComms, string mailboxNumber)
        {
            string properties = null;
            XmlDataDocument xmlDoc = new XmlDataDocument();
            // A COM failure in reading the current properties falls back to the default file in
            // the MMT data folder; any other exception goes to the caller.
            try
            {
                properties = mmsComms.GetMailboxProperties();
                xmlDoc.LoadXml(properties);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // blank mailbox property set
               StreamReader sr = new StreamReader(Path.Combine(Config.MMTDataPath, "MailboxPropertiesDefault.xml"));
                xmlDoc.Load(sr);
            }

            XmlNodeList list = xmlDoc.GetElementsByTagName("TAG");
            // For all-call mailboxes the properties pass through unchanged apart from ApplyXmlFix.
            if (m_greetingMap.GreetingType != GreetingMap.GREETING_TYPE.AllCall)
            {
                foreach (XmlNode node in list)
                {
                    // Each value is the TAG element's next sibling; a TAG with no sibling would
                    // throw here.
                    if (node.InnerText == "0x4d05")
                    {
                        node.NextSibling.InnerText = "1";// TUI Internal Call Type
                    }
                    else if (node.InnerText == "0x4d07")
                    {
                        node.NextSibling.InnerText = "2";// TUI NoAnswer Call Type
                    }
                    else if (node.InnerText == "0x6d04")
                    {
                        node.NextSibling.InnerText = "true"; // record greeting for Internal call
                    }
                    else if (node.InnerText == "0x6d06")
                    {
                        node.NextSibling.InnerText = "true"; // record greeting for NoAnswer call
                    }
                }
            }

            StringWriter strwrtr = new StringWriter();
            XmlTextWriter xmlTxtWrt = new XmlTextWriter(strwrtr);
            xmlDoc.Save(xmlTxtWrt);
            properties = strwrtr.ToString();
            // The serialized XML is post-processed by the base ApplyXmlFix before being returned.
            properties = ApplyXmlFix(properties);
            return properties;
        } // GenerateMailboxPropertiesFile

        /// <summary>
        /// This method saves the mapping representation to a file
        /// </summary>
        /// <param name="folderPath">the absolute path to save to</param>
        public override void SaveToFile(string folderPath)
        {
            m_greetingMap.Save(Path.Combine(folderPath, "GreetingMap.txt"));
        }

        /// <summary>
        /// The map is created with the "Upload" name; Load fills it, and before Load the greeting
        /// type and ids are unset.
        /// </summary>
        private GreetingMap m_greetingMap = new GreetingMap("Upload");
        private bool m_bHaveGreetings = false;
        #region local methods
        /// <summary>
        /// Private helper method
        /// </summary>

        private string GetGreetingFilePath(string filePath, int greetingID, string extension)
        {
            string fileName = GetGreetingFileName(greetingID);
            if (fileName != null)
            {
                return Path.Combine(filePath, (fileName + extension));
            }
            return null;

        }

        private string GetGreetingFilePath(string filePath, int greetingID)
        {
            string fileName = GetGreetingFileName(greetingID);
            if (fileName != null)
            {
                return Path.Combine(filePath, (fileName + ".wav"));
            }
            return null;

        }

        /// <summary>
        /// An id of 0 means no file for that greeting, so null is returned; id 3 gives "Greeting3".
        /// </summary>
        private string GetGreetingFileName(int greetingID)
        {
            string name = null;

            if (greetingID != 0)
            {
                name = string.Format("Greeting{0}", greetingID);
            }
            return name;
        }
        #region local debug

        private void DisplayActGreeting(string message, string mailbox)
        {
            Log.Instance().LogEvent(Severity.Info, "Conversion", "Active Greeting for mailbox {0} set to {1}.", mailbox, message);
        }
        private void DisplayInitStatus(string mailbox, string message, string value)
        {
            Log.Instance().LogEvent(Severity.Info, "Conversion", "LDAP attribute {1} value changed to {2} for mailbox {0}.", mailbox, message, value);
        }
        #endregion
        #endregion
    }
}
