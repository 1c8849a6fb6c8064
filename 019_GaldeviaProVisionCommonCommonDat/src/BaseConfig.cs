using System;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Galdevia.ProVision.Common.CommonData
{
	/// <summary>
	///    Settings and paths the ProVision tools share. Each path is read from the ProVision
	///    registry key; where the key has no value, the default is the installed layout:
	///    the programs in install\bin, user data in the user's application data folder and
	///    ProVision projects in default.px under it.
	/// </summary>
	public class BaseConfig
	{
		public const string PV_REG_KEY = @"Software\Galdevia\ProVision";

		public BaseConfig()
		{
		}

		/// <summary>
		///    The ProVision key in the current user's registry, created if missing.
		/// </summary>
		public static RegistryKey PVRegKey
		{
			get { return Registry.CurrentUser.CreateSubKey(PV_REG_KEY); }
		}

		/// <summary>
		///    The tool's own registry key; the ProVision key unless a tool keeps its own.
		/// </summary>
		public virtual RegistryKey RegKey
		{
			get { return PVRegKey; }
		}

		private static string GetSetting(string name, string defaultValue)
		{
			string value = PVRegKey.GetValue(name, null) as string;
			return (value == null || value.Length == 0) ? defaultValue : value;
		}

		/// <summary>
		///    Folder of the ProVision programs (registry value BinPath, else the running program's folder).
		/// </summary>
		public static string pvBinPath
		{
			get { return GetSetting("BinPath", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/')); }
		}

		/// <summary>
		///    ProVision install folder (registry value InstallPath, else the folder above bin).
		/// </summary>
		public static string pvInstallPath
		{
			get { return GetSetting("InstallPath", Path.GetDirectoryName(pvBinPath)); }
		}

		/// <summary>
		///    Per-user ProVision data folder (registry value AppDataPath), created if missing.
		/// </summary>
		public static string pvAppDataPath
		{
			get { return CreateFolder(GetSetting("AppDataPath", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ProVision"))); }
		}

		/// <summary>
		///    Folder of the ProVision projects (proj.prj\sw.swi\cfg.cfg), created if missing.
		/// </summary>
		public static string PVProjectsPath
		{
			get { return CreateFolder(GetSetting("ProjectsPath", Path.Combine(pvAppDataPath, "default.px"))); }
		}

		public static string PVExe
		{
			get { return GetSetting("PVExe", Path.Combine(pvBinPath, "ProVision.exe")); }
		}

		/// <summary>
		///    The other ProVision program a user may have open on the same projects.
		/// </summary>
		public static string PVAlterExe
		{
			get { return GetSetting("PVAlterExe", Path.Combine(pvBinPath, "PVN.exe")); }
		}

		/// <summary>
		///    The archive tool (zip command line); bin\zip.exe, else the system's zip.
		/// </summary>
		public static string ZipExe
		{
			get { return GetSetting("ZipExe", BinOrSystemExe("zip")); }
		}

		public static string UnzipExe
		{
			get { return GetSetting("UnzipExe", BinOrSystemExe("unzip")); }
		}

		private static string BinOrSystemExe(string name)
		{
			string path = Path.Combine(pvBinPath, name + ".exe");
			return (File.Exists(path) || !File.Exists("/usr/bin/" + name)) ? path : "/usr/bin/" + name;
		}

		/// <summary>
		///    Create the folder if it does not exist and return its path.
		/// </summary>
		public static string CreateFolder(string path)
		{
			Directory.CreateDirectory(path);
			return path;
		}

		public static void CreateDirectory(string path)
		{
			Directory.CreateDirectory(path);
		}

		public static void CopyFile(string source, string destination, bool overwrite)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(destination));
			File.Copy(source, destination, overwrite);
		}

		/// <summary>
		///    Copy the files and sub folders of one folder into another.
		/// </summary>
		public static void CopyFiles(string sourceDir, string destinationDir, bool overwrite)
		{
			Directory.CreateDirectory(destinationDir);
			foreach (string file in Directory.GetFiles(sourceDir))
			{
				string target = Path.Combine(destinationDir, Path.GetFileName(file));
				if (overwrite || !File.Exists(target))
				{
					File.Copy(file, target, true);
				}
			}
			foreach (string dir in Directory.GetDirectories(sourceDir))
			{
				CopyFiles(dir, Path.Combine(destinationDir, Path.GetFileName(dir)), overwrite);
			}
		}

		/// <summary>
		///    Delete a file, or a folder with its content.
		/// </summary>
		/// <returns>False when it could not be deleted.</returns>
		public static bool DeleteFile(string path)
		{
			try
			{
				if (Directory.Exists(path))
				{
					Directory.Delete(path, true);
				}
				else if (File.Exists(path))
				{
					File.SetAttributes(path, FileAttributes.Normal);
					File.Delete(path);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		///    A time stamp after the last one, so event log rows keep their order.
		/// </summary>
		public static DateTime NextTimeStamp(DateTime last)
		{
			DateTime now = DateTime.Now;
			return now > last ? now : last.AddMilliseconds(1);
		}

		/// <summary>
		///    Check an e-mail domain such as example.com.
		/// </summary>
		public static bool VerifyEmailDomina(string domain)
		{
			return domain != null && Regex.IsMatch(domain, @"^([A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z]{2,}$");
		}
	}
}
