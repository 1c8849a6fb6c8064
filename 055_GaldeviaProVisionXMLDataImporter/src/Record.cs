/*
 * A command with its list of Field elements from XML, converted to and from a key-to-value
 * dictionary.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Galdevia.ProVision.XMLDataImporter.Data
{
    public class Record
    {
        public string Command
        {
            get;
            set;
        }
                
        [XmlElement("Field")]
        public List<Field> Fields
        {
            get;
            set;
        }

        public Record()
        {
        }

        /// <summary>
        /// Builds one Field per dictionary entry, in the dictionary's enumeration order.
        /// </summary>
        public Record(string sCommand, Dictionary<string, string> fields)
        {
            Command = sCommand;
            Fields = new List<Field>();
            foreach (var field in fields)
            {
                Fields.Add(new Field(field.Key, field.Value));
            }
        }

        /// <summary>
        /// Conflicting fields are reported through errors rather than thrown, and the earlier value
        /// is kept.
        /// </summary>
        public Dictionary<string, string> GetFields(ref List<string> errors)
        {
            Dictionary<string, string> f = new Dictionary<string, string>();

            foreach (var field in Fields)
            {
                try
                {
                    // An exact repeat of both ID and value is dropped silently. A repeated ID with
                    // a different value makes Add throw, and a null ID throws as well; both cases
                    // land in the catch.
                    if (f.ContainsKey(field.ID) && field.Value.CompareTo(f[field.ID]) == 0)
                        continue; //Skip duplicates with same key & value.
                    f.Add(field.ID, field.Value);
                }
                catch (System.Exception e)
                {
                    // For example, fields A=1 then A=2 give {A:1} plus one error starting "Field A
                    // - 2".
                    errors.Add($"Field {field.ID} - {field.Value} : {e.Message}");
                }
            }

            return f;
        }
    }
}
