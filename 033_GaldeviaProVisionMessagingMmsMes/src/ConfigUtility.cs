/*
 * Finds and reads configuration data on disk. IsValidConfig and GetSourceMachine both look for
 * AudixConfig.txt inside the given folder, and GetSourceMachine returns that file's first line
 * trimmed. GenerateSubListFromConfig scans the folder's subfolders for names holding "@" plus the
 * machine and returns the part before it. The two path builders start at BaseConfig.PVProjectsPath
 * and nest one level per name, and each name gets the extension at the same position in its fixed
 * array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Galdevia.ProVision.Common.CommonData;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
	public class ConfigUtility
	{
        /// <summary>
        /// Extensions are paired by position with the names given to GetSubscriberTablePath; the
        /// AvM list differs only in its second entry.
        /// </summary>
        private static string[] DATA_PATH_EXTENSIONS = { ".prj", ".vai", ".cfg", ".tbl" };
        private static string[] AVM_DATA_PATH_EXTENSIONS = { ".prj", ".ami", ".cfg", ".tbl" };  

        /// <summary>
		/// Checks if the specified path is actually a valid config.
		/// </summary>
		/// <param name="configPath"></param>
		/// <returns></returns>
		public static bool IsValidConfig(string configPath)
		{
			return File.Exists(Path.Combine(configPath, "AudixConfig.txt"));
		}

		/// <summary>
		/// Gets the source machine.
		/// </summary>
		/// <param name="configPath"></param>
		/// <returns></returns>
		public static string GetSourceMachine(string configPath)
		{
			string expName = string.Empty;
			// Get Machine of the source, it is the only line in this file.
            try
            {
                StreamReader sr = File.OpenText(Path.Combine(configPath, "AudixConfig.txt"));
                // An empty file makes ReadLine return null and Trim throw, and that comes back as
                // the wrapped exception below, just as a missing file does.
                expName = sr.ReadLine().Trim();
                sr.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("Specified path is not a valid config.", ex);
            }

			return expName;
		}

		/// <summary>
		/// Generates mailbox information from an Galdevia Messaging Suite directory.
		/// </summary>
		/// <param name="configPath"></param>
		/// <returns></returns>
		public static LinkedList<string> GenerateSubListFromConfig(string machine, string configPath)
		{
			// Including the separator makes folder "1234@m1" match machine "m1" and yield "1234",
			// while a folder name that merely contains "m1" does not match.
			string complete = "@" + machine;
			string[] items = Directory.GetDirectories(configPath);
			LinkedList<string> subList = new LinkedList<string>();

			foreach (string item in items)
			{
				string fileName = Path.GetFileName(item);
				if (fileName.Contains(complete))
				{
					int indexOf = fileName.IndexOf(complete);

					// We don't handle c-side subs.
					if (indexOf > 0)
					{
						subList.AddLast(fileName.Substring(0, indexOf));
					}
				}
			}

			return subList;
		}

        public static string GetAvMUserTablePath(params string[] names)
        {
            // Only as many levels as the shorter array are built: names "a" and "b" give
            // PVProjectsPath\a.prj\b.ami, and names past the fourth are ignored.
            int fewestWords = names.Length < AVM_DATA_PATH_EXTENSIONS.Length ?
                names.Length : AVM_DATA_PATH_EXTENSIONS.Length;

            string dataPath = BaseConfig.PVProjectsPath;
            for (int i = 0; i < fewestWords; i++)
            {
                dataPath = Path.Combine(dataPath, names[i] + AVM_DATA_PATH_EXTENSIONS[i]);
            }

            return dataPath;
        }

        public static string GetSubscriberTablePath(params string[] names)
        {
            int fewestWords = names.Length < DATA_PATH_EXTENSIONS.Length ?
                names.Length : DATA_PATH_EXTENSIONS.Length;

            string dataPath = BaseConfig.PVProjectsPath;
            for (int i = 0; i < fewestWords; i++)
            {
                dataPath = Path.Combine(dataPath, names[i] + DATA_PATH_EXTENSIONS[i]);
            }
            
            return dataPath;
        }
	}
}
