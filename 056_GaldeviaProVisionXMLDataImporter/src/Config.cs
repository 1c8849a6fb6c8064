/*
 * Exposes the importer's help-topic names and a cached mapping model, and routes every
 * import-command lookup through that model. The Model property reads and deserializes model.xml
 * once, from a Data folder found relative to pvBinPath, and keeps it in m_model, so the first
 * lookup triggers the file read. Most lookups first ask HasObject and fall back to a default (the
 * command itself, null, or an empty dictionary) when no object in the model matches the command.
 * SetData turns one record's hexadecimal field keys into integers and, unless bSimple is set,
 * applies the model's per-field skip, renumbering and value rules.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.XMLDataImporter.Model
{
    public class Config : BaseConfig
    {
        public const string APP_NAME = "XML Data Importer";

        private const string HELP_FILE = "XML_Data_Importer.chm";
        private const string HELP_MAIN_SECTION = "";
        private const string HELP_MAIN_TOPIC = "XML_Data_Import_Main_Dialog.htm";
        private const string HELP_LOAD_TOPIC = "XML_Data_Import_Load_Dialog.htm";
        private const string HELP_SELECT_TOPIC = "XML_Data_Import_Select_Dialog.htm";
        private const string HELP_IMPORT_TOPIC = "XML_Data_Import_Import_Dialog.htm";

        public const int MAX_CONFIG_PATH_LENGTH = 118;
        public const int GENERATED_FID = 1;

        /// <summary>
        /// Combines the help file name with pvBinPath, which is inherited from BaseConfig.
        /// </summary>
        public static string HelpPath {
            get { return Path.Combine(pvBinPath, HELP_FILE); } 
        }

        /// <summary>
        /// Holds the deserialized model; it stays null until Model is first read.
        /// </summary>
        private static XMLDataImporterModel m_model;
        public static XMLDataImporterModel Model
        {
            get
            {
                // If the file is missing or malformed, ReadAllText or Deserialize throws before
                // m_model is assigned, so the next access tries the load again.
                if (m_model == null)
                {
                    // The relative segment goes up one directory from pvBinPath into
                    // Data\XMLImporter; the separators are written as Windows backslashes.
                    string filePath = Path.Combine(pvBinPath, "..\\Data\\XMLImporter\\model.xml");

                    string content = File.ReadAllText(filePath);

                    XmlSerializer serializer = new XmlSerializer(typeof(XMLDataImporterModel));
                    using (StringReader reader = new StringReader(content))
                    {
                        m_model = (XMLDataImporterModel)serializer.Deserialize(reader);
                    }
                }
                return m_model;
            }
        }

        public static string HelpMainSection
        {
            get { return HELP_MAIN_SECTION; }
        }

        public static string HelpMainTopic
        {
            get { return HELP_MAIN_TOPIC; }
        }

        public static string HelpLoadTopic
        {
            get { return HELP_LOAD_TOPIC; }
        }

        public static string HelpSelectTopic
        {
            get { return HELP_SELECT_TOPIC; }
        }

        public static string HelpImportTopic
        {
            get { return HELP_IMPORT_TOPIC; }
        }

        public static string ToolName
        {
            get { return APP_NAME; }
        }

        /// <summary>
        /// Returns the command plus the matching object's Name when the model knows the command,
        /// otherwise just the command; sType does not affect the result.
        /// </summary>
        public static string[] SupportedTables(string sImportCommand, string sType)
        {
            if (Model.HasObject(sImportCommand))
            {
                return new[] { sImportCommand, Model.GetObject(sImportCommand) };
            }
            return new[] { sImportCommand };
        }

        /// <summary>
        /// Returns null for an unknown command, whereas DefaultCommand returns the command
        /// unchanged.
        /// </summary>
        public static string DefaultTable(string sImportCommand, string sType)
        {
            if (Model.HasObject(sImportCommand))
            {
                return Model.GetObject(sImportCommand);
            }
            return null;
        }

        public static string DefaultCommand(string sImportCommand, string sType)
        {
            if (Model.HasObject(sImportCommand))
            {
                return Model.GetObject(sImportCommand);
            }
            return sImportCommand;
        }

        /// <summary>
        /// Gives one entry per key field of the matching object, or an empty dictionary when no
        /// object matches.
        /// </summary>
        public static Dictionary<int, string> GetKeyData(string sImportCommand, Dictionary<int, string> data)
        {
            if (Model.HasObject(sImportCommand))
            {
                return Model.GetKeyData(sImportCommand, data);
            }
            return new Dictionary<int, string>();
        }

        public static string GetDisplayCommand(string sImportCommand)
        {
            if (Model.HasObject(sImportCommand))
            {
                return Model.GetDisplayCommand(sImportCommand);
            }
            return sImportCommand;
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so IsScrolling is only asked about commands the model
        /// knows.
        /// </summary>
        public static bool IsScrolling(string sImportCommand)
        {
            return Model.HasObject(sImportCommand) && Model.IsScrolling(sImportCommand);
        }

        /// <summary>
        /// Gives the fields for row iIndex of a scrolling object, or an empty dictionary for an
        /// unknown command.
        /// </summary>
        public static Dictionary<string, string> ProcessRecords(string sImportCommand, Dictionary<string, string> fields, int iIndex)
        {
            if (Model.HasObject(sImportCommand))
            {
                return Model.ProcessRecords(sImportCommand, fields, iIndex);
            }
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Converts one record's fields, keyed by hex field id strings, into an integer-keyed
        /// dictionary. Failures on single entries are appended to errors and processing continues,
        /// so errors must not be null.
        /// </summary>
        public static Dictionary<int, string> SetData(string sImportTable, Dictionary<string, string> dictIn, ref List<string> errors, bool bSimple)
        {
            Dictionary<int, string> dictOut = new Dictionary<int, string>();
            foreach (KeyValuePair<string, string> kvp in dictIn)
            {
                try
                {
                    // Keys are parsed as hexadecimal, so "00010200" becomes 66048. Under the
                    // default unchecked cast, values above int.MaxValue wrap, so "FFFFFFFF"
                    // becomes -1. A non-hex key throws and is reported below.
                    int key = (int)Convert.ToUInt64(kvp.Key, 16);
                    if (bSimple)
                    {
                        dictOut.Add(key, kvp.Value);
                    }
                    else
                    {
                        // A ConditionInclude field whose value does not match discards the whole
                        // record: the method returns an empty dictionary at once, dropping fields
                        // already converted and leaving later ones unchecked.
                        if (Model.SkipRecord(sImportTable, kvp.Key, kvp.Value))
                        {
                            return new Dictionary<int, string>();
                        }
                        // Fields marked ConditionInclude or Exclude are themselves never copied to
                        // the output.
                        if (Model.SkipField(sImportTable, kvp.Key))
                        {
                            continue;
                        }
                        // The id may be shifted by AddFid/RemoveFid and the value cleaned by
                        // Remove. If two fields land on the same id, Add throws, and that field is
                        // reported as an error rather than stopping the loop.
                        dictOut.Add(Model.GetFid(sImportTable, key), Model.GetValue(sImportTable, kvp.Key, kvp.Value));
                    }
                }
                catch (Exception e)
                {
                    errors.Add($"Converting {kvp.Key} - {kvp.Value} : {e.Message}");
                }
            }

            return dictOut;
        }

        /// <summary>
        /// Fills a new dictionary with the key values that the first claiming object extracts from
        /// the command text.
        /// </summary>
        public static Dictionary<int, string> SetKeyData(string sImportTable)
        {
            Dictionary<int, string> dict = new Dictionary<int, string>();
            Model.SetKeyData(sImportTable, dict);
            return dict;
        }
    }
}
