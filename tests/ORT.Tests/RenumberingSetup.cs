using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.ORT.ORTModel;
using Galdevia.ProVision.ORT.ORTUI;
using Galdevia.ProVision.SMT.Data;
using Microsoft.Win32;
using ProVision.Tests;
using static SMT.Tests.SwitchMergeSetup;

namespace ORT.Tests
{
	// The ORT main form behind the licence check, as the program's context makes it, on a ProVision tree under a temp
	// folder that the ProVision settings point at: project Lab, switch Sw1 (Communication Manager 7.0.1), config Cfg1 with
	// hunt groups 1, 2 and 3; and a renumbering template written here: Preparation (a manual step), Estimate (the hunt
	// group capacity), Renumbering (the hunt groups' old/new mapping, the renumbering report). The settings are put back
	// afterwards.
	public class RenumberingSetup : IDisposable
	{
		public const string TEMPLATE = "Lab Renumbering";
		public const int GROUP_NUMBER = 0x00010000;
		private static readonly string[] SETTINGS = { "ProjectsPath", "InstallPath", "AppDataPath" };

		public readonly string Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		public readonly ORTAppContext Context;
		public readonly ORTUIMainForm Form;
		private readonly object[] m_settings;

		public RenumberingSetup()
		{
			RegistryKey key = BaseConfig.PVRegKey;
			m_settings = SETTINGS.Select(name => key.GetValue(name)).ToArray();
			key.SetValue("ProjectsPath", Path.Combine(Root, "pv"));
			key.SetValue("InstallPath", Path.Combine(Root, "install"));
			key.SetValue("AppDataPath", Path.Combine(Root, "appdata"));
			key.DeleteSubKeyTree("ORT", false);
			// The report workbook template the reports start from (SMT's, as the install has it)
			string reportTemplate = Path.Combine(Root, "install", "Data", "SMT", "SMTTemp.xls");
			Directory.CreateDirectory(Path.GetDirectoryName(reportTemplate));
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Data", "SMT", "SMTTemp.xls"), reportTemplate);
			WriteTemplate();

			string switchPath = PvPath("Lab.prj", "Sw1.swi");
			Directory.CreateDirectory(Path.Combine(switchPath, "Cfg1.cfg"));
			File.WriteAllText(Path.Combine(switchPath, "Sw1.swi.hid"), "Type=Communication Manager 7.0.1 (01)\n");
			WriteForm(Path.Combine(switchPath, "Cfg1.cfg", "system-parameters customer-options.tbl"), 0x6C04FF00, "30");
			WriteForm(Path.Combine(switchPath, "Cfg1.cfg", "hunt-group.tbl"), GROUP_NUMBER, "1", "2", "3");

			Context = new ORTAppContext(new string[0], 0);
			Form = Get<ORTUIMainForm>(Context, "m_mainForm");
		}

		public virtual void Dispose()
		{
			Get<ORTProject>(Form, "m_project").Saved = true;
			Form.Close();
			RegistryKey key = BaseConfig.PVRegKey;
			key.DeleteSubKeyTree("ORT", false);
			for (int i = 0; i < SETTINGS.Length; i++)
			{
				if (m_settings[i] == null)
					key.DeleteValue(SETTINGS[i], false);
				else
					key.SetValue(SETTINGS[i], m_settings[i]);
			}
			Directory.Delete(Root, true);
		}

		public ORTProject Project
		{
			get { return Get<ORTProject>(Form, "m_project"); }
		}

		public string OrtPath(string project)
		{
			return Path.Combine(Root, "appdata", "Data", "ORT", project + ".ort");
		}

		public string PvPath(params string[] parts)
		{
			return Path.Combine(new[] { Root, "pv" }.Concat(parts).ToArray());
		}

		public string TemplatePath(string file)
		{
			return Path.Combine(Root, "install", "Data", "ORT", file);
		}

		public string[] HuntGroups()
		{
			return ReadForm(PvPath("Lab.prj", "Sw1.swi", "Cfg1.cfg", "hunt-group.tbl"), GROUP_NUMBER);
		}

		public void Click(string menuItem)
		{
			Get<ToolStripMenuItem>(Form, menuItem).PerformClick();
		}

		// Creates project name of Lab/Sw1/Cfg1 through the create dialog the job opens (by default the start's), with the
		// steps given (by their number in the template) left out.
		public List<string> CreateProject(string name, Action job = null, params int[] leftOut)
		{
			return Dialogs.Run(job ?? (() => Context.StartCreation()), Answer(dialog =>
			{
				if (dialog is CreateProjectForm)
				{
					Get<TextBox>(dialog, "m_textBoxProjectName").Text = name;
					Get<TextBox>(dialog, "m_textBoxDescription").Text = "Hunt groups of Sw1";
					TreeView tree = Get<TreeView>(dialog, "m_treeViewProjects");
					tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Lab").Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Cfg1");
					foreach (int step in leftOut)
						Get<CheckedListBox>(dialog, "m_checkedListBoxSteps").SetItemChecked(step, false);
					Call(dialog, "m_buttonOK_Click");
				}
			}));
		}

		// The template: its forms, the steps by topic, and a source template config.
		private void WriteTemplate()
		{
			SMTDataset forms = new SMTDataset();
			forms.Forms.Rows.Add("hunt-group", "MergeAllWithCorePrevailing", null, "1", "8000");
			forms.Fields.Rows.Add("hunt-group", "0x00010000", "Group Number");
			Directory.CreateDirectory(Path.Combine(TemplatePath(TEMPLATE), "Source", "Template.cfg"));
			File.WriteAllText(Path.Combine(TemplatePath(TEMPLATE), "Source", "Template.cfg", "Template.cfg.hid"), "");
			forms.WriteXml(TemplatePath("FormProperties.xml"));

			SMTDataset template = new SMTDataset();
			template.SourcePlatforms.Rows.Add("S8800_Duplex");
			template.SourcePlatforms.Rows.Add("S8300D");
			template.Reports.Rows.Add("Renumbering Report", "Renumbering Report", "Renumbering");
			template.Reports.Rows.Add("Hunt Group Capacity", "Other Report", "Capacity");
			template.MappingValidations.Rows.Add("hunt-group", "Renumber Hunt Groups", MappingTable.DUP_NOT_ALLOWED);
			AddStep(template, "Preparation", "Back up the switch", null);
			AddStep(template, "Estimate", "Hunt Group Capacity", "RecordsCheck");
			AddStep(template, "Renumbering", "Renumber Hunt Groups", "OldNewMapping");
			AddStep(template, "Renumbering", "Renumbering Report", "MergeReport");
			template.WriteXml(TemplatePath(TEMPLATE + ".ord"));
		}

		// A step; one with an action works on the hunt groups' numbers.
		private static void AddStep(SMTDataset template, string topic, string step, string action)
		{
			if (template.Topics.Rows.Find(topic) == null)
				template.Topics.Rows.Add(topic);
			template.Steps.Rows.Add(topic, step, null, action != null, action, false, null, step);
			if (action != null && action != "MergeReport")
			{
				template.StepParameters.Rows.Add(topic, step, "hunt-group");
				template.StepFields.Rows.Add(topic, step, "hunt-group", "Group Number");
			}
		}
	}
}
