using Galdevia.ProVision.ReportHub.Model;
namespace Galdevia.ProVision.ReportHub
{
  partial class AcomtDetailsForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AcomtDetailsForm));
      this.m_textBoxName = new System.Windows.Forms.TextBox();
      this.m_labelName = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.m_buttonHelp = new System.Windows.Forms.Button();
      this.m_buttonCancel = new System.Windows.Forms.Button();
      this.m_buttonOk = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.m_cbName = new System.Windows.Forms.ComboBox();
      this.m_textBoxDomain = new System.Windows.Forms.TextBox();
      this.labelDomain = new System.Windows.Forms.Label();
      this.m_labelEmailHandle = new System.Windows.Forms.Label();
      this.m_cbHandle = new System.Windows.Forms.ComboBox();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_textBoxName
      // 
      this.m_textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_textBoxName.Location = new System.Drawing.Point(111, 25);
      this.m_textBoxName.Margin = new System.Windows.Forms.Padding(4);
      this.m_textBoxName.Name = "m_textBoxName";
      this.m_textBoxName.Size = new System.Drawing.Size(424, 22);
      this.m_textBoxName.TabIndex = 8;
      // 
      // m_labelName
      // 
      this.m_labelName.AutoSize = true;
      this.m_labelName.Location = new System.Drawing.Point(4, 28);
      this.m_labelName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.m_labelName.Name = "m_labelName";
      this.m_labelName.Size = new System.Drawing.Size(49, 17);
      this.m_labelName.TabIndex = 7;
      this.m_labelName.Text = "&Name:";
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.Controls.Add(this.m_buttonHelp);
      this.panel1.Controls.Add(this.m_buttonCancel);
      this.panel1.Controls.Add(this.m_buttonOk);
      this.panel1.Location = new System.Drawing.Point(7, 162);
      this.panel1.Margin = new System.Windows.Forms.Padding(4);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(528, 52);
      this.panel1.TabIndex = 6;
      // 
      // m_buttonHelp
      // 
      this.m_buttonHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.m_buttonHelp.Location = new System.Drawing.Point(322, 12);
      this.m_buttonHelp.Margin = new System.Windows.Forms.Padding(4);
      this.m_buttonHelp.Name = "m_buttonHelp";
      this.m_buttonHelp.Size = new System.Drawing.Size(100, 28);
      this.m_buttonHelp.TabIndex = 2;
      this.m_buttonHelp.Text = "Help";
      this.m_buttonHelp.UseVisualStyleBackColor = true;
      this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
      // 
      // m_buttonCancel
      // 
      this.m_buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_buttonCancel.Location = new System.Drawing.Point(214, 12);
      this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(4);
      this.m_buttonCancel.Name = "m_buttonCancel";
      this.m_buttonCancel.Size = new System.Drawing.Size(100, 28);
      this.m_buttonCancel.TabIndex = 1;
      this.m_buttonCancel.Text = "Cancel";
      this.m_buttonCancel.UseVisualStyleBackColor = true;
      // 
      // m_buttonOk
      // 
      this.m_buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.m_buttonOk.Location = new System.Drawing.Point(106, 12);
      this.m_buttonOk.Margin = new System.Windows.Forms.Padding(4);
      this.m_buttonOk.Name = "m_buttonOk";
      this.m_buttonOk.Size = new System.Drawing.Size(100, 28);
      this.m_buttonOk.TabIndex = 0;
      this.m_buttonOk.Text = "OK";
      this.m_buttonOk.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(4, 88);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(97, 17);
      this.label1.TabIndex = 2;
      this.label1.Text = "&Station Name:";
      // 
      // m_cbName
      // 
      this.m_cbName.AllowDrop = true;
      this.m_cbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_cbName.AutoCompleteCustomSource.AddRange(new string[] {
            "First Last",
            "Last First",
            "Last, First",
            "First, Last",
            "First.Last",
            "Last.First"});
      this.m_cbName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_cbName.FormattingEnabled = true;
      this.m_cbName.Items.AddRange(new object[] {
            "First Last",
            "Last First",
            "Last, First"});
      this.m_cbName.Location = new System.Drawing.Point(111, 85);
      this.m_cbName.Name = "m_cbName";
      this.m_cbName.Size = new System.Drawing.Size(424, 24);
      this.m_cbName.TabIndex = 3;
      // 
      // m_textBoxDomain
      // 
      this.m_textBoxDomain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_textBoxDomain.Location = new System.Drawing.Point(111, 55);
      this.m_textBoxDomain.Margin = new System.Windows.Forms.Padding(4);
      this.m_textBoxDomain.Name = "m_textBoxDomain";
      this.m_textBoxDomain.Size = new System.Drawing.Size(424, 22);
      this.m_textBoxDomain.TabIndex = 1;
      this.m_textBoxDomain.TextChanged += new System.EventHandler(this.m_textBoxDomain_TextChanged);
      // 
      // labelDomain
      // 
      this.labelDomain.AutoSize = true;
      this.labelDomain.Location = new System.Drawing.Point(4, 58);
      this.labelDomain.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.labelDomain.Name = "labelDomain";
      this.labelDomain.Size = new System.Drawing.Size(60, 17);
      this.labelDomain.TabIndex = 0;
      this.labelDomain.Text = "&Domain:";
      // 
      // m_labelEmailHandle
      // 
      this.m_labelEmailHandle.AutoSize = true;
      this.m_labelEmailHandle.Location = new System.Drawing.Point(4, 118);
      this.m_labelEmailHandle.Name = "m_labelEmailHandle";
      this.m_labelEmailHandle.Size = new System.Drawing.Size(95, 17);
      this.m_labelEmailHandle.TabIndex = 4;
      this.m_labelEmailHandle.Text = "&Email Handle:";
      // 
      // m_cbHandle
      // 
      this.m_cbHandle.AllowDrop = true;
      this.m_cbHandle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_cbHandle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_cbHandle.FormattingEnabled = true;
      this.m_cbHandle.Items.AddRange(new object[] {
            "Extension",
            "Last",
            "First",
            "LastFirst",
            "FirstLast",
            "LFirst",
            "FLast",
            "Last_First",
            "First_Last",
            "Last.First",
            "First.Last",
            "L.First",
            "F.Last",
            "L_First",
            "F_Last"});
      this.m_cbHandle.Location = new System.Drawing.Point(111, 115);
      this.m_cbHandle.Name = "m_cbHandle";
      this.m_cbHandle.Size = new System.Drawing.Size(424, 24);
      this.m_cbHandle.TabIndex = 5;
      // 
      // AcomtDetailsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(548, 227);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.m_cbName);
      this.Controls.Add(this.m_textBoxDomain);
      this.Controls.Add(this.labelDomain);
      this.Controls.Add(this.m_labelEmailHandle);
      this.Controls.Add(this.m_cbHandle);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.m_textBoxName);
      this.Controls.Add(this.m_labelName);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MinimumSize = new System.Drawing.Size(566, 274);
      this.Name = "AcomtDetailsForm";
      this.Text = "Report Details";
      this.Load += new System.EventHandler(this.AcomtDetailsForm_Load);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TextBox m_textBoxName;
    private System.Windows.Forms.Label m_labelName;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button m_buttonHelp;
    private System.Windows.Forms.Button m_buttonCancel;
    private System.Windows.Forms.Button m_buttonOk;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox m_cbName;
    private System.Windows.Forms.TextBox m_textBoxDomain;
    private System.Windows.Forms.Label labelDomain;
    private System.Windows.Forms.Label m_labelEmailHandle;
    private System.Windows.Forms.ComboBox m_cbHandle;
  }
}
