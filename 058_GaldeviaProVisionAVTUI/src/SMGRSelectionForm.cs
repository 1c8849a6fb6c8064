/*
 * Lists every System Manager the dataset gives, all checked at first. On OK, the dataset's
 * SelectedSMGRs is replaced with a new list of the checked names, while Cancel leaves it as it
 * was.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.AVT.Data;

namespace Galdevia.ProVision.AVT.UI
{
    /// <summary>
    /// Lets the user check the System Managers whose connections are drawn; OK keeps the checked
    /// ones in the dataset's SelectedSMGRs.
    /// </summary>
    public class SMGRSelectionForm : Form
    {
        private readonly AVTDataSet mDataset;
        private Label mLabelTitle;
        private CheckedListBox mListSMGR;
        private Button mOKButton;
        private Button mCancelButton;

        public SMGRSelectionForm(AVTDataSet dataset)
        {
            InitializeComponent();
            mDataset = dataset;
            foreach (string smgr in mDataset.GetSMGRs())
            {
                mListSMGR.Items.Add(smgr, true);
            }
        }

        /// <summary>
        /// Runs as the dialog closes with OK through the button's DialogResult. If nothing is
        /// checked, SelectedSMGRs becomes an empty list, not null.
        /// </summary>
        private void mOKButton_Click(object sender, EventArgs e)
        {
            List<string> selected = new List<string>();
            foreach (string smgr in mListSMGR.CheckedItems)
            {
                selected.Add(smgr);
            }
            mDataset.SelectedSMGRs = selected;
        }

        private void InitializeComponent()
        {
            this.mLabelTitle = new Label();
            this.mListSMGR = new CheckedListBox();
            this.mOKButton = new Button();
            this.mCancelButton = new Button();
            this.SuspendLayout();
            // 
            // mLabelTitle
            // 
            this.mLabelTitle.Location = new Point(12, 9);
            this.mLabelTitle.Name = "mLabelTitle";
            this.mLabelTitle.Size = new Size(300, 30);
            this.mLabelTitle.Text = "Select the System Managers whose connections are drawn:";
            // 
            // mListSMGR
            // 
            this.mListSMGR.CheckOnClick = true;
            this.mListSMGR.Location = new Point(12, 42);
            this.mListSMGR.Name = "mListSMGR";
            this.mListSMGR.Size = new Size(300, 154);
            this.mListSMGR.TabIndex = 0;
            // 
            // mOKButton
            // 
            this.mOKButton.DialogResult = DialogResult.OK;
            this.mOKButton.Location = new Point(156, 206);
            this.mOKButton.Name = "mOKButton";
            this.mOKButton.Size = new Size(75, 23);
            this.mOKButton.TabIndex = 1;
            this.mOKButton.Text = "&OK";
            this.mOKButton.Click += new EventHandler(this.mOKButton_Click);
            // 
            // mCancelButton
            // 
            this.mCancelButton.DialogResult = DialogResult.Cancel;
            this.mCancelButton.Location = new Point(237, 206);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new Size(75, 23);
            this.mCancelButton.TabIndex = 2;
            this.mCancelButton.Text = "&Cancel";
            // 
            // SMGRSelectionForm
            // 
            this.AcceptButton = this.mOKButton;
            this.CancelButton = this.mCancelButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(324, 241);
            this.Controls.AddRange(new Control[] { this.mLabelTitle, this.mListSMGR, this.mOKButton, this.mCancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SMGRSelectionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "System Manager Selection";
            this.ResumeLayout(false);
        }
    }
}
