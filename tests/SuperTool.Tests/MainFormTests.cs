/*
 * Tests the main form's load, remove and help jobs by calling its private handlers through
 * reflection. Each test gets a fresh instance, so a new temp folder and form; the constructor
 * writes the users export there and puts its path in the file box that the load handler reads.
 * Dialogs.Run answers the modal dialogs the handlers open and returns the message-box texts, which
 * the tests check along with the SUPeR_*.xml file written beside the export. Dispose closes the
 * form and deletes the folder, written files included.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Galdevia.ProVision.SuperTool;
using Galdevia.ProVision.SuperTool.Model;
using ProVision.Tests;
using Xunit;

namespace SuperTool.Tests
{
	// The jobs of the main form (behind the licence check), on a users export the test writes.
	public class MainFormTests : IDisposable
	{
		/// <summary>
		/// A random name under the temp path, so tests running one after another never share files.
		/// </summary>
		private readonly string m_dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		private readonly MainForm m_form = new MainForm();

		// alice: names in two locales, a CM and a Session Manager profile, an address, a contact list member, a contact,
		// the handle 1001 and a second set whose handle list is empty; bob: a Session Manager profile only.
		private static readonly string[] EXPORT =
		{
			"<?xml version=\"1.0\" encoding=\"UTF-8\"?>",
			"<tns:users xmlns:tns=\"urn:example:users-import\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">",
			"<tns:user>",
			"<loginName>alice@example.com</loginName>",
			"<commPassword>111111</commPassword>",
			"<localizedNames>",
			"<localizedName>",
			"<displayName>Alice</displayName>",
			"<locale>en_us</locale>",
			"</localizedName>",
			"<localizedName>",
			"<displayName>Alicia</displayName>",
			"<locale>fr_fr</locale>",
			"</localizedName>",
			"</localizedNames>",
			"<address>",
			"<addressType>office</addressType>",
			"<name>Office A</name>",
			"</address>",
			"<ownedContactLists>",
			"<contactList>",
			"<members>",
			"<memberUser>bob@example.com</memberUser>",
			"</members>",
			"</contactList>",
			"</ownedContactLists>",
			"<ownedContacts>",
			"<contact>",
			"<displayName>Carol</displayName>",
			"</contact>",
			"</ownedContacts>",
			"<commProfileSet>",
			"<commProfileSetName>Primary</commProfileSetName>",
			"<handleList>",
			"<handle>",
			"<handleName>1001</handleName>",
			"</handle>",
			"</handleList>",
			"<commProfileList>",
			"<commProfile xsi:type=\"ipt:xmlStationProfile\">",
			"<commProfileType>CM</commProfileType>",
			"</commProfile>",
			"<commProfile xsi:type=\"sm:xmlSessionMgrProfile\">",
			"<commProfileType>SessionManager</commProfileType>",
			"</commProfile>",
			"</commProfileList>",
			"</commProfileSet>",
			"<commProfileSet>",
			"<commProfileSetName>Secondary</commProfileSetName>",
			"<handleList>",
			"</handleList>",
			"</commProfileSet>",
			"</tns:user>",
			"<tns:user>",
			"<loginName>bob@example.com</loginName>",
			"<commPassword>222222</commPassword>",
			"<commProfileSet>",
			"<commProfileSetName>Primary</commProfileSetName>",
			"<commProfileList>",
			"<commProfile xsi:type=\"sm:xmlSessionMgrProfile\">",
			"<commProfileType>SessionManager</commProfileType>",
			"</commProfile>",
			"</commProfileList>",
			"</commProfileSet>",
			"</tns:user>",
			"</tns:users>",
		};

		public MainFormTests()
		{
			Directory.CreateDirectory(m_dir);
			string file = Path.Combine(m_dir, "users.xml");
			File.WriteAllLines(file, EXPORT);
			m_form.Show();
			// The path must be set before any test calls m_buttonLoad_Click, which takes the file
			// from this box.
			Field<TextBox>("m_textBoxFile").Text = file;
		}

		public void Dispose()
		{
			m_form.Close();
			// Recursive, because the remove jobs add SUPeR_*.xml files beside users.xml.
			Directory.Delete(m_dir, true);
		}

		[Fact]
		public void LoadListsProfileTypesAndTables()
		{
			Call("m_buttonLoad_Click");

			// Only two profile types are listed: alice's CM and Session Manager profiles, and
			// bob's Session Manager profile, which repeats one of them.
			Assert.Equal(new[] { "CM Endpoint Profile", "Session Manager Profile" }, Field<BindingSource>("m_bindingSourceTypes").Cast<ProfileType>().Select(t => t.Type));
			Assert.Equal(5, Field<BindingSource>("m_bindingSourceTables").Count);
			Assert.True(Field<Button>("m_buttonRemove").Enabled);

			// Loading again once the file is gone tells why and leaves the lists empty.
			File.Delete(Field<TextBox>("m_textBoxFile").Text);
			// The export is deleted first, so the load fails; exactly one message box must appear,
			// and it must name the file.
			Assert.Contains("users.xml", RunAnsweringDialogs(() => Call("m_buttonLoad_Click")).Single());
			Assert.Equal(0, Field<BindingSource>("m_bindingSourceTypes").Count);
			Assert.False(Field<Button>("m_buttonRemove").Enabled);
		}

		[Fact]
		public void RemoveProfileTypeWritesChangedUsers()
		{
			Call("m_buttonLoad_Click");
			BindingSource types = Field<BindingSource>("m_bindingSourceTypes");
			foreach (ProfileType type in types)
			{
				// Only the CM type is selected, so only alice, who has a CM profile, can change;
				// bob has none and is skipped.
				type.Selected = type.Type == "CM Endpoint Profile";
			}
			// Pushes the changed Selected flags to the bound controls before the handler reads the
			// selection.
			types.ResetBindings(false);

			string message = RunAnsweringDialogs(() => Call("m_buttonRemove_Click")).Single();

			Assert.Contains("1 sip user(s) have been changed.\n1 sip user(s) have been skipped", message);
			Assert.Contains("1 sip user communication profile(s) have been removed.", message);
			// The written file holds only changed users, so bob is absent: one user changed, one
			// skipped.
			XElement alice = WrittenUsers().Single();
			Assert.Equal("alice@example.com", (string)alice.Element("loginName"));
			// Of alice's two profiles, CM and SessionManager, only SessionManager is left.
			Assert.Equal(new[] { "SessionManager" }, alice.Descendants("commProfileType").Select(t => t.Value));
		}

		[Fact]
		public void RemoveTableWritesUsersWithTheirPassword()
		{
			string message = RemoveTable("Sip user address").Single();

			Assert.Contains("1 sip user(s) have been changed.\n1 sip user(s) have been skipped", message);
			XElement alice = WrittenUsers().Single();
			Assert.Empty(alice.Elements("address"));
			// The password is checked to show that users are written out in full, not just the
			// removed parts.
			Assert.Equal("111111", (string)alice.Element("commPassword"));
			Assert.Equal(2, alice.Descendants("commProfile").Count());
		}

		[Fact]
		public void RemoveHandleWritesTheUserWithItsEmptyHandleList()
		{
			string message = RemoveTable("Sip user communication profile address").Single();

			Assert.Contains("1 sip user(s) have been changed.\n1 sip user(s) have been skipped", message);
			XElement alice = WrittenUsers().Single();
			Assert.Empty(alice.Descendants("handleName"));
			// Removing the one handle must keep both profile sets, including Secondary, whose
			// handle list was already empty.
			Assert.Equal(new[] { "Primary", "Secondary" }, alice.Elements("commProfileSet").Select(s => (string)s.Element("commProfileSetName")));
			Assert.Equal(2, alice.Descendants("commProfile").Count());
		}

		[Fact]
		public void RemoveOneOfTwoLocalizedNamesKeepsTheOther()
		{
			// In the dialog the fr_fr row is checked off (kept), then Remove is pressed.
			RemoveTable("Sip user localized names", dialog =>
			{
				// The selection dialog's rows are a DataTable behind its own
				// m_bindingSourceTables; the flag is changed there, before Remove is pressed.
				DataTable rows = (DataTable)((BindingSource)dialog.GetType().GetField("m_bindingSourceTables", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).DataSource;
				rows.Select("Locale = 'fr_fr'").Single()["Select"] = false;
			});

			XElement alice = WrittenUsers().Single();
			// The en_us row stays selected and is removed, so fr_fr is the only name left.
			Assert.Equal(new[] { "fr_fr" }, alice.Elements("localizedNames").Single().Elements("localizedName").Select(n => (string)n.Element("locale")));
		}

		[Fact]
		public void HelpWithoutHelpFileSaysWhereItIsLooked()
		{
			string message = RunAnsweringDialogs(() => Call("DisplayHelp")).Single();

			// No help file exists under the test setup, so DisplayHelp shows one message that
			// names the path it looked in.
			Assert.Contains(new AppConfig().HelpPath, message);
		}

		// The users of the one SUPeR_<time>.xml file written beside the export.
		private IEnumerable<XElement> WrittenUsers()
		{
			// Single throws if the job wrote no file or more than one.
			string written = Directory.GetFiles(m_dir, "SUPeR_*.xml").Single();
			// Matched by LocalName, so the check does not depend on the root's namespace prefix.
			return XDocument.Load(written).Root.Elements().Where(e => e.Name.LocalName == "user");
		}

		// Load, then Remove Table Records with only the given table selected; the messages shown.
		private List<string> RemoveTable(string name, Action<Form> choose = null)
		{
			Call("m_buttonLoad_Click");
			BindingSource tables = Field<BindingSource>("m_bindingSourceTables");
			foreach (Tables table in tables)
			{
				// Exactly one table is selected, matched by its display name; every other table is
				// deselected.
				table.Selected = table.Table == name;
			}
			tables.ResetBindings(false);

			// The selection form opens only after the handler starts, so choose runs inside
			// Dialogs.Run, on the timer.
			return RunAnsweringDialogs(() => Call("m_buttonRemoveTableRec_Click"), choose);
		}

		// A selection form is answered with its Remove button, after choose has changed its rows.
		private static List<string> RunAnsweringDialogs(Action job, Action<Form> choose = null)
		{
			return Dialogs.Run(job, dialog =>
			{
				// Dialogs.Run sends only non-message-box modal forms here; each of them must have
				// a private m_buttonRemove field.
				choose?.Invoke(dialog);
				((Button)dialog.GetType().GetField("m_buttonRemove", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
			});
		}

		private T Field<T>(string name)
		{
			// Looks only at fields declared on MainForm itself; unlike Dialogs.Field, it does not
			// walk base classes.
			return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_form);
		}

		private void Call(string handler)
		{
			MethodInfo method = typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
			// Handlers that take no parameters get null; any other handler is called as an event,
			// with the form as sender and EventArgs.Empty.
			method.Invoke(m_form, method.GetParameters().Length == 0 ? null : new object[] { m_form, EventArgs.Empty });
		}
	}
}
