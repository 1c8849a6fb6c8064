/*
 * Describes one importable object: it matches a command either by exact Command or by the Test
 * regex, and it holds key field ids and per-field PvnField rules. Key and Key2 are hex field ids
 * that receive values captured from the command, KeyGroup and KeyGroup2 are hex group indices, and
 * KeyDefault and KeyDefault2 are fallbacks. Field lookups take the first PvnField whose ID
 * matches, and ProcessRecords turns indexed (scrolling) fields into a single record for one row
 * index.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Galdevia.ProVision.XMLDataImporter.Model
{
    public class PvnObject
    {
        public string Name { get; set; }

        public string Command { get; set; }

        public string Type { get; set; }

        public string Key { get; set; }

        public string Key2 { get; set; }

        public string KeyGroup { get; set; }
        public string KeyGroup2 { get; set; }

        public string KeyDefault { get; set; }
        public string KeyDefault2 { get; set; }

        public string Test { get; set; }

        [XmlElement("Field")]
        public List<PvnField> PvnFields { get; set; }

        [XmlElement("KeyFid")]
        public List<string> KeyFields { get; set; }
        /// <summary>
        /// With no Test, the command must equal Command. Otherwise the unanchored pattern must
        /// match exactly once, so Test "AB\d" accepts "XAB1" but rejects "AB1AB2".
        /// </summary>
        public bool DoTest(string sToTest)
        {
            if (string.IsNullOrEmpty(Test))
            {
                return sToTest == Command;
            }

            Regex regex = new Regex(Test);
            return regex.Matches(sToTest).Count == 1;
        }

        /// <summary>
        /// Returns true when this object claims the command and adds the captured key values to
        /// dict. Unlike DoTest, one or more regex matches is enough; with no Test, equality claims
        /// the command and nothing is added.
        /// </summary>
        public bool SetKeyData(string sCommand, Dictionary<int, string> dict)
        {
            if (string.IsNullOrEmpty(Test))
            {
                return sCommand == Command;
            }

            Regex regex = new Regex(Test);
            MatchCollection collection = regex.Matches(sCommand);
            if (collection.Count == 0)
            {
                return false;
            }

            // If no key id is configured, the command is claimed but no values are added.
            if (Key == null)
            {
                return true;
            }

            bool bPrimary = false;
            bool bSecondary = false;

            // Only the first match is used, because the loop returns on its first pass.
            foreach (Match match in collection)
            {
                int idx = 0;
                foreach (Group g in match.Groups)
                {
                    // The group index is parsed as hex, so KeyGroup "A" means group 10; group 0 is
                    // the whole match. A group that did not take part is ignored.
                    if (idx == (int)Convert.ToUInt64(KeyGroup, 16) && g.Success)
                    {
                        int iKey = (int)Convert.ToUInt64(Key, 16);
                        // Add throws if dict already holds this id, for example when Key and Key2
                        // are equal.
                        dict.Add(iKey, g.Value);
                        bPrimary = true;
                    }

                    if (!string.IsNullOrEmpty(KeyGroup2) && idx == (int)Convert.ToUInt64(KeyGroup2, 16) && g.Success)
                    {
                        int iKey = (int)Convert.ToUInt64(Key2, 16);
                        dict.Add(iKey, g.Value);
                        bSecondary = true;
                    }

                    idx++;
                }

                // The default is used when the key group did not succeed or its index is beyond
                // the pattern's groups.
                if (!bPrimary && !string.IsNullOrEmpty(KeyDefault))
                {
                    int iKey = (int)Convert.ToUInt64(Key, 16);
                    dict.Add(iKey, KeyDefault);
                }

                if (!bSecondary && !string.IsNullOrEmpty(KeyDefault2))
                {
                    int iKey = (int)Convert.ToUInt64(Key2, 16);
                    dict.Add(iKey, KeyDefault2);
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the value rule of the first field whose ID matches sKey, ignoring case; for an
        /// unmatched key, the value is returned unchanged.
        /// </summary>
        public string GetValue(string sKey, string sValue)
        {
            foreach (PvnField field in PvnFields)
            {
                if (field.ID.Equals(sKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    return field.GetValue(sValue);
                }
            }
            return sValue;
        }

        /// <summary>
        /// Gives one entry for every KeyFid, using "" for ids missing from data, so the result
        /// always has the same key set. A repeated KeyFid makes Add throw.
        /// </summary>
        public Dictionary<int, string> GetKeyData(Dictionary<int, string> data)
        {
            Dictionary<int, string> dict = new Dictionary<int, string>();

            foreach (string sKey in KeyFields)
            {
                int iFid = (int)Convert.ToUInt64(sKey, 16);
                if (data.ContainsKey(iFid))
                {
                    dict.Add(iFid, data[iFid]);
                }
                else
                {
                    dict.Add(iFid, "");
                }
            }

            return dict;
        }

        public bool SkipRecord(string sKey, string sValue)
        {
            foreach (PvnField field in PvnFields)
            {
                if (field.ID.Equals(sKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    return field.SkipRecord(sValue);
                }
            }
            return false;
        }

        public bool SkipField(string sKey)
        {
            foreach (PvnField field in PvnFields)
            {
                if (field.ID.Equals(sKey, StringComparison.InvariantCultureIgnoreCase))
                {
                    return field.SkipField();
                }
            }
            return false;
        }

        /// <summary>
        /// Compares ids numerically, so "100" and "0100" name the same field here, unlike the
        /// case-insensitive string match used by the other lookups.
        /// </summary>
        public int GetFid(int iFid)
        {
            foreach (PvnField field in PvnFields)
            {
                if ((int)Convert.ToUInt64(field.ID, 16) == iFid)
                {
                    return field.GetFid();
                }
            }
            return iFid;
        }

        public bool IsScrolling()
        {
            return Type == "scroll";
        }

        /// <summary>
        /// The low byte of each hex field id is a row index. Fields with index 0 are copied as they
        /// are, and fields whose index equals iIndex are renumbered to row 1 and checked against
        /// the key values in dKey.
        /// </summary>
        public Dictionary<string, string> ProcessRecords(Dictionary<string, string> fields, int iIndex, Dictionary<int, string> dKey)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            bool bAnyFound = false;

            foreach (KeyValuePair<string, string> kvp in fields)
            {
                int iFid = (int)Convert.ToUInt64(kvp.Key, 16);

                if ((iFid & 0x00FF) == 0)
                {
                    // simple fields, keep
                    dict.Add(kvp.Key, kvp.Value);
                }
                else if ((iFid & 0x00FF) == iIndex)
                {
                    // For iIndex 3, field "00010203" becomes 0x00010201 and is written as
                    // "00010201"; the X8 format must match the key spelling used elsewhere.
                    int iNewFid = (iFid & ~0x00FF) + 1;
                    string sNewFid = iNewFid.ToString("X8");

                    // A renumbered key field must carry the command's key value. Because the key
                    // is already known, the field is not added; a different value means this row
                    // belongs to another key.
                    if (dKey.ContainsKey(iNewFid))
                    {
                        if (dKey[iNewFid] != kvp.Value)
                        {
                            // don't have the right set of fields, leave
                            bAnyFound = false;
                            break;
                        }
                        bAnyFound = true;
                    }
                    else
                    {
                        dict.Add(sNewFid, kvp.Value);
                        bAnyFound = true;
                    }
                }
            }

            // Non-indexed fields alone do not make a row. If no field for iIndex was found, or a
            // key mismatched, the whole result is cleared.
            if (!bAnyFound)
            {
                dict.Clear();
            }

            return dict;
        }
    }
}
