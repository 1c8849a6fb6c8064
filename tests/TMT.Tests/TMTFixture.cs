using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.TMT.Data;
using Galdevia.ProVision.TMT.Model;
using Galdevia.ProVision.TMT.UI;
using Microsoft.Win32;
using ProVision.Tests;
using Form = System.Windows.Forms.Form;

namespace TMT.Tests
{
	// A ProVision install, user data and projects folder under a temp folder (set in the registry), with the platform
	// migration S8 to S8800 and a PV config Lab\Sw1\Cfg1 of an S8 written through the PVN stand-in; and the main form,
	// made as Main makes it behind the licence check.
	public class TMTFixture : IDisposable
	{
		public const string MIGRATION = "S8 to S8800";
		public const int NUMBER = 0x10000, BOARD = 0x20000, PLATFORM = 0x6c04ff00;
		private static readonly string[] SETTINGS = { "InstallPath", "AppDataPath", "ProjectsPath", "PVExe" };

		protected readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly object[] m_saved;
		private readonly Dictionary<string, object> m_layout;
		protected TMTUIMainForm m_form;

		public TMTFixture()
		{
			RegistryKey key = BaseConfig.PVRegKey;
			m_saved = SETTINGS.Select(name => key.GetValue(name)).ToArray();
			// The window layout and modes the main form keeps start from their defaults.
			RegistryKey layout = Config.TMTRegKey;
			m_layout = layout.GetValueNames().ToDictionary(name => name, name => layout.GetValue(name));
			foreach (string name in m_layout.Keys)
				layout.DeleteValue(name);
			key.SetValue("InstallPath", Path.Combine(m_root, "PV"));
			key.SetValue("AppDataPath", Path.Combine(m_root, "AppData"));
			key.SetValue("ProjectsPath", Path.Combine(m_root, "Projects"));
			WriteMigration();
			WriteConfig("Sw1", "Cfg1", ((int)PlatformType.S8).ToString());
		}

		public virtual void Dispose()
		{
			if (m_form != null)
			{
				m_form.Dispose();
			}
			RegistryKey key = BaseConfig.PVRegKey;
			for (int i = 0; i < SETTINGS.Length; i++)
			{
				if (m_saved[i] == null)
					key.DeleteValue(SETTINGS[i], false);
				else
					key.SetValue(SETTINGS[i], m_saved[i]);
			}
			RegistryKey layout = Config.TMTRegKey;
			foreach (string name in layout.GetValueNames())
				layout.DeleteValue(name);
			foreach (KeyValuePair<string, object> value in m_layout)
				layout.SetValue(value.Key, value.Value);
			Directory.Delete(m_root, true);
		}

		// Preparation: a manual review, copy the forms, a G3r-only step; Collection: the five mappings;
		// Renumbering: the cabinets.
		private static void WriteMigration()
		{
			TMTDataset m = new TMTDataset();
			m.SourcePlatforms.Rows.Add("S8");
			m.SourcePlatforms.Rows.Add("S8PC");
			m.SourcePlatforms.Rows.Add("G3r");
			m.TargetPlatforms.Rows.Add("S8800_Simplex");
			m.TargetSoftware.Rows.Add("R016x.00.0.340.0", "S8800");
			AddStep(m, "Preparation", "Review", null, null, null);
			AddStep(m, "Preparation", "Copy", "CopyForms", null, "system-parameters maintenance");
			AddStep(m, "Preparation", "Remove fiber links", "RemoveForm", "G3r", "fiber-link");
			AddStep(m, "Collection", "Cabinets", "DetermineNewOldMappings", null, "cabinet", "Number");
			AddStep(m, "Collection", "Slots", "DetermineCircuitPacks", null, "circuit-packs", "Cabinet", "Board");
			AddStep(m, "Collection", "Gateways", "CollectGatewayInfo", null, "media-gateway", "Number");
			AddStep(m, "Collection", "IP nodes", "DetermineNewOldMappings", null, "node-names ip", "Name");
			AddStep(m, "Collection", "AUDIX nodes", "DetermineNewOldMappings", null, "node-names audix", "Name");
			AddStep(m, "Renumbering", "Renumber", "UpdateRecordsFromMapping", null, "cabinet", "Number");
			string folder = Config.TMTMigrationsPath;
			m.WriteXml(Path.Combine(folder, MIGRATION + ".tmd"));
			foreach (string templates in new[] { "Source", "Target" })
			{
				Directory.CreateDirectory(Path.Combine(folder, MIGRATION, templates));
				File.WriteAllText(Path.Combine(folder, MIGRATION, templates, templates + ".txt"), templates);
			}
		}

		// Fields Number and Name are the first field of their form, Cabinet and Board the first two.
		private static void AddStep(TMTDataset m, string topic, string step, string action, string platforms, string form, params string[] fields)
		{
			if (m.Topics.Rows.Find(topic) == null)
				m.Topics.Rows.Add(topic);
			m.Steps.Rows.Add(topic, step, action != null, action, false, platforms, step + " description");
			if (form == null)
				return;
			m.FormParameters.Rows.Add(step, form);
			for (int i = 0; i < fields.Length; i++)
				m.Fields.Rows.Add(step, form, "0x" + ((i + 1) << 16).ToString("x8"), fields[i]);
		}

		// Lab\<sw>\<cfg>: software type in the switch's .hid; cabinets 1 and 2, circuit packs in 01A05 and 01B02,
		// gateways 7 and 12, IP nodes clan1 and medpro1, AUDIX node audix1.
		protected void WriteConfig(string sw, string cfg, string platform)
		{
			string swi = Path.Combine(BaseConfig.PVProjectsPath, "Lab.prj", sw + ".swi");
			string config = Path.Combine(swi, cfg + ".cfg");
			Directory.CreateDirectory(config);
			File.WriteAllText(Path.Combine(swi, sw + ".swi.hid"), "Type=R015x.02.1.016.4\n");
			WriteForm(config, "system-parameters customer-options", new Dictionary<int, string> { { PLATFORM, platform } });
			WriteForm(config, "system-parameters maintenance", new Dictionary<int, string> { { NUMBER, "on" } });
			WriteForm(config, "cabinet", Numbers("1", "2"));
			WriteForm(config, "circuit-packs", new Dictionary<int, string> { { NUMBER, "1" }, { BOARD + 5, "TN799DP" }, { BOARD + 22 + 2, "TN2602AP" } });
			WriteForm(config, "media-gateway", Numbers("7", "12"));
			WriteForm(config, "node-names ip", Numbers("clan1", "medpro1"));
			WriteForm(config, "node-names audix", Numbers("audix1"));
		}

		private static Dictionary<int, string>[] Numbers(params string[] values)
		{
			return values.Select(v => new Dictionary<int, string> { { NUMBER, v } }).ToArray();
		}

		private static void WriteForm(string config, string form, params Dictionary<int, string>[] records)
		{
			PVN.Table table = new PVN.TableClass();
			table.Open(form, Path.Combine(config, form + ".tbl"));
			foreach (Dictionary<int, string> fields in records)
			{
				PVN.TableRecord record = new PVN.TableRecordClass();
				foreach (KeyValuePair<int, string> field in fields)
					record.Set(field.Key, field.Value);
				table.Append(record);
			}
			table.Close();
		}

		// The values of a field in a form of a config ("Lab.prj\Sw1.swi\Cfg1.cfg").
		protected static string[] ReadForm(string config, string form, int fid)
		{
			TableRecords records = BaseDevice.OpenForm(Path.Combine(BaseConfig.PVProjectsPath, config, form + ".tbl"));
			return records.Cast<PVN.TableRecord>().Select(r => r.Get(fid)).ToArray();
		}

		protected static string SourceConfig = "Lab.prj\\Sw1.swi\\Cfg1.cfg";
		protected static string TargetConfig = "Lab.prj\\Target Sw1.swi\\Target Cfg1.cfg";

		protected static string ProjectFile
		{
			get { return Path.Combine(Config.TMTProjectsPath, MIGRATION + ".tmt"); }
		}

		protected TMTUIMainForm NewForm(params string[] arguments)
		{
			if (m_form != null)
				m_form.Dispose();
			m_form = new TMTUIMainForm(arguments, WindowHelper.RegisterWindowMessage("Translation Migration Tool"));
			m_form.Show();
			Application.DoEvents();
			return m_form;
		}

		protected TMTProject Project
		{
			get { return Field<TMTProject>(m_form, "m_project"); }
		}

		protected ProjectDataset Dataset
		{
			get { return Project.ProjectDS; }
		}

		// File, New on the form: the first source configuration, the default target names.
		protected List<string> CreateProject()
		{
			return Run("FileNew_Click", dialog =>
			{
				TreeView source = Field<TreeView>(dialog, "m_treeSource");
				source.SelectedNode = source.Nodes[0].Nodes[0].Nodes[0];
				Field<Button>(dialog, "m_buttonOK").PerformClick();
			});
		}

		// Runs a handler of the form. Each dialog it opens is answered once, after the timer's turn (an answer may
		// open a message box in turn); a dialog still open 5 s after its answer is closed, so the test goes on.
		// A message box is closed, or given the button reply picks for its text.
		protected List<string> Run(string handler, Action<Form> answer = null, Func<string, DialogResult> reply = null)
		{
			return Run(() => Call(m_form, handler), answer, reply);
		}

		protected static List<string> Run(Action job, Action<Form> answer, Func<string, DialogResult> reply = null)
		{
			Dictionary<Form, DateTime> answered = new Dictionary<Form, DateTime>();
			return Dialogs.Run(job, dialog =>
			{
				if (!answered.ContainsKey(dialog))
				{
					answered[dialog] = DateTime.Now;
					if (answer != null)
						dialog.BeginInvoke(answer, dialog);
					else
						dialog.Close();
				}
				else if (DateTime.Now - answered[dialog] > TimeSpan.FromSeconds(5))
				{
					dialog.Close();
				}
			}, reply);
		}

		// Completes the review, runs the Preparation and the Collection topics: the mappings are filled.
		protected void Collect()
		{
			Run("Complete_Click");
			Run("RunAll_Click");
			Run("RunAll_Click");
		}

		// Answers a file dialog with a file name.
		protected static void ChooseFile(Form dialog, string fileName)
		{
			Dialogs.ChooseFile(dialog, fileName);
		}

		protected static T Field<T>(object owner, string name)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if (field != null)
					return (T)field.GetValue(owner);
			}
			throw new MissingFieldException(name);
		}

		protected static void Call(object owner, string name)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (method != null)
				{
					method.Invoke(owner, method.GetParameters().Length == 0 ? null : new object[] { owner, EventArgs.Empty });
					return;
				}
			}
			throw new MissingMethodException(name);
		}

		protected string[] Events
		{
			get { return Dataset.EventLog.Cast<TMTDataset.EventLogRow>().Select(e => e.Severity + ": " + e.Description).ToArray(); }
		}
	}
}
