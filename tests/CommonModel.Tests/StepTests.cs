using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.PvnData;
using Xunit;

namespace CommonModel.Tests
{
	// Steps run as a tool runs them: the project runs the dataset's current step on switches' form files.
	public class StepTests : IDisposable
	{
		private readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public void Dispose()
		{
			Directory.Delete(m_root, true);
		}

		// IncrementFields reads the form, makes each even key odd and writes the records back.
		[Fact]
		public void FieldStepUpdatesFormRecords()
		{
			TestDataset ds = new TestDataset();
			TestSwitch sw = new TestSwitch(m_root, "core");
			ds.AddStep("IncrementFields", "cor");
			TestDataset.WriteForm(sw.GetPath("cor"), "4", "7");

			TestProject project = new TestProject(sw);
			Assert.True(project.Run());

			Assert.Equal(new[] { "5", "7" }, TestDataset.ReadKeys(sw.GetPath("cor")));
			Assert.True(project.IsComplete);
		}

		// With the core form prevailing, the candidate's key that the core already uses moves to the next free key.
		[Fact]
		public void MergeStepResolvesKeyConflict()
		{
			TestDataset ds = new TestDataset();
			TestSwitch core = new TestSwitch(m_root, "core");
			TestSwitch candidate = new TestSwitch(m_root, "candidate");
			ds.AddStep("ResolveKeyConflict", "cor");
			ds.Rules["cor"] = new TestRule("cor", MergeRule.CORE_PREVAILING);
			TestDataset.WriteForm(core.GetPath("cor"), "1", "2");
			TestDataset.WriteForm(candidate.GetPath("cor"), "2", "3");

			Assert.True(new TestProject(core, candidate).Run());

			Assert.Equal(new[] { "1", "2" }, TestDataset.ReadKeys(core.GetPath("cor")));
			Assert.Equal(new[] { "4", "3" }, TestDataset.ReadKeys(candidate.GetPath("cor")));
			Assert.Contains(((TestReport)ds.Reports["Merge Report"]).Rows, row => row.Contains("Replaced field value 2 with 4"));
		}

		// The platform is read from the config's customer-options form; the ID IPS and EIPS share is told apart by display capacity.
		[Fact]
		public void ConfigPlatformLoadsFromDisk()
		{
			new TestDataset();
			TestSwitch sw = new TestSwitch(m_root, "core");
			WriteFields(sw.GetPath("system-parameters customer-options"), new[] { "0x6c04ff00" }, ((int)PlatformType.ET).ToString());
			WriteFields(sw.GetPath("display capacity"), new[] { "0x4a53ff00" }, "Large");

			Assert.Equal(PlatformType.EIPS, BaseDevice.GetPlatform(sw.ConfigPath));
		}

		// A form the config lacks is only a warning: the step goes on and succeeds.
		[Fact]
		public void MissingFormIsWarned()
		{
			TestDataset ds = new TestDataset();
			ds.AddStep("IncrementFields", "cor");

			Assert.True(new TestProject(new TestSwitch(m_root, "core")).Run());

			Assert.Contains("Warning: cor form not found!", ds.Events);
		}

		// A form another program holds open fails the step, and the project stays on it.
		[Fact]
		public void FormInUseFailsStep()
		{
			TestDataset ds = new TestDataset();
			TestSwitch sw = new TestSwitch(m_root, "core");
			ds.AddStep("IncrementFields", "cor");
			TestDataset.WriteForm(sw.GetPath("cor"), "4");
			RecordTable holder = new RecordTable(sw.GetPath("cor"));
			Assert.True(holder.Open());
			try
			{
				TestProject project = new TestProject(sw);
				Assert.False(project.Run());
				Assert.False(project.IsComplete);
			}
			finally
			{
				holder.Close();
			}
			Assert.Equal(new[] { "4" }, TestDataset.ReadKeys(sw.GetPath("cor")));
		}

		// Two records with the same sort value are both renumbered, in form order.
		[Fact]
		public void RenumberFieldsNumbersEqualSortValues()
		{
			TestDataset ds = new TestDataset();
			TestSwitch sw = new TestSwitch(m_root, "core");
			ds.AddStep("RenumberFields", "cor");
			ds.Steps[0].StepParameters[0] = new TestParam("cor", new TestStepField("Key", TestDataset.KeyFid), new TestStepField("No", "0x0002ff00"));
			TestDataset.WriteForm(sw.GetPath("cor"), "7", "7");

			Assert.True(new TestProject(sw).Run());

			TableRecords records = BaseDevice.OpenForm(sw.GetPath("cor"));
			Assert.Equal("1", records[0].Get(Field.GetFid("0x0002ff00")));
			Assert.Equal("2", records[1].Get(Field.GetFid("0x0002ff00")));
		}

		// A split that adds no record leaves the form as it was.
		[Fact]
		public void SplitRecordWithoutKeysKeepsRecords()
		{
			TestDataset ds = new TestDataset();
			TestSwitch sw = new TestSwitch(m_root, "core");
			ds.AddStep("SplitRecord", "cor", "cor");
			TestDataset.WriteForm(sw.GetPath("cor"), "", "5");

			Assert.True(new TestProject(sw).Run());

			Assert.Equal(new[] { "", "5" }, TestDataset.ReadKeys(sw.GetPath("cor")));
		}

		// NotNumber selects the records whose field is not a number.
		[Fact]
		public void SelectRecordsNotNumberSelectsNonNumbers()
		{
			TestDataset ds = new TestDataset();
			TestSwitch sw = new TestSwitch(m_root, "core");
			ds.AddStep("SelectRecords", "cor");
			ds.Steps[0].StepParameters[0] = new TestParam("cor", new TestStepField("Key", TestDataset.KeyFid, "NotNumber")) { OutputName = "selected" };
			TestDataset.WriteForm(sw.GetPath("cor"), "12", "x1");

			Assert.True(new TestProject(sw).Run());

			Assert.Equal(new object[] { "x1" }, ds.Dataset.Tables["selected"].Select().Select(row => row["Key"]));
		}

		// The joined address and the mask length go into the target form when it is another form.
		[Fact]
		public void IpStepsWriteTargetForm()
		{
			TestDataset ds = new TestDataset();
			TestSwitch sw = new TestSwitch(m_root, "core");
			ds.AddStep("CatIpAddress", "ip", "dst");
			ds.AddStep("ConvertSubnetMask", "mask", "dst");
			string[] octets = { "0x0011ff00", "0x0012ff00", "0x0013ff00", "0x0014ff00" };
			ds.Steps[0].StepParameters[0] = new TestParam("ip", Array.ConvertAll(octets, fid => (StepField)new TestStepField(fid, fid)));
			ds.Steps[0].StepParameters[1] = new TestParam("dst", new TestStepField("Address", "0x0002ff00"));
			ds.Steps[1].StepParameters[0] = new TestParam("mask", Array.ConvertAll(octets, fid => (StepField)new TestStepField(fid, fid)));
			ds.Steps[1].StepParameters[1] = new TestParam("dst", new TestStepField("Bits", "0x0003ff00"));
			TestDataset.WriteForm(sw.GetPath("dst"), "1");
			WriteFields(sw.GetPath("ip"), octets, "10", "0", "0", "1");
			WriteFields(sw.GetPath("mask"), octets, "255", "255", "255", "0");

			TestProject project = new TestProject(sw);
			Assert.True(project.Run());
			Assert.True(project.Run());

			TableRecords records = BaseDevice.OpenForm(sw.GetPath("dst"));
			Assert.Equal("1", records[0].Get(TestDataset.Key));
			Assert.Equal("10.0.0.1", records[0].Get(Field.GetFid("0x0002ff00")));
			Assert.Equal("24", records[0].Get(Field.GetFid("0x0003ff00")));
		}

		// Each record's range counts: a start of 200 with a count of 3 holds 201, which another form uses.
		[Fact]
		public void ExtConsistencyExpandsEachRange()
		{
			TestDataset ds = new TestDataset();
			TestSwitch sw = new TestSwitch(m_root, "core");
			ds.AddStep("DetectExtConsistency", "rng", "cor");
			ds.Rules["rng"] = new TestRule("rng", MergeRule.CORE_PREVAILING);
			ds.Rules["cor"] = new TestRule("cor", MergeRule.CORE_PREVAILING);
			string[] fids = { TestDataset.KeyFid, "0x0002ff00" };
			ds.Steps[0].StepParameters[0] = new TestParam("rng", new TestStepField("Key", fids[0]), new TestStepField("Count", fids[1]));
			WriteFields(sw.GetPath("rng"), fids, "100", "1", "200", "3");
			TestDataset.WriteForm(sw.GetPath("cor"), "201");

			Assert.False(new TestProject(sw).Run());

			Assert.Contains(ds.Events, e => e.Contains("Form cor in Switch core has field value 201 used by the form rng"));
		}

		// Writes records of the given fields, their values in a row, one record after another.
		private static void WriteFields(string path, string[] fids, params string[] values)
		{
			PVN.Table table = new PVN.TableClass();
			table.Open(Path.GetFileNameWithoutExtension(path), path);
			for (int i = 0; i < values.Length; i += fids.Length)
			{
				PVN.TableRecord record = new PVN.TableRecordClass();
				for (int j = 0; j < fids.Length; j++)
					record.Set(Field.GetFid(fids[j]), values[i + j]);
				table.Append(record);
			}
			table.Close();
		}
	}
}
