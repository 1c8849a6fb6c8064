using System;
using System.Windows.Forms;
using Galdevia.ProVision.HV.Data;

namespace Galdevia.ProVision.HV.UI
{
    #region class HVCompDownloadOptions

    /// <summary>
    /// Part of the HV portion of the Solution.  Handles the user's input regarding download options, then calls the download component.
    /// </summary>
    public class HVCompDownloadOptions : Form
    {
        #region Private

        #region Methods

        /// <summary>
        /// Constructor for the HV Compatibility Download Options.  Sets up the components using the InitializeComponents method.
        /// </summary>
        public HVCompDownloadOptions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Event handler used to detect user change in type of Download.  Selects Merge or Overwrite procedure to be performed when the 
        /// download button is pressed.
        /// </summary>
        /// <param name="sender">Radiobutton indicating the Download type</param>
        /// <param name="e">Event argument.</param>
        private void options_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons are wired here, so this runs twice on each switch. Reading only
            // overwriteRB gives the same text either way. Merge is checked at start, so the
            // designer text of the label must match MERGE_DESC.
            if (overwriteRB.Checked == true)
            {
                this.optionDescLabel.Text = OVERWRITE_DESC;
            }
            else
            {
                this.optionDescLabel.Text = MERGE_DESC;
            }
        }

        /// <summary>
        /// Event handler for the download button.  Calls the download component of the HVCompatibility class.  Then after download is complete tells the user to restart.
        /// </summary>
        /// <param name="sender">The download button.</param>
        /// <param name="e">Event argument.</param>
        private void mDownloadButton_Click(object sender, EventArgs e)
        {
            // The finally block restores the cursor whether the download succeeds or throws.
            this.Cursor = Cursors.WaitCursor;
            HVCompatibilityData lHvCompData = new HVCompatibilityData();
            bool bOk = true;
            try
            {
                if (this.overwriteRB.Checked == true)
                {
                    lHvCompData.DownloadData(HVCompatibilityData.downloadOptions.OVERWRITE);
                }
                else
                {
                    lHvCompData.DownloadData(HVCompatibilityData.downloadOptions.MERGE);
                }

            }
            catch (Exception exc)
            {
                // Clearing bOk stops the completion message. The form closes on both the error
                // path and the success path.
                bOk = false;
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            if (bOk)
            {
                // Nothing here reloads the downloaded data into the running tool, hence the
                // request to relaunch.
                MessageBox.Show("Download Complete.\nPlease relaunch the tool to view latest data.");
                this.Close();
            }
        }

        #endregion

        #region Data

        /// <summary>
        /// Description for the Overwrite Download option.
        /// </summary>
        private static string OVERWRITE_DESC = "Overwrite : All compatibility data items will get replaced by latest data.";

        /// <summary>
        /// Description for the Merge Download option.
        /// </summary>
        private static string MERGE_DESC = "Merge : Changes made to compatibility data will retain."
         + "\nAnd only non-updated items will get replaced by latest data.";

        #endregion

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxComp;
        private System.Windows.Forms.RadioButton overwriteRB;
        private System.Windows.Forms.RadioButton mergeRB;
        private System.Windows.Forms.Label optionDescLabel;
        private System.Windows.Forms.Button mDownloadButton;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxComp = new System.Windows.Forms.GroupBox();
            this.mDownloadButton = new System.Windows.Forms.Button();
            this.optionDescLabel = new System.Windows.Forms.Label();
            this.overwriteRB = new System.Windows.Forms.RadioButton();
            this.mergeRB = new System.Windows.Forms.RadioButton();
            this.groupBoxComp.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxComp
            // 
            this.groupBoxComp.Controls.Add(this.mDownloadButton);
            this.groupBoxComp.Controls.Add(this.optionDescLabel);
            this.groupBoxComp.Controls.Add(this.overwriteRB);
            this.groupBoxComp.Controls.Add(this.mergeRB);
            this.groupBoxComp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxComp.Location = new System.Drawing.Point(0, 0);
            this.groupBoxComp.Name = "groupBoxComp";
            this.groupBoxComp.Size = new System.Drawing.Size(309, 157);
            this.groupBoxComp.TabIndex = 0;
            this.groupBoxComp.TabStop = false;
            this.groupBoxComp.Text = "Download Options";
            // 
            // mDownloadButton
            // 
            this.mDownloadButton.Location = new System.Drawing.Point(117, 118);
            this.mDownloadButton.Name = "mDownloadButton";
            this.mDownloadButton.Size = new System.Drawing.Size(75, 23);
            this.mDownloadButton.TabIndex = 3;
            this.mDownloadButton.Text = "Download";
            this.mDownloadButton.UseVisualStyleBackColor = true;
            this.mDownloadButton.Click += new System.EventHandler(this.mDownloadButton_Click);
            // 
            // optionDescLabel
            // 
            this.optionDescLabel.Location = new System.Drawing.Point(10, 74);
            this.optionDescLabel.Margin = new System.Windows.Forms.Padding(3);
            this.optionDescLabel.Name = "optionDescLabel";
            this.optionDescLabel.Size = new System.Drawing.Size(288, 26);
            this.optionDescLabel.TabIndex = 2;
            this.optionDescLabel.Text = "Merge : Changes made to compatibility data will retain.\nAnd only non-updated items will get replaced by latest data.";
            this.optionDescLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // overwriteRB
            // 
            this.overwriteRB.AutoSize = true;
            this.overwriteRB.Location = new System.Drawing.Point(106, 39);
            this.overwriteRB.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.overwriteRB.Name = "overwriteRB";
            this.overwriteRB.Size = new System.Drawing.Size(96, 17);
            this.overwriteRB.TabIndex = 1;
            this.overwriteRB.Text = "Overwrite Data";
            this.overwriteRB.UseVisualStyleBackColor = true;
            this.overwriteRB.CheckedChanged += new System.EventHandler(this.options_CheckedChanged);
            // 
            // mergeRB
            // 
            this.mergeRB.Checked = true;
            this.mergeRB.Location = new System.Drawing.Point(106, 22);
            this.mergeRB.Name = "mergeRB";
            this.mergeRB.Size = new System.Drawing.Size(96, 17);
            this.mergeRB.TabIndex = 0;
            this.mergeRB.TabStop = true;
            this.mergeRB.Text = "Merge Data";
            this.mergeRB.UseVisualStyleBackColor = true;
            this.mergeRB.CheckedChanged += new System.EventHandler(this.options_CheckedChanged);
            // 
            // HVCompDownloadOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(309, 157);
            this.Controls.Add(this.groupBoxComp);
            this.MaximizeBox = false;
            this.Name = "HVCompDownloadOptions";
            this.Text = "Download Options";
            this.groupBoxComp.ResumeLayout(false);
            this.groupBoxComp.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }

    #endregion
}
