/*
 * Answers questions about station models from one XML document, which is loaded the first time the
 * shared instance is used. It can tell whether a model exists and read its flags: programmable,
 * hotline, soft keys, set kind, protocol type and override. It also returns the model's voicemail
 * field id and the full list of its buttons. Every query finds the model by matching the Model
 * attribute of a CMModel element anywhere in the document, then reads attributes or child elements
 * of that node. GetButtonsList builds on IsSupported, IsProgrammable and IsNortelSet, and
 * addModule writes a module's field into a NetTableRecord.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.HSMT.Data
{
    /// <summary>
    /// Holds the parsed document for the life of the process, and nothing reloads it, so changes to
    /// the file after the first GetInstance call are not seen.
    /// </summary>
    public class StationButtons
    {
        private XmlDocument xdButtons;

        private static StationButtons Instance;

        /// <summary>
        /// Creates the instance on the first call; if loading throws, Instance stays null and the
        /// exception reaches the caller, so the next call tries the load again.
        /// </summary>
        public static StationButtons GetInstance()
        {
            if (Instance == null)
            {
                Instance = new StationButtons();
            }

            return Instance;
        }

        private StationButtons()
        {
            try
            {
                xdButtons = new XmlDocument();
                // The folder comes from the HSMTConfig singleton, so that configuration must be
                // usable before the first GetInstance call.
                string s = HSMTConfig.Instance.HSMTprogFilesPath;
                xdButtons.Load(s + "\\\\CMModelKeyFids.xml");
            }
            catch (Exception e)
            {
                // Any load or parse failure reaches GetInstance's caller instead of leaving an
                // empty document behind.
                throw e;
            }
        }

        /// <summary>
        /// True when any CMModel element has a Model attribute exactly equal to sType; the match is
        /// case-sensitive.
        /// </summary>
        public bool IsSupported(string sType)
        {
            if (xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']") != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the exact lowercase value y counts; a missing model, a missing attribute, an empty
        /// value or any other text gives false. GetButtonsList returns nothing for models where
        /// this is false.
        /// </summary>
        public bool IsProgrammable(string sType)
        {
            XmlNode node = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");

            if (node != null)
            {
                XmlNode attrProgrammable = node.Attributes.GetNamedItem("Programmable");

                if (attrProgrammable != null)
                {
                    if (attrProgrammable.Value != null && !String.IsNullOrEmpty(attrProgrammable.Value))
                    {
                        if (attrProgrammable.Value.Equals("y"))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Follows the same rule as IsProgrammable, but reads the lowercase hotline attribute.
        /// </summary>
        public bool HasHotline(string sType)
        {
            XmlNode node = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");

            if (node != null)
            {
                XmlNode attrHotline = node.Attributes.GetNamedItem("hotline");

                if (attrHotline != null)
                {
                    if (attrHotline.Value != null && !String.IsNullOrEmpty(attrHotline.Value))
                    {
                        if (attrHotline.Value.Equals("y"))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Tells whether soft key set sSet applies to the model. softkeysets=all accepts any sSet,
        /// partial accepts it only when some SoftKeySets/Set element under the model has exactly
        /// that text, and any other value, or no value, gives false.
        /// </summary>
        public bool HasSoftKeys(string sType, string sSet)
        {
            XmlNode node = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");

            if (node != null)
            {
                XmlNode attrHasSKSet = node.Attributes.GetNamedItem("softkeysets");

                if (attrHasSKSet != null)
                {
                    if (attrHasSKSet.Value != null && !String.IsNullOrEmpty(attrHasSKSet.Value))
                    {
                        if (attrHasSKSet.Value.Equals("all"))
                        {
                            return true;
                        }
                        else if (attrHasSKSet.Value.Equals("partial"))
                        {
                            // The descendant search finds Set elements at any depth under the
                            // model node, and the first match ends the loop.
                            XmlNodeList nlSKSets = node.SelectNodes(".//SoftKeySets/Set");

                            foreach (XmlNode tmp in nlSKSets)
                            {
                                if (tmp.InnerText == sSet)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A value of y always qualifies, while x qualifies only when bXPort is true, so with the
        /// default argument x counts as false. GetButtonsList calls this without bXPort.
        /// </summary>
        public bool IsNortelSet(string sType, bool bXPort = false)
        {
            XmlNode node = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");

            if (node != null)
            {
                XmlNode attrNortel = node.Attributes.GetNamedItem("NortelSet");

                if (attrNortel != null)
                {
                    if (attrNortel.Value != null && !String.IsNullOrEmpty(attrNortel.Value))
                    {
                        if (attrNortel.Value.Equals("y") || (bXPort && attrNortel.Value.Equals("x")))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the Type attribute, and only s gives true; IsH323 reads the same attribute, so at
        /// most one of the two is true for a model.
        /// </summary>
        public bool IsSIP(string sType)
        {
            XmlNode node = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");

            if (node != null)
            {
                XmlNode attrSocialMedia = node.Attributes.GetNamedItem("Type");

                if (attrSocialMedia != null)
                {
                    if (attrSocialMedia.Value != null && !String.IsNullOrEmpty(attrSocialMedia.Value))
                    {
                        if (attrSocialMedia.Value.Equals("s"))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only h in the Type attribute gives true, so a model with no Type attribute is neither
        /// SIP nor H323.
        /// </summary>
        public bool IsH323(string sType)
        {
            XmlNode node = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");

            if (node != null)
            {
                XmlNode attrSocialMedia = node.Attributes.GetNamedItem("Type");

                if (attrSocialMedia != null)
                {
                    if (attrSocialMedia.Value != null && !String.IsNullOrEmpty(attrSocialMedia.Value))
                    {
                        if (attrSocialMedia.Value.Equals("h"))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads CMModelOverride from the first ButtonRanges element found under the model; only y
        /// gives true, and a model with no ButtonRanges gives false.
        /// </summary>
        public bool IsModelButtonsOverride(string sType)
        {
            XmlNode node = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");

            if (node != null)
            {
                XmlNode buttonRangesNode = node.SelectSingleNode(".//ButtonRanges");

                if (buttonRangesNode != null)
                {
                    XmlNode attrOverride = buttonRangesNode.Attributes.GetNamedItem("CMModelOverride");

                    if (attrOverride != null)
                    {
                        if (attrOverride.Value != null && !String.IsNullOrEmpty(attrOverride.Value))
                        {
                            if (attrOverride.Value.Equals("y"))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns 0 when the model or its direct voicemail child is missing.
        /// </summary>
        public int GetVoiceMailFid(string sType)
        {
            int vmFid = 0;

            XmlNode node = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");

            if (node != null)
            {
                XmlNode currentNode = node.SelectSingleNode("./voicemail");
                if (currentNode != null)
                {
                    // The text is read as hexadecimal, so 1A gives 26; text that is not hex throws
                    // a FormatException to the caller.
                    vmFid = int.Parse(currentNode.InnerText, System.Globalization.NumberStyles.HexNumber);
                }
            }

            return vmFid;
        }

        /// <summary>
        /// Builds the model's buttons in a fixed order: fixed keys, then call appearances, then
        /// each ButtonRange in document order. Returns an empty list, not null, for unknown or
        /// non-programmable models. sKEM matters only for the ranges of IsNortelSet models.
        /// </summary>
        public List<CMStationButton> GetButtonsList(string sType, string sKEM)
        {
            List<CMStationButton> lButtons = new List<CMStationButton>();

            if (IsSupported(sType) && IsProgrammable(sType))
            {
                XmlNode node = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");

                if (node != null)
                {
                    //fixed keys
                    XmlNodeList nlFixedKeys = node.SelectNodes(".//FixedKeys/FixedKey");

                    foreach (XmlNode tmp in nlFixedKeys)
                    {
                        // Fixed keys keep their element text and use 0 for the numeric field and
                        // "0" for the label.
                        CMStationButton button = new CMStationButton('f', tmp.InnerText, 0, "0");

                        lButtons.Add(button);
                    }

                    //call appr
                    XmlNode callApprRange = node.SelectSingleNode(".//CallAppr");

                    // CallApprStart is hexadecimal and CallApprNum is decimal, and a missing or
                    // empty attribute leaves 0. For example, start 20 and number 3 give three 'c'
                    // buttons at 32, 33 and 34, while number 0 adds none.
                    if (callApprRange != null)
                    {
                        XmlAttributeCollection attrsApprRange = callApprRange.Attributes;
                        int iCallApprStart = 0;
                        int iCallApprNumber = 0;

                        XmlNode callApprStart = attrsApprRange.GetNamedItem("CallApprStart");
                        if (callApprStart != null && !String.IsNullOrEmpty(callApprStart.Value))
                        {
                            iCallApprStart = int.Parse(callApprStart.Value, System.Globalization.NumberStyles.HexNumber);
                        }

                        XmlNode callApprNumber = attrsApprRange.GetNamedItem("CallApprNum");
                        if (callApprNumber != null && !String.IsNullOrEmpty(callApprNumber.Value))
                        {
                            iCallApprNumber = int.Parse(callApprNumber.Value);
                        }

                        for (int i = 0; i < iCallApprNumber; ++i)
                        {
                            CMStationButton button = new CMStationButton('c', "", iCallApprStart + i, "0");

                            lButtons.Add(button);
                        }
                    }

                    XmlNodeList nlButtonRanges = node.SelectNodes(".//ButtonRanges/ButtonRange");

                    // Each range starts from start 0, count 0 and module 'b', so a range with no
                    // attributes adds no buttons.
                    foreach (XmlNode tmpRange in nlButtonRanges)
                    {
                        XmlAttributeCollection attrRange = tmpRange.Attributes;
                        int iStart = 0;
                        int iNum = 0;
                        char cModule = 'b';

                        XmlNode start = attrRange.GetNamedItem("ButtonStart");
                        if (start != null && !String.IsNullOrEmpty(start.Value))
                        {
                            // ButtonStart is hexadecimal, like CallApprStart.
                            iStart = int.Parse(start.Value, System.Globalization.NumberStyles.HexNumber);
                        }                        

                        string sID = "";

                        XmlNode id = attrRange.GetNamedItem("id");
                        if (id != null && !String.IsNullOrEmpty(id.Value))
                        {
                            sID = id.Value;
                        }

                        // For IsNortelSet models, every range except id 1 takes its count from
                        // sKEM instead of ButtonNum: KEM3 gives 18, KBA gives 22, and an
                        // unrecognised sKEM, including null, gives 0, so the range adds nothing.
                        // Ranges with id 1, and all ranges of other models, read the decimal
                        // ButtonNum.
                        if (IsNortelSet(sType) && !sID.Equals("1"))
                        {
                            switch (sKEM)
                            {
                                case "KEM2":
                                    iNum = 24;
                                    break;

                                case "KEM3":
                                    iNum = 18;
                                    break;

                                case "KEM4":
                                    iNum = 12;
                                    break;

                                case "KBA":
                                    iNum = 22;
                                    break;

                                case "DBA":
                                    iNum = 8;
                                    break;

                                case "AOM":
                                    iNum = 22;
                                    break;

                                default:
                                    break;
                            }
                        }
                        else
                        {
                            XmlNode num = attrRange.GetNamedItem("ButtonNum");
                            if (num != null && !String.IsNullOrEmpty(num.Value))
                            {
                                iNum = int.Parse(num.Value);
                            }
                        }

                        XmlNode module = attrRange.GetNamedItem("Module");
                        if (module != null && !String.IsNullOrEmpty(module.Value))
                        {
                            // Only the first character of Module is kept, so a value such as 23 is
                            // treated as '2'.
                            cModule = module.Value.ToCharArray()[0];
                        }

                        for (int i = 1; i <= iNum; ++i)
                        {
                            string sButtonNum = "";

                            // In a range with id 2, the numeric field jumps by 8 from the sixth
                            // button on: with start 16, button 5 gets 21 and button 6 gets 30.
                            // iStart stays raised only for the rest of that range, because each
                            // range reads its own start.
                            if ((i == 6) && sID.Equals("2"))
                            {
                                iStart += 8;
                            }

                            // Labels continue numbering across modules: module '2' turns 1..n into
                            // 25 and up, module '3' into 49 and up, and any other module,
                            // including the default 'b', keeps 1..n.
                            switch (cModule)
                            {
                                case '2':
                                    sButtonNum = (i + 24).ToString();
                                    break;

                                case '3':
                                    sButtonNum = (i + 48).ToString();
                                    break;

                                default:
                                    sButtonNum = i.ToString();
                                    break;
                            }                           

                            // The module character becomes the button type, and the numeric field
                            // is the start plus the position, so start 16 with positions 1..3
                            // gives 17, 18 and 19.
                            CMStationButton button = new CMStationButton(cModule, "", iStart + i, sButtonNum);

                            lButtons.Add(button);
                        }
                    }
                }
            }

            return lButtons;
        }

        /// <summary>
        /// Looks up a Module element whose Type attribute equals module anywhere in the document,
        /// not within a CMModel. If that element or a non-empty SetFid is missing, nothing is
        /// written to record.
        /// </summary>
        public void addModule(char module, NetTableRecord record, int iNum)
        {
            XmlNode node = xdButtons.SelectSingleNode("//Module[@Type='" + module + "']");

            if (node != null)
            {
                XmlAttributeCollection attrMod = node.Attributes;

                XmlNode fid = attrMod.GetNamedItem("SetFid");

                if (fid != null && !String.IsNullOrEmpty(fid.Value))
                {
                    string sFid = fid.Value;

                    XmlNode value = attrMod.GetNamedItem("Value");
                    string sValue = "";

                    if (value != null && !String.IsNullOrEmpty(value.Value))
                    {
                        sValue = value.Value;
                    }

                    // SetFid is hexadecimal, and an absent or empty Value attribute is written as
                    // an empty string.
                    int ifid = int.Parse(sFid, System.Globalization.NumberStyles.HexNumber);

                    record.Set(ifid, sValue);

                    // A zero iNum writes only the SetFid field; otherwise the count is also
                    // stored, as a decimal string, in a second field of the record.
                    if (iNum != 0)
                    {
                        record.Set(-1609367808, iNum.ToString());
                    }
                }
            }
        }
    }
}
