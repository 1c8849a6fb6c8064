using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonData.Second_Layer;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;

using Galdevia.ProVision.SMT.Model;
using Galdevia.ProVision.SMT.Data;

namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// The form for OLD-NEW 1:1 Circuit pack Mappings.
	/// </summary>
	public class OldNewCircuitPackMappingForm : SMT.UI.NewOldMappingForm
	{
		private const string INVALID_SLOT_FORMAT = "The format of the value '{0}' is incorrect!\n\nValid format: [cabinet(1-64)][carrier(A-E)][slot(00-20)]\n\n";
		private System.ComponentModel.IContainer components = null;


		#region Constructors/Destructors/Initialization


		/// <summary>
		/// The constructor.
		/// </summary>
		/// <param name="formName">Form name. Retrieved from Step data.</param>
		/// <param name="mappingName">Mapping name.</param>
		/// <param name="step">The Step class.</param>
		/// <param name="ds">The project dataset.</param>
		/// <param name="editMode">The display mode.</param>
		public OldNewCircuitPackMappingForm(
			string formName, string mappingName,
			Step step, SMTProjectDataset ds,
			bool editMode) : base(formName, mappingName, step, ds, editMode)
		{
			InitializeComponent();
			// The tick here marks modified values rather than validated switches.
			m_labelCheckMark.Text = "A tick indicates that the switch form values have been modified.";
		}

		#endregion Constructors/Destructors/Initialization


		#region Events


		protected override void m_dataGridTable_CurrentCellChanged(object sender, EventArgs args)
		{
			bool focusReset = false;
			if (m_bIsEditting)
			{
				// m_prevCell is the cell being left; it is validated only after an edit began
				// there.
				string cellVal =(string)m_dataGridTable[m_prevCell];

				if (cellVal != string.Empty)
				{
					// Short values are zero-padded to five characters and upper-cased, e.g. "1a05"
					// becomes "01A05".
					cellVal = cellVal.PadLeft(5, '0');
					cellVal = cellVal.ToUpper();
				}

				// Column 0 holds old slots, which accept only the cabinet format; new slots may
				// also be media gateway slots.
				if (!ValidateCircuit(cellVal, ((DataGridCell)m_prevCell).ColumnNumber == 0))
				{
					m_bIsEditting = false;
					focusReset = true;
					// An invalid entry is reverted and m_prevCell is kept, so the next cell change
					// starts fresh from the reverted cell.
					m_dataGridTable[m_prevCell] = m_prevCellVal;
				}
				else
				{
					if (cellVal != m_prevCellVal)
					{
						m_bIsEditting = false;
						focusReset = true;
						m_buttonApply.Enabled = true;
						// Writes the normalised value back and enables Apply only when it differs
						// from the value on entry.
						m_dataGridTable[m_prevCell] = cellVal;
					}
				}
			}

			if (!focusReset)
			{
				// Remembers the entered cell and its value to compare against on the next cell
				// change.
				m_prevCell = m_dataGridTable.CurrentCell;
				m_prevCellVal = (string)m_dataGridTable[m_prevCell];
				m_bIsEditting = true;
			}
		}


		/// <summary>
		/// Close the form with an OK result.
		/// </summary>
		/// <param name="sender">the event sender</param>
		/// <param name="e">event details</param>
		protected override void NewOldMappingForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Any close, including the window's close box, reports OK.
			DialogResult = DialogResult.OK;
		}

		protected override void m_listBoxSwitches_SelectedIndexChanged(object sender, EventArgs e)
		{
			// There is only one table, so the grid always shows table 0 for the first switch.
			UpdateGridWithNewTable(0);
			m_labelTable.Text = String.Format(LABEL_FORMAT,
				"circuit-packs", ((SMTDataset)m_projectDataset).Switches[0].SwitchName);
		}


		protected override void m_buttonOK_Click(object sender, EventArgs e)
		{
			//In those extremely rare circumstances that the user clicks
			//Ok after typing stuff in a cell but with out clicking Apply before
			//That cell's validity has to be checked
			if ((m_dataView.Table != null) && m_dataView.Table.DataSet.HasChanges())
			{
				if (!ValidateTable())
				{
					return;
				}
			}

			WriteBackTables();
			DialogResult = DialogResult.OK;
		}

		#endregion Events


		/// <summary>
		/// Empty overrides disable range, new-value generation and prevailing-table lookup, which
		/// this one-table mapping does not use.
		/// </summary>
		protected override void InitializeRange()
		{
		}

		protected override void GenerateNewValueMappings()
		{
		}

		protected override string FindPrevailingTable()
		{
			return null;
		}

		protected override bool RunChecks(int index)
		{
			try
			{
				return BlankCheck(index) && AllOldValuesPresent(index) &&
					DuplicateCheck(index) && StepCheck(index);
			}
			catch
			{
				return false;
			}
		}

		protected override bool AreValuesEqual(string valOne, string valTwo)
		{
			// Exact, case-sensitive comparison; cell values are already upper-cased when edited.
			return valOne == valTwo;
		}

		/// <summary>
		/// Populate the table cache
		/// </summary>
		protected override void PopulateTableCache()
		{
			// A single cached table at index 0; if no "circuit-packs mapping" table exists it
			// stays unpopulated.
			m_switchTables = new DataTable[1];
			m_switchValidated = new bool[1];

			foreach (DataTable dt in ((SMTDataset)m_projectDataset).Tables)
			{
				if (dt.TableName == "circuit-packs mapping")
				{
					PopulateTable(dt, 0);
					break;
				}
			}

		}


		/// <summary>
		/// Populate the list box with the switch names,
		/// index the attribute with the switch index in the project
		/// dataset.
		/// </summary>
		protected override void PopulateListBox()
		{
			ListBoxItem item = new ListBoxItem(null, ((SMTDataset)m_projectDataset).Switches[0].SwitchName);
			m_listBoxSwitches.Items.Add(item);
			m_listBoxSwitches.SelectedIndex = 0;
		}

		private bool ValidateCircuit(string slot, bool oldSlot)
		{
			if (slot == string.Empty)
			{
				MessageBox.Show("Empty value is not allowed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			if (CarrierPort.IsValid(slot))
			{
				return true;
			}

			//Otherwise it is not a valid circuit Pack slot.
			string message = null;
			if (oldSlot)
			{
				message = string.Format(INVALID_SLOT_FORMAT, slot);
			}
			else
			{
				// Throws if the switch's Platform string is not a PlatformType name.
				PlatformType platform = (PlatformType)Enum.Parse(
																typeof(PlatformType),
																((Galdevia.ProVision.SMT.Data.SMTDataset)m_projectDataset).Switches[0].Platform
															);

				if ( ! MediaGateway.IsValidGatewaySlot(slot, platform) )
				{
					string formatMessage =
						"The format of the value '{0}' is incorrect!\n\nValid format: [cabinet(1-64)][carrier(A-E)][slot(00-20)]\n\n" +
						"If converting to a media gateway slot " +
						(
							(platform == PlatformType.AuraG500) ?
								"[gateway(001-050)]V[slot(1-9)]" :
								"[gateway(001-250)]V[slot(1-9)]"
						) +
						" is also acceptable.";

					message = string.Format(formatMessage, slot);
				}
			}


			// Finally, error reporting
			if (message != null)
			{
				MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			return true;
		}


		#region Constructors/Destructors/Initialization

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion Constructors/Destructors/Initialization

		#region Windows Form code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>

		private void InitializeComponent()
		{
			//
			// InitializeComponent
			//
			this.components = new System.ComponentModel.Container();
		}
		#endregion Windows Form code
	}
}
