using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galdevia.ProVision.CART.UI;
using Galdevia.ProVision.Common.CommonData;
using Microsoft.Win32;
using ProVision.Tests;
using PVN;
using Form = System.Windows.Forms.Form;

namespace CART.Tests
{
	// A ProVision project Lab.prj with the switch Sw1 (CM 6.3) and its configs Cfg1 and Cfg2, whose
	// CM forms the tests write through PVN (field N of a form has FID N << 16), and a copy of
	// the CART data files as the install folder; the CART main form as Main creates it behind the
	// licence check.
	public class CartFixture : IDisposable
	{
		private static readonly string[] SETTINGS = { "AppDataPath", "InstallPath" };

		protected readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly object[] m_saved = SETTINGS.Select(name => BaseConfig.PVRegKey.GetValue(name)).ToArray();
		protected CARTUIMainForm m_form;

		public CartFixture()
		{
			RegistryKey key = BaseConfig.PVRegKey;
			key.SetValue("AppDataPath", Path.Combine(m_root, "AppData"));
			key.SetValue("InstallPath", Path.Combine(m_root, "PV"));
			// The rules and their DTD, as the build puts them beside out/.
			string data = Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\')), "Data");
			foreach (string file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
			{
				BaseConfig.CopyFile(file, Path.Combine(m_root, "PV", "Data", file.Substring(data.Length + 1)), true);
			}
			File.WriteAllText(Path.Combine(Switch, "Sw1.swi.hid"), "Type=6.3\n");

			m_form = new CARTUIMainForm(new string[0], 0);
			m_form.Show();
		}

		public void Dispose()
		{
			if (!m_form.IsDisposed)
			{
				m_form.Close();
			}
			for (int i = 0; i < SETTINGS.Length; i++)
			{
				if (m_saved[i] == null)
				{
					BaseConfig.PVRegKey.DeleteValue(SETTINGS[i], false);
				}
				else
				{
					BaseConfig.PVRegKey.SetValue(SETTINGS[i], m_saved[i]);
				}
			}
			Directory.Delete(m_root, true);
		}

		protected string Switch
		{
			get { return BaseConfig.CreateFolder(Path.Combine(BaseConfig.PVProjectsPath, "Lab.prj", "Sw1.swi")); }
		}

		protected string ConfigPath(string config)
		{
			return BaseConfig.CreateFolder(Path.Combine(Switch, config + ".cfg"));
		}

		protected string DataPath
		{
			get { return Path.Combine(m_root, "PV", "Data"); }
		}

		// Writes a form of the config: a record a row, the values of its fields 1, 2, ... (null: absent).
		protected void WriteForm(string config, string form, params string[][] records)
		{
			Table table = new TableClass();
			table.Open(form, Path.Combine(ConfigPath(config), form + ".tbl"));
			foreach (string[] values in records)
			{
				TableRecord record = new TableRecordClass();
				for (int i = 0; i < values.Length; i++)
				{
					if (values[i] != null)
					{
						record.Set((i + 1) << 16, values[i]);
					}
				}
				table.Append(record);
			}
			table.Close();
		}

		// File > New on the config (the only choice without the SLC licence), answering the
		// project dialog; returns the messages shown.
		protected List<string> NewProject(string config)
		{
			ConfigPath(config);
			return Dialogs.Run(() => Call("m_fileMenuNew_Click"), Once(dialog =>
			{
				Field<TextBox>(dialog, "m_textProjectName").Text = "Audit";
				TreeView tree = Field<TreeView>(dialog, "m_treeSource");
				tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == config);
				Field<Button>(dialog, "m_buttonOK").PerformClick();
			}));
		}

		// Answers each dialog once, after the tick that found it: an answer that opens a message
		// box must not block the ticks that close it.
		protected static Action<Form> Once(Action<Form> answer)
		{
			HashSet<Form> answered = new HashSet<Form>();
			return dialog =>
			{
				if (answered.Add(dialog))
				{
					dialog.BeginInvoke(answer, dialog);
				}
			};
		}

		protected T Field<T>(string name)
		{
			return Field<T>(m_form, name);
		}

		protected static T Field<T>(object owner, string name)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if (field != null)
				{
					return (T)field.GetValue(owner);
				}
			}
			throw new MissingFieldException(owner.GetType().Name, name);
		}

		// Calls a handler of the main form (its event arguments are not read) or a method without
		// arguments.
		protected void Call(string handler)
		{
			MethodInfo method = typeof(CARTUIMainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
			ParameterInfo[] parameters = method.GetParameters();
			method.Invoke(m_form, parameters.Length == 0 ? null : new object[] { m_form, parameters[1].ParameterType == typeof(EventArgs) ? EventArgs.Empty : null });
		}

		protected void ClickToolBar(string bar, string button)
		{
			MethodInfo method = typeof(CARTUIMainForm).GetMethod(bar + "_ButtonClick", BindingFlags.NonPublic | BindingFlags.Instance);
			method.Invoke(m_form, new object[] { m_form, new ToolBarButtonClickEventArgs(Field<ToolBarButton>(button)) });
		}

		// Makes the row of the topic, then the row of the step, the current ones, as a click does.
		protected void Select(string topic, string step)
		{
			DataGridView topics = Field<DataGridView>("m_gridTopics");
			topics.CurrentCell = topics.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[2].Value == topic).Cells[2];
			Call("m_gridTopics_CellClick");
			if (step != null)
			{
				DataGridView steps = Field<DataGridView>("m_gridSteps");
				steps.CurrentCell = steps.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[3].Value == step).Cells[3];
				Call("m_gridSteps_CellClick");
			}
		}
	}
}
