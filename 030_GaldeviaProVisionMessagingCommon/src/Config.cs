using System;
using System.IO;
using System.Text.RegularExpressions;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.MMT.MMTData;

namespace Galdevia.ProVision.Messaging.Common.MessagingData
{
    /// <summary>
    /// Settings and helpers the messaging tools share, on top of the ProVision settings of
    /// BaseConfig (paths, ZipExe, NextTimeStamp).
    /// </summary>
    public class Config : BaseConfig
    {
        /// <summary>
        /// The audio formats a conversion can produce: [0] mu-law, [1] A-law, [2] GSM 6.10.
        /// </summary>
        public static readonly string[] AUDIO_FORMATS = { "G.711 mu-law", "G.711 A-law", "GSM 6.10" };

        /// <summary>
        /// The messaging tools' help file, in the programs' folder.
        /// </summary>
        public static string HelpPath
        {
            get { return Path.Combine(pvBinPath, "Messaging.chm"); }
        }

        /// <summary>
        /// Folder of the data files the messaging tools read (report templates, default mailbox
        /// properties).
        /// </summary>
        public static string MMTDataPath
        {
            get { return MMTConfig.MMTDataPath; }
        }

        /// <summary>
        /// The current time as text for file names, e.g. 20240131_154500.
        /// </summary>
        public static string CurrentTimeStamp
        {
            get { return MMTConfig.CurrentTimeStamp(); }
        }

        /// <summary>
        /// Free space, in MB, of the drive that holds the given folder.
        /// </summary>
        public static ulong GetFreeDiskSpace(string root)
        {
            return (ulong)new DriveInfo(Path.GetFullPath(root)).AvailableFreeSpace / 1048576;
        }

        /// <summary>
        /// Size in bytes of the files in a folder and its sub folders.
        /// </summary>
        public static ulong GetDirectorySize(string path)
        {
            ulong size = 0;
            foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
            {
                size += (ulong)new FileInfo(file).Length;
            }
            return size;
        }

        /// <summary>
        /// Moves a file, replacing one already at the destination.
        /// </summary>
        public static void MoveFile(string source, string destination)
        {
            if (File.Exists(destination))
            {
                File.Delete(destination);
            }
            File.Move(source, destination);
        }

        /// <summary>
        /// Reads the time stamp (seconds since 1970) that ends the name of a recorded audio file,
        /// as in "00000001Audio_1706712300.wav". Split parts end in "_mp" and have none.
        /// </summary>
        public static bool GetEpochTimeStamp(string fileName, out long stamp)
        {
            Match match = Regex.Match(Path.GetFileNameWithoutExtension(fileName), @"_(\d{9,})$");
            stamp = match.Success ? long.Parse(match.Groups[1].Value) : 0;
            return match.Success;
        }
    }
}
