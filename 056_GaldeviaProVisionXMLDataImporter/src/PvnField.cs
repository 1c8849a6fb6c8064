/*
 * Holds one field rule from model.xml: ID is the field's hex id, Action picks the behaviour and
 * Params holds its arguments, one per Param element. PvnObject calls these methods on the first
 * field whose ID matches the key it is given.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Galdevia.ProVision.XMLDataImporter.Model
{
    public class PvnField
    {
        public string ID { get; set; }

        public string Action { get; set; }

        [XmlElement("Param")]
        public List<string> Params { get; set; }
        /// <summary>
        /// For Remove, each param is deleted from the value in turn, and an empty param deletes
        /// spaces; with Params "-" and "", "12-34 5" becomes "12345". Other actions return the
        /// value unchanged.
        /// </summary>
        public string GetValue(string sValue)
        {
            string sRet = sValue;
            if (Action == "Remove")
            {
                foreach (string removeMe in Params)
                {
                    if (string.IsNullOrEmpty(removeMe))
                    {
                        sRet = sRet.Replace(" ", "");
                    }
                    else
                    {
                        sRet = sRet.Replace(removeMe, "");
                    }
                }
            }
            return sRet;
        }

        /// <summary>
        /// Keeps the record only if the value equals the first param, ignoring case; any other
        /// action never skips.
        /// </summary>
        public bool SkipRecord(string sValue)
        {
            return Action == "ConditionInclude" && !sValue.Equals(Params[0], StringComparison.InvariantCultureIgnoreCase);
        }

        public bool SkipField()
        {
            if (Action == "ConditionInclude" || Action == "Exclude")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// With ID "00010200" and AddFid param "100", the result is 0x00010300; RemoveFid subtracts
        /// the same way.
        /// </summary>
        public int GetFid()
        {
            int iFid = (int)Convert.ToUInt64(ID, 16);

            if (Action == "AddFid")
            {
                iFid += (int)Convert.ToUInt64(Params[0], 16);
            }
            else if (Action == "RemoveFid")
            {
                iFid -= (int)Convert.ToUInt64(Params[0], 16);
            }

            return iFid;
        }
    }
}
