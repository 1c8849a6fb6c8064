using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.NMT.Data;
using Galdevia.ProVision.NMT.UI;
using Microsoft.Win32;
using ProVision.Tests;
using Xunit;
using Form = System.Windows.Forms.Form;
using static ProVision.Tests.Dialogs;

namespace NMT.Tests
{
	// The Nortel Migration Tool behind its licence check, on ProVision configs the test writes: a CS1K
	// config (Lab.prj/Cs1k.csi/Cfg.cfg) with four sets of customer 0, a CM 8 config with a CS1K station
	// of another system (Lab.prj/Cm8.swi/Cfg.cfg), a CM 7 config and an SMGR config (Lab.prj/Sm.smi).
	public class NMTTests : IDisposable
	{
		// CS1K fields: the customer, the DNB's type, DN, name and first TN; the system's id, type and
		// release; the MGC's SUPL, type and ELAN address
		private const int CUST = 0x10FF00, DNB_TYPE = 0x12FF00, DNB_DN = 0x11FF00, DNB_NAME = 0x14FF00, DNB_TN = 0x1BFF00;
		private const int SYS_ID = 0x10FF00, SYS_TYPE = 0x12FF00, RELEASE = 0x13FF00, SUPL = 0x20FF00, MGC_TYPE = 0x21FF00, ELAN_IP = 0x22FF00;
		private const int SCL = 0x22FF00, SCL_SIZE = 0x22FF10, SCL_ENTRY = 0x23F000;
		private const int KEY0 = 0x115FF00, RDR_CUST = 0x30FF00, FNAD = 0x32FF00, FNAL = 0x34FF00, RINGS = 0x38FF00, ATTDN = 0x32FF00;
		// CM fields: extension, name, TN loop to unit, system id; the model's name, set type and set;
		// a group list's number, name and its entries 1 and 100
		private const int EXTENSION = -2147090688, NAME = -2147221760, LOOP = -1609629952, SHELF = -1609564416, CARD = -1609498880, UNIT = -1609433344, SYSTEM_ID = 537591552;
		private const int LIST = 0x7FF00, LIST_NAME = 0x6D01FF00, LIST_ENTRY1 = 0xA0101, LIST_ENTRY100 = 0xA0164;
		private const int MODEL = 3, MODEL_TYPE = 0x4FFF00, MODEL_SET = 0x4654FF00, BUTTON0 = -2145451776;
		// SMGR fields: login name, extension, button number, feature, first data field, label
		private const int LOGIN = 0x72FF00, PROFILE_EXTENSION = 0x02FF00, KEY = 0x92FF00, FEATURE = 0x93FF00, DATA1 = 0x94FF00, LABEL = 0x9BFF00;

		private readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly object m_projectsPath = BaseConfig.PVRegKey.GetValue("ProjectsPath");
		private readonly NMTConfig m_config = NMTConfig.Instance;
		private readonly List<string> m_log = new List<string>();
		private readonly string m_cs1k, m_cm, m_asm;

		public NMTTests()
		{
			Directory.CreateDirectory(m_root);
			BaseConfig.PVRegKey.SetValue("ProjectsPath", m_root);
			m_cs1k = Config("Lab.prj\\Cs1k.csi\\Cfg.cfg");
			m_cm = Config("Lab.prj\\Cm8.swi\\Cfg.cfg");
			m_asm = Config("Lab.prj\\Sm.smi\\Cfg.cfg");
			Config("Lab.prj\\Cm7.swi\\Cfg.cfg");
			File.WriteAllText(Path.Combine(m_root, "Lab.prj", "Cm8.swi", "Cm8.swi.hid"), "Type=Communication Manager 8.1.3\n");
			File.WriteAllText(Path.Combine(m_root, "Lab.prj", "Cm7.swi", "Cm7.swi.hid"), "Type=Communication Manager 7.1\n");

			// 1000 (Anne Smith) has an autodial key, a bridged appearance of 1001 (Bob Jones) and speed
			// call list 5 (its entries 0 and 1); the
			// third set is a DVLA set with no keys (a Virtual Office set); the fourth has no DN key, so
			// it takes one of the extension pool; 1002 is a DN on no set.
			WriteTable(m_cs1k, "cs tnb",
				Set("096 0 01 00", "1140", "CNDA MWA", "SCR 1000", "ADL 16 5551234", "SCN 1001", "SCU 5"),
				Set("096 0 01 01", "1140", "CNDA", "SCR 1001"),
				Set("096 0 01 02", "1140", "DVLA"),
				Set("096 0 01 03", "1140", "CNDA", "ADL 16 5550000"));
			WriteTable(m_cs1k, "cs dnb",
				Dnb("1000", "SMITH, ANNE", "096 0 01 00 KEY 00 DES ANNE (1140)"),
				Dnb("1001", "JONES, BOB", "096 0 01 01 KEY 00 DES BOB (1140)", "096 0 01 00 KEY 02 DES ANNE (1140)"),
				Dnb("1002", "LOBBY", "096 0 01 09 KEY 00 DES LOBBY (1140)"));
			WriteTable(m_cs1k, "cs issp", Record(SYS_ID, "SYS1", SYS_TYPE, "CS 1000E", RELEASE, "7"));
			WriteTable(m_cs1k, "cs rdr", Record(RDR_CUST, "0", FNAD, "FDN", FNAL, "FDN", RINGS, "3"));
			WriteTable(m_cs1k, "cs ixnotia", Record(RDR_CUST, "0", ATTDN, "0"));
			WriteTable(m_cs1k, "cs scl", Record(SCL, "5", SCL_SIZE, "10", SCL_ENTRY, "5550000", SCL_ENTRY + 1, "5551111"));
			WriteTable(m_cs1k, "cs mgc", Record(SUPL, "0041", MGC_TYPE, "MGC", ELAN_IP, "10.0.0.5"));

			// The CM: a CS1K model and an H.323 one, a station of another CS1K system on slot 097 0.
			WriteTable(m_cm, "model",
				Record(MODEL, "CS1K-1140", MODEL_TYPE, "CS1k-IP", MODEL_SET, "1140"),
				Record(MODEL, "H-9608", MODEL_TYPE, "9608", MODEL_SET, "9608"));
			WriteTable(m_cm, "station", Record(EXTENSION, "5000", LOOP, "097", SHELF, "0", SYSTEM_ID, "SYS9"));
			foreach (string form in new[] { "coverage remote", "coverage path", "abbreviated-dialing group", "pickup-group" })
				WriteTable(m_cm, form);

			m_config.UseExcel = true;
			m_config.Extensions = null;
			m_config.NMTDatabaseFilePath = null;
			NMTDataSet.LogEvent += Logged;
		}

		public void Dispose()
		{
			NMTDataSet.LogEvent -= Logged;
			if (m_projectsPath == null)
				BaseConfig.PVRegKey.DeleteValue("ProjectsPath", false);
			else
				BaseConfig.PVRegKey.SetValue("ProjectsPath", m_projectsPath);
			Registry.CurrentUser.DeleteSubKeyTree(BaseConfig.PV_REG_KEY + "\\" + m_config.ToolName, false);
			Directory.Delete(m_root, true);
		}

		// Estimate, map (model, domain, TN replacement) and migrate, through the main form; the
		// licence stand-in refuses "NMT All Sets", so the Device Adapter migration is forced.
		[Fact]
		public void EstimateMapAndMigrateFromMainForm()
		{
			MainForm form = new MainForm(new[] { "-p", "Lab", "-s", "Cm8", "-c", "Cfg" }, 0);
			form.Show();
			WindowHelper.SelectTreeNode(Field<TreeView>(form, "mASMProjectTree"), "Lab", "Sm", "Cfg");
			WindowHelper.SelectTreeNode(Field<TreeView>(form, "mCs1kProjectTree"), "Lab", "Cs1k", "Cfg");
			Field<TextBox>(form, "m_CustText").Text = "0";
			Field<TextBox>(form, "mExtPoolText").Text = "2000-2001";
			Field<TextBox>(form, "mCustomerNameText").Text = "Acme";
			// The FKL database is converted by a native library that is not here: the sets load without it.
			string database = Path.Combine(m_root, "database.rec");
			File.WriteAllText(database, "");
			Field<TextBox>(form, "mFileText").Text = database;
			Assert.True(Field<Button>(form, "mOKButton").Enabled);
			Assert.False(Field<CheckBox>(form, "mADAcheckBox").Enabled);
			Assert.False(m_config.MigrateAll);

			string[] sets = null, summary = null, models = null;
			HashSet<Form> answered = new HashSet<Form>();
			List<string> messages = Dialogs.Run(() => Call(form, "mOKButton_Click"), dialog =>
			{
				if (answered.Contains(dialog))
					return;
				if (dialog is ProcessingDialog && !Field<BackgroundWorker>(dialog, "mLoadThread").IsBusy && Field<Button>(dialog, "mButtonLog").Enabled)
				{
					answered.Add(dialog);
					bool final = dialog is CreateTable;
					NMTDataSet data = Field<NMTDataSet>(dialog, "mData");
					if (!final)
					{
						sets = data.Set.Select(r => r.Extension + " " + r.Name1 + " " + r.Name2).ToArray();
						summary = data.Summary.Rows.Cast<System.Data.DataRow>().Select(r => r[0] + "=" + r[1]).ToArray();
						models = data.Model.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Name"]).ToArray();
					}
					dialog.BeginInvoke((Action)(() =>
					{
						if (final)
							Field<Button>(dialog, "mButtonSubscribers").PerformClick();
						Field<Button>(dialog, "mButtonReport").PerformClick();
						Field<Button>(dialog, "mButtonLog").PerformClick();
						Field<Button>(dialog, final ? "m_buttonCancel" : "m_buttonNext").PerformClick();
					}));
				}
				else if (dialog is MapDialog)
				{
					answered.Add(dialog);
					DataGridView sets = Field<DataGridView>(dialog, "m_dataGridView");
					sets.ClearSelection();
					foreach (DataGridViewRow row in sets.Rows)
						row.Selected = ((System.Data.DataRowView)row.DataBoundItem)["Extension"].ToString() != "1002";
					Field<ComboBox>(dialog, "m_comboBoxModel").SelectedValue = "CS1K-1140";
					Field<TextBox>(dialog, "m_textBoxDomain").Text = "example.com";
					Field<DataGridView>(dialog, "m_dataGridViewTN").Rows[0].Selected = true;
					Field<TextBox>(dialog, "m_textBoxReplacement").Text = "100 1";
					Field<TextBox>(dialog, "m_textBoxOrigNode").Text = "1";
					Field<TextBox>(dialog, "m_textBoxNewNode").Text = "2";
					dialog.BeginInvoke((Action)(() =>
					{
						Field<Button>(dialog, "m_buttonAssign").PerformClick();
						Field<Button>(dialog, "m_buttonReplace").PerformClick();
						Field<Button>(dialog, "m_buttonNext").PerformClick();
					}));
				}
			});
			form.Close();

			// Reports are files (there is no program here to open them).
			Assert.Equal(5, messages.Count(m => m.StartsWith("Cannot open")));
			string cm = Path.Combine(m_root, "Lab.prj", "Cm8.swi", "Cfg.cfg"), asm = Path.Combine(m_root, "Lab.prj", "Sm.smi", "Cfg.cfg");
			// The sets with a model are the CM's stations now, moved to slot 100 1 and given the
			// system id of the CS1K stations the CM had; their SIP users are in the SMGR config.
			List<NetTableRecord> stations = ReadTable(m_cm, "station");
			Assert.Equal(new[] { "1000 100 1 01 00 SYS9", "1001 100 1 01 01 SYS9", "2000 100 1 01 03 SYS9" },
				stations.Select(r => string.Join(" ", new[] { EXTENSION, LOOP, SHELF, CARD, UNIT, SYSTEM_ID }.Select(r.Get))));
			Assert.Equal("ANNE, SMITH call-appr autodial brdg-appr 1001", string.Join(" ", new[] { NAME, BUTTON0, BUTTON0 + 1, BUTTON0 + 2, BUTTON0 + 0x202 }.Select(stations[0].Get)));
			Assert.Equal("1 Speed List 5 5551111 5550000", string.Join(" ", new[] { LIST, LIST_NAME, LIST_ENTRY1, LIST_ENTRY100 }.Select(ReadTable(m_cm, "abbreviated-dialing group").Single().Get)));
			Assert.Equal(new[] { "1000@example.com", "1001@example.com", "2000@example.com" }, ReadTable(m_asm, "sip user").Select(r => r.Get(LOGIN)));
			Assert.Equal(new[] { "1000", "1001", "2000" }, ReadTable(m_asm, "sip user communication profile").Select(r => r.Get(PROFILE_EXTENSION)));
			Assert.Equal("1000@example.com 1 autodial 5551234 5551234", string.Join(" ", new[] { LOGIN, KEY, FEATURE, DATA1, LABEL }.Select(ReadTable(m_asm, "sip user buttons")[0].Get)));
			Assert.Contains("<ApplicationSystem name=\"0041\" displaykey=\"NewCS1000MGW\" description=\"MGC\">", File.ReadAllText(Path.Combine(asm, "MGCs_Import.xml")));
			Assert.Equal(new[] { "1:096.0.01.00:2:100.1.01.00", "1:096.0.01.01:2:100.1.01.01", "1:096.0.01.03:2:100.1.01.03" }, File.ReadAllLines(Path.Combine(cm, "SYS1.csv")));
			string estimate = File.ReadAllText(Directory.GetFiles(cm, "Site Estimate Report_*.xls").Single());
			Assert.Contains("Customer Name - Acme", estimate);
			Assert.Contains("Number of Virtual Office sets (DVLA)\t1", estimate);
			Assert.Contains("096 0 01 00\t100 1 01 00", File.ReadAllText(Directory.GetFiles(cm, "Final Report_*.xls").Single()));
			Assert.Contains("(was 096 0 01 00)", File.ReadAllText(Directory.GetFiles(cm, "Subscribers_*.xls").Single()));
			Assert.Equal(2, Directory.GetFiles(cm, "Log Report_*.xls").Length);
			Assert.Equal(new[] { "1000 ANNE SMITH", "1001 BOB JONES", "2000  ", "1002  LOBBY" }, sets);
			Assert.Equal(new[] { "", "CS1K-1140" }, models);
			Assert.Contains("Warning: Cannot use Model H-9608 as 9608 type is not supported.", m_log);
			Assert.Contains("Number of Virtual Office sets (DVLA)=1", summary);
			Assert.Contains(m_log, l => l.StartsWith("Error: Converting FKL database failed: "));
			Assert.Contains("Error: No FKL will be migrated: DBData.xml file not found", m_log);
			Assert.Equal(new[] { "Acme", "0", "2000-2001" }, new[] { m_config.CustomerName, m_config.CustNum, m_config.ExtPoolRange });
		}

		[Fact]
		public void CM7ConfigIsRefusedAndCM8Accepted()
		{
			MainForm form = null;
			string refused = Dialogs.Run(() => form = new MainForm(new[] { "-p", "Lab", "-s", "Cm7", "-c", "Cfg" }, 0)).Single();
			TreeView cm = Field<TreeView>(form, "mCMProjectTree");

			Assert.Equal("NMT supports Communication Manager 8.0 and later only. Communication Manager 7.1 found.", refused);
			Assert.Null(WindowHelper.GetConfig(cm));
			Assert.Empty(Dialogs.Run(() => WindowHelper.SelectTreeNode(cm, "Lab", "Cm8", "Cfg")));
			Assert.Equal("Lab.prj\\Cm8.swi\\Cfg.cfg", WindowHelper.GetConfig(cm));
			Assert.Equal("Communication Manager 8.1.3", Field<string>(form, "CMVersion"));
			form.Dispose();
		}

		// Each range or extension of the pool is checked; more than eleven errors are cut to ten.
		[Fact]
		public void ExtensionPoolErrorsStopTheEstimate()
		{
			MainForm form = new MainForm(new[] { "-p", "Lab", "-s", "Cm8", "-c", "Cfg" }, 0);
			form.Show();
			WindowHelper.SelectTreeNode(Field<TreeView>(form, "mASMProjectTree"), "Lab", "Sm", "Cfg");
			WindowHelper.SelectTreeNode(Field<TreeView>(form, "mCs1kProjectTree"), "Lab", "Cs1k", "Cfg");
			TextBox pool = Field<TextBox>(form, "mExtPoolText");

			pool.Text = "2000-2002,2001,99-100,abc,5-3,1-2-3,x-1,0100-0101";
			string errors = Dialogs.Run(() => Call(form, "mOKButton_Click")).Single();
			pool.Text = string.Join(",", Enumerable.Repeat("7", 13));
			string many = Dialogs.Run(() => Call(form, "mOKButton_Click")).Single();
			form.Close();

			Assert.Equal("Duplicate extension 2001 found.\n'to' and 'from' in range [99-100] have to have the same length.\nNumeric value expected [abc].\n"
				+ "Invalid Range [5-3].\nInvalid Expression [1-2-3].\nNumeric value expected for 'from' [x-1].\n", errors);
			Assert.Equal(string.Concat(Enumerable.Repeat("Duplicate extension 7 found.\n", 10)) + "...", many);
			Assert.Null(m_config.Extensions);
			Assert.Empty(m_log);
		}

		// The map dialog refuses to go on without a model, or with a TN slot the target CM uses.
		[Fact]
		public void MapRefusesNoModelAndATNInUse()
		{
			NMTDataSet data = Estimate();
			CS1kTNReplacement tns = new CS1kTNReplacement(data, m_cm);
			MapDialog map = new MapDialog(data, tns);
			map.Show();
			Button next = Field<Button>(map, "m_buttonNext");
			DataGridView slots = Field<DataGridView>(map, "m_dataGridViewTN");

			string noModel = Dialogs.Run(next.PerformClick).Single();
			data.Set.First()["Model"] = "CS1K-1140";
			slots.Rows[0].Selected = true;
			Field<TextBox>(map, "m_textBoxReplacement").Text = "097 0";
			Field<Button>(map, "m_buttonReplace").PerformClick();
			string inUse = Dialogs.Run(next.PerformClick).Single();

			Assert.Equal("Cannot continue.\nNo model has been assigned.", noModel);
			Assert.Equal("Cannot replace TN 096 0 with '097 0'.\nIt is not a TN of that form, or it is in use in the target CM.", inUse);
			Assert.Equal(new[] { "097 0" }, tns.TNsInUse);
			Assert.Equal(DialogResult.None, map.DialogResult);
			Assert.Empty(tns.TNsReplaced);
			map.Close();
		}

		// An unknown customer, an exhausted extension pool or a missing config stop the load, with
		// the reason in the log.
		[Fact]
		public void LoadStopsOnUnknownCustomerExhaustedPoolOrMissingConfig()
		{
			NMTDataSet data = new NMTDataSet();
			data.Load(m_cs1k, "7");
			Assert.True(data.Canceled);
			Assert.Contains("Error: Customer with Id 7 not found in Nortel config.", m_log);

			data = new NMTDataSet();
			data.Load(m_cs1k, "0");
			Assert.True(data.Canceled);
			Assert.Contains("Error: Get extension: Cannont assign set '096 0 01 03' - Additional Extension Pool range has been exhausted", m_log);
			Assert.Equal(0, data.Set.Count);

			data = new NMTDataSet();
			data.Load(Path.Combine(m_root, "None.cfg"), "0");
			Assert.True(data.Canceled);
			Assert.Contains("Error: Cannot proceed, " + Path.Combine(m_root, "None.cfg") + " has errors.", m_log);
		}

		// The site estimate as the processing dialog runs it: the CS1K config, then the target's models.
		private NMTDataSet Estimate()
		{
			NMTDataSet data = new NMTDataSet();
			m_config.Extensions = new List<string> { "2000" };
			data.Load(m_cs1k, "0");
			data.LoadModel(m_cm);
			return data;
		}

		private void Logged(string level, string text)
		{
			m_log.Add(level + ": " + text);
		}

		private string Config(string relative)
		{
			Directory.CreateDirectory(Path.Combine(m_root, relative.Replace('\\', '/')));
			return Path.Combine(BaseConfig.PVProjectsPath, relative);
		}

		// A set of customer 0 in no pickup group, with its keys from key 00 on.
		private static NetTableRecord Set(string tn, string type, string cls, params string[] keys)
		{
			NetTableRecord set = Record(CUST, "0", (int)AttributeFidNumber.FLD1, tn, (int)AttributeFidNumber.SDSS1, type,
				(int)AttributeFidNumber.RNPG, "0", (int)AttributeFidNumber.NCOS, "3", (int)AttributeFidNumber.CLS, cls);
			for (int i = 0; i < keys.Length; i++)
				set.Set(KEY0 + i, keys[i]);
			return set;
		}

		// A DN of customer 0 and its appearances, "<TN> KEY <key> DES <name> (<set type>)".
		private static NetTableRecord Dnb(string dn, string name, params string[] appearances)
		{
			NetTableRecord dnb = Record(CUST, "0", DNB_TYPE, "SL1", DNB_DN, dn, DNB_NAME, name);
			for (int i = 0; i < appearances.Length; i++)
				dnb.Set(DNB_TN + (i << 16), appearances[i]);
			return dnb;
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
	}
}
