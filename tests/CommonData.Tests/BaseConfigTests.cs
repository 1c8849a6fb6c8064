using System;
using System.IO;
using Galdevia.ProVision.Common.CommonData;
using Microsoft.Win32;
using Xunit;

namespace CommonData.Tests
{
	public class BaseConfigTests
	{
		// The install folder is the one above the bin folder set in the registry; the projects folder is made
		// under the registry's app data folder; without the values the paths come from the program's folder.
		[Fact]
		public void PathsDeriveFromRegistryAndDefaults()
		{
			string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			RegistryKey key = BaseConfig.PVRegKey;
			object[] saved = { key.GetValue("BinPath"), key.GetValue("AppDataPath"), key.GetValue("ProjectsPath") };
			try
			{
				key.SetValue("BinPath", Path.Combine(root, "PV", "bin"));
				key.SetValue("AppDataPath", Path.Combine(root, "AppData"));
				key.DeleteValue("ProjectsPath", false);

				Assert.Equal(Path.Combine(root, "PV"), BaseConfig.pvInstallPath);
				Assert.Equal(Path.Combine(root, "AppData", "default.px"), BaseConfig.PVProjectsPath);
				Assert.True(Directory.Exists(BaseConfig.PVProjectsPath));

				key.DeleteValue("BinPath");
				Assert.Equal(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'), BaseConfig.pvBinPath);
			}
			finally
			{
				string[] names = { "BinPath", "AppDataPath", "ProjectsPath" };
				for (int i = 0; i < names.Length; i++)
				{
					if (saved[i] == null)
						key.DeleteValue(names[i], false);
					else
						key.SetValue(names[i], saved[i]);
				}
				if (Directory.Exists(root))
					Directory.Delete(root, true);
			}
		}
	}
}
