using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.CART.Model;
using Galdevia.ProVision.CART.UI;
using ProVision.Tests;
using Xunit;

namespace CART.Tests
{
	// The rules the jobs rest on: the predefined checks on a config's CM tables, their error
	// paths, and the report's split by config.
	public class RuleTests : CartFixture
	{
		private ProjectDataset Logs
		{
			get { return Field<ProjectDataset>("m_projectDataset"); }
		}

		// Node Names IP is a solution level (SLC licensed) topic: its step runs as the program runs it
		// when licensed.
		[Fact]
		public void NodeNameWithUnderscoreFailsHostnameCheck()
		{
			WriteForm("Cfg1", "node-names ip", new[] { "procr" }, new[] { "cm_main" });
			NewProject("Cfg1");
			RuleStepDetails step = XmlHelper.GetRuleStepDetails("Node Names IP", RuleSteps.NodeNamesIPHostnameCheck);

			CARTSuccess result = RuleExecution.Instance.RunPreDefinedStep(step);

			Assert.Equal(CARTSuccess.FailedSome, result);
			Assert.Equal(new[] { "cm_main" }, step.FailedRecordsList);
			string[] log = Logs.NodeNamesIP.Select().Select(r => (string)r["Message"]).ToArray();
			Assert.Contains("Step Failed for: Node Name = cm_main", log);
			Assert.Contains("Step failed for one or more records with Node Name = cm_main", log);
		}

		// In a multi site system a site without the form a solution level check reads does not pass
		// the check, also when the site after it passes.
		[Fact]
		public void MultiSiteChecksDoNotPassASiteWithoutTheirForm()
		{
			WriteForm("Cfg2", "system-parameters customer-options", new[] { "n", "1", "2" });
			WriteForm("Cfg2", "ip-network-region", new[] { "1", "Main" });
			WriteForm("Sm1", "locations", new[] { "Main" });
			NewProject("Cfg1");
			CMTables.InitializeCMTablesForConfig(new ArrayList { ConfigPath("Cfg1"), ConfigPath("Cfg2") }, new ArrayList { Path.Combine("Lab.prj", "Sw1.swi", "Sm1.cfg") }, "6.3");
			RuleStepDetails step = XmlHelper.GetRuleStepDetails("Solution Level Checks", "Verify in a multi site CM system that MID/SID is correct");

			CARTSuccess result = RuleExecution.Instance.RunPreDefinedStep(step);

			Assert.Equal(CARTSuccess.FailedSome, result);

			step = XmlHelper.GetRuleStepDetails("Solution Level Checks", "Network region names do not match location names configured on ASM");

			result = RuleExecution.Instance.RunPreDefinedStep(step);

			Assert.Equal(CARTSuccess.Exception, result);
		}

		// An aar digit-conversion of call type ars passes when its converted number (Delete digits
		// removed, Insert digits put in front) starts with an ars analysis string.
		[Fact]
		public void DigitConversionIsCheckedAfterDeleteAndInsert()
		{
			WriteForm("Cfg1", "aar digit-conversion", new[] { "91555", "1", "0", "ars" }, new[] { "92777", "1", "0", "ars" });
			WriteForm("Cfg1", "ars analysis", new[] { "0155" });
			NewProject("Cfg1");
			Select("ARS-AAR", "Check for 'ars' Call Type in aar digit-conversion");

			Dialogs.Run(() => Call("m_mainAuditRunStep_Click"));

			string[] log = Logs.ARSAAR.Select().Select(r => (string)r["Message"]).ToArray();
			Assert.Contains("Step Passed for: Matching Pattern = 91555 and Location = ", log);
			Assert.Contains("Step Failed for: Matching Pattern = 92777 and Location = ", log);
		}

		// A step whose form the config lacks is not run and says so.
		[Fact]
		public void StepOnMissingFormReportsNoRecords()
		{
			NewProject("Cfg1");
			Select("COR", "'COR Description' should not be blank");

			string message = Dialogs.Run(() => Call("m_mainAuditRunStep_Click")).Single();

			Assert.Contains("No Records present in the selected config.", message);
			Assert.Contains(Logs.COR.Rows.Cast<DataRow>(), r => (string)r["Message"] == "No records found to execute step!");
		}

		// The report of a config holds that config's rows and its project's rows only, also beside a
		// project whose name ends in the same text.
		[Fact]
		public void ReportOfEachConfigHoldsItsRows()
		{
			NewProject("Cfg1");
			ConfigPath("Cfg2");
			string other = Galdevia.ProVision.Common.CommonData.BaseConfig.CreateFolder(Path.Combine(Config.CARTPVNProjectsPath, "MyLab.prj", "Sw1.swi", "Cfg1.cfg"));
			Logger.Instance().LogEvent(CARTSeverity.Error, "Lab.prj/Sw1.swi/Cfg1.cfg", "COR", "step", "first config");
			Logger.Instance().LogEvent(CARTSeverity.Error, "Lab.prj/Sw1.swi/Cfg2.cfg", "COR", "step", "second config");
			Logger.Instance().LogEvent(CARTSeverity.Error, "Lab.prj", "COR", "step", "whole project");
			Galdevia.ProVision.CART.UI.Reports.GenerateReport.Instance.LogDataGridView = Field<System.Windows.Forms.DataGridView[]>("m_LogsDataGridView");

			Dialogs.Run(() => new ProcessingDialog(CARTReportType.EXCEL, "Audit", null, new ArrayList { ConfigPath("Cfg1"), ConfigPath("Cfg2"), other }).ShowDialog());

			string first = File.ReadAllText(Directory.GetFiles(ConfigPath("Cfg1"), "*.xls").Single());
			string second = File.ReadAllText(Directory.GetFiles(ConfigPath("Cfg2"), "*.xls").Single());
			string third = File.ReadAllText(Directory.GetFiles(other, "*.xls").Single());
			Assert.Contains("first config", first);
			Assert.DoesNotContain("second config", first);
			Assert.Contains("second config", second);
			Assert.Contains("Selected Config - Lab/Sw1/Cfg2", second);
			Assert.Contains("whole project", second);
			Assert.DoesNotContain("first config", third);
			Assert.DoesNotContain("whole project", third);
		}
	}
}
