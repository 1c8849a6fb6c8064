/*
 * A modal dialog for previewing bulk renames of announcement names and then applying them. The
 * caller passes in a dictionary whose keys are the current names. Each Test button rebuilds the
 * grid with one row per matching key, showing its old and new name. One button matches by plain
 * substring, the other by regular expression. OK clears the caller's dictionary and refills it
 * from the grid rows, so only the pairs shown in the last preview come back. Cancel leaves the
 * dictionary as it was.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Text.RegularExpressions;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.AMT.Data;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.AMT.UI
{
    /// <summary>
    /// RenameAnnouncement 窗体.
    /// </summary>
    public class RenameAnnouncements : Form
    {
        /// <summary>
        /// AMT的数据集.
        /// </summary>
        protected AMTDataSet mData;

        /// <summary>
        /// 用于存放待修改的Announcement名称的字典，第一个键值为旧名称，第二个为修改后的名称.
        /// </summary>
        private Dictionary<string, string> m_dicTarAnnName = new Dictionary<string, string>();

        /// <summary>
        /// 构造函数.
        /// </summary>
        /// <param name="data">AMT的数据集.</param>
        /// <param name="dicTarAnnName">存放待修改的Announcement名称的字典.</param>
        public RenameAnnouncements(AMTDataSet data, Dictionary<string, string> dicTarAnnName)
        {
            InitializeComponent();

            this.mData = data;
            // This stores a reference to the caller's dictionary, not a copy, so the rewrite in
            // buttonOK_Click is visible to the caller.
            m_dicTarAnnName = dicTarAnnName;
        }

        /// <summary>
        /// 显示帮助.
        /// </summary>
        private void DisplayHelp()
        {
            // The help page path is the configured main help section followed by the rename page.
            // The help window is opened with no owner window.
            WindowHelper.DisplayHelpFile( null, AMTConfig.Instance.HelpPath, HelpNavigator.Topic,
                AMTConfig.Instance.HelpMainSection + @"/Rename_Announcement.htm", AMTConfig.Instance.ToolName );
        }

        #region DataGridView事件

        /// <summary>
        /// "Test"按钮点击事件.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonTest_Click(object sender, EventArgs e)
        {
            string strFindText = m_textBoxFind.Text.ToString();

            // An empty Find box does nothing, and the grid keeps its previous rows.
            if (string.IsNullOrEmpty(strFindText) == false)
            {
                // The grid is cleared first, so it only ever shows the result of the latest test.
                m_dataGridViewRenameAnn.Rows.Clear();
                bool havematch = false;
                string strReplaceText = m_textBoxReplace.Text.ToString();

                foreach (KeyValuePair<string, string> dicAnn in m_dicTarAnnName)
                {
                    // The match is a case-sensitive substring test. String.Replace then changes
                    // every occurrence. For example, Find "Old" with Replace "New" turns
                    // "OldMsg_Old" into "NewMsg_New".
                    if (dicAnn.Key.Contains(strFindText) == true)
                    {
                        string strOldAnnName = dicAnn.Key.ToString();
                        m_dataGridViewRenameAnn.Rows.Add(new object[] { strOldAnnName, strOldAnnName.Replace(strFindText, strReplaceText) });
                        havematch = true;
                    }
                }

                // If nothing matched, the grid stays empty after the clear above.
                if (havematch == false)
                {
                    MessageBox.Show("No match found.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }  
        }

        /// <summary>
        /// "Test Regular Expression"按钮点击事件.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonTestRegex_Click(object sender, EventArgs e)
        {
            string strRegexText = m_textBoxRegularExpression.Text.ToString();
            string strReplaceText = m_textBoxReplaceRegex.Text.ToString();

            // An empty pattern is ignored, and the grid is left unchanged.
            if (string.IsNullOrEmpty(strRegexText) == false)
            {
                // An invalid pattern is reported to the user and leaves the grid as it was.
                Regex regex;
                try
                {
                    regex = new Regex(strRegexText);
                }
                catch (ArgumentException ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                m_dataGridViewRenameAnn.Rows.Clear();
                bool havematch = false;

                foreach (KeyValuePair<string, string> dicAnn in m_dicTarAnnName)
                {
                    // The pattern can match anywhere in the name unless it is anchored with ^ or
                    // $.
                    if (regex.Match(dicAnn.Key).Success == true)
                    {
                        string strOldAnnName = dicAnn.Key.ToString();
                        // The static Replace rewrites every match and accepts group references.
                        // For example, pattern "^(\w+)_v1$" with replacement "$1_v2" turns
                        // "Greeting_v1" into "Greeting_v2".
                        string strNewAnnName = Regex.Replace(strOldAnnName, strRegexText, strReplaceText);
                        m_dataGridViewRenameAnn.Rows.Add(new object[] { strOldAnnName, strNewAnnName });
                        havematch = true;
                    }
                }

                if (havematch == false)
                {
                    MessageBox.Show("No match found.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }  
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// "OK"按钮点击事件.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The dictionary ends up holding only the grid rows. If no test was run, or the last
            // test matched nothing, the caller gets an empty dictionary. Keys cannot repeat,
            // because each row came from a distinct dictionary key in a single pass.
            m_dicTarAnnName.Clear();

            foreach (DataGridViewRow row in m_dataGridViewRenameAnn.Rows)
            {
                // Both cells are always filled by the Test handlers. AllowUserToAddRows is false,
                // so there is no blank new-row entry whose null values would fail here.
                m_dicTarAnnName.Add(row.Cells[0].Value.ToString(), row.Cells[1].Value.ToString());
            }

            // When the form is shown with ShowDialog, setting DialogResult closes it and returns
            // OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// "Help"按钮点击事件.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // DisplayHelp runs on a new thread, so this click handler returns without waiting for
            // the help window.
            new Thread(new ThreadStart(DisplayHelp)).Start();
        }

        /// <summary>
        /// "Cancel"按钮点击事件.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The dictionary is not touched, so the caller keeps its original names.
            DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region Designer Code
        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private GroupBox grpBoxRenameAnn;
        private Button m_buttonTest;
        private Button m_buttonTestRegex;
        private TextBox m_textBoxReplace;
        private Label label_Replace;
        private TextBox m_textBoxFind;
        private Label label_Find;
        private TextBox m_textBoxRegularExpression;
        private Label label_RegularExpression;
        private TextBox m_textBoxReplaceRegex;
        private Label label_ReplaceRegex;
        private DataGridView m_dataGridViewRenameAnn;
        private Button buttonCancel;
        private Button buttonHelp;
        private Button buttonOK;
        private Panel panel4;
        private DataGridViewTextBoxColumn TargetAnnOldName;
        private DataGridViewTextBoxColumn TargetAnnNewName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both grid columns are read-only, and rows cannot be added or deleted by the user. The
        /// grid's contents therefore come only from the two Test handlers, and OK sends back
        /// exactly what they produced.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RenameAnnouncements));
            this.panel1 = new System.Windows.Forms.Panel();
            this.grpBoxRenameAnn = new System.Windows.Forms.GroupBox();
            this.m_buttonTest = new System.Windows.Forms.Button();
            this.m_buttonTestRegex = new System.Windows.Forms.Button();
            this.m_textBoxReplace = new System.Windows.Forms.TextBox();
            this.label_Replace = new System.Windows.Forms.Label();
            this.m_textBoxFind = new System.Windows.Forms.TextBox();
            this.label_Find = new System.Windows.Forms.Label();
            this.m_textBoxRegularExpression = new System.Windows.Forms.TextBox();
            this.label_RegularExpression = new System.Windows.Forms.Label();
            this.m_textBoxReplaceRegex = new System.Windows.Forms.TextBox();
            this.label_ReplaceRegex = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.m_dataGridViewRenameAnn = new System.Windows.Forms.DataGridView();
            this.TargetAnnOldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TargetAnnNewName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            this.grpBoxRenameAnn.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewRenameAnn)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grpBoxRenameAnn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(794, 141);
            this.panel1.TabIndex = 0;
            // 
            // grpBoxRenameAnn
            // 
            this.grpBoxRenameAnn.Controls.Add(this.m_buttonTest);
            this.grpBoxRenameAnn.Controls.Add(this.m_buttonTestRegex);
            this.grpBoxRenameAnn.Controls.Add(this.m_textBoxReplace);
            this.grpBoxRenameAnn.Controls.Add(this.label_Replace);
            this.grpBoxRenameAnn.Controls.Add(this.m_textBoxFind);
            this.grpBoxRenameAnn.Controls.Add(this.label_Find);
            this.grpBoxRenameAnn.Controls.Add(this.m_textBoxRegularExpression);
            this.grpBoxRenameAnn.Controls.Add(this.label_RegularExpression);
            this.grpBoxRenameAnn.Controls.Add(this.m_textBoxReplaceRegex);
            this.grpBoxRenameAnn.Controls.Add(this.label_ReplaceRegex);
            this.grpBoxRenameAnn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBoxRenameAnn.Location = new System.Drawing.Point(0, 0);
            this.grpBoxRenameAnn.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.grpBoxRenameAnn.Name = "grpBoxRenameAnn";
            this.grpBoxRenameAnn.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.grpBoxRenameAnn.Size = new System.Drawing.Size(794, 141);
            this.grpBoxRenameAnn.TabIndex = 0;
            this.grpBoxRenameAnn.TabStop = false;
            this.grpBoxRenameAnn.Text = "Rename Announcements";
            // 
            // m_buttonTest
            // 
            this.m_buttonTest.Location = new System.Drawing.Point(669, 38);
            this.m_buttonTest.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_buttonTest.Name = "m_buttonTest";
            this.m_buttonTest.Size = new System.Drawing.Size(112, 37);
            this.m_buttonTest.TabIndex = 3;
            this.m_buttonTest.Text = "&Test";
            this.m_buttonTest.UseVisualStyleBackColor = true;
            this.m_buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // m_buttonTestRegex
            // 
            this.m_buttonTestRegex.Location = new System.Drawing.Point(669, 92);
            this.m_buttonTestRegex.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_buttonTestRegex.Name = "m_buttonTestRegex";
            this.m_buttonTestRegex.Size = new System.Drawing.Size(112, 36);
            this.m_buttonTestRegex.TabIndex = 3;
            this.m_buttonTestRegex.Text = "&Test";
            this.m_buttonTestRegex.UseVisualStyleBackColor = true;
            this.m_buttonTestRegex.Click += new System.EventHandler(this.buttonTestRegex_Click);
            // 
            // m_textBoxReplace
            // 
            this.m_textBoxReplace.Location = new System.Drawing.Point(450, 45);
            this.m_textBoxReplace.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_textBoxReplace.Name = "m_textBoxReplace";
            this.m_textBoxReplace.Size = new System.Drawing.Size(208, 26);
            this.m_textBoxReplace.TabIndex = 2;
            // 
            // label_Replace
            // 
            this.label_Replace.AutoSize = true;
            this.label_Replace.Location = new System.Drawing.Point(379, 48);
            this.label_Replace.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_Replace.Name = "label_Replace";
            this.label_Replace.Size = new System.Drawing.Size(72, 20);
            this.label_Replace.TabIndex = 2;
            this.label_Replace.Text = "Replace:";
            // 
            // m_textBoxFind
            // 
            this.m_textBoxFind.Location = new System.Drawing.Point(162, 45);
            this.m_textBoxFind.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_textBoxFind.Name = "m_textBoxFind";
            this.m_textBoxFind.Size = new System.Drawing.Size(208, 26);
            this.m_textBoxFind.TabIndex = 1;
            // 
            // label_Find
            // 
            this.label_Find.AutoSize = true;
            this.label_Find.Location = new System.Drawing.Point(12, 46);
            this.label_Find.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_Find.Name = "label_Find";
            this.label_Find.Size = new System.Drawing.Size(44, 20);
            this.label_Find.TabIndex = 0;
            this.label_Find.Text = "Find:";
            // 
            // m_textBoxRegularExpression
            // 
            this.m_textBoxRegularExpression.Location = new System.Drawing.Point(162, 97);
            this.m_textBoxRegularExpression.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.m_textBoxRegularExpression.Name = "m_textBoxRegularExpression";
            this.m_textBoxRegularExpression.Size = new System.Drawing.Size(208, 26);
            this.m_textBoxRegularExpression.TabIndex = 1;
            // 
            // label_RegularExpression
            // 
            this.label_RegularExpression.AutoSize = true;
            this.label_RegularExpression.Location = new System.Drawing.Point(12, 100);
            this.label_RegularExpression.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label_RegularExpression.Name = "label_RegularExpression";
            this.label_RegularExpression.Size = new System.Drawing.Size(151, 20);
            this.label_RegularExpression.TabIndex = 0;
            this.label_RegularExpression.Text = "Regular Expression:";
            // 
            // m_textBoxReplaceRegex
            // 
            this.m_textBoxReplaceRegex.Location = new System.Drawing.Point(450, 97);
            this.m_textBoxReplaceRegex.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.m_textBoxReplaceRegex.Name = "m_textBoxReplaceRegex";
            this.m_textBoxReplaceRegex.Size = new System.Drawing.Size(208, 26);
            this.m_textBoxReplaceRegex.TabIndex = 2;
            // 
            // label_ReplaceRegex
            // 
            this.label_ReplaceRegex.AutoSize = true;
            this.label_ReplaceRegex.Location = new System.Drawing.Point(379, 100);
            this.label_ReplaceRegex.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label_ReplaceRegex.Name = "label_ReplaceRegex";
            this.label_ReplaceRegex.Size = new System.Drawing.Size(72, 20);
            this.label_ReplaceRegex.TabIndex = 2;
            this.label_ReplaceRegex.Text = "Replace:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.m_dataGridViewRenameAnn);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 141);
            this.panel2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(794, 374);
            this.panel2.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.buttonCancel);
            this.panel3.Controls.Add(this.buttonHelp);
            this.panel3.Controls.Add(this.buttonOK);
            this.panel3.Location = new System.Drawing.Point(392, 305);
            this.panel3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(384, 55);
            this.panel3.TabIndex = 2;
            // 
            // panel4
            // 
            this.panel4.Location = new System.Drawing.Point(434, -86);
            this.panel4.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(290, 74);
            this.panel4.TabIndex = 7;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(140, 11);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(112, 35);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(261, 11);
            this.buttonHelp.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(112, 35);
            this.buttonHelp.TabIndex = 5;
            this.buttonHelp.Text = "&Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(20, 11);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(112, 35);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // m_dataGridViewRenameAnn
            // 
            this.m_dataGridViewRenameAnn.AllowUserToAddRows = false;
            this.m_dataGridViewRenameAnn.AllowUserToDeleteRows = false;
            this.m_dataGridViewRenameAnn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataGridViewRenameAnn.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewRenameAnn.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TargetAnnOldName,
            this.TargetAnnNewName});
            this.m_dataGridViewRenameAnn.Location = new System.Drawing.Point(18, 26);
            this.m_dataGridViewRenameAnn.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_dataGridViewRenameAnn.Name = "m_dataGridViewRenameAnn";
            this.m_dataGridViewRenameAnn.Size = new System.Drawing.Size(758, 259);
            this.m_dataGridViewRenameAnn.TabIndex = 0;
            // 
            // TargetAnnOldName
            // 
            this.TargetAnnOldName.HeaderText = "Old Announcement Name";
            this.TargetAnnOldName.Name = "TargetAnnOldName";
            this.TargetAnnOldName.ReadOnly = true;
            this.TargetAnnOldName.Width = 231;
            // 
            // TargetAnnNewName
            // 
            this.TargetAnnNewName.HeaderText = "New Announcement Name";
            this.TargetAnnNewName.Name = "TargetAnnNewName";
            this.TargetAnnNewName.ReadOnly = true;
            this.TargetAnnNewName.Width = 231;
            // 
            // RenameAnnouncements
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(794, 515);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MinimumSize = new System.Drawing.Size(758, 493);
            this.Name = "RenameAnnouncements";
            this.Text = "Announcement Migration Tool";
            this.panel1.ResumeLayout(false);
            this.grpBoxRenameAnn.ResumeLayout(false);
            this.grpBoxRenameAnn.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewRenameAnn)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
