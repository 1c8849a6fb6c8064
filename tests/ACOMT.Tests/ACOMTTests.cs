/*
 * Drives the migration tool's data set and forms in a fresh temporary folder. The constructor
 * writes a three-extension site workbook, turns Excel use on, and hooks the static LogEvent so
 * that messages land in m_log as "level: text". Dispose unhooks that handler before it deletes the
 * folder. Because the event is static, the handler would otherwise stay subscribed. The tests
 * reach private controls and handlers by name, and Dialogs.Run answers or collects the dialogs
 * each action opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.ACOMT.Data;
using Galdevia.ProVision.ACOMT.UI;
using ProVision.Tests;
using Xunit;
using static ProVision.Tests.Dialogs;

namespace ACOMT.Tests
{
	// The Cloud Office Migration Tool behind its licence check, on a site workbook of three extensions (in the
	// Excel stand-in's plain text form) that the test writes.
	public class ACOMTTests : IDisposable
	{
		private readonly string m_dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly string m_workbook;
		private readonly List<string> m_log = new List<string>();
		/// <summary>
		/// The delegate is kept so Dispose removes this exact instance; a new lambda there would
		/// unsubscribe nothing.
		/// </summary>
		private readonly LogEventDelegate m_logged;

		public ACOMTTests()
		{
			Directory.CreateDirectory(m_dir);
			m_workbook = Path.Combine(m_dir, "site.xls");
			// The rows are tab-separated. Row 200 has no user name but a queue name, which gives
			// the summary Extensions=3 and Queues=1.
			File.WriteAllLines(m_workbook, new[]
			{
				"[Sheet] Site",
				"Extension\tDataFrom\tEX_Type\tUS_Name\tCQ_QueueName",
				"101\tSite\tExtnSIP\tAnne\t",
				"102\tSite\tExtnSIP\tBob\t",
				"200\tSite\tExtnSIP\t\tSales",
			});
			ACOMTConfig.Instance.UseExcel = true;
			m_logged = (level, text) => m_log.Add(level + ": " + text);
			ACOMTDataSet.LogEvent += m_logged;
		}

		public void Dispose()
		{
			ACOMTDataSet.LogEvent -= m_logged;
			Directory.Delete(m_dir, true);
		}

		// Load the site (an .xls workbook; the reports go to site_log.xls/), tick through a CSV (a known and an
		// unknown extension), export the ticked rows to a CSV and to the PCM file, through the main form.
		[Fact]
		public void LoadChooseAndExportFromMainForm()
		{
			string pcm = Path.Combine(m_dir, "site.pcm");
			string choice = Path.Combine(m_dir, "choice.csv");
			string ticked = Path.Combine(m_dir, "ticked.csv");
			// Extension 102 is in the workbook and 999 is not, so 999 comes back as a row filled
			// with defaults.
			File.WriteAllLines(choice, new[] { "102", "999" });
			MainForm form = new MainForm(new string[0], 0);
			form.Show();
			Field<TextBox>(form, "mWorkbookText").Text = m_workbook;
			Field<TextBox>(form, "mExportText").Text = pcm;

			// Starting at -1 makes the count assertion fail if the load dialog is never handled.
			int loaded = -1;
			List<string> summary = null;
			// The handler can see the same dialog more than once, so each dialog is answered only
			// once.
			HashSet<Form> answered = new HashSet<Form>();
			Dialogs.Run(() => Call(form, "mOKButton_Click"), dialog =>
			{
				if (answered.Contains(dialog))
					return;
				// An ExportDialog is also a ProcessingDialog. It is acted on only after the loader
				// thread is idle and the log button is enabled.
				if (dialog is ProcessingDialog && !Field<BackgroundWorker>(dialog, "mLoadThread").IsBusy && Field<Button>(dialog, "mButtonLog").Enabled)
				{
					answered.Add(dialog);
					bool export = dialog is ExportDialog;
					if (!export)
					{
						ACOMTDataSet data = Field<ACOMTDataSet>(dialog, "mData");
						loaded = data.ACOData.Rows.Count;
						summary = data.Summary.Rows.Cast<DataRow>().Select(r => r[0] + "=" + r[1]).ToList();
					}
					// BeginInvoke runs the clicks on the dialog's thread, after this handler
					// returns.
					dialog.BeginInvoke((Action)(() =>
					{
						if (!export)
							Field<Button>(dialog, "mButtonReport").PerformClick();
						Field<Button>(dialog, "mButtonLog").PerformClick();
						// The load dialog moves on with Next; the export dialog is closed with
						// Cancel after its log.
						Field<Button>(dialog, export ? "m_buttonCancel" : "m_buttonNext").PerformClick();
					}));
				}
				else if (dialog is DataDialog)
				{
					answered.Add(dialog);
					dialog.BeginInvoke((Action)(() =>
					{
						// The same text box takes the CSV to read and then the CSV to write.
						Field<TextBox>(dialog, "m_textBoxNortelFile").Text = choice;
						Call(dialog, "m_buttonLoad_Click");
						Field<TextBox>(dialog, "m_textBoxNortelFile").Text = ticked;
						Call(dialog, "m_buttonExport_Click");
						Call(dialog, "m_buttonNext_Click");
					}));
				}
			});
			form.Close();

			Assert.Equal(3, loaded);
			Assert.Contains("Extensions=3", summary);
			Assert.Contains("Queues=1", summary);
			// One log report comes from the load and one from the export. Only the load dialog
			// clicks mButtonReport, so there is a single estimate report.
			Assert.Equal(2, Directory.GetFiles(Path.Combine(m_dir, "site_log.xls"), "Log Report_*.xls").Length);
			Assert.Single(Directory.GetFiles(Path.Combine(m_dir, "site_log.xls"), "Site Estimate Report_*.xls"));
			string[] expected = { "102,Site,ExtnSIP,,,Bob,,,,,,,,,,,,,,,,,,", "999,,ExtnSIP,unknownSip,0,Name,FullName,5,VoiceMailEmail,FALSE,,,None,,,,NonLicensedUserPackage,,,,,,," };
			Assert.Equal(expected, File.ReadAllLines(ticked));
			Assert.Equal(expected, File.ReadAllLines(pcm));
		}

		[Fact]
		public void CsvFieldsWithCommasAndQuotesRoundTrip()
		{
			ACOMTDataSet data = new ACOMTDataSet();
			// The fields cover a comma, quotes, both together and an empty last field. The loop
			// ends at the first null.
			string[] fields = { "plain", "a,b", "say \"hi\"", "\"quoted\", and more", "" };
			string line = string.Join(",", fields.Select(data.GetCsvField));

			List<string> read = new List<string>();
			string field;
			while ((field = data.GetNextCsvField(ref line)) != null)
				read.Add(field);

			Assert.Equal(fields, read);
		}

		[Fact]
		public void NextNeedsOneToThreeThousandFiveHundredTicks()
		{
			ACOMTDataSet data = new ACOMTDataSet();
			// 3501 rows is one above the limit, each added unticked.
			for (int i = 0; i < 3501; i++)
				data.ACOData.AddACODataRow((1000 + i).ToString(), "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", 0, "");
			DataDialog dialog = new DataDialog(data);
			dialog.Show();

			string none = Dialogs.Run(() => Call(dialog, "m_buttonNext_Click")).Single();
			foreach (DataRow row in data.ACOData.Rows)
				row["Check"] = 1;
			string tooMany = Dialogs.Run(() => Call(dialog, "m_buttonNext_Click")).Single();
			dialog.Dispose();

			Assert.StartsWith("No extension selected for migration.", none);
			Assert.Contains("You have 3501 extensions selected.", tooMany);
		}

		[Fact]
		public void MissingWorkbookAndCancelStopTheLoad()
		{
			ACOMTDataSet missing = new ACOMTDataSet();
			// The workbook does not exist. Load marks the set as canceled and logs an error.
			missing.Load(Path.Combine(m_dir, "none.xlsx"));
			Assert.True(missing.Canceled);
			Assert.Contains(m_log, l => l.StartsWith("Error: Cannot read the site workbook"));

			ACOMTDataSet canceled = new ACOMTDataSet();
			// Setting Canceled before loading stops the read, so no rows come in and a warning is
			// logged.
			canceled.Canceled = true;
			canceled.Load(m_workbook);
			Assert.Equal(0, canceled.ACOData.Rows.Count);
			Assert.Contains("Warning: Operation Canceled", m_log);
		}
	}
}
