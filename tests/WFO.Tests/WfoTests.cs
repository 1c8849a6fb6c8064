using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Galdevia.ProVision.WFO_Helper;
using Galdevia.ProVision.WFO_Helper.Data;
using PVN;
using ProVision.Tests;
using WFO_QA_Validate;
using Xunit;
using static ProVision.Tests.Dialogs;

namespace WFO.Tests
{
	// WFO Helper (its data part and its start behind the licence check) and WFO QA Validate, on a config folder,
	// driver files, PVN tables and workbooks the test writes.
	public class WfoTests : IDisposable
	{
		private const int PORT = 0x1FF00, SWITCH = 0x2FF00, COMMENT = 0x3FF00;
		private static readonly string[] TABLES = { "wfo bulk recording", "wfo meeting", "wfo on demand", "wfo user" };

		private readonly string m_config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		public WfoTests()
		{
			Directory.CreateDirectory(m_config);
			WfoData data = WfoData.Instance;
			data.Error = data.Warning = data.Cancelled = false;
			data.Config = m_config;
			data.FileName = "job";
		}

		public void Dispose()
		{
			Logger.Instance.Stop();
			Directory.Delete(m_config, true);
		}

		// GET: the web's ports merged into each table, one changed and one added.
		[Fact]
		public void WebToPvnMergesThePortsOfTheFourKinds()
		{
			LoadDriver("GET");
			foreach (string table in TABLES)
			{
				bool user = table == "wfo user";
				WriteTable(table, Record(user, "p1", "old"));
				List<WfoPortData> ports = new List<WfoPortData> { Port(table, "p1", "new"), Port(table, "p2", "") };

				Importer.Instance.Run(m_config, table);
				WfoData.Instance.WebToPvn(ports, Importer.Instance.GetTable());
				Importer.Instance.GetTable().Save();

				Assert.Equal(new[] { 1, 1, 0 }, new[] { WfoData.Instance.AddedCnt, WfoData.Instance.ChangedCnt, WfoData.Instance.NotChangedCnt });
				Assert.Equal(new[] { "p1:new", "p2:" }, ReadTable(table));
				WfoData.Instance.NextTable();
			}
		}

		// SET: each table's records become web ports, but those marked generated.
		[Fact]
		public void PvnToWebSendsTheActiveRecordsOfTheFourKinds()
		{
			LoadDriver("SET");
			foreach (string table in TABLES)
			{
				bool user = table == "wfo user";
				object[] generated = Record(user, "p2", "done").Concat(new object[] { 1, "y" }).ToArray();
				WriteTable(table, Record(user, "p1", "send"), generated);
				List<WfoPortData> ports = new List<WfoPortData>();

				Importer.Instance.Run(m_config, table);
				WfoData.Instance.PvnToWeb(Importer.Instance.GetTable(), ports);

				Assert.Equal(new[] { (user ? " " : "cm1") + " p1 send" }, ports.Select(p => p.CM + " " + p.Port + " " + p.Comment));
				WfoData.Instance.NextTable();
			}
		}

		// The start behind the licence check: the log is started, the driver read and deleted, the processing
		// window opens the table (an empty one has nothing to send), and the program ends with its warning.
		[Fact]
		public void HelperReadsTheDriverAndOpensTheTableInTheProcessingWindow()
		{
			File.WriteAllText(Driver(), "<WFOHelperData><Operation>SET</Operation><Table>wfo user</Table></WFOHelperData>");

			string message = Dialogs.Run(() => Application.Run(new WfoHelperForm(m_config, "job", "http://127.0.0.1:1/", "admin", "secret"))).Single();

			Assert.StartsWith("WFO Helper finished with warnings.", message);
			Assert.False(File.Exists(Driver()));
			string log = File.ReadAllText(Path.Combine(m_config, "job.csv"));
			foreach (string line in new[] { "Starting WFO Helper.", "Sending data to WFO.", "Opening ProVison table wfo user ...", "Warning,", "ProVison table wfo user is empty.", "Closing WFO Helper." })
				Assert.Contains(line, log);
		}

		[Fact]
		public void UnknownOperationEndsWithItsError()
		{
			File.WriteAllText(Driver(), "<WFOHelperData><Operation>MOVE</Operation><Table>wfo user</Table></WFOHelperData>");

			string message = Dialogs.Run(() => Application.Run(new WfoHelperForm(m_config, "job", "http://127.0.0.1:1/", "admin", "secret"))).Single();

			Assert.StartsWith("WFO Helper terminated with error.", message);
			Assert.Contains("Error,", File.ReadAllLines(Path.Combine(m_config, "job.csv")).Single(l => l.EndsWith("Unknown operation.")));
		}

		// A QA workbook with a user missing a mandatory value: the finding is listed and Get Report writes it.
		[Fact]
		public void QaValidateListsFindingsAndWritesTheReport()
		{
			string customer = Path.Combine(m_config, "Acme");
			List<string> rows;

			GetReport(customer, out rows);

			Assert.Equal(new[] { "1|11|Bob|Email is missing. " }, rows);
			Assert.Contains("1\t11\tBob\tEmail is missing. ", File.ReadAllText(customer + ".xlsx"));
		}

		// A report that cannot be written (its folder is missing) is told as an error, not as saved.
		[Fact]
		public void QaValidateTellsTheReportItCannotWrite()
		{
			List<string> rows;

			List<string> messages = GetReport(Path.Combine(m_config, "missing", "Acme"), out rows);

			Assert.DoesNotContain(messages, m => m.StartsWith("Report saved at"));
			Assert.Contains(messages, m => m.Contains(Path.Combine(m_config, "missing")));
		}

		[Fact]
		public void QaValidateRefusesAWrongFileAndMissingInput()
		{
			ValidateForm validate = new ValidateForm();
			validate.Show();
			Assert.Equal("Please enter a customer name", Dialogs.Run(() => Call(validate, "OnGetFileVerified")).Single());
			Field<TextBox>(validate, "tb_CustomerName").Text = "Acme";
			Assert.Equal("Please enter a valid file", Dialogs.Run(() => Call(validate, "OnGetFileVerified")).Single());

			Field<TextBox>(validate, "tb_FileSelected").Text = WriteWorkbook("Users");
			List<string> messages = Dialogs.Run(() => Call(validate, "OnGetFileVerified"), dialog =>
			{
				if (dialog is WFO_QA_Validate.ProcessingForm && Field<Button>(dialog, "bn_Close").Enabled)
					dialog.BeginInvoke((Action)dialog.Close);
			});
			validate.Close();

			Assert.Contains("Please select the right XLS file.", messages);
		}

		// Editing address 100 on a list page that shows 1000 first: the link of 100 is clicked, not the one of 1000.
		[Fact]
		public void EditOpensTheLinkOfTheAddressNotOfOneItStarts()
		{
			List<string> clicked = new List<string>();
			HtmlDocument page = Page(clicked, "1000", "100");
			MethodInfo edit = typeof(WfoStateMachine).GetMethod("EditPort", BindingFlags.NonPublic | BindingFlags.Instance);

			Assert.True((bool)edit.Invoke(WfoStateMachine.Instance, new object[] { page, "100" }));
			Assert.Equal(new[] { "100" }, clicked);
		}

		private void LoadDriver(string operation)
		{
			Assert.True(Logger.Instance.Start(Path.Combine(m_config, "job.csv")));
			File.WriteAllText(Driver(), "<WFOHelperData><Operation>" + operation + "</Operation>" + string.Concat(TABLES.Select(t => "<Table>" + t + "</Table>")) + "</WFOHelperData>");
			WfoData.Instance.Load();
			Assert.False(File.Exists(Driver()));
		}

		private string Driver()
		{
			return Path.Combine(m_config, "job.drv.hid");
		}

		private static object[] Record(bool user, string port, string comment)
		{
			return user ? new object[] { PORT, port, COMMENT, comment } : new object[] { SWITCH, "cm1", PORT, port, COMMENT, comment };
		}

		private static WfoPortData Port(string table, string port, string comment)
		{
			WfoPortData data = table == "wfo user" ? new WfoUserData { Addresses = "" } : table == "wfo meeting" ? new WfoMeetingData()
				: table == "wfo on demand" ? (WfoPortData)new WfoOnDemandData() : new WfoBulkRecordingData();
			data.CM = table == "wfo user" ? " " : "cm1";
			data.Port = port;
			data.Comment = comment;
			return data;
		}

		private void WriteTable(string name, params object[][] records)
		{
			string file = Path.Combine(m_config, name + ".tbl");
			File.Delete(file);
			Table table = new TableClass();
			Assert.True(table.Open(name, file));
			foreach (object[] fields in records)
			{
				TableRecord record = new TableRecordClass();
				for (int i = 0; i < fields.Length; i += 2)
					record.Set((int)fields[i], (string)fields[i + 1]);
				table.Append(record);
			}
			table.Close();
		}

		private IEnumerable<string> ReadTable(string name)
		{
			Table table = new TableClass();
			Assert.True(table.Open(name, Path.Combine(m_config, name + ".tbl")));
			List<string> records = new List<string>();
			for (table.First(); !table.Eof; )
			{
				TableRecord record = new TableRecordClass();
				table.Read(record);
				records.Add(record.Get(PORT) + ":" + record.Get(COMMENT));
			}
			table.Close();
			return records;
		}

		// Validates a QA workbook with a user missing a mandatory value, then asks for its report: the messages shown,
		// and the findings listed.
		private List<string> GetReport(string customer, out List<string> rows)
		{
			ValidateForm validate = new ValidateForm();
			validate.Show();
			Field<TextBox>(validate, "tb_CustomerName").Text = customer;
			Field<TextBox>(validate, "tb_FileSelected").Text = WriteWorkbook("User Import");
			List<string> found = null;

			List<string> messages = Dialogs.Run(() => Call(validate, "OnGetFileVerified"), dialog =>
			{
				if (dialog is WFO_QA_Validate.ProcessingForm && found == null && Field<Button>(dialog, "bn_GetReport").Enabled)
				{
					found = Field<DataGridView>(dialog, "dg_ReportGrid").Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
						.Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToList();
					dialog.BeginInvoke((Action)(() =>
					{
						Call(dialog, "OnGetReportClicked");
						// A report that is not written leaves the window open, for the user to close
						if (dialog.Visible)
							dialog.Close();
					}));
				}
			});
			validate.Close();
			rows = found;
			return messages;
		}

		// The User Import sheet: the column names in row 9 ('*' marks a mandatory column), users from row 10.
		private string WriteWorkbook(string sheet)
		{
			string file = Path.Combine(m_config, "qa.xlsm");
			File.WriteAllLines(file, new[] { "[Sheet] " + sheet, "", "", "", "", "", "", "", "", "Name*\tEmail*\tPhone", "Anne\tanne@example.com\t", "Bob\t\t555" });
			return file;
		}

		// A list page as the browser gives it: one Edit link per address. The page is built on the browser's own DOM
		// interfaces (the types of the fields of HtmlDocument and HtmlElement), each answered by a Dom. A click runs
		// through the link's document, so a link asked for its document adds its address to clicked.
		private static HtmlDocument Page(List<string> clicked, params string[] addresses)
		{
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
			Type documentType = typeof(HtmlDocument).GetField("document", flags).FieldType;
			Type elementType = typeof(HtmlElement).GetField("element", flags).FieldType;
			object root = null;
			object document = new Dom(documentType, name => name == "get_DocumentElement" ? root : "").GetTransparentProxy();
			List<object> links = addresses.Select(address => new Dom(elementType, name =>
			{
				if (name == "get_Owner")
					clicked.Add(address);
				return name == "get_TagName" ? "A" : name == "get_InnerHTML" ? "Edit" : name == "get_Owner" ? document
					: "<A href=\"javascript:openPopup('wfo?cmd=addresses&editmode=edit&oldname=" + address + "')\">Edit</A>";
			}).GetTransparentProxy()).ToList();
			object all = new Dom(elementType.GetProperty("All").PropertyType, name => ((System.Collections.IEnumerable)links).GetEnumerator()).GetTransparentProxy();
			root = new Dom(elementType, name => all).GetTransparentProxy();
			return (HtmlDocument)typeof(HtmlDocument).GetConstructors(flags).Single(c => c.GetParameters().Length == 3)
				.Invoke(new object[] { null, null, document });
		}

		// One object of the DOM: each call is answered by the member's name.
		private class Dom : RealProxy
		{
			private readonly Func<string, object> m_answer;

			public Dom(Type type, Func<string, object> answer) : base(type)
			{
				m_answer = answer;
			}

			public override IMessage Invoke(IMessage message)
			{
				IMethodCallMessage call = (IMethodCallMessage)message;
				return new ReturnMessage(m_answer(call.MethodName), null, 0, call.LogicalCallContext, call);
			}
		}
	}
}
