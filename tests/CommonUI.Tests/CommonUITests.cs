using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Microsoft.Win32;
using ProVision.Tests;
using Xunit;

namespace CommonUI.Tests
{
	public class CommonUITests : IDisposable
	{
		private readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly object m_projectsPath = BaseConfig.PVRegKey.GetValue("ProjectsPath");

		public CommonUITests()
		{
			Directory.CreateDirectory(m_root);
			BaseConfig.PVRegKey.SetValue("ProjectsPath", m_root);
		}

		public void Dispose()
		{
			RegistryKey key = BaseConfig.PVRegKey;
			if (m_projectsPath == null)
			{
				key.DeleteValue("ProjectsPath", false);
			}
			else
			{
				key.SetValue("ProjectsPath", m_projectsPath);
			}
			Directory.Delete(m_root, true);
		}

		// The tools choose a configuration in the tree of ProVision projects; the choice is its
		// path relative to the projects folder.
		[Fact]
		public void ProjectTreeGivesSelectedConfigPath()
		{
			Directory.CreateDirectory(Path.Combine(m_root, "Lab.prj", "Sw1.swi", "Cfg1.cfg"));
			Directory.CreateDirectory(Path.Combine(m_root, "Lab.prj", "Sm1.smi", "Cfg2.cfg"));
			TreeView tree = new TreeView();

			WindowHelper.PopulateTreeView(tree);
			WindowHelper.SelectTreeNode(tree, "Lab", "Sw1", "Cfg1");

			Assert.Equal(new[] { "Sw1" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
			Assert.Equal("Lab.prj\\Sw1.swi\\Cfg1.cfg", WindowHelper.GetConfig(tree));
			tree.SelectedNode = tree.Nodes[0];
			Assert.Null(WindowHelper.GetConfig(tree));
		}

		// A project name is refused, with a message, where it cannot be a file name.
		[Fact]
		public void ProjectNameMustBeAFileName()
		{
			bool valid = true;
			string message = Dialogs.Run(() => valid = WindowHelper.ValidateProjectName("Lab/1")).Single();

			Assert.False(valid);
			Assert.Contains("Lab/1", message);
			Assert.True(WindowHelper.ValidateProjectName("Lab 1"));
		}

		// A table report is written into a copy of the template, saved as text, converted to the
		// workbook file and opened.
		[Fact]
		public void TableReportWritesWorkbook()
		{
			File.WriteAllText(Path.Combine(m_root, "Template.txt"), "");
			DataSet data = new DataSet();
			DataTable rules = data.Tables.Add("Rules");
			rules.Columns.Add("Name");
			rules.Columns.Add("Value");
			rules.Rows.Add("a", "1");
			rules.Rows.Add("b", "2");
			TableReport report = new TableReport(data, m_root);

			Dialogs.Run(report.DisplayReport);

			Assert.EndsWith(".xls", report.File);
			Assert.Equal(new[] { "", "Name\tValue", "a\t1", "b\t2" }, File.ReadAllLines(report.File).Skip(1));
		}

		// A table of 26 columns, whose end column is AA, is written too.
		[Fact]
		public void WideTableReportWritesWorkbook()
		{
			File.WriteAllText(Path.Combine(m_root, "Template.txt"), "");
			DataSet data = new DataSet();
			DataTable rules = data.Tables.Add("Rules");
			for (int i = 1; i <= 26; i++)
				rules.Columns.Add("C" + i);
			TableReport report = new TableReport(data, m_root);

			Dialogs.Run(report.DisplayReport);

			Assert.EndsWith("\tC26", File.ReadAllLines(report.File)[2]);
		}

		private class TableReport : DisplayTableInExcelReport
		{
			private readonly string m_templateFolder;

			public TableReport(DataSet data, string templateFolder) : base("Rules", data)
			{
				m_templateFolder = templateFolder;
			}

			public string File
			{
				get { return m_reportFilePath; }
			}

			protected override string SourcePath
			{
				get { return m_templateFolder; }
			}

			protected override string EXCEL_FILE_TEMPLATE
			{
				get { return "Template.txt"; }
			}
		}
	}
}
