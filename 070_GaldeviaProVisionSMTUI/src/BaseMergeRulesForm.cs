/*
 * Shows a list of form names and draws each one to reflect its merge rule in the project's
 * dataset. Choosing an entry in the "Show" combo box repopulates the list through
 * PopulateFormsListBox. The list is owner-drawn with variable item size: MeasureItem sizes each
 * entry and widens the horizontal scroll extent, and DrawItem looks up the entry's merge rule row
 * to pick the font and colour. Pressing F1 anywhere in the form runs the Help button's handler.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;

namespace Galdevia.ProVision.SMT.UI
{
	public partial class BaseMergeRulesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Read by DrawItem through ProjectDS.MergeRule, so it must be set before the list box has
        /// items to paint.
        /// </summary>
        protected SMTProject m_project;
        protected string[] m_showCandXWins;
        protected string[] m_showMergeAllCandXPrev;
        protected int m_maxAlternateRules;

		private System.ComponentModel.IContainer components;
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
        /// Linear search using string equality; returns the index of the first match, or -1 when
        /// str is absent or src is empty.
        /// </summary>
        protected int IncludedAtIndex(string[] src, string str)
        {
            for (int i = 0, len = src.Length; i < len; i++)
            {
                if (str == src[i])
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Returns str with every occurrence of c removed; for example "a,b,c" with ',' becomes
        /// "abc", and a string without c comes back unchanged.
        /// </summary>
        protected string RemoveAllOccurencesChar(string str, char c)
        {
            string modString = str;
            int i;

            // Each pass removes the first remaining match, so the search can always restart at
            // index 0.
            while ((i = modString.IndexOf(c, 0)) != -1)
            {
                modString = modString.Remove(i, 1);
            }
            return modString;
        }

        /// <summary>
        /// F1 runs the Help handler with null arguments, and the key is still passed to the base
        /// class afterwards.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
                this.m_buttonHelp_Click(null, null);

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void m_comboBoxShow_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            PopulateFormsListBox();
        }

        /// <summary>
        /// Called per item because DrawMode is OwnerDrawVariable; the early return avoids indexing
        /// an empty Items collection.
        /// </summary>
        private void m_listBoxShow_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {
            if (m_listBoxShow.Items.Count == 0)
                return;

            SizeF NewSizeF = e.Graphics.MeasureString((String)m_listBoxShow.Items[e.Index], this.Font);
            // The extra 15 pixels leave a margin past the measured text.
            e.ItemWidth = (int)NewSizeF.Width + 15;
            e.ItemHeight = (int)NewSizeF.Height;
            // HorizontalExtent only grows, so the scroll bar always covers the widest item
            // measured so far.
            if (e.ItemWidth > m_listBoxShow.HorizontalExtent)
                m_listBoxShow.HorizontalExtent = e.ItemWidth;

        }

        /// <summary>
        /// Every merge rule row whose FormName equals the item is checked. The name is bold when
        /// its SelectedRule differs from the first entry in AvailableRules, and grey (when not
        /// selected) when AvailableRules holds a single rule.
        /// </summary>
        private void m_listBoxShow_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            if (m_listBoxShow.Items.Count == 0)
                return;

            e.DrawBackground();

            Font BoldFont = new Font(this.Font, FontStyle.Regular);
            bool candXWins = true;

            e.Graphics.FillRectangle(Brushes.White, e.Bounds);

            string formName = (string)m_listBoxShow.Items[e.Index];
            char[] splitter = { ',' };
            foreach (SMTDataset.MergeRuleRow mergeRule in m_project.ProjectDS.MergeRule)
            {
                if (formName == mergeRule.FormName)
                {
                    // Splits at the first comma only: "A, B, C" gives ["A", " B, C"], and "A"
                    // gives ["A"].
                    string[] rules = mergeRule.AvailableRules.Split(splitter, 2);

                    // Trimming makes " A" and "A" compare equal. With SelectedRule "B" and
                    // rules[0] "A", the name is drawn bold.
                    if (mergeRule.SelectedRule.Trim() != rules[0].Trim())
                    {
                        BoldFont = new Font(this.Font, FontStyle.Bold);
                    }
                    // If several rows match, the last one decides the colour, but bold stays once
                    // any row has set it.
                    candXWins = rules.Length > 1;
                }
            }

            SizeF strSize = e.Graphics.MeasureString((string)m_listBoxShow.Items[e.Index], BoldFont);
            // The highlight covers only the text width plus one pixel, not the whole item row;
            // bold text gets two more pixels.
            Rectangle rect = new Rectangle(e.Bounds.X, e.Bounds.Y, (int)strSize.Width + 1, e.Bounds.Height);
            if (BoldFont.Bold)
            {
                rect.Width += 2;
            }
            // A selected item always uses the highlight colour with white text, whatever candXWins
            // holds.
            if (m_listBoxShow.SelectedIndex == e.Index)
            {
                Brush selectedBrush = new SolidBrush(Color.FromKnownColor(KnownColor.Highlight));
                e.Graphics.FillRectangle(selectedBrush, rect);
                e.Graphics.DrawString(formName, BoldFont, Brushes.White, rect);
            }
            else
            {
                Brush selectedBrush = new SolidBrush(Color.White);
                e.Graphics.FillRectangle(selectedBrush, rect);
                if (candXWins)
                {
                    e.Graphics.DrawString(formName, BoldFont, Brushes.Black, rect);
                }
                else
                {
                    e.Graphics.DrawString(formName, BoldFont, Brushes.Gray, rect);
                }
            }
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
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
