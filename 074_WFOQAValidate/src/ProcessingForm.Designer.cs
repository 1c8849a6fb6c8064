namespace WFO_QA_Validate
{
    partial class ProcessingForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.statusUpdateText = new System.Windows.Forms.Label();
            this.pb_Status = new System.Windows.Forms.ProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.dg_ReportGrid = new System.Windows.Forms.DataGridView();
            this.bn_GetReport = new System.Windows.Forms.Button();
            this.bn_Close = new System.Windows.Forms.Button();
            this.animationControl = new Galdevia.ProVision.Common.CommonUI.AnimationControl();
            ((System.ComponentModel.ISupportInitialize)(this.dg_ReportGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // statusUpdateText
            // 
            this.statusUpdateText.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.statusUpdateText.AutoSize = true;
            this.statusUpdateText.Location = new System.Drawing.Point(163, 124);
            this.statusUpdateText.Name = "statusUpdateText";
            this.statusUpdateText.Size = new System.Drawing.Size(116, 13);
            this.statusUpdateText.TabIndex = 1;
            this.statusUpdateText.Text = "Verifying the input file...";
            // 
            // pb_Status
            // 
            this.pb_Status.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pb_Status.Location = new System.Drawing.Point(12, 150);
            this.pb_Status.Name = "pb_Status";
            this.pb_Status.Size = new System.Drawing.Size(427, 23);
            this.pb_Status.TabIndex = 2;
            // 
            // dg_ReportGrid
            // 
            this.dg_ReportGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dg_ReportGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dg_ReportGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dg_ReportGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dg_ReportGrid.Location = new System.Drawing.Point(12, 218);
            this.dg_ReportGrid.Name = "dg_ReportGrid";
            this.dg_ReportGrid.Size = new System.Drawing.Size(427, 232);
            this.dg_ReportGrid.TabIndex = 3;
            // 
            // bn_GetReport
            // 
            this.bn_GetReport.Location = new System.Drawing.Point(12, 182);
            this.bn_GetReport.Name = "bn_GetReport";
            this.bn_GetReport.Size = new System.Drawing.Size(75, 23);
            this.bn_GetReport.TabIndex = 4;
            this.bn_GetReport.Text = "Get Report";
            this.bn_GetReport.UseVisualStyleBackColor = true;
            this.bn_GetReport.Click += new System.EventHandler(this.OnGetReportClicked);
            // 
            // bn_Close
            // 
            this.bn_Close.Location = new System.Drawing.Point(102, 182);
            this.bn_Close.Name = "bn_Close";
            this.bn_Close.Size = new System.Drawing.Size(75, 23);
            this.bn_Close.TabIndex = 5;
            this.bn_Close.Text = "Close";
            this.bn_Close.UseVisualStyleBackColor = true;
            this.bn_Close.Click += new System.EventHandler(this.OnClose);
            // 
            // animationControl
            // 
            this.animationControl.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.animationControl.Bitmap = global::WFO_QA_Validate.Properties.Resources.Cogs;
            this.animationControl.FramesCount = 6;
            this.animationControl.Location = new System.Drawing.Point(166, 24);
            this.animationControl.Name = "animationControl";
            this.animationControl.Size = new System.Drawing.Size(113, 72);
            this.animationControl.TabIndex = 0;
            // 
            // ProcessingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(451, 462);
            this.Controls.Add(this.bn_Close);
            this.Controls.Add(this.bn_GetReport);
            this.Controls.Add(this.dg_ReportGrid);
            this.Controls.Add(this.pb_Status);
            this.Controls.Add(this.statusUpdateText);
            this.Controls.Add(this.animationControl);
            this.Name = "ProcessingForm";
            this.Text = "Processing Form";
            ((System.ComponentModel.ISupportInitialize)(this.dg_ReportGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Galdevia.ProVision.Common.CommonUI.AnimationControl animationControl;
        private System.Windows.Forms.Label statusUpdateText;
        private System.Windows.Forms.ProgressBar pb_Status;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.DataGridView dg_ReportGrid;
        private System.Windows.Forms.Button bn_GetReport;
        private System.Windows.Forms.Button bn_Close;
    }
}
