/*
 * Forms the root of model.xml, holding one PvnObject per Object element. Each lookup scans the
 * objects in file order, takes the first one whose Command equals the command or whose DoTest
 * accepts it, and delegates to it; when none matches, it returns a fallback. Because the first
 * match wins, an earlier object with a broad pattern hides later ones, and Test patterns are
 * rebuilt as new Regex objects on every call.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Galdevia.ProVision.XMLDataImporter.Model
{
    public class XMLDataImporterModel
    {
        [XmlElement("Object")]
        public List<PvnObject> PvnObjects { get; set; }

        public int Count => PvnObjects.Count;

        public bool HasObject(string sCommand)
        {
            foreach (PvnObject obj in PvnObjects)
            {
                // The equality check comes first, so an exact Command match needs no regex.
                if (obj.Command == sCommand || obj.DoTest(sCommand))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the matching object's Name, which Config uses as the table name, or null when no
        /// object matches.
        /// </summary>
        public string GetObject(string sCommand)
        {
            foreach (PvnObject obj in PvnObjects)
            {
                if (obj.Command == sCommand || obj.DoTest(sCommand))
                {
                    return obj.Name;
                }
            }
            return null;
        }

        public Dictionary<int, string> GetKeyData(string sCommand, Dictionary<int, string> data)
        {
            foreach (PvnObject obj in PvnObjects)
            {
                if (obj.Command == sCommand || obj.DoTest(sCommand))
                {
                    return obj.GetKeyData(data);
                }
            }
            return new Dictionary<int, string>();
        }

        public string GetValue(string sCommand, string sKey, string sValue)
        {
            foreach (PvnObject obj in PvnObjects)
            {
                if (obj.Command == sCommand || obj.DoTest(sCommand))
                {
                    return obj.GetValue(sKey, sValue);
                }
            }
            return sValue;
        }

        public bool SkipRecord(string sCommand, string sKey, string sValue)
        {
            foreach (PvnObject obj in PvnObjects)
            {
                if (obj.Command == sCommand || obj.DoTest(sCommand))
                {
                    return obj.SkipRecord(sKey, sValue);
                }
            }
            return false;
        }

        public bool SkipField(string sCommand, string sKey)
        {
            foreach (PvnObject obj in PvnObjects)
            {
                if (obj.Command == sCommand || obj.DoTest(sCommand))
                {
                    return obj.SkipField(sKey);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns iFid unchanged when no object matches or no field of the matching object has
        /// that id.
        /// </summary>
        public int GetFid(string sCommand, int iFid)
        {
            foreach (PvnObject obj in PvnObjects)
            {
                if (obj.Command == sCommand || obj.DoTest(sCommand))
                {
                    return obj.GetFid(iFid);
                }
            }
            return iFid;
        }

        public bool IsScrolling(string sCommand)
        {
            foreach (PvnObject obj in PvnObjects)
            {
                if (obj.Command == sCommand || obj.DoTest(sCommand))
                {
                    return obj.IsScrolling();
                }
            }
            return false;
        }

        /// <summary>
        /// SetKeyData uses its own claim rule across all objects, so the key values come from the
        /// first object it accepts; that may not be the object matched here.
        /// </summary>
        public Dictionary<string, string> ProcessRecords(string sCommand, Dictionary<string, string> fields, int iIndex)
        {
            foreach (PvnObject obj in PvnObjects)
            {
                if (obj.Command == sCommand || obj.DoTest(sCommand))
                {
                    Dictionary<int, string> data = new Dictionary<int, string>();
                    SetKeyData(sCommand, data);

                    return obj.ProcessRecords(fields, iIndex, data);
                }
            }
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Uses only DoTest, not the equality check, and returns that object's Command, or null
        /// when no object matches.
        /// </summary>
        public string GetDisplayCommand(string sCommand)
        {
            foreach (PvnObject obj in PvnObjects)
            {
                if (obj.DoTest(sCommand))
                {
                    return obj.Command;
                }
            }
            return null;
        }

        /// <summary>
        /// Stops at the first object that claims the command; if none claims it, dict is left
        /// unchanged.
        /// </summary>
        public void SetKeyData(string sCommand, Dictionary<int, string> dict)
        {
            foreach (PvnObject obj in PvnObjects)
            {
                if (obj.SetKeyData(sCommand, dict))
                {
                    return;
                }
            }
        }
    }
}
