/*
 * Provides a mapping dialog that also checks each row's new value against keys from a prevailing
 * table in the project dataset. The constructor reads that table once into a list of key strings,
 * and MatchCheck looks values up in that list. RunChecks runs the blank, old-value,
 * prevailing-match and step checks in that order and stops at the first false. An exception in any
 * of them counts as a failure.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using Galdevia.ProVision.CMSFCE.Data;
using System.Collections;
using NewOldMappingForm = Galdevia.ProVision.SMT.UI.NewOldMappingForm;

namespace Galdevia.ProVision.CMSFCE.UI

{
	public class NewOldPartialMappingForm : NewOldMappingForm
	{

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// String forms of the integer keys in column 0 of the prevailing table, filled by
		/// BuildPrevailingList and read by MatchCheck.
		/// </summary>
		private System.Collections.ArrayList m_prevailingKeyList = new ArrayList();
		

		public NewOldPartialMappingForm(string formName, string mappingName, Galdevia.ProVision.Common.CommonModel.Step step, CMSFCEProjectDataset ds, bool editMode) : base(formName, mappingName, step, ds, editMode)
		{

			InitializeComponent();
			// Runs after the base constructor has taken the dataset, so m_projectDataset can be
			// read here.
			BuildPrevailingList();

		}
		
		protected override void m_buttonOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

        protected override bool RunChecks(int index)
        {

            try
            {

                return BlankCheck(index) && AllOldValuesPresent(index) && PrevailingMatchCheck(index) && StepCheck(index);

            }
            catch
            {

                // An exception counts as a failed check and shows no message.
                return false;
            }
        }

        protected override bool HadDummyDatasetChanged
        {
            // Always reports a change, whatever was edited.
            get { return true; }

        }

        private bool PrevailingMatchCheck(int formIndex)
        {

            DataTable theTable = m_switchTables[formIndex];

            int colCount = theTable.Columns.Count;
            int rowCount = theTable.Rows.Count;
		
            // Index of the column that holds the new value in each row of a switch table.
            const int NEW_VALUE = 1;

            for (int j=0; j < rowCount; j++)
            {

                DataRow row = theTable.Rows[j];

                if (MatchCheck(row[NEW_VALUE].ToString()) == false)
                {

                    string message;

                    // The message says non-skilled or skilled depending on whether the step's
                    // validation rule contains "NonSkilledMapping".
                    if (Galdevia.ProVision.CMSFCE.UI.CMSFCEWindowHelper.GetValidationRule(m_step.StepName, (CMSFCEDataset)m_projectDataset).IndexOf("NonSkilledMapping") >= 0)
                        message = string.Format("The New Value column contains value {0} which is not a non-skilled hunt group in the prevailing form.\n\nPlease correct the value", row[NEW_VALUE].ToString());
                    else
                        message = string.Format("The New Value column contains value {0} which is not a skilled hunt group in the prevailing form.\n\nPlease correct the value", row[NEW_VALUE].ToString());
                    MessageBox.Show(message,
                        "Validation Failed",	
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    // Stops at the first row that does not match, so one call shows at most one
                    // message.
                    return false;
                }
            }
			
			return true;

        }

		private bool MatchCheck(string val)
		{

			for (int i=0; i<m_prevailingKeyList.Count; i++)
			{
				
				// Leading zeros are removed before the lookup, so "007" matches the key "7". The
				// test does not use i, and an empty list returns false.
				if (m_prevailingKeyList.Contains(val.TrimStart(new Char[] {'0'})))
				{
					return true;
				}

			}

			return false;

		}

		private void BuildPrevailingList()
		{

			foreach (DataTable table in m_projectDataset.Tables)
			{

				// Only the first table with the prevailing name is read; the return below ends the
				// search.
				if (table.TableName == m_prevailingTable)
				{

					int newValueColumn = 0;
					int rows = table.Rows.Count;

					for (int i=0; i<rows; i++)
					{

						// The key is read as an int, so its string form has no leading zeros,
						// which matches the trimming in MatchCheck.
						int key   = GetValueFromTable(table,i,newValueColumn);

						m_prevailingKeyList.Add(key.ToString());

					}

					return;

				}

			}

		}

		protected override void Dispose(bool disposing)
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
