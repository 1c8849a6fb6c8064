using System;
using System.Data;
using System.Windows.Forms;

using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;

using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;


namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// The form for NEW-OLD partial Mappings
	/// </summary>
	public class NewOldPartialMappingForm : SMT.UI.NewOldMappingForm
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Holds the prevailing table's first-column values as strings, filled once by
		/// BuildPrevailingList in the constructor and compared against new values in MatchCheck.
		/// </summary>
		private System.Collections.ArrayList m_prevailingKeyList=new System.Collections.ArrayList();


		/// <summary>
		/// The constructor.
		/// </summary>
		/// <param name="formName">Form name. Retrieved from Step data.</param>
		/// <param name="mappingName">Mapping name.</param>
		/// <param name="step">The Step class.</param>
		/// <param name="ds">The project dataset.</param>
		/// <param name="editMode">The display mode.</param>
		public NewOldPartialMappingForm(
			string formName, string mappingName,
			Step step, SMTProjectDataset ds,
			bool editMode) : base(formName, mappingName, step, ds, editMode)
		{
			InitializeComponent();
			// Must follow base construction, since it reads m_prevailingTable and m_projectDataset
			// set there; with no matching table the list stays empty and every new value fails
			// PrevailingMatchCheck.
			BuildPrevailingList();
		}


		protected override void m_buttonOK_Click(object sender, EventArgs e)
		{
			if (m_bEditMode)
			{
				//first validate all switches and check for errors
				int switchCount = m_switchTables.Length;
				// Starts at 1 so the prevailing switch at index 0 is never checked or marked
				// validated.
				for (int index = 1; index < switchCount; index++)
				{
					//Dont validate/check the prevailing form...
					if (!RunChecks(index))
					{
						((ListBoxItem)m_listBoxSwitches.Items[index]).MyImage = null;
						m_listBoxSwitches.Refresh();
						m_dataGridTable.Refresh();
						return;
					}

					m_switchValidated[index] = true;
				}

				//all switches validated, write the tables back to
				//the dataset.
				WriteBackTables();
			}
			else
			{
				// In view mode nothing is validated or written; the form just closes with OK.
				DialogResult = DialogResult.OK;
				return;
			}

			if (m_step != null)
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;

					// Runs only after every non-prevailing switch passed and the tables were
					// written back, so the mapping sees the edited values.
					m_step.MapOldNewValues(true);

					Cursor.Current = Cursors.Default;
					DialogResult = DialogResult.OK;
				}
				catch(Exception ex)
				{
					// On failure the cursor is not reset here and DialogResult stays unset, so the
					// form remains open.
					MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
			}
		}


		/// <summary>
		/// Run the checks. The derived classes should
		/// override this
		/// </summary>
		protected override bool RunChecks(int index)
		{
			try
			{
				//Prevailing needs to be checked for validity.
				return BlankCheck(index) &&
					AllOldValuesPresent(index) &&
					PrevailingMatchCheck(index) && StepCheck(index);
			}
			catch
			{
				// Any exception in a check counts as a failed validation rather than reaching the
				// caller.
				return false;
			}
		}

		#region Class properties


		protected override bool HadDummyDatasetChanged
		{
			// Always reports a change, so the base treats this form's data as modified.
			get { return true; }
		}

		private bool PrevailingMatchCheck(int formIndex)
		{
			//The 1st column contains old values hence disregard it
			DataTable temp=m_switchTables[formIndex];
			int rowcount=temp.Rows.Count;
			for (int n=0;n<rowcount;n++)
			{
				DataRow tempRow=temp.Rows[n];
				// Only the new-value column (index 1) is checked; column 0 holds old values.
				int currentCol = 1;
				//Cast newvalue col as a string. Then check that
				//string.
				if (!MatchCheck(tempRow[currentCol].ToString()))
				{
					string message;
					// The message wording depends on whether the step's validation rule mentions
					// NonSkilledMapping.
					if ((SMTWindowHelper.GetValidationRule(m_step.StepName, (SMTDataset)m_projectDataset).IndexOf("NonSkilledMapping")>=0))
						message=string.Format("The New Value column contains value {0} which is not a non-skilled hunt group in the prevailing form.\n\n" +
																									  "Please correct the value",
																									  tempRow[currentCol].ToString());
					else
						message=string.Format("The New Value column contains value {0} which is not a skilled hunt group in the prevailing form.\n\n" +
																									  "Please correct the value",
																									  tempRow[currentCol].ToString());


					MessageBox.Show(message,
									"Validation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;

				}
			}
			return true;
		}

		private bool MatchCheck(string val)
		{
			for (int n = 0; n < m_prevailingKeyList.Count; n++)
			{
				// Leading zeros are stripped to match the integer-formatted keys, e.g. "007"
				// becomes "7"; "0" becomes empty and never matches. The loop repeats the same
				// test, so an empty key list returns false.
				if (m_prevailingKeyList.Contains(val.TrimStart(new char[]{'0'})))
					return true;
			}
			return false;
		}

		private void BuildPrevailingList()
		{
			int valCol=0;
			foreach (DataTable dt in ((SMTDataset)m_projectDataset).Tables)
			{
				if (dt.TableName == m_prevailingTable)
				{
					int rowCount = dt.Rows.Count;
					for (int n=0;n<rowCount;n++)
					{
						// Values are stored via int.ToString, so keys never carry leading zeros.
						int val = GetValueFromTable(dt, n, valCol);
						m_prevailingKeyList.Add(val.ToString());
					}
					break;
				}
			}
		}



		#endregion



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
