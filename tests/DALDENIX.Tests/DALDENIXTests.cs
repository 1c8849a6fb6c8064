/*
 * Tests tenant migration between two configs, each keeping its tenants in a tenant.tbl form under
 * a temporary projects folder. The constructor points the registry's ProjectsPath value at that
 * folder, writes both configs and subscribes a logger to the static DALDENIXDataSet.LogEvent.
 * Dispose undoes those steps in reverse order. Some tests click through MainForm by reaching its
 * private controls and handlers by name, and answer its dialogs inside Dialogs.Run. Others call
 * DALDENIXDataSet directly and read the target form back afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Form = System.Windows.Forms.Form;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.DALDENIX.Data;
using Galdevia.ProVision.DALDENIX.UI;
using ProVision.Tests;
using Xunit;
using static ProVision.Tests.Dialogs;

namespace DALDENIX.Tests
{
	// The Communication Manager Tenant Parser behind its licence check, on a source and a target CM config
	// (Lab.prj/Sw1.swi/Src.cfg and Tgt.cfg) that the test writes.
	public class DALDENIXTests : IDisposable
	{
		/// <summary>
		/// Each test instance gets its own randomly named folder, so tests never see one another's
		/// configs; Dispose deletes it recursively.
		/// </summary>
		private readonly string m_root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		/// <summary>
		/// Holds the ProjectsPath value from before the constructor replaces it; null means none
		/// was set, and Dispose then deletes the value instead of restoring it.
		/// </summary>
		private readonly object m_projectsPath = BaseConfig.PVRegKey.GetValue("ProjectsPath");
		private readonly string m_source;
		private readonly string m_target;
		private readonly List<string> m_log = new List<string>();
		/// <summary>
		/// Kept in a field so Dispose can remove this same delegate from the static event;
		/// otherwise later tests would keep writing into this instance's log.
		/// </summary>
		private readonly LogEventDelegate m_logged;

		public DALDENIXTests()
		{
			BaseConfig.PVRegKey.SetValue("ProjectsPath", m_root);
			m_source = Path.Combine(m_root, "Lab.prj", "Sw1.swi", "Src.cfg");
			m_target = Path.Combine(m_root, "Lab.prj", "Sw1.swi", "Tgt.cfg");
			Directory.CreateDirectory(m_source);
			Directory.CreateDirectory(m_target);
			// Both configs use keys 1 and 2 but with different descriptions, so a check of the
			// target shows whether a source record replaced, kept or removed a target record.
			SaveTenants(m_source, Tenant("1", "Sales"), Tenant("2", "Support"));
			SaveTenants(m_target, Tenant("1", "Target sales"), Tenant("2", "Old support"));
			m_logged = (level, text) => m_log.Add(level + ": " + text);
			DALDENIXDataSet.LogEvent += m_logged;
		}

		public void Dispose()
		{
			DALDENIXDataSet.LogEvent -= m_logged;
			if (m_projectsPath == null)
				BaseConfig.PVRegKey.DeleteValue("ProjectsPath", false);
			else
				BaseConfig.PVRegKey.SetValue("ProjectsPath", m_projectsPath);
			Directory.Delete(m_root, true);
		}

		// Tenant list, estimate (Log report), delete all, and the Final Report, through the main form.
		[Fact]
		public void MigrateTenantFromMainFormWithDeleteAll()
		{
			MainForm form = new MainForm(new string[0], 0);
			form.Show();
			WindowHelper.SelectTreeNode(Field<TreeView>(form, "mCMProjectTree"), "Lab", "Sw1", "Tgt");
			WindowHelper.SelectTreeNode(Field<TreeView>(form, "mSourceCMProjectTree"), "Lab", "Sw1", "Src");
			ComboBox tenants = Field<ComboBox>(form, "comboBox_TenantNo");
			Assert.Equal(new[] { "1 - Sales", "2 - Support" }, tenants.Items.Cast<string>());
			Assert.True(Field<Button>(form, "mOKButton").Enabled);
			// Index 1 is "2 - Support", so tenant 2 is the one migrated.
			tenants.SelectedIndex = 1;

			List<string> estimate = null;
			// Holds each dialog already handled, so the callback clicks through each dialog only
			// once.
			HashSet<Form> answered = new HashSet<Form>();
			Dialogs.Run(() => Call(form, "mOKButton_Click"), dialog =>
			{
				if (answered.Contains(dialog))
					return;
				if (dialog is OptionForm)
				{
					answered.Add(dialog);
					Field<RadioButton>(dialog, "m_radioDeleteAll").Checked = true;
					// The click is queued with BeginInvoke, so it runs on the dialog's own message
					// loop after the callback returns.
					dialog.BeginInvoke((Action)(() => Field<Button>(dialog, "mOKButton").PerformClick()));
				}
				else if (dialog is ProcessingDialog && Field<Button>(dialog, "mButtonLog").Enabled)
				{
					answered.Add(dialog);
					// CreateTable is the last dialog: there Report and then Cancel are clicked.
					// Earlier processing dialogs get Log and then Next, and their Summary rows are
					// kept as "first|second" for the estimate checks.
					bool final = dialog is CreateTable;
					if (!final)
						estimate = Field<DALDENIXDataSet>(dialog, "mData").Summary.Rows.Cast<System.Data.DataRow>().Select(r => r[0] + "|" + r[1]).ToList();
					dialog.BeginInvoke((Action)(() =>
					{
						Field<Button>(dialog, final ? "mButtonReport" : "mButtonLog").PerformClick();
						Field<Button>(dialog, final ? "m_buttonCancel" : "m_buttonNext").PerformClick();
					}));
				}
			});
			form.Close();

			Assert.Contains("2|Support", estimate);
			Assert.Contains("No. of tenant record/s in source config|1", estimate);
			// Delete all removed both target records, so only the migrated tenant 2 remains, with
			// its source description.
			Assert.Equal(new[] { "2:Support" }, Tenants(m_target));
			Assert.Single(Directory.GetFiles(m_target, "Log Report_*.xls"));
			Assert.Contains("Number of tenant records migrated", File.ReadAllText(Directory.GetFiles(m_target, "Final Report_*.xls").Single()));
		}

		// Replace existing overwrites a record of the same key; add new keeps it.
		[Fact]
		public void ReplaceOverwritesAndAddNewKeepsTheTargetRecord()
		{
			DALDENIXDataSet data = new DALDENIXDataSet();
			Assert.True(data.ParseSourceConfig(m_source, "2"));

			// With AddIfNotDefined, key 2 already exists in the target, so its "Old support"
			// description is kept.
			DALDENIXConfig.Instance.Replace = DALDENIXConfig.REPLACE.AddIfNotDefined;
			data.CreatePvnTable(m_target);
			Assert.Equal(new[] { "1:Target sales", "2:Old support" }, Tenants(m_target));

			DALDENIXConfig.Instance.Replace = DALDENIXConfig.REPLACE.ReplaceExisiting;
			data.CreatePvnTable(m_target);
			Assert.Equal(new[] { "1:Target sales", "2:Support" }, Tenants(m_target));
		}

		[Fact]
		public void SourceWithoutTenantsIsRefused()
		{
			List<string> tenants;
			// With no tenant.tbl the load fails. SaveTenants with no records then writes an empty
			// form, and MainForm rejects that source with a message box, which Dialogs.Run
			// captures.
			File.Delete(Path.Combine(m_source, "tenant.tbl"));
			Assert.False(new DALDENIXDataSet().LoadSourceTenant(m_source, out tenants));

			SaveTenants(m_source);
			MainForm form = new MainForm(new string[0], 0);
			WindowHelper.SelectTreeNode(Field<TreeView>(form, "mCMProjectTree"), "Lab", "Sw1", "Tgt");
			string message = Dialogs.Run(() => WindowHelper.SelectTreeNode(Field<TreeView>(form, "mSourceCMProjectTree"), "Lab", "Sw1", "Src")).Single();

			Assert.Contains("does not have tenant", message);
			Assert.False(Field<Button>(form, "mOKButton").Enabled);
			form.Dispose();
		}

		// A source with tenants, then one without, then the target: no tenant of the first source is left to migrate.
		[Fact]
		public void SourceWithoutTenantsClearsTheTenantList()
		{
			string empty = Path.Combine(m_root, "Lab.prj", "Sw1.swi", "Empty.cfg");
			Directory.CreateDirectory(empty);
			SaveTenants(empty);
			MainForm form = new MainForm(new string[0], 0);
			form.Show();
			WindowHelper.SelectTreeNode(Field<TreeView>(form, "mSourceCMProjectTree"), "Lab", "Sw1", "Src");
			// Choosing the empty source shows the same message box, which Dialogs.Run absorbs. The
			// check below expects that this also clears the tenant list filled from Src.
			Dialogs.Run(() => WindowHelper.SelectTreeNode(Field<TreeView>(form, "mSourceCMProjectTree"), "Lab", "Sw1", "Empty"));
			WindowHelper.SelectTreeNode(Field<TreeView>(form, "mCMProjectTree"), "Lab", "Sw1", "Tgt");

			Assert.Empty(Field<ComboBox>(form, "comboBox_TenantNo").Items);
			Assert.False(Field<Button>(form, "mOKButton").Enabled);
			form.Close();
		}

		[Fact]
		public void CancelStopsTheEstimate()
		{
			DALDENIXDataSet data = new DALDENIXDataSet();
			// Cancelling before the parse starts makes it return false with a warning in the log;
			// the test expects no tenant data to have been gathered.
			data.Canceled = true;

			Assert.False(data.ParseSourceConfig(m_source, "2"));
			Assert.Contains("Warning: Operation Canceled", m_log);
			Assert.Empty(DALDENIXConfig.Instance.TenantData);
		}

		private static NetTableRecord Tenant(string number, string description)
		{
			NetTableRecord record = new NetTableRecord();
			record.Set(DALDENIXDataSet.TENANT_NUMBER_FID, number);
			record.Set(DALDENIXDataSet.TENANT_DESCRIPTION_FID, description);
			return record;
		}

		private static void SaveTenants(string config, params NetTableRecord[] records)
		{
			Assert.True(BaseDevice.SaveForm(records.ToList(), Path.Combine(config, "tenant.tbl")));
		}

		private static IEnumerable<string> Tenants(string config)
		{
			// Records come back in form order as "number:description", which the tests compare as
			// ordered sequences.
			return BaseDevice.LoadForm(Path.Combine(config, "tenant.tbl")).Select(r => r.Get(DALDENIXDataSet.TENANT_NUMBER_FID) + ":" + r.Get(DALDENIXDataSet.TENANT_DESCRIPTION_FID));
		}
	}
}
