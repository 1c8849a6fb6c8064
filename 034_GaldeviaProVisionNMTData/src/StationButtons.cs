/*
 * Answers questions about phone-set models from an XML catalogue, which is loaded once into a
 * lazily created single instance, and builds each model's list of station buttons. Every query
 * finds the model with the same XPath lookup on the CMModel element's Model attribute. Flags are
 * read as the literal "y" or as other short codes. GetButtonsList runs the support and
 * programmability checks first, then adds fixed keys, call appearances and button ranges in that
 * order. As a side effect it stores the call-appearance count and fids, which the two public
 * properties return. addModule copies a module's configured field and value into a NetTableRecord.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.NMT.Data
{
    public class StationButtons
    {
        /// <summary>
        /// Parsed catalogue, loaded in the constructor and only read after that.
        /// </summary>
        private XmlDocument xdButtons;

        /// <summary>
        /// Fids of the call appearances built by the latest GetButtonsList call whose model has a
        /// CallAppr element; a call for a model without one leaves the previous list in place.
        /// </summary>
        private List<int> m_callapprFIDList;
        /// <summary>
        /// Count that matches m_callapprFIDList and is kept under the same rule; it stays 0 until
        /// such a call happens.
        /// </summary>
        private int m_iCallApprs;

        public List<int> FixedCallApprsFIDs
        {
            get
            {
                return m_callapprFIDList;
            }
        }
        public int FixedCallApprs
        {
            get
            {
                return m_iCallApprs;
            }
        }

        /// <summary>
        /// Shared instance, created on the first GetInstance call.
        /// </summary>
        static StationButtons Instance = null;

        private StationButtons()
        {
            try
            {
                xdButtons = new XmlDocument();
                string sPath = NMTConfig.Instance.DataFilesPath;
                // The file name is appended to the configured data directory; a missing or
                // malformed file throws here, and the catch below passes the exception on to the
                // caller.
                xdButtons.Load(sPath + "\\\\CMModelKeyFids.xml");
                m_callapprFIDList = new List<int>();
                m_iCallApprs = 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public static StationButtons GetInstance()
        {
            if (Instance == null)
            {
                // If the constructor throws, Instance stays null and the next call tries the load
                // again.
                Instance = new StationButtons();
            }
            return Instance;
        }

        public bool IsSupported(string sType)
        {
            // Matches the Model attribute exactly; only the presence of the element is checked.
            XmlNode mdl = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");
            if (mdl != null)
                return true;
            return false;
        }

        public bool IsProgrammable(string sType)
        {
            XmlNode mdl = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");
            if (mdl != null)
            {
                XmlNode prog = mdl.Attributes.GetNamedItem("Programmable");
                // Only the exact lowercase "y" counts; a missing attribute or any other value
                // gives false.
                if (prog != null && !string.IsNullOrEmpty(prog.Value) && prog.Value.Equals("y"))
                    return true;
            }
            return false;
        }
        public bool HasHotline(string sType)
        {
            XmlNode mdl = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");
            if (mdl != null)
            {
                XmlNode prog = mdl.Attributes.GetNamedItem("hotline");
                // Same rule as IsProgrammable, applied to the lowercase hotline attribute.
                if (prog != null && !string.IsNullOrEmpty(prog.Value) && prog.Value.Equals("y"))
                    return true;
            }
            return false;
        }
        public bool HasSoftKeys(string sType, string sSet)
        {
            XmlNode mdl = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");
            if (mdl != null)
            {
                XmlNode skeys = mdl.Attributes.GetNamedItem("softkeysets");
                if (skeys != null && !string.IsNullOrEmpty(skeys.Value))
                {
                    // "all" accepts any set name without looking at sSet, and "partial" needs an
                    // exact, case-sensitive match with one SoftKeySets/Set text. Any other value,
                    // or no attribute at all, gives false.
                    if (skeys.Value.Equals("all"))
                        return true;
                    else if (skeys.Value.Equals("partial"))
                    {
                        XmlNodeList softkeysets = mdl.SelectNodes(".//SoftKeySets/Set");
                        foreach (XmlNode softkey in softkeysets)
                        {
                            if (softkey.InnerText == sSet)
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        public bool IsNortelSet(string sType, bool bXPort = false)
        {
            XmlNode mdl = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");
            if (mdl != null)
            {
                XmlNode nortelset = mdl.Attributes.GetNamedItem("NortelSet");
                if (nortelset != null && !string.IsNullOrEmpty(nortelset.Value))
                {
                    // bXPort widens the match to include the value "x", so NortelSet="x" gives
                    // true only when bXPort is true. With the default false, only "y" counts.
                    if (nortelset.Value.Equals("y") || (bXPort == true && nortelset.Value.Equals("x")))
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Defaults to true, so an unknown model, a missing or empty Type, or any Type other than
        /// "h" or "n" all count as SIP; only those two codes give false.
        /// </summary>
        public bool IsSIPstation(string sType)
        {
            XmlNode mdl = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");
            if (mdl != null)
            {
                XmlNode type = mdl.Attributes.GetNamedItem("Type");
                if (type != null && !string.IsNullOrEmpty(type.Value))
                {
                    if (type.Value.Equals("h") || type.Value.Equals("n"))
                        return false;
                }
            }
            return true;
        }

        public bool IsSupportedACD(string sType, string sSet)
        {
            XmlNode mdl = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");
            if (mdl != null)
            {
                // Unlike HasSoftKeys there is no catch-all value, so sSet must equal one
                // ACDSets/Set text exactly.
                XmlNodeList acdsets = mdl.SelectNodes(".//ACDSets/Set");
                foreach (XmlNode item in acdsets)
                {
                    if (item.InnerText == sSet)
                        return true;
                }
            }
            return false;
        }

        public bool IsModelButtonsOverride(string sType)
        {
            XmlNode mdl = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");
            if (mdl != null)
            {
                // The flag is read from the first ButtonRanges element under the model, not from
                // the CMModel element itself.
                XmlAttributeCollection mAttributes = (mdl.SelectSingleNode(".//ButtonRanges")).Attributes;
                XmlNode overr = mAttributes.GetNamedItem("CMModelOverride");
                if (overr != null && !string.IsNullOrEmpty(overr.Value) && overr.Value.Equals("y"))
                    return true;
            }
            return false;
        }

        public int GetVoiceMailFid(string sType)
        {
            int fid = 0;
            XmlNode mdl = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");
            if (mdl != null)
            {
                // Only a voicemail child directly under the model is read. Its text is parsed as
                // hex, so "1A" gives 26, and 0 is returned when the model or the element is
                // absent.
                XmlNode voicemail = mdl.SelectSingleNode("./voicemail");
                if (voicemail != null)
                {
                    fid = int.Parse(voicemail.InnerText, System.Globalization.NumberStyles.HexNumber);
                }
            }
            return fid;
        }

        /// <summary>
        /// Builds the ordered button list for a model: fixed keys first, then call appearances,
        /// then each ButtonRange in document order. An unsupported or non-programmable model gives
        /// an empty list. sKEM only matters for flagged ranges other than id "1", and bIsFPE only
        /// picks the call-appearance name.
        /// </summary>
        public List<CMStationButton> GetButtonsList(string sType, string sKEM, bool bIsFPE)
        {
            List<CMStationButton> fids = new List<CMStationButton>();
            if (IsSupported(sType))
            {
                if (IsProgrammable(sType))
                {
                    XmlNode mdl = xdButtons.SelectSingleNode("//CMModel[@Model='" + sType + "']");
                    if (mdl != null)
                    {
                        XmlNodeList fixedkeys = mdl.SelectNodes(".//FixedKeys/FixedKey");
                        foreach (XmlNode k in fixedkeys)
                        {
                            // Fixed keys are created with the literal 0 and "0" rather than a
                            // computed fid, and are never checked for duplicates.
                            CMStationButton button = new CMStationButton('f', k.InnerText, 0, "0");
                            fids.Add(button);
                        }

                        XmlNode callappr = mdl.SelectSingleNode(".//CallAppr");
                        if (callappr != null)
                        {
                            XmlAttributeCollection mAttributes = callappr.Attributes;
                            // The start is hex but the count is decimal, so CallApprStart="10" and
                            // CallApprNum="3" give fids 16, 17 and 18, labelled "0" to "2".
                            int callapprStart = 0, callapprNum = 0;
                            XmlNode cStart = mAttributes.GetNamedItem("CallApprStart");
                            if (cStart != null && !string.IsNullOrEmpty(cStart.Value))
                            {
                                callapprStart = int.Parse(cStart.Value, System.Globalization.NumberStyles.HexNumber);
                            }
                            XmlNode cNum = mAttributes.GetNamedItem("CallApprNum");
                            if (cNum != null && !string.IsNullOrEmpty(cNum.Value))
                            {
                                callapprNum = int.Parse(cNum.Value);
                            }

                            // The shared state is overwritten and cleared before it is refilled,
                            // so the properties describe this model only.
                            m_iCallApprs = callapprNum;
                            m_callapprFIDList.Clear();
                            string bFName = bIsFPE ? "brdg-appr" : "call-appr";
                            for (int i = 0; i < callapprNum; ++i)
                            {
                                CMStationButton button = new CMStationButton('c', bFName, callapprStart + i, i.ToString());
                                // Call appearances are marked used as soon as they are created.
                                button.IsUsed = true;
                                fids.Add(button);
                                m_callapprFIDList.Add(callapprStart + i);
                            }

                        }

                        XmlNodeList ranges = mdl.SelectNodes(".//ButtonRanges/ButtonRange");
                        foreach (XmlNode rng in ranges)
                        {
                            XmlAttributeCollection mAttributes = rng.Attributes;

                            // Module falls back to 'b' when the range has no Module attribute.
                            int buttonStart = 0; int buttonNum = 0; char module = 'b';
                            XmlNode bStart = mAttributes.GetNamedItem("ButtonStart");
                            if (bStart != null && !string.IsNullOrEmpty(bStart.Value))
                            {
                                buttonStart = int.Parse(bStart.Value, System.Globalization.NumberStyles.HexNumber);
                            }
                            string id = "";
                            XmlNode xid = mAttributes.GetNamedItem("id");
                            if (xid != null && !string.IsNullOrEmpty(xid.Value))
                            {
                                id = xid.Value;
                            }
                            // For models whose set flag is "y" ("x" is not accepted here, because
                            // bXPort is left false), every range except id "1" takes its size from
                            // sKEM instead of ButtonNum. An unknown or empty sKEM leaves that
                            // range with 0 buttons.
                            if (IsNortelSet(sType) && !id.Equals("1"))
                            {
                                switch (sKEM)
                                {
                                    case "KEM2":
                                        buttonNum = 24; break;
                                    case "KEM3":
                                        buttonNum = 18; break;
                                    case "KEM4":
                                        buttonNum = 12; break;
                                    case "KBA":
                                        buttonNum = 22; break;
                                    case "DBA":
                                        buttonNum = 8; break;
                                    case "AOM":
                                        buttonNum = 22; break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                XmlNode bNum = mAttributes.GetNamedItem("ButtonNum");
                                if (bNum != null && !string.IsNullOrEmpty(bNum.Value))
                                {
                                    buttonNum = int.Parse(bNum.Value);
                                }
                            }
                            XmlNode mod = mAttributes.GetNamedItem("Module");
                            if (mod != null && !string.IsNullOrEmpty(mod.Value))
                            {
                                // Only the first character of Module is used.
                                module = mod.Value[0];
                            }
                            for (int i = 0; i < buttonNum; ++i)
                            {
                                CMStationButton button = null;
                                // Flagged models add every range button even when its fid repeats
                                // an earlier one; other models drop duplicates below.
                                if (IsNortelSet(sType))
                                {
                                    // In range id "3" the start moves up by 8 when index 5 is
                                    // reached and stays moved. With a start of 0x40, indices 0-4
                                    // give 64-68, index 5 gives 77 and index 6 gives 78.
                                    if (i == 5 && id.Equals("3"))
                                    {
                                        buttonStart += 8;
                                    }
                                    button = new CMStationButton(module, "", buttonStart + i, i.ToString());
                                }
                                else
                                {
                                    //if a button is present in a single range, it is a button else it is a lamp
                                    button = new CMStationButton(module, "", buttonStart + i, i.ToString());
                                    // The lookup covers call appearances and buttons from earlier
                                    // ranges, so a fid listed in two ranges is kept only from the
                                    // first.
                                    if (fids.Find(x => x.Fid == button.Fid) != null)
                                    {
                                        continue;
                                    }
                                }
                                fids.Add(button);
                            }
                        }

                    }
                }
            }
            return fids;
        }
        /// <summary>
        /// Looks up the Module element whose Type equals the module letter. If it has a SetFid, its
        /// Value (empty string if absent) is written into record under that field id; nothing
        /// happens when the element or SetFid is missing.
        /// </summary>
        public void addModule(char module, NetTableRecord record, int iNum)
        {
            XmlNode mdl = xdButtons.SelectSingleNode("//Module[@Type='" + module + "']");
            if (mdl != null)
            {
                XmlAttributeCollection mAttributes = (mdl).Attributes;
                var xSetFid = mAttributes.GetNamedItem("SetFid");
                if (xSetFid != null && !string.IsNullOrEmpty(xSetFid.Value))
                {
                    string sCode = xSetFid.Value;
                    XmlNode xVal = mAttributes.GetNamedItem("Value");
                    string value = "";
                    if (xVal != null && !string.IsNullOrEmpty(xVal.Value))
                    {
                        value = xVal.Value;
                    }
                    // SetFid is hex, so "100" gives 256; text that is not hex throws.
                    int fid = int.Parse(sCode, System.Globalization.NumberStyles.HexNumber);
                    record.Set(fid, value);
                    // A nonzero iNum is also written as text under a constant field id; zero skips
                    // that write.
                    if (iNum != 0)
                    {
                        record.Set(-1609367808, iNum.ToString());
                    }
                }
            }
        }
    }
}
