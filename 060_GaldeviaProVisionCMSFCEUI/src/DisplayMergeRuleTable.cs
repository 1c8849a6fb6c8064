/*
 * In the merge-rule report sheet, bolds the first-column text of each rule whose source form is
 * not its first listed target form.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.CMSFCE.Model;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonModel;

namespace Galdevia.ProVision.CMSFCE.UI
{
    public class DisplayMergeRuleTable : CMSFCEDisplayTableInExcelReport
	{
		public DisplayMergeRuleTable(CMSFCEDataset ds) : base("MergeRule", ds)
		{
		}

		protected override void ApplyTableSpecificFormatting()
		{
            int index = 3; // start in row 3			
			string targetForm;

            Object range = null;
            string cell;
            char[] separators = {','};
            
			foreach (DataRow row in m_dataTable.Rows)
			{	
				string  source = (string)row[1];
				targetForm = (string)row[2];
				// Only the first comma-separated target is compared, after trimming: source "F1"
				// with target "F1, F2" stays plain, but target "F2, F1" marks the row.
				if (source.Trim() != targetForm.Split(separators)[0].Trim())
				{
                    cell = "A" + index.ToString();
                    range = GetRange(m_objSheet, cell, cell);
                    // The bold run covers the whole column 0 text of that rule.
                    SetRangeBold(range, 0, ((string)row[0]).Length, true);                    
				}

				// The sheet row advances for every data row, so sheet rows and data rows stay in
				// step.
				index++;
			}
		}
	}
}
