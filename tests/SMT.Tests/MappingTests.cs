/*
 * Each test builds a project dataset with a hunt-group form, a mapping validation and two mapping
 * tables in which every value maps to itself. Sw1's table is marked prevailing. A test opens the
 * editor on Sw2, writes new values into its data view and presses OK through Dialogs.Run, which
 * collects the messages shown. It then checks those messages and the new values in Sw2's table. A
 * refused mapping leaves that table at 2, 3, 4.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.UI;
using ProVision.Tests;
using Xunit;
using static SMT.Tests.SwitchMergeSetup;

namespace SMT.Tests
{
	// The checks of the old/new mapping editor: the hunt groups of Sw1 (the prevailing switch: 1, 2, 3) and Sw2 (2, 3,
	// 4), keys 1 to 8000, no new value twice across the switches. The editor gets Sw2's new values and OK is pressed.
	public class MappingTests
	{
		private const string MAPPING = "Renumber Hunt Groups";
		private readonly SMTProjectDataset m_ds = new SMTProjectDataset();

		public MappingTests()
		{
			// The last two values, 1 and 8000, are the form's key range that
			// ValueOutOfFormRangeIsRefused exceeds with 9000.
			m_ds.Forms.Rows.Add("hunt-group", "MergeAllWithCorePrevailing", null, "1", "8000");
			// This validation checks new values across both switches' tables, which is why a 1 in
			// Sw2 clashes with Sw1.
			m_ds.MappingValidations.Rows.Add("hunt-group", MAPPING, MappingTable.DUP_NOT_ALLOWED_ACCROSS_TABLES);
			AddTable("Lab - Sw1", true, "1", "2", "3");
			AddTable("Lab - Sw2", false, "2", "3", "4");
		}

		[Fact]
		public void MappingIsWrittenBack()
		{
			NewOldMappingForm form = null;

			// 5, 6 and 4 clash neither with each other nor with Sw1's new values 1, 2 and 3.
			Assert.Empty(MapSw2(ref form, "5", "6", "4"));

			Assert.Equal(DialogResult.OK, form.DialogResult);
			Assert.Equal(new[] { "5", "6", "4" }, NewValues("Lab - Sw2"));
		}

		[Fact]
		public void BlankValueIsRefused()
		{
			NewOldMappingForm form = null;

			string message = MapSw2(ref form, "5", "", "4").Single();

			Assert.Contains("blank value", message);
			Assert.Equal(new[] { "2", "3", "4" }, NewValues("Lab - Sw2"));
		}

		// A new value may stand once only: neither twice in Sw2 nor as one of Sw1's.
		[Fact]
		public void DuplicateNewValueIsRefused()
		{
			NewOldMappingForm form = null;

			Assert.Contains("value 5 more than once", MapSw2(ref form, "5", "5", "4").Single());
			// The first case repeats a value within Sw2; this one reuses Sw1's new value 1.
			Assert.Contains("value 1 more than once (switch Lab - Sw1)", MapSw2(ref form, "1", "6", "4").Single());
			Assert.Equal(new[] { "2", "3", "4" }, NewValues("Lab - Sw2"));
		}

		[Fact]
		public void ChangedOldValuesAreRefused()
		{
			NewOldMappingForm form = Open();
			// Changing an old value in the view makes the editor's data disagree with the table it
			// was opened on.
			Get<DataView>(form, "m_dataView")[0].Row["Old Value"] = "7";

			string message = Dialogs.Run(() => Call(form, "m_buttonOK_Click")).Single();

			Assert.Contains("no longer holds the old values", message);
			Assert.NotEqual(DialogResult.OK, form.DialogResult);
		}

		[Fact]
		public void ValueOutOfFormRangeIsRefused()
		{
			NewOldMappingForm form = null;

			Assert.Contains("outside the range 1 to 8000", MapSw2(ref form, "5", "9000", "4").Single());
		}

		// A new value left blank by the step gets the lowest number of the form's range no switch maps to.
		[Fact]
		public void BlankValuesGetFreeNumbers()
		{
			// Sw1 keeps 1, 2, 3 and Sw2's third row keeps 4, so the lowest free numbers in 1 to
			// 8000 are 5 and 6.
			DataTable sw2 = m_ds.Tables[MappingTable.GetMappingTableName(MAPPING, "Lab - Sw2")];
			sw2.Rows[0]["New Value"] = "";
			sw2.Rows[1]["New Value"] = "";

			NewOldMappingForm form = Open();
			Assert.Empty(Dialogs.Run(() => Call(form, "m_buttonOK_Click")));

			Assert.Equal(new[] { "5", "6", "4" }, NewValues("Lab - Sw2"));
		}

		private void AddTable(string sw, bool prevailing, params string[] values)
		{
			MappingTable table = m_ds.AddMappingTable(MappingTable.GetMappingTableName(MAPPING, sw));
			foreach (string value in values)
				table.AddRow(value, value);
			table.Prevailing = prevailing;
			table.AcceptChanges();
		}

		private NewOldMappingForm Open()
		{
			NewOldMappingForm form = new NewOldMappingForm("hunt-group", MAPPING, null, m_ds, true);
			// Index 1 is Sw2, the second table added in the constructor.
			Get<ListBox>(form, "m_listBoxSwitches").SelectedIndex = 1;
			return form;
		}

		private List<string> MapSw2(ref NewOldMappingForm form, params string[] newValues)
		{
			form = Open();
			DataView sw2 = Get<DataView>(form, "m_dataView");
			for (int i = 0; i < newValues.Length; i++)
				sw2[i].Row["New Value"] = newValues[i];
			// The lambda cannot capture the ref parameter, so it gets a local copy.
			NewOldMappingForm shown = form;
			return Dialogs.Run(() => Call(shown, "m_buttonOK_Click"));
		}

		private string[] NewValues(string sw)
		{
			return m_ds.Tables[MappingTable.GetMappingTableName(MAPPING, sw)].Rows.Cast<DataRow>().Select(r => (string)r["New Value"]).ToArray();
		}
	}
}
