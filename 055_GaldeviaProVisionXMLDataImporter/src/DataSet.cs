/*
 * Holds the Record list read from repeated Record XML elements and reshapes it. It can trim each
 * command, list the distinct display commands, and replace each scrolling record with the records
 * that Config.ProcessRecords yields, one per iteration, until a call returns no fields.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Galdevia.ProVision.XMLDataImporter.Model;

namespace Galdevia.ProVision.XMLDataImporter.Data
{
    public class DataSet
    {
        [XmlElement("Record")]
        public List<Record> Records
        {
            get;
            set;
        }

        /// <summary>
        /// Reads Records directly, so Records must be set before this is used.
        /// </summary>
        public int Count
        {
            get
            {
                return Records.Count;
            }
        }
        public List<string> Commands
        {
            get
            {
                List<string> commands = new List<string>();
                foreach (var record in Records)
                {
                    // Several raw commands may map to one display name; the Contains check keeps
                    // the first occurrence of each, in record order.
                    string commandName = Config.GetDisplayCommand(record.Command);
                    if (!commands.Contains(commandName))
                    {
                        commands.Add(commandName);
                    }
                }
                return commands;
            }
        }

        public void TrimCommands()
        {
            foreach (var record in Records)
            {
                // Replaces each Command in place with its whitespace-trimmed text; a null Command
                // would throw here.
                record.Command = record.Command.Trim();
            }
        }

        public void ProcessRecords()
        {
            List<Record> processedRecords = new List<Record>();
            foreach (var record in Records)
            {
                if (Config.IsScrolling(record.Command))
                {
                    // Iterations start at 1 and rise by one per call. For example, if the second
                    // call returns no fields, the record expands into exactly one new record.
                    int iteration = 1; //increment
                    while (true)
                    {
                        List<string> errors = new List<string>();
                        // The fields are read again from the original record on each pass, so only
                        // the iteration number differs between calls.
                        var fields = Config.ProcessRecords(record.Command, record.GetFields(ref errors), iteration);
                        if (fields.Count <= 0) break; //break if processRecords is done
                        processedRecords.Add(new Record(record.Command, fields));
                        iteration++;
                    }
                } else
                    processedRecords.Add(record);
            }
            // Records is swapped only after the loop, so the list being enumerated is never
            // modified mid-iteration.
            Records = processedRecords;
        }
    }
}
