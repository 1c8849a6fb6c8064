using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Form = System.Windows.Forms.Form;

namespace TMT.Tests
{
	// The old/new mapping editors of the Migration menu, on the mappings the Collection topic filled.
	public class MappingTests : TMTFixture
	{
		public MappingTests()
		{
			NewForm();
			CreateProject();
			Collect();
		}

		[Fact]
		public void CircuitPacksEditsNewSlot()
		{
			Assert.Empty(Run("m_mainMigrationCircuitPackSlots_Click", dialog => Edit(dialog, 1, "01C07")));

			Assert.Equal("01C07", Dataset.CircuitPackSlots.Rows[1]["NewSlot"]);
			Assert.False(Project.Saved);
		}

		// A new slot given twice is refused (here from the tool bar button), and the edits are undone.
		[Fact]
		public void CircuitPackSlotTakenTwiceIsRefused()
		{
			ToolBarButton button = Field<ToolBarButton>(m_form, "m_toolButtonCircuitPacks");
			ToolBar toolBar = Field<ToolBar>(m_form, "m_toolBar");

			string message = Run(() => m_form.GetType().BaseType.GetMethod("m_toolBar_ButtonClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(m_form, new object[] { toolBar, new ToolBarButtonClickEventArgs(button) }), dialog => Edit(dialog, 1, "01A05")).Single();

			Assert.Equal("Duplicate values are specified in the NewSlot column!", message);
			Assert.Equal("01B02", Dataset.CircuitPackSlots.Rows[1]["NewSlot"]);
		}

		[Fact]
		public void GatewayNumbersEditsNewNumber()
		{
			Assert.Empty(Run("m_mainMigrationGatewayNumbers_Click", dialog => Edit(dialog, 0, "005")));

			Assert.Equal("005", Dataset.GatewayNumbers.Rows[0]["NewNumber"]);
		}

		// A new cabinet number is kept in two digits, and the renumbering step then writes it to the target.
		[Fact]
		public void CabinetNumbersRenumberTarget()
		{
			Assert.Empty(Run("m_mainMigrationCabinets_Click", dialog => Edit(dialog, 0, "3")));
			Assert.Equal("03", Dataset.Tables["cabinet"].Rows[0][1]);

			Run("RunNext_Click");

			Assert.Equal(new[] { "3", "2" }, ReadForm(TargetConfig, "cabinet", NUMBER));
		}

		// Cabinet numbers run from 1 to 64.
		[Fact]
		public void CabinetNumberOutOfRangeIsRefused()
		{
			string message = Run("m_mainMigrationCabinets_Click", dialog => Edit(dialog, 0, "65")).First();

			Assert.Equal("'65' has incorrect format!\n\nCell values must be in the range '1' - '64'", message);
			Assert.Equal("01", Dataset.Tables["cabinet"].Rows[0][1]);
		}

		[Fact]
		public void NodeNamesIPEditsNewName()
		{
			Assert.Empty(Run("m_mainMigrationNodeNamesIP_Click", dialog => Edit(dialog, 1, "medpro2")));

			Assert.Equal("medpro2", Dataset.Tables["node-names ip"].Rows[1][1]);
		}

		[Fact]
		public void NodeNamesAudixEditsNewName()
		{
			Assert.Empty(Run("m_mainMigrationNodeNamesAudix_Click", dialog => Edit(dialog, 0, "msgserver")));

			Assert.Equal("msgserver", Dataset.Tables["node-names audix"].Rows[0][1]);
		}

		// Types the new value of a row into the editor's grid, then OK.
		private static void Edit(Form dialog, int row, string value)
		{
			DataGridView grid = Field<DataGridView>(dialog, "m_dataGridView");
			grid.CurrentCell = grid[1, row];
			grid.BeginEdit(true);
			grid.EditingControl.Text = value;
			grid.EndEdit();
			Field<BindingSource>(dialog, "m_bindingSource").EndEdit();
			Field<Button>(dialog, "m_buttonOK").PerformClick();
		}
	}
}
