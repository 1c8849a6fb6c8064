using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.CMSFCE.Model;
using Galdevia.ProVision.CMSFCE.UI;
using Galdevia.ProVision.Common.CommonData;
using Microsoft.Win32;
using ProVision.Tests;
using static SMT.Tests.SwitchMergeSetup;

namespace CMSFCE.Tests
{
	// The CMS-FCE main form behind the licence check, as Main creates it, on a ProVision tree under a temp folder that
	// the ProVision settings point at: project Lab with CMS1 (CMS 19.2, ACDs 1 Sales and 2 Service) and CMS2 (CMS 18.1,
	// ACD 3 Support), each with config Cfg1 and its agents' login IDs, a mapping workbook giving CMS2's login IDs new
	// ones, and the CMS merge shipped in Data/CMS-FCE. The settings are put back afterwards.
	public class CmsMergeSetup : IDisposable
	{
		public const string LATEST = "Standard CMS 19.2 Series";
		public const int ACD = 0x0001FF00, LOGIN_ID = 0x0002FF00, NAME = 0x0003FF00;
		private static readonly string[] SETTINGS = { "ProjectsPath", "InstallPath", "AppDataPath", "PVExe" };

		public readonly string Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		public readonly string Mapping;
		public readonly CMSFCEUIMainForm Form;
		private readonly object[] m_settings;

		public CmsMergeSetup()
		{
			string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Data", "CMS-FCE");
			RegistryKey key = BaseConfig.PVRegKey;
			m_settings = SETTINGS.Select(name => key.GetValue(name)).ToArray();
			key.SetValue("ProjectsPath", Path.Combine(Root, "pv"));
			key.SetValue("InstallPath", Path.Combine(Root, "install"));
			key.SetValue("AppDataPath", Path.Combine(Root, "appdata"));
			key.DeleteSubKeyTree("CMS-FCE", false);
			BaseConfig.CopyFiles(shipped, Path.Combine(Root, "install", "Data", "CMS-FCE"), true);
			WriteCms("CMS1", LATEST, new[] { "1", "Sales", "2", "Service" }, new[] { "1", "1001", "Anne", "1", "1002", "Bob", "2", "2001", "Carl" });
			WriteCms("CMS2", "Standard CMS 18.1 Series", new[] { "3", "Support" }, new[] { "3", "1001", "Dora", "3", "1003", "Eve" });
			Mapping = Path.Combine(Root, "Mapping.xls");
			File.WriteAllText(Mapping, "[Sheet] Login IDs\nOld Login ID\tNew Login ID\n1001\t5001\n1003\t5003\n");

			Form = new CMSFCEUIMainForm(new string[0], 0);
			Form.Show();
		}

		public virtual void Dispose()
		{
			Get<CMSFCEProject>(Form, "m_project").Saved = true;
			Form.Close();
			RegistryKey key = BaseConfig.PVRegKey;
			key.DeleteSubKeyTree("CMS-FCE", false);
			for (int i = 0; i < SETTINGS.Length; i++)
			{
				if (m_settings[i] == null)
					key.DeleteValue(SETTINGS[i], false);
				else
					key.SetValue(SETTINGS[i], m_settings[i]);
			}
			Directory.Delete(Root, true);
		}

		public string FctPath(string project)
		{
			return Path.Combine(Root, "appdata", "Data", "CMS-FCE", project + ".fct");
		}

		public string PvPath(params string[] parts)
		{
			return Path.Combine(new[] { Root, "pv" }.Concat(parts).ToArray());
		}

		// A CMS of project Lab: its .hid (CMS version), account and properties files, and config Cfg1 with its ACDs
		// (number, name) and agents' login IDs (ACD, login ID, name).
		private void WriteCms(string name, string version, string[] acds, string[] logins)
		{
			string cmsPath = PvPath("Lab.prj", name + ".sai");
			Directory.CreateDirectory(Path.Combine(cmsPath, "Cfg1.cfg"));
			File.WriteAllText(Path.Combine(cmsPath, name + ".sai.hid"), "Type=" + version + "\n");
			File.WriteAllText(Path.Combine(cmsPath, "CMS Account.saa"), "");
			File.WriteAllText(Path.Combine(cmsPath, "CMS Properties.sao"), "");
			WriteRecords(Path.Combine(cmsPath, "Cfg1.cfg", "cms acds.tbl"), new[] { ACD, NAME }, acds);
			WriteRecords(Path.Combine(cmsPath, "Cfg1.cfg", "cms login ids.tbl"), new[] { ACD, LOGIN_ID, NAME }, logins);
		}

		// Writes a form of records whose fields are fids, their values one record after another.
		public static void WriteRecords(string path, int[] fids, string[] values)
		{
			PVN.Table table = new PVN.TableClass();
			table.Open(Path.GetFileNameWithoutExtension(path), path);
			for (int i = 0; i < values.Length; i += fids.Length)
			{
				PVN.TableRecord record = new PVN.TableRecordClass();
				for (int f = 0; f < fids.Length; f++)
					record.Set(fids[f], values[i + f]);
				table.Append(record);
			}
			table.Close();
		}

		public void Click(string menuItem)
		{
			Get<ToolStripMenuItem>(Form, menuItem).PerformClick();
		}
	}
}
