/*
 * Key/value pair stored as one Field element of a Record, with a parameterless constructor for
 * XmlSerializer and one that sets both values.
 */
using System.Xml.Serialization;

namespace Galdevia.ProVision.XMLDataImporter.Data
{
    public class Field
    {
        public string ID
        {
            get;
            set;
        }
        public string Value
        {
            get;
            set;
        }

        public Field()
        {
        }
        public Field(string sKey, string sValue)
        {
            ID = sKey;
            Value = sValue;
        }
    }
}
