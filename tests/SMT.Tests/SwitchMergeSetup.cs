using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.SMT.Model;
using Galdevia.ProVision.SMT.UI;
using Microsoft.Win32;
using PVN;
using ProVision.Tests;
using Form = System.Windows.Forms.Form;

namespace SMT.Tests
{
	// The SMT main form behind the licence check, as Main creates it, on a ProVision tree under a temp folder that the
	// ProVision settings point at: project Lab with switches Sw1 and Sw2 (config Cfg1, Communication Manager 7.0.1 on an
	// S8800 duplex), and the switch merge shipped in Data/SMT. The settings are put back afterwards.
	public class SwitchMergeSetup : IDisposable
	{
		public const string MERGE = "Switch Merge 7.0.1";
		public const string VERSION = "Communication Manager 7.0.1 (01)";
		public const int GROUP_NUMBER = 0x00010000;
		private static readonly string[] SETTINGS = { "ProjectsPath", "InstallPath", "AppDataPath", "PVExe" };

		public readonly string Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		public readonly SMTUIMainForm Form;
		private readonly object[] m_settings;

		public SwitchMergeSetup()
		{
			string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Data", "SMT");
			RegistryKey key = BaseConfig.PVRegKey;
			m_settings = SETTINGS.Select(name => key.GetValue(name)).ToArray();
			key.SetValue("ProjectsPath", Path.Combine(Root, "pv"));
			key.SetValue("InstallPath", Path.Combine(Root, "install"));
			key.SetValue("AppDataPath", Path.Combine(Root, "appdata"));
			key.DeleteSubKeyTree("SMT", false);
			BaseConfig.CopyFiles(shipped, Path.Combine(Root, "install", "Data", "SMT"), true);
			WriteSwitch("Sw1", "1", "2", "3");
			WriteSwitch("Sw2", "2", "3", "4");

			Form = new SMTUIMainForm(new string[0], 0);
			Form.Show();
		}

		public virtual void Dispose()
		{
			Get<SMTProject>(Form, "m_project").Saved = true;
			Form.Close();
			RegistryKey key = BaseConfig.PVRegKey;
			key.DeleteSubKeyTree("SMT", false);
			for (int i = 0; i < SETTINGS.Length; i++)
			{
				if (m_settings[i] == null)
					key.DeleteValue(SETTINGS[i], false);
				else
					key.SetValue(SETTINGS[i], m_settings[i]);
			}
			Directory.Delete(Root, true);
		}

		public string SmtPath(string project)
		{
			return Path.Combine(Root, "appdata", "Data", "SMT", project + ".smt");
		}

		public string PvPath(params string[] parts)
		{
			return Path.Combine(new[] { Root, "pv" }.Concat(parts).ToArray());
		}

		// A switch of project Lab: its .hid (software version), account and properties files, and config Cfg1 with
		// the platform, hunt groups (by number) and feature access codes.
		private void WriteSwitch(string name, params string[] huntGroups)
		{
			string switchPath = PvPath("Lab.prj", name + ".swi");
			Directory.CreateDirectory(Path.Combine(switchPath, "Cfg1.cfg"));
			File.WriteAllText(Path.Combine(switchPath, name + ".swi.hid"), "Type=" + VERSION + "\n");
			File.WriteAllText(Path.Combine(switchPath, "Account.acc"), "");
			File.WriteAllText(Path.Combine(switchPath, "Switch Properties.swo"), "");
			WriteForm(Path.Combine(switchPath, "Cfg1.cfg", "system-parameters customer-options.tbl"), 0x6C04FF00, "30");
			WriteForm(Path.Combine(switchPath, "Cfg1.cfg", "hunt-group.tbl"), GROUP_NUMBER, huntGroups);
			WriteForm(Path.Combine(switchPath, "Cfg1.cfg", "feature-access-codes.tbl"), 0x00010000, "*" + name);
		}

		public static void WriteForm(string path, int fid, params string[] values)
		{
			Table table = new TableClass();
			table.Open(Path.GetFileNameWithoutExtension(path), path);
			foreach (string value in values)
			{
				TableRecord record = new TableRecordClass();
				record.Set(fid, value);
				table.Append(record);
			}
			table.Close();
		}

		public static string[] ReadForm(string path, int fid)
		{
			Table table = new TableClass();
			table.Open(Path.GetFileNameWithoutExtension(path), path);
			var values = new System.Collections.Generic.List<string>();
			for (table.First(); !table.Eof; )
			{
				TableRecord record = new TableRecordClass();
				table.Read(record);
				values.Add(record.Get(fid));
			}
			table.Close();
			return values.ToArray();
		}

		// A field, or a control, of a form (private members by name).
		public static T Get<T>(object owner, string name)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if (field != null)
					return (T)field.GetValue(owner);
				PropertyInfo property = type.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (property != null)
					return (T)property.GetValue(owner);
			}
			throw new MissingMemberException(owner.GetType().Name, name);
		}

		// Runs a handler of a form, as its control's event does.
		public static object Call(object owner, string handler, params object[] args)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (method != null)
					return method.Invoke(owner, method.GetParameters().Length == args.Length ? args : new object[] { owner, EventArgs.Empty });
			}
			throw new MissingMethodException(owner.GetType().Name, handler);
		}

		// An answer to the dialogs of a job (Dialogs.Run), given each dialog once, when the dialog's own loop runs it: a
		// dialog it opens in turn is answered too.
		public static Action<Form> Answer(Action<Form> answer)
		{
			HashSet<Form> answered = new HashSet<Form>();
			return dialog =>
			{
				if (answered.Add(dialog))
					dialog.BeginInvoke((Action)(() => answer(dialog)));
			};
		}

		public void Click(string menuItem)
		{
			Get<ToolStripMenuItem>(Form, menuItem).PerformClick();
		}

		// A file dialog is answered as a user does: the file name is typed and Open or Save pressed.
		public static void AnswerFile(Form dialog, string path)
		{
			FileDialog fileDialog = Get<FileDialog>(dialog, "owner");
			Get<ComboBox>(fileDialog, "fileNameComboBox").Text = path;
			Get<Button>(fileDialog, "openSaveButton").PerformClick();
		}

		// Creates a merge or estimate project of Lab/Sw1 and Lab/Sw2 through the File > New menu item given, Sw1 the core.
		public List<string> CreateMergeProject(string name, string menuItem)
		{
			return Dialogs.Run(() => Click(menuItem), Answer(dialog =>
			{
				if (dialog is BaseMergeForm)
				{
					Get<TextBox>(dialog, "m_textBoxProjectName").Text = name;
					Call(dialog, "m_textBoxProjectName_Leave");
					foreach (string sw in new[] { "Sw1", "Sw2" })
					{
						SelectConfig(Get<TreeView>(dialog, "m_treeViewProjects"), sw);
						Call(dialog, "m_buttonAdd_Click");
					}
					Call(dialog, "m_buttonNext_Click");
				}
				else if (dialog is SelectCoreSwitchForm)
				{
					Get<Button>(dialog, "m_buttonFinish").PerformClick();
				}
			}));
		}

		// Creates a retrieve project of Lab/Sw1 through the job given.
		public List<string> CreateRetrieveProject(string name, Action job)
		{
			return Dialogs.Run(job, Answer(dialog =>
			{
				Get<TextBox>(dialog, "m_textBoxProjectName").Text = name;
				Call(dialog, "m_textBoxProjectName_Leave");
				SelectConfig(Get<TreeView>(dialog, "m_treeViewProjects"), "Sw1");
				Get<Button>(dialog, "m_buttonOK").PerformClick();
			}));
		}

		private static void SelectConfig(TreeView tree, string sw)
		{
			tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Lab").Nodes.Cast<TreeNode>().Single(n => n.Text == sw).Nodes[0];
		}
	}
}
