using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.VV.Data;
using Galdevia.ProVision.VV.UI;
using Microsoft.Win32;
using ProVision.Tests;
using Xunit;

namespace VV.Tests
{
	// The Vector Viewer's jobs behind the licence check, on configs written with the PVN stand-in.
	public class VVTests : IDisposable
	{
		private readonly string mRoot = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly string[] mSettings = { "AppDataPath", "ProjectsPath" };
		private readonly object[] mSaved;
		private readonly CMTables mForms = new CMTables();
		private readonly string mConfig;

		// Vector 1 queues, goes to step 5 while no agent is staffed, else routes away (on failure it
		// disconnects); step 5 goes to vector 2, which plays an announcement. VDN 5000 points at vector 1.
		private static readonly string[][] VECTORS =
		{
			Step("1", "1", "queue-to", "skill", "1 pri m", "", "Sales"),
			Step("1", "2", "goto", "step", "5", "staffed-agents in skill 1 = 0", "Sales"),
			Step("1", "3", "route-to", "number", "5001", "unconditionally", "Sales"),
			Step("1", "4", "disconnect", "", "", "", "Sales"),
			Step("1", "5", "goto", "vector", "2 @step 1", "", "Sales"),
			Step("2", "1", "announcement", "", "3001", "", "Service"),
			Step("2", "2", "stop", "", "", "", "Service"),
		};

		private static readonly string[] VECTOR_1_FLOWS =
		{
			"Next Start > 1 queue-to skill 1 pri m",
			"Next 1 queue-to skill 1 pri m > 2 if staffed-agents in skill 1 = 0",
			"No 2 if staffed-agents in skill 1 = 0 > 3 route-to number 5001",
			"Fail 3 route-to number 5001 > 4 disconnect",
			"Yes 2 if staffed-agents in skill 1 = 0 > 5 goto vector 2 @step 1",
		};

		public VVTests()
		{
			mSaved = mSettings.Select(s => BaseConfig.PVRegKey.GetValue(s)).ToArray();
			BaseConfig.PVRegKey.SetValue("AppDataPath", Path.Combine(mRoot, "AppData"));
			BaseConfig.PVRegKey.SetValue("ProjectsPath", Path.Combine(mRoot, "Projects"));
			VVConfig.Instance.CustomerName = "ACME";
			VVConfig.Instance.Layout = Layout.SinglePage;
			VVConfig.Instance.DrawAllVectors = true;
			VVConfig.Instance.ShowFailFlows = true;
			mConfig = Diagrams.Config(Path.Combine(mRoot, "Projects"), "Communication Manager 8.1");
			Diagrams.WriteForm(mConfig, mForms.Vdn, new[] { "Extension", "5000", "Name", "Sales VDN", "VectorNumber", "1" });
		}

		public void Dispose()
		{
			for (int i = 0; i < mSettings.Length; i++)
			{
				if (mSaved[i] == null)
					BaseConfig.PVRegKey.DeleteValue(mSettings[i], false);
				else
					BaseConfig.PVRegKey.SetValue(mSettings[i], mSaved[i]);
			}
			Registry.CurrentUser.DeleteSubKeyTree(BaseConfig.PV_REG_KEY + "\\" + VVConfig.Instance.ToolName, false);
			Directory.Delete(mRoot, true);
		}

		// Each layout draws a vector's steps as their flowchart shapes, a conditional step as a
		// decision with its Yes and No flows, a failing route-to's Fail flow, and the VDNs that point
		// at the vector; vector 2 shows where vector 1 comes in. Print pages are sized to their paper.
		[Theory]
		[InlineData(Layout.SinglePage, null)]
		[InlineData(Layout.MultiLetterPage, "1")]
		[InlineData(Layout.MultiA4Page, "9")]
		public void LayoutsDrawStepsAndFlows(Layout layout, string paper)
		{
			VVConfig.Instance.Layout = layout;
			Diagrams.WriteForm(mConfig, mForms.Vector, VECTORS);

			XElement[] pages = Draw().Element("Pages").Elements("Page").ToArray();

			Assert.Equal(new[] { "Vector 1 Sales", "Vector 2 Service" }, pages.Select(p => (string)p.Attribute("Name")));
			Assert.Equal(new[] { "1 queue-to skill 1 pri m", "3 route-to number 5001", "4 disconnect", "5 goto vector 2 @step 1", "2 if staffed-agents in skill 1 = 0" },
				new[] { "Process", "Terminator", "VectorReferencing", "Decision" }.SelectMany(m => Texts(pages[0], m)));
			Assert.Equal(VECTOR_1_FLOWS.OrderBy(f => f), Diagrams.Flows(pages[0]).OrderBy(f => f));
			Assert.Equal("GOTOPAGE(\"Vector 2 Service\")", Diagrams.Cell(Diagrams.Shapes(pages[0], "VectorReferencing").Single(), "EventDblClick"));
			Assert.Equal(new[] { "Vector 1 Sales" }, Texts(pages[0], "Top Panel"));
			Assert.Equal("VDN 5000 Sales VDN", (string)pages[0].Descendants("Shape").Single(s => (string)s.Attribute("Name") == "VDN Legend").Element("Text"));
			Assert.Equal(new[] { "Next Start > 1 announcement 3001", "Reference From another vector > 1 announcement 3001" }, Diagrams.Flows(pages[1]).OrderBy(f => f));
			Assert.Equal(paper, Diagrams.Cell(pages[0], "OnPage") == null ? null : Diagrams.Cell(pages[0], "PaperKind"));
		}

		// Over 65 vectors are drawn in parts of 50, each saved as a temporary drawing, and the parts
		// are merged into one drawing of all the vectors, its pages numbered anew.
		[Fact]
		public void SeventyVectorsAreSavedInPartsAndMerged()
		{
			Diagrams.WriteForm(mConfig, mForms.Vector, Enumerable.Range(1, 70).Select(v => Step(v.ToString(), "1", "announcement", "", "3001", "", "V" + v)).ToArray());

			XElement drawing = Draw();

			Assert.Equal(Enumerable.Range(1, 70).Select(v => "Vector " + v + " V" + v), drawing.Element("Pages").Elements("Page").Select(p => (string)p.Attribute("Name")));
			string temporary = VVConfig.Instance.TemporaryDiagram;
			Assert.Equal(51, XDocument.Load(temporary + "1.vdx").Root.Element("Pages").Elements("Page").Count());
			Assert.Equal(21, XDocument.Load(temporary + "2.vdx").Root.Element("Pages").Elements("Page").Count());
			var merged = XDocument.Load(temporary + ".vdx").Root.Element("Pages").Elements("Page").ToArray();
			Assert.Equal(Enumerable.Range(0, 71).Select(i => i.ToString()), merged.Select(p => (string)p.Attribute("ID")));
			Assert.Equal("Vector 70 V70", (string)merged.Last().Attribute("Name"));
			Assert.True(File.Exists(temporary + ".vsd"));
		}

		// EV's launch line selects the config. OK saves the options and loads the config, whose
		// warnings are shown; the vectors are then chosen, and a vector left out is not drawn (nor is
		// a way to its page).
		[Fact]
		public void EVLaunchSelectsConfigAndOKDrawsSelectedVectors()
		{
			Diagrams.WriteForm(mConfig, mForms.Vector, VECTORS.Concat(new[] { Step("3", "1", "goto", "vector", "9", "", "Broken") }).ToArray());
			var form = new MainForm(new[] { "-p", "Lab", "-s", "Sw1", "-c", "Cfg1", "-e", "y" }, 0);
			form.Show();
			Dialogs.Field<CheckBox>(form, "mCheckDrawAllVectors").Checked = false;
			Dialogs.Field<CheckBox>(form, "mCheckShowFailFlows").Checked = false;
			Dialogs.Field<RadioButton>(form, "mRadioMultiA4Page").Checked = true;
			string[] warnings = null;

			XElement drawing = Diagrams.Shown(() => Dialogs.Run(() => Dialogs.Call(form, "mOKButton_Click"), dialog =>
			{
				if (dialog is Galdevia.ProVision.VV.UI.ConfigResultsForm)
				{
					warnings = Dialogs.Field<DataGrid>(dialog, "mGridLog").DataSource is VVDataset d ? d.EventLog.Select(e => e.Message).ToArray() : null;
					dialog.BeginInvoke((Action)Dialogs.Field<Button>(dialog, "mOKButton").PerformClick);
				}
				else if (dialog is VectorSelectionForm)
				{
					DataGridView grid = Dialogs.Field<DataGridView>(dialog, "mGrid");
					grid.ClearSelection();
					grid.Rows[1].Selected = true;
					grid.Rows[2].Selected = true;
					Dialogs.Field<Button>(dialog, "mButtonDeselectHighlighted").PerformClick();
					dialog.BeginInvoke((Action)Dialogs.Field<Button>(dialog, "mOKButton").PerformClick);
				}
			}));
			form.Close();

			Assert.Equal(mConfig, ((string)Dialogs.Call(form, "GetConfig")).Replace('\\', '/'));
			Assert.Equal(new[] { "Vector 3 step 1 goes to vector 9, which the configuration does not have." }, warnings);
			Assert.False(VVConfig.Instance.DrawAllVectors);
			Assert.Equal(Layout.MultiA4Page, VVConfig.Instance.Layout);
			XElement page = drawing.Element("Pages").Elements("Page").Single();
			Assert.Equal("Vector 1 Sales", (string)page.Attribute("Name"));
			Assert.Equal("9", Diagrams.Cell(page, "PaperKind"));
			Assert.Equal(VECTOR_1_FLOWS.Where(f => !f.StartsWith("Fail")).OrderBy(f => f), Diagrams.Flows(page).OrderBy(f => f));
			Assert.Null(Diagrams.Cell(Diagrams.Shapes(page, "VectorReferencing").Single(), "EventDblClick"));
		}

		// View Report reloads the saved report into the results form's tables.
		[Fact]
		public void ViewReportReloadsSavedReport()
		{
			Diagrams.WriteForm(mConfig, mForms.Vector, VECTORS);
			var loaded = new VVDataset();
			loaded.Load(mConfig);
			loaded.Save();
			VVTables shown = null;

			Dialogs.Run(() => Dialogs.Call(new MainForm(null, 0), "mViewReportButton_Click"), dialog =>
			{
				if (dialog is Galdevia.ProVision.VV.UI.ConfigResultsForm)
				{
					shown = (VVTables)Dialogs.Field<DataGrid>(dialog, "mGridVectors").DataSource;
					dialog.Close();
				}
			});

			Assert.Equal(new[] { "1 Sales", "2 Service" }, shown.Vector.Select(v => v.Number + " " + v.Name));
			Assert.Equal(new[] { "5000 Sales VDN 1" }, shown.VDN.Select(v => string.Join(" ", v.ItemArray)));
			Assert.Equal("1 5 goto vector 2 @step 1 VectorReferencing 2 1", string.Join(" ", new[] { "Vector", "Number", "Command", "Type", "ReferenceVector", "ReferenceStep" }
				.Select(c => shown.Step.Rows.Find(new object[] { 1, 5 })[c])));
		}

		// Gotos go to the step they name or the next one there is, past unconditional gotos; a goto
		// past the last step goes to a Stop step added after it.
		[Fact]
		public void GotosResolveThroughBlankStepsAndGotos()
		{
			Diagrams.WriteForm(mConfig, mForms.Vector, Step("4", "1", "goto", "step", "3", "holiday in table 1", "Loop"), Step("4", "4", "goto", "step", "8", "", "Loop"),
				Step("4", "6", "goto", "step", "20", "", "Loop"), Step("4", "8", "busy", "", "", "", "Loop"));
			var dataset = new VVDataset();

			dataset.Load(mConfig);

			Assert.Equal(new[] { "1>8", "4>8", "6>9", "8>", "9>" }, dataset.VVTables.Step.Select(s => s.Number + ">" + s.ResolvedStepReference?.Number));
			Assert.Equal("stop", dataset.VVTables.Step.Last().Command);
		}

		// Help says where it looked for the help file, which is not in the tree.
		[Fact]
		public void HelpWithoutHelpFileSaysWhereItLooked()
		{
			string message = Dialogs.Run(() => Dialogs.Call(new MainForm(null, 0), "DisplayHelp")).Single();

			Assert.Contains(VVConfig.Instance.HelpPath, message);
		}

		private XElement Draw()
		{
			var dataset = new VVDataset();
			dataset.Load(mConfig);
			Assert.False(dataset.HasProcessErrors);
			return Diagrams.Shown(() => new VVDiagramDrawer(new Container()).Draw(dataset));
		}

		// A record of the vector form: a step of a vector.
		private static string[] Step(string vector, string step, string name, string type, string destination, string condition, string vectorName)
		{
			return new[] { "Vector", vector, "StepNumber", step, "StepName", name, "DestinationType", type, "Destination", destination,
				"StepCondition", condition, "Name", vectorName };
		}

		private static IEnumerable<string> Texts(XElement page, string master)
		{
			return Diagrams.Shapes(page, master).Select(s => (string)s.Element("Text"));
		}
	}
}
