/*
 * Reads and writes the TV project file: one text file holding the base dataset XML after one
 * marker and the TV tables XML after a second. WriteFile writes the two markers and parts in the
 * order ReadFile expects. ReadFile splits the file at the first occurrence of each marker and
 * trims both parts.
 */
using System;
using System.IO;

namespace Galdevia.ProVision.TV.Data
{
    public class TVProjectFile
    {
        private const string BASE_START_TOKEN = "__START_BASE_SEGMENT__";
        private const string TV_START_TOKEN = "__START_TV_SEGMENT__";

        private TVProjectFile()
        {
            // do nothing
        }

        public static void ReadFile(string filePath, out string baseText, out string tvText)
        {
            StreamReader reader = null;
            string allText = string.Empty;
            try
            {
                reader = new StreamReader(filePath);
                allText = reader.ReadToEnd();
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            int baseStartTokenLoc = allText.IndexOf(BASE_START_TOKEN);
            int tvStartTokenLoc = allText.IndexOf(TV_START_TOKEN);
            // The base part must hold at least one character. With the base marker at 0 (22
            // characters) and the TV marker at 22, 0 >= 22 - 22 holds, so the file is rejected.
            // With the TV marker at 30, characters 22 to 29 become the base text.
            if ((baseStartTokenLoc == -1) || (tvStartTokenLoc == -1) || (baseStartTokenLoc >= (tvStartTokenLoc - BASE_START_TOKEN.Length)))
            {
                throw new Exception("invalid TV project file");
            }
            baseText = allText.Substring(baseStartTokenLoc + BASE_START_TOKEN.Length,
                                          (tvStartTokenLoc - baseStartTokenLoc - BASE_START_TOKEN.Length)).Trim();
            tvText = allText.Substring(tvStartTokenLoc + TV_START_TOKEN.Length,
                                             (allText.Length - tvStartTokenLoc - TV_START_TOKEN.Length)).Trim();
        }

        public static void WriteFile(string filePath, TVDataset tvDataset)
        {
            StreamWriter writer = null;
            try
            {
                // This StreamWriter constructor replaces any existing file. The base dataset is
                // written before the TV tables to match ReadFile's split.
                writer = new StreamWriter(filePath);
                writer.Write(BASE_START_TOKEN);
                tvDataset.WriteXml(writer);
                writer.Write(TV_START_TOKEN);
                tvDataset.TVTables.WriteXml(writer);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }
    }
}
