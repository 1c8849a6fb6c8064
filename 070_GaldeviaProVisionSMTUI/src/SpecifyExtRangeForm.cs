/*
 * Lets the user edit the project's ExtRanges table in a grid bound straight to it, so edits reach
 * the dataset rows as they are typed. OK checks every row still present, writes back the trimmed
 * Start and End, marks the project unsaved only if the table holds changes, and closes with OK.
 * Any other way of closing rolls the table back to its last accepted state in OnClosed, so the
 * binding and the rollback must stay paired.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;

namespace Galdevia.ProVision.SMT.UI
{
	/// <summary>
	/// Edits the extension ranges (ExtRanges: Start, End) that the merge steps may give new
	/// extensions from. OK keeps the changes in the project, which is then unsaved; Cancel drops
	/// them.
	/// </summary>
	public class SpecifyExtRangeForm : System.Windows.Forms.Form
	{
		private SMTProject m_project;
		private System.Windows.Forms.Label m_labelRanges;
		private System.Windows.Forms.DataGrid m_dataGridRanges;
		private System.Windows.Forms.Button m_buttonOK;
		private System.Windows.Forms.Button m_buttonCancel;
		private System.ComponentModel.IContainer components = null;

		public SpecifyExtRangeForm(SMTProject project)
		{
			InitializeComponent();
			m_project = project;
			// Binding the live table, not a copy, is why OnClosed has to reject the changes when
			// the dialog is not accepted.
			m_dataGridRanges.DataSource = project.ProjectDS.ExtRanges;
		}

		/// <summary>
		/// A range is two extensions of the same number of digits, the start not after the end.
		/// </summary>
		private void m_buttonOK_Click(object sender, EventArgs e)
		{
			// Pushes the value still being edited in the grid into its row; without this the last
			// typed cell would be neither checked nor seen by GetChanges.
			BindingContext[m_project.ProjectDS.ExtRanges].EndCurrentEdit();
			foreach (SMTDataset.ExtRangesRow row in m_project.ProjectDS.ExtRanges)
			{
				// Reading the fields of a deleted DataRow throws, so deleted rows are skipped and
				// not checked.
				if (row.RowState == DataRowState.Deleted)
				{
					continue;
				}
				string start = row.IsNull("Start") ? string.Empty : row.Start.Trim();
				string end = row.IsNull("End") ? string.Empty : row.End.Trim();
				long number;
				// Equal length lets the string comparison follow numeric order: "2500" to "2999"
				// passes, "300" to "2999" fails on length, "2999" to "2500" fails on order. The
				// parsed value is not used.
				if (start.Length == 0 || start.Length != end.Length || !long.TryParse(start, out number) || !long.TryParse(end, out number)
					|| string.Compare(start, end) > 0)
				{
					MessageBox.Show(string.Format("The range {0} - {1} is not valid.\n\nStart and end must be extensions of the same length, the start not after the end.", start, end),
						"Validation Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Returning without setting DialogResult keeps the dialog open so the range
					// can be corrected; rows before it in the loop are already trimmed.
					return;
				}
				row.Start = start;
				row.End = end;
			}
			// GetChanges returns null when no row was added, modified or deleted, so accepting
			// unchanged ranges does not mark the project unsaved.
			if (m_project.ProjectDS.ExtRanges.GetChanges() != null)
			{
				m_project.Saved = false;
			}
			DialogResult = DialogResult.OK;
		}

		protected override void OnClosed(EventArgs e)
		{
			// The Cancel button, Escape and the close box all arrive here with a result other than
			// OK.
			if (DialogResult != DialogResult.OK)
			{
				BindingContext[m_project.ProjectDS.ExtRanges].CancelCurrentEdit();
				// Undoes added, edited and deleted rows alike, back to the last accepted state.
				m_project.ProjectDS.ExtRanges.RejectChanges();
			}
			base.OnClosed(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_labelRanges = new System.Windows.Forms.Label();
			this.m_dataGridRanges = new System.Windows.Forms.DataGrid();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridRanges)).BeginInit();
			this.SuspendLayout();
			// 
			// m_labelRanges
			// 
			this.m_labelRanges.Location = new System.Drawing.Point(16, 16);
			this.m_labelRanges.Name = "m_labelRanges";
			this.m_labelRanges.Size = new System.Drawing.Size(336, 32);
			this.m_labelRanges.Text = "Specify the ranges of extensions that new extensions may be taken from.";
			// 
			// m_dataGridRanges
			// 
			this.m_dataGridRanges.CaptionVisible = false;
			this.m_dataGridRanges.DataMember = "";
			this.m_dataGridRanges.Location = new System.Drawing.Point(16, 56);
			this.m_dataGridRanges.Name = "m_dataGridRanges";
			this.m_dataGridRanges.Size = new System.Drawing.Size(336, 200);
			this.m_dataGridRanges.TabIndex = 0;
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.Location = new System.Drawing.Point(184, 272);
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size(75, 24);
			this.m_buttonOK.TabIndex = 1;
			this.m_buttonOK.Text = "OK";
			this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.Location = new System.Drawing.Point(272, 272);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(75, 24);
			this.m_buttonCancel.TabIndex = 2;
			this.m_buttonCancel.Text = "Cancel";
			// 
			// SpecifyExtRangeForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new System.Drawing.Size(370, 312);
			this.Controls.Add(this.m_labelRanges);
			this.Controls.Add(this.m_dataGridRanges);
			this.Controls.Add(this.m_buttonOK);
			this.Controls.Add(this.m_buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SpecifyExtRangeForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Specify Extension Ranges";
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridRanges)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion Windows Form code
	}
}
