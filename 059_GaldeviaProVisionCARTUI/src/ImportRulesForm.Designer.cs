namespace Galdevia.ProVision.CART.UI
{
    partial class ImportRulesForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.m_labelDescription = new System.Windows.Forms.Label();
            this.m_textSelectedFile = new System.Windows.Forms.TextBox();
            this.m_buttonBrowse = new System.Windows.Forms.Button();
            this.m_buttonValidate = new System.Windows.Forms.Button();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_labelDescription
            // 
            this.m_labelDescription.AutoSize = true;
            this.m_labelDescription.Location = new System.Drawing.Point(12, 24);
            this.m_labelDescription.Name = "m_labelDescription";
            this.m_labelDescription.Size = new System.Drawing.Size(219, 13);
            this.m_labelDescription.TabIndex = 0;
            this.m_labelDescription.Text = "Choose the XML file with Audit Rules defined";
            // 
            // m_textSelectedFile
            // 
            this.m_textSelectedFile.Location = new System.Drawing.Point(15, 53);
            this.m_textSelectedFile.Name = "m_selectedFile";
            this.m_textSelectedFile.Size = new System.Drawing.Size(275, 20);
            this.m_textSelectedFile.TabIndex = 1;
            // 
            // m_buttonBrowse
            // 
            this.m_buttonBrowse.Location = new System.Drawing.Point(296, 51);
            this.m_buttonBrowse.Name = "m_buttonBrowse";
            this.m_buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.m_buttonBrowse.TabIndex = 2;
            this.m_buttonBrowse.Text = "Choose File";
            this.m_buttonBrowse.UseVisualStyleBackColor = true;
            this.m_buttonBrowse.Click += new System.EventHandler(this.m_buttonBrowse_Click);
            // 
            // m_buttonValidate
            // 
            this.m_buttonValidate.Location = new System.Drawing.Point(61, 91);
            this.m_buttonValidate.Name = "m_buttonValidate";
            this.m_buttonValidate.Size = new System.Drawing.Size(148, 23);
            this.m_buttonValidate.TabIndex = 3;
            this.m_buttonValidate.Text = "Validate and Import Rules";
            this.m_buttonValidate.UseVisualStyleBackColor = true;
            this.m_buttonValidate.Click += new System.EventHandler(this.m_buttonValidate_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Location = new System.Drawing.Point(215, 91);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_buttonCancel.TabIndex = 4;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // ImportRulesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(383, 138);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_buttonValidate);
            this.Controls.Add(this.m_buttonBrowse);
            this.Controls.Add(this.m_textSelectedFile);
            this.Controls.Add(this.m_labelDescription);
            this.Name = "ImportRulesForm";
            this.Text = "Import New Rules Form";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label m_labelDescription;
        private System.Windows.Forms.TextBox m_textSelectedFile;
        private System.Windows.Forms.Button m_buttonBrowse;
        private System.Windows.Forms.Button m_buttonValidate;
        private System.Windows.Forms.Button m_buttonCancel;
    }
}
