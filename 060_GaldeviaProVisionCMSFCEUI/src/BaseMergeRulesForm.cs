/*
 * Shows a sorted, owner-drawn list of form names and styles each one from the project's MergeRule
 * rows. Changing the combo box selection calls PopulateFormsListBox. MeasureItem sizes each entry
 * and widens the horizontal scroll extent. DrawItem looks up the form's rule row and draws the
 * name in bold when its selected rule is not the first available rule, and in gray when only one
 * rule is available. m_project must be set before the list box draws any item.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Galdevia.ProVision.CMSFCE.Data;
using Galdevia.ProVision.CMSFCE.Model;

namespace Galdevia.ProVision.CMSFCE.UI
{
	/// <summary>
	/// Summary description for BaseMergeRulesForm.
	/// </summary>
	public partial class BaseMergeRulesForm : System.Windows.Forms.Form
	{
		protected CMSFCEProject m_project;
		protected string[] m_showCandXWins;
		protected string[] m_showMergeAllCandXPrev;
		protected int m_maxAlternateRules;

        private System.ComponentModel.IContainer components = null;
		protected System.Windows.Forms.Button m_buttonClose;
		protected System.Windows.Forms.Button m_buttonHelp;
		protected System.Windows.Forms.ListBox m_listBoxShow;
		protected System.Windows.Forms.ComboBox m_comboBoxShow;
		private System.Windows.Forms.Label m_labelForms;
		private System.Windows.Forms.Label m_labelShow;

		public BaseMergeRulesForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Linear search using string equality. It returns the index of the first match, or -1 when
		/// the loop runs off the end; e.g. {"a","b"} with "b" gives 1, and with "c" the loop ends
		/// at i == 2 == Length, giving -1.
		/// </summary>
		protected int IncludedAtIndex(string[] src, string str)
		{
			int i;
			for (i = 0; i < src.Length; i++)
			{
				if (str == src[i]) break;
			}
			return (i < src.Length) ? i : -1;
		}

		/// <summary>
		/// Finds the first occurrence again after each removal until none is left; e.g. "1,2,3"
		/// with ',' becomes "123".
		/// </summary>
		protected string RemoveAllOccurencesChar(string str, char c)
		{
			string tmpStr = str;
			int ii;

			while((ii = tmpStr.IndexOf(c)) != -1)
				tmpStr = tmpStr.Remove(ii, 1);

			return tmpStr;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The help handler runs first, but the key still goes to the base class so normal key
			// handling carries on.
			if(keyData == Keys.F1)
			{
				m_buttonHelp_Click(null, null);
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void m_comboBoxShow_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			PopulateFormsListBox();
		}

		private void m_listBoxShow_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			if (m_listBoxShow.Items.Count == 0) return;
			SizeF textSize = e.Graphics.MeasureString(
				(string)m_listBoxShow.Items[e.Index],
				this.Font);
			// Adds 15 pixels of padding. HorizontalExtent only ever grows, so the scroll range
			// covers the widest item measured so far.
			e.ItemWidth = (int)textSize.Width + 15;
			e.ItemHeight = (int)textSize.Height;
			if (e.ItemWidth > m_listBoxShow.HorizontalExtent)
				m_listBoxShow.HorizontalExtent = e.ItemWidth;
		}

		private void m_listBoxShow_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			if (m_listBoxShow.Items.Count == 0) return;

			e.DrawBackground();
			Font fntDraw = new Font(this.Font, FontStyle.Regular);
			// Defaults to true so a form with no MergeRule row is drawn in black, not gray.
			bool bHasCandXWins = true;
			e.Graphics.FillRectangle(Brushes.White, e.Bounds);
			string formName = (string)m_listBoxShow.Items[e.Index];

			// If several rows match, the last one decides bHasCandXWins, while any matching row
			// can switch the font to bold.
			foreach(CMSFCEDataset.MergeRuleRow ruleRow in m_project.ProjectDS.MergeRule)
			{
				if (formName == ruleRow.FormName)
				{
					// A count of 2 splits off only the first rule; e.g. "A, B, C" gives ["A", " B,
					// C"], so a SelectedRule of " A" trims to "A" and stays regular. "A" alone
					// gives a length of 1, so the name is drawn gray.
					string[] availRules = ruleRow.AvailableRules.Split(new char[]{','}, 2);
					if (ruleRow.SelectedRule.Trim() != availRules[0].Trim())
					{
						fntDraw = new Font(this.Font, FontStyle.Bold);
					}
					bHasCandXWins = (availRules.Length > 1);
				}
			}

			SizeF textSize = e.Graphics.MeasureString((string)m_listBoxShow.Items[e.Index], fntDraw);
			// The highlight covers only the measured text width, plus 2 pixels more for bold text.
			Rectangle rectangle = new Rectangle(e.Bounds.X, e.Bounds.Y, (int)textSize.Width + 1, (int)e.Bounds.Height);
			if (fntDraw.Bold)
				rectangle.Width += 2;

			// The selected item gets a highlight background with white text. Other items get white
			// with black or gray text.
			if (m_listBoxShow.SelectedIndex == e.Index)
			{
				Brush highBrush = new SolidBrush(Color.FromKnownColor(KnownColor.Highlight));
				e.Graphics.FillRectangle(highBrush,rectangle);
				e.Graphics.DrawString((string)m_listBoxShow.Items[e.Index],
					fntDraw,Brushes.White,rectangle);
			}
			else
			{
				Brush whiteBrush = new SolidBrush(Color.White);
				e.Graphics.FillRectangle(whiteBrush, rectangle);
				if (bHasCandXWins == true)
				{
					e.Graphics.DrawString((string)m_listBoxShow.Items[e.Index],
						fntDraw,Brushes.Black,rectangle);
				}
				else
				{
					e.Graphics.DrawString((string)m_listBoxShow.Items[e.Index],
						fntDraw,Brushes.Gray,rectangle);
				}
			}
		}

		#region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
			this.m_buttonClose = new System.Windows.Forms.Button();
			this.m_buttonHelp = new System.Windows.Forms.Button();
			this.m_listBoxShow = new System.Windows.Forms.ListBox();
			this.m_comboBoxShow = new System.Windows.Forms.ComboBox();
			this.m_labelForms = new System.Windows.Forms.Label();
			this.m_labelShow = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_buttonClose
			// 
			this.m_buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonClose.Location = new System.Drawing.Point(488, 315);
			this.m_buttonClose.Name = "m_buttonClose";
			this.m_buttonClose.Size = new System.Drawing.Size(75, 24);
			this.m_buttonClose.TabIndex = 11;
			this.m_buttonClose.Text = "Close";
			// 
			// m_buttonHelp
			// 
			this.m_buttonHelp.Location = new System.Drawing.Point(575, 315);
			this.m_buttonHelp.Name = "m_buttonHelp";
			this.m_buttonHelp.Size = new System.Drawing.Size(75, 24);
			this.m_buttonHelp.TabIndex = 10;
			this.m_buttonHelp.Text = "Help";
			// 
			// m_listBoxShow
			// 
			this.m_listBoxShow.ColumnWidth = 1000;
			this.m_listBoxShow.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.m_listBoxShow.HorizontalScrollbar = true;
			this.m_listBoxShow.Location = new System.Drawing.Point(24, 64);
			this.m_listBoxShow.Name = "m_listBoxShow";
			this.m_listBoxShow.Size = new System.Drawing.Size(160, 225);
			this.m_listBoxShow.Sorted = true;
			this.m_listBoxShow.TabIndex = 9;
			this.m_listBoxShow.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.m_listBoxShow_MeasureItem);
			this.m_listBoxShow.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.m_listBoxShow_DrawItem);
			// 
			// m_comboBoxShow
			// 
			this.m_comboBoxShow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxShow.Location = new System.Drawing.Point(56, 37);
			this.m_comboBoxShow.Name = "m_comboBoxShow";
			this.m_comboBoxShow.Size = new System.Drawing.Size(296, 21);
			this.m_comboBoxShow.TabIndex = 8;
			this.m_comboBoxShow.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxShow_SelectedIndexChanged);
			// 
			// m_labelForms
			// 
			this.m_labelForms.Location = new System.Drawing.Point(16, 16);
			this.m_labelForms.Name = "m_labelForms";
			this.m_labelForms.Size = new System.Drawing.Size(384, 16);
			this.m_labelForms.TabIndex = 7;
			this.m_labelForms.Text = "Forms that do not use the default Merge Rule are listed in bold.";
			// 
			// m_labelShow
			// 
			this.m_labelShow.Location = new System.Drawing.Point(16, 40);
			this.m_labelShow.Name = "m_labelShow";
			this.m_labelShow.Size = new System.Drawing.Size(40, 16);
			this.m_labelShow.TabIndex = 12;
			this.m_labelShow.Text = "Show:";
			// 
			// BaseMergeRulesForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(664, 358);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_labelShow,
																		  this.m_buttonClose,
																		  this.m_buttonHelp,
																		  this.m_listBoxShow,
																		  this.m_comboBoxShow,
																		  this.m_labelForms});
			this.Name = "BaseMergeRulesForm";
			this.Text = "BaseMergeRulesForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
