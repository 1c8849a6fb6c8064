using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.HSMT.Data;
using Galdevia.ProVision.HSMT.UI;
using Microsoft.Win32;
using ProVision.Tests;
using Xunit;

namespace HSMT.Tests
{
	// The jobs of the H.323 to SIP Migration Tool behind the licence check, on ProVision configs the
	// test writes: a source CM with H.323 stations, a target CM with SIP models, an SMGR config, a
	// phone backup and a communication profile file.
	public class HSMTTests : IDisposable
	{
		// CM form fields the tool reads and writes
		private const int EXTENSION = -2147090688, TYPE = 0x4FFF00, NAME = -2147221760, SECURITY_CODE = 0x16FF00;
		private const int MODEL = 3, SET = 0x4654FF00, BUTTON3 = -2145451773, BUTTON3_NUMBER = BUTTON3 + 0x500;
		private const int ALIAS1 = 0x1FF01, ALIAS1_TYPE = 0x2FF01;
		// SMGR fields: login name, button number, feature, first data field, label; contact name
		private const int LOGIN = 0x72FF00, KEY = 0x92FF00, FEATURE = 0x93FF00, DATA1 = 0x94FF00, LABEL = 0x9BFF00, CONTACT = 0x02FF00;
		private const string SHIP_KEY = "00112233445566778899AABBCCDDEEFF";

		private readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly object m_projectsPath = BaseConfig.PVRegKey.GetValue("ProjectsPath");
		private readonly HSMTConfig m_config = HSMTConfig.Instance;
		private readonly HSMTDataSet m_data = new HSMTDataSet();
		private readonly List<string> m_log = new List<string>();
		private readonly string m_source, m_target, m_asm;

		public HSMTTests()
		{
			Directory.CreateDirectory(m_root);
			BaseConfig.PVRegKey.SetValue("ProjectsPath", m_root);
			m_config.RegKey.SetValue("StationCredentialsShipKey", SHIP_KEY);
			m_config.UseExcel = false;
			// The configs as the project trees give them, relative paths with backslashes.
			m_source = Config("Lab.prj\\Src.swi\\Cfg.cfg");
			m_target = Config("Lab.prj\\Tgt.swi\\Cfg.cfg");
			m_asm = Config("Lab.prj\\Sm.smi\\Cfg.cfg");

			// 1001 and 1002 are H.323 stations, 1001 with an autodial button; 1003 has a type the
			// tool does not know, 1004 is SIP already.
			WriteTable(m_source, "station",
				Record(EXTENSION, "1001", TYPE, "9640", NAME, "Smith, Anne", SECURITY_CODE, "1234", BUTTON3, "autodial", BUTTON3_NUMBER, "5551234"),
				Record(EXTENSION, "1002", TYPE, "9611", NAME, "Jones Bob", SECURITY_CODE, "5678"),
				Record(EXTENSION, "1003", TYPE, "8410D", NAME, "Old"),
				Record(EXTENSION, "1004", TYPE, "9641SIP", NAME, "New"));
			WriteTable(m_target, "model",
				Record(MODEL, "SIP-9641", TYPE, "9641SIP", SET, "9641"),
				Record(MODEL, "SIP-A", TYPE, "9641A", SET, "9641"),
				Record(MODEL, "H-9640", TYPE, "9640", SET, "9640"));
			WriteTable(m_target, "alias station", Record(ALIAS1, "9641A", ALIAS1_TYPE, "9641SIP"));

			// Phone backup of 1001: a contact and the label of button 3.
			string backup = Path.Combine(m_root, "backup");
			Directory.CreateDirectory(backup);
			File.WriteAllText(Path.Combine(backup, "dummy.txt"), "");
			File.WriteAllLines(Path.Combine(backup, "1001_9640"), new[] { "ABKNAME1=Carol", "ABKNUMBER1=5550100", "PHNLABEL3=Pizza", "END" });
			string zip = Path.Combine(m_root, "backup.zip");
			ZipFile.CreateFromDirectory(backup, zip);
			string csv = Path.Combine(m_root, "profile.csv");
			File.WriteAllText(csv, "sm1,sm2,orig,term,home,eorig,eterm,eps,presence");
			m_config.HSMTPhoneBckupFilePath = zip;
			m_config.HSMTCvsFilePath = csv;
			m_config.HSMTUseStationPassword = true;
			HSMTDataSet.LogEvent += Logged;
		}

		public void Dispose()
		{
			HSMTDataSet.LogEvent -= Logged;
			if (m_projectsPath == null)
				BaseConfig.PVRegKey.DeleteValue("ProjectsPath", false);
			else
				BaseConfig.PVRegKey.SetValue("ProjectsPath", m_projectsPath);
			Registry.CurrentUser.DeleteSubKeyTree(BaseConfig.PV_REG_KEY + "\\" + m_config.ToolName, false);
			Directory.Delete(m_root, true);
		}

		// Site estimate: the H.323 stations, the aliases and the SIP models of the target; the other
		// stations are listed in the report, which is written as a workbook into the target config.
		[Fact]
		public void EstimateLoadsH323StationsAliasesAndModels()
		{
			m_config.UseExcel = true;
			ProcessingDialog dialog = new ProcessingDialog(m_target, m_source, m_asm, m_data) { SReportName = "Site Estimate Report" };

			RunToEnd(dialog);
			Dialogs.Run(() => Call(dialog, typeof(ProcessingDialog), "mButtonReport_Click"));

			Assert.Equal(new[] { "1001 Anne Smith", "1002 Bob Jones" }, m_data.Station.Cast<HSMTDataSet.StationRow>().Select(s => s.Extension + " " + s.FirstName + " " + s.LastName));
			Assert.Equal(new[] { "", "SIP-9641", "SIP-A" }, m_data.Model.Rows.Cast<System.Data.DataRow>().Select(r => r["Name"]));
			Assert.Contains("Alias 9641A loaded", m_log);
			Assert.Contains("Cannot use Model H-9640 as 9640 type is not SIP type.", m_log);
			string[] summary = m_data.Summary.Rows.Cast<System.Data.DataRow>().Select(r => r[0] + "=" + r[1]).ToArray();
			Assert.Equal(new[] { "Number of stations not part of migration=2", "=", "Extension=Already SIP Type", "1004=9641SIP", "=", "Extension=Not supported Type", "1003=8410D", "Number of stations migrating...=2" }, summary);
			string report = File.ReadAllText(Directory.GetFiles(Path.Combine(m_root, "Lab.prj", "Tgt.swi", "Cfg.cfg"), "Site Estimate Report_*.xls").Single());
			Assert.Contains("1003\t8410D", report);
			Assert.Contains("End of Site Estimate", report);
		}

		// Map: the model chosen is assigned to the selected stations only; Next asks for the table
		// and how existing stations are treated.
		[Fact]
		public void MapAssignsModelAndOptionsSetTargetAndReplace()
		{
			m_data.Station.AddStationRow("1001", "9640", "Anne", "Smith", "", "", "1234");
			m_data.Station.AddStationRow("1002", "9611", "Bob", "Jones", "", "", "5678");
			m_data.Model.AddModelRow("", "");
			m_data.Model.AddModelRow("SIP-9641", "9641SIP");
			MapDialog map = new MapDialog(m_data);
			map.Show();
			DataGridView grid = Field<DataGridView>(map, typeof(MapDialog), "m_dataGridView");
			grid.ClearSelection();
			grid.Rows[0].Selected = true;
			Field<ComboBox>(map, typeof(MapDialog), "m_comboBoxModel").SelectedValue = "SIP-9641";

			Call(map, typeof(MapDialog), "m_buttonAssignClick");
			Dialogs.Run(() => Field<Button>(map, typeof(MapDialog), "m_buttonNext").PerformClick(), options =>
			{
				Field<RadioButton>(options, typeof(OptionForm), "m_radioStationDetail").Checked = true;
				Field<CheckBox>(options, typeof(OptionForm), "m_checkReplace").Checked = true;
				Field<Button>(options, typeof(OptionForm), "mOKButton").PerformClick();
			});

			Assert.Equal(new[] { "SIP-9641", "" }, m_data.Station.Cast<HSMTDataSet.StationRow>().Select(s => s.Model));
			Assert.Equal(DialogResult.OK, map.DialogResult);
			Assert.Equal(HSMTConfig.TARGET.StationDetail, m_config.Target);
			Assert.Equal(HSMTConfig.REPLACE.ReplaceExisiting, m_config.Replace);
			map.Close();
		}

		// Migrate: the stations with a model become SIP stations of the target CM and SIP users of
		// the SMGR config, with the button and contact of the phone backup; the security codes are
		// shipped encrypted; the subscribers report lands in the target config. The estimate runs
		// twice, as after Next, Cancel, Next; model and domain are given in the map grid.
		[Fact]
		public void MigrateWritesStationsSipUsersAndSecurityCodes()
		{
			Assert.True(new HSMTDataSet().LoadSourceCM(m_source));
			Estimate();
			MapDialog map = new MapDialog(m_data);
			map.Show();
			DataGridView grid = Field<DataGridView>(map, typeof(MapDialog), "m_dataGridView");
			grid.SelectAll();
			Field<ComboBox>(map, typeof(MapDialog), "m_comboBoxModel").SelectedValue = "SIP-9641";
			Call(map, typeof(MapDialog), "m_buttonAssignClick");
			foreach (DataGridViewRow row in grid.Rows)
			{
				grid.CurrentCell = row.Cells["mColDomain"];
				grid.BeginEdit(true);
				grid.EditingControl.Text = "example.com";
				grid.EndEdit();
			}
			map.Close();
			m_config.Target = HSMTConfig.TARGET.Station;
			m_config.Replace = HSMTConfig.REPLACE.ReplaceExisiting;
			CreateTable create = new CreateTable(m_target, m_source, m_asm, m_data);

			RunToEnd(create);
			Dialogs.Run(() => Call(create, typeof(CreateTable), "mButtonSubscribers_Click"));

			Assert.Equal(new[] { "1001 9641SIP Smith, Anne", "1002 9641SIP Jones, Bob" }, ReadTable(m_target, "station").Select(r => r.Get(EXTENSION) + " " + r.Get(TYPE) + " " + r.Get(NAME)));
			Assert.Equal(new[] { "1001@example.com", "1002@example.com" }, ReadTable(m_asm, "sip user").Select(r => r.Get(LOGIN)));
			NetTableRecord button = ReadTable(m_asm, "sip user buttons").Single();
			Assert.Equal("1001@example.com 3 autodial 5551234 Pizza", string.Join(" ", new[] { LOGIN, KEY, FEATURE, DATA1, LABEL }.Select(f => button.Get(f))));
			Assert.Equal("Carol", ReadTable(m_asm, "sip user private contacts").Single().Get(CONTACT));
			Assert.Contains("Number of stations migrated=2", m_data.Summary.Rows.Cast<System.Data.DataRow>().Select(r => r[0] + "=" + r[1]));

			string folder = Path.Combine(m_root, "Lab.prj", "Tgt.swi", "Cfg.cfg");
			string[] codes = File.ReadAllLines(Path.Combine(folder, "StationSecurityCodes.txt"));
			Assert.Equal(new[] { "1001", "1002" }, codes.Select(l => l.Split('\t')[0]));
			Assert.Matches("^1001\t[0-9A-F]{40}$", codes[0]);
			Assert.Equal("1234", Decrypt(codes[0].Split('\t')[1]));
			Assert.Contains("1002", File.ReadAllText(Directory.GetFiles(folder, "Subscribers_*.csv").Single()));
		}

		// Error paths: a target without a model table, no CMModelKeyFids.xml, a cancelled load.
		[Fact]
		public void TargetWithoutModelTableStopsMigration()
		{
			File.Delete(Path.Combine(m_root, "Lab.prj", "Tgt.swi", "Cfg.cfg", "model.tbl"));

			m_data.LoadModel(m_target);
			m_data.CreatePvnTable(m_target, m_asm);

			Assert.Contains("Table model cannot be opened.", m_log);
			Assert.Equal(2, m_log.Count(l => l == "Table model cannot be opened."));
			Assert.False(File.Exists(Path.Combine(m_root, "Lab.prj", "Tgt.swi", "Cfg.cfg", "station.tbl")));
		}

		[Fact]
		public void EstimateStopsWithoutModelKeyFids()
		{
			FieldInfo instance = typeof(StationButtons).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static);
			instance.SetValue(null, null);
			BaseConfig.PVRegKey.SetValue("BinPath", Path.Combine(m_root, "bin"));
			try
			{
				Assert.False(m_data.LoadSourceCM(m_source));
			}
			finally
			{
				BaseConfig.PVRegKey.DeleteValue("BinPath", false);
				instance.SetValue(null, null);
			}

			Assert.Contains(m_log, l => l.StartsWith("Cannot open CMModelKeyFids.xml."));
			Assert.Equal(0, m_data.Station.Count);
		}

		[Fact]
		public void CancelStopsTheLoad()
		{
			m_data.Canceled = true;

			Assert.False(m_data.LoadSourceCM(m_source));
			Assert.Contains("Operation Canceled", m_log);
			Assert.Equal(0, m_data.Station.Count);
		}

		private void Estimate()
		{
			Assert.True(m_data.LoadSourceCM(m_source));
			m_data.LoadAlias(m_target);
			m_data.LoadModel(m_target);
		}

		private void Logged(string level, string text)
		{
			m_log.Add(text);
		}

		// Shows the processing dialog until its work is done, then closes it.
		private static void RunToEnd(ProcessingDialog dialog)
		{
			BackgroundWorker worker = Field<BackgroundWorker>(dialog, typeof(ProcessingDialog), "mLoadThread");
			Dialogs.Run(() => dialog.ShowDialog(), d =>
			{
				if (d == dialog && !worker.IsBusy)
					d.Close();
			});
		}

		// OFB: the key stream is the AES (ECB) encryption of the vector, then of each block before.
		private static string Decrypt(string hex)
		{
			byte[] data = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
			byte[] block = data.Take(16).ToArray();
			using (Aes aes = Aes.Create())
			{
				aes.Mode = CipherMode.ECB;
				aes.Padding = PaddingMode.None;
				aes.Key = Enumerable.Range(0, 16).Select(i => Convert.ToByte(SHIP_KEY.Substring(2 * i, 2), 16)).ToArray();
				block = aes.CreateEncryptor().TransformFinalBlock(block, 0, 16);
			}
			return Encoding.UTF8.GetString(data.Skip(16).Select((b, i) => (byte)(b ^ block[i])).ToArray());
		}

		private string Config(string relative)
		{
			Directory.CreateDirectory(Path.Combine(m_root, relative.Replace('\\', '/')));
			return Path.Combine(BaseConfig.PVProjectsPath, relative);
		}

		private static NetTableRecord Record(params object[] fieldsAndValues)
		{
			NetTableRecord record = new NetTableRecord();
			for (int i = 0; i < fieldsAndValues.Length; i += 2)
				record.Set((int)fieldsAndValues[i], (string)fieldsAndValues[i + 1]);
			return record;
		}

		private static void WriteTable(string config, string form, params NetTableRecord[] records)
		{
			Assert.True(BaseDevice.SaveForm(records.ToList(), Path.Combine(config, form + ".tbl")));
		}

		private static List<NetTableRecord> ReadTable(string config, string form)
		{
			return BaseDevice.LoadForm(Path.Combine(config, form + ".tbl"));
		}

		private static T Field<T>(object owner, Type type, string name)
		{
			return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private static void Call(object owner, Type type, string handler)
		{
			type.GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { owner, EventArgs.Empty });
		}
	}
}
