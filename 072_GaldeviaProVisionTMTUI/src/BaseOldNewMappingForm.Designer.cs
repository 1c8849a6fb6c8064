namespace Galdevia.ProVision.TMT.UI
{
	partial class BaseOldNewMappingForm
	{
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
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseOldNewMappingForm));
			this.m_panelRight = new System.Windows.Forms.Panel();
			this.m_panelLeft = new System.Windows.Forms.Panel();
			this.m_panelTop = new System.Windows.Forms.Panel();
			this.m_panelBottom = new System.Windows.Forms.Panel();
			this.m_panelButtons = new System.Windows.Forms.Panel();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_lineBottom = new System.Windows.Forms.GroupBox();
			this.m_panelGridBottom = new System.Windows.Forms.Panel();
			this.m_buttonCopy = new System.Windows.Forms.Button();
			this.m_buttonPaste = new System.Windows.Forms.Button();
			this.m_buttonReset = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_labelDescription = new System.Windows.Forms.Label();
			this.m_panelTopRight = new System.Windows.Forms.Panel();
			this.m_panelTopMiddle = new System.Windows.Forms.Panel();
			this.m_pictureBoxBoard = new System.Windows.Forms.PictureBox();
			this.m_panelTopLeft = new System.Windows.Forms.Panel();
			this.m_lineTop = new System.Windows.Forms.GroupBox();
			this.m_panelGridTop = new System.Windows.Forms.Panel();
			this.m_dataGridView = new System.Windows.Forms.DataGridView();
			this.m_oldValColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_newValColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_panelBottom.SuspendLayout();
			this.m_panelButtons.SuspendLayout();
			this.m_panelGridBottom.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxBoard)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// m_panelRight
			// 
			this.m_panelRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_panelRight.Location = new System.Drawing.Point(335, 0);
			this.m_panelRight.Name = "m_panelRight";
			this.m_panelRight.Size = new System.Drawing.Size(8, 345);
			this.m_panelRight.TabIndex = 8;
			// 
			// m_panelLeft
			// 
			this.m_panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelLeft.Location = new System.Drawing.Point(0, 0);
			this.m_panelLeft.Name = "m_panelLeft";
			this.m_panelLeft.Size = new System.Drawing.Size(8, 345);
			this.m_panelLeft.TabIndex = 9;
			// 
			// m_panelTop
			// 
			this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelTop.Location = new System.Drawing.Point(8, 0);
			this.m_panelTop.Name = "m_panelTop";
			this.m_panelTop.Size = new System.Drawing.Size(327, 11);
			this.m_panelTop.TabIndex = 10;
			// 
			// m_panelBottom
			// 
			this.m_panelBottom.Controls.Add(this.m_panelButtons);
			this.m_panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panelBottom.Location = new System.Drawing.Point(8, 305);
			this.m_panelBottom.Name = "m_panelBottom";
			this.m_panelBottom.Size = new System.Drawing.Size(327, 40);
			this.m_panelBottom.TabIndex = 11;
			// 
			// m_panelButtons
			// 
			this.m_panelButtons.Controls.Add(this.m_buttonOK);
			this.m_panelButtons.Controls.Add(this.m_buttonCancel);
			this.m_panelButtons.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_panelButtons.Location = new System.Drawing.Point(172, 0);
			this.m_panelButtons.Name = "m_panelButtons";
			this.m_panelButtons.Size = new System.Drawing.Size(155, 40);
			this.m_panelButtons.TabIndex = 1;
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonOK.Location = new System.Drawing.Point(-1, 8);
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size(75, 23);
			this.m_buttonOK.TabIndex = 2;
			this.m_buttonOK.Text = "OK";
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.Location = new System.Drawing.Point(80, 8);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.m_buttonCancel.TabIndex = 3;
			this.m_buttonCancel.Text = "Cancel";
			// 
			// m_lineBottom
			// 
			this.m_lineBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_lineBottom.Location = new System.Drawing.Point(8, 300);
			this.m_lineBottom.Name = "m_lineBottom";
			this.m_lineBottom.Size = new System.Drawing.Size(327, 5);
			this.m_lineBottom.TabIndex = 12;
			this.m_lineBottom.TabStop = false;
			// 
			// m_panelGridBottom
			// 
			this.m_panelGridBottom.Controls.Add(this.m_buttonCopy);
			this.m_panelGridBottom.Controls.Add(this.m_buttonPaste);
			this.m_panelGridBottom.Controls.Add(this.m_buttonReset);
			this.m_panelGridBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panelGridBottom.Location = new System.Drawing.Point(8, 260);
			this.m_panelGridBottom.Name = "m_panelGridBottom";
			this.m_panelGridBottom.Size = new System.Drawing.Size(327, 40);
			this.m_panelGridBottom.TabIndex = 13;
			// 
			// m_buttonCopy
			// 
			this.m_buttonCopy.Location = new System.Drawing.Point(91, 11);
			this.m_buttonCopy.Name = "m_buttonCopy";
			this.m_buttonCopy.Size = new System.Drawing.Size(75, 23);
			this.m_buttonCopy.TabIndex = 2;
			this.m_buttonCopy.Text = "Copy";
			this.m_buttonCopy.UseVisualStyleBackColor = true;
			this.m_buttonCopy.Click += new System.EventHandler(this.m_buttonCopy_Click);
			// 
			// m_buttonPaste
			// 
			this.m_buttonPaste.Location = new System.Drawing.Point(172, 11);
			this.m_buttonPaste.Name = "m_buttonPaste";
			this.m_buttonPaste.Size = new System.Drawing.Size(75, 23);
			this.m_buttonPaste.TabIndex = 1;
			this.m_buttonPaste.Text = "Paste";
			this.m_buttonPaste.UseVisualStyleBackColor = true;
			this.m_buttonPaste.Click += new System.EventHandler(this.m_buttonPaste_Click);
			// 
			// m_buttonReset
			// 
			this.m_buttonReset.Location = new System.Drawing.Point(252, 11);
			this.m_buttonReset.Name = "m_buttonReset";
			this.m_buttonReset.Size = new System.Drawing.Size(75, 23);
			this.m_buttonReset.TabIndex = 0;
			this.m_buttonReset.Text = "Reset";
			this.m_buttonReset.UseVisualStyleBackColor = true;
			this.m_buttonReset.Click += new System.EventHandler(this.m_buttonReset_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.m_labelDescription);
			this.panel1.Controls.Add(this.m_panelTopRight);
			this.panel1.Controls.Add(this.m_panelTopMiddle);
			this.panel1.Controls.Add(this.m_pictureBoxBoard);
			this.panel1.Controls.Add(this.m_panelTopLeft);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(8, 11);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(327, 37);
			this.panel1.TabIndex = 14;
			// 
			// m_labelDescription
			// 
			this.m_labelDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_labelDescription.Location = new System.Drawing.Point(64, 0);
			this.m_labelDescription.Name = "m_labelDescription";
			this.m_labelDescription.Size = new System.Drawing.Size(247, 37);
			this.m_labelDescription.TabIndex = 8;
			this.m_labelDescription.Text = "Specify the new values required for the given old values.";
			// 
			// m_panelTopRight
			// 
			this.m_panelTopRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_panelTopRight.Location = new System.Drawing.Point(311, 0);
			this.m_panelTopRight.Name = "m_panelTopRight";
			this.m_panelTopRight.Size = new System.Drawing.Size(16, 37);
			this.m_panelTopRight.TabIndex = 11;
			// 
			// m_panelTopMiddle
			// 
			this.m_panelTopMiddle.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelTopMiddle.Location = new System.Drawing.Point(48, 0);
			this.m_panelTopMiddle.Name = "m_panelTopMiddle";
			this.m_panelTopMiddle.Size = new System.Drawing.Size(16, 37);
			this.m_panelTopMiddle.TabIndex = 10;
			// 
			// m_pictureBoxBoard
			// 
			this.m_pictureBoxBoard.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_pictureBoxBoard.Image = ((System.Drawing.Image)(resources.GetObject("m_pictureBoxBoard.Image")));
			this.m_pictureBoxBoard.Location = new System.Drawing.Point(16, 0);
			this.m_pictureBoxBoard.Name = "m_pictureBoxBoard";
			this.m_pictureBoxBoard.Size = new System.Drawing.Size(32, 37);
			this.m_pictureBoxBoard.TabIndex = 7;
			this.m_pictureBoxBoard.TabStop = false;
			// 
			// m_panelTopLeft
			// 
			this.m_panelTopLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_panelTopLeft.Location = new System.Drawing.Point(0, 0);
			this.m_panelTopLeft.Name = "m_panelTopLeft";
			this.m_panelTopLeft.Size = new System.Drawing.Size(16, 37);
			this.m_panelTopLeft.TabIndex = 9;
			// 
			// m_lineTop
			// 
			this.m_lineTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_lineTop.Location = new System.Drawing.Point(8, 48);
			this.m_lineTop.Name = "m_lineTop";
			this.m_lineTop.Size = new System.Drawing.Size(327, 5);
			this.m_lineTop.TabIndex = 15;
			this.m_lineTop.TabStop = false;
			// 
			// m_panelGridTop
			// 
			this.m_panelGridTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_panelGridTop.Location = new System.Drawing.Point(8, 53);
			this.m_panelGridTop.Name = "m_panelGridTop";
			this.m_panelGridTop.Size = new System.Drawing.Size(327, 11);
			this.m_panelGridTop.TabIndex = 16;
			// 
			// m_dataGridView
			// 
			this.m_dataGridView.AllowUserToAddRows = false;
			this.m_dataGridView.AllowUserToDeleteRows = false;
			this.m_dataGridView.AllowUserToResizeColumns = false;
			this.m_dataGridView.AllowUserToResizeRows = false;
			this.m_dataGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
			this.m_dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_oldValColumn,
            this.m_newValColumn});
			this.m_dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_dataGridView.Location = new System.Drawing.Point(8, 64);
			this.m_dataGridView.Name = "m_dataGridView";
			this.m_dataGridView.Size = new System.Drawing.Size(327, 196);
			this.m_dataGridView.TabIndex = 17;
			this.m_dataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.m_dataGridView_DataError);
			// 
			// m_oldValColumn
			// 
			this.m_oldValColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.m_oldValColumn.HeaderText = "Old Value";
			this.m_oldValColumn.Name = "m_oldValColumn";
			this.m_oldValColumn.ReadOnly = true;
			this.m_oldValColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// m_newValColumn
			// 
			this.m_newValColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.m_newValColumn.HeaderText = "New Value";
			this.m_newValColumn.Name = "m_newValColumn";
			this.m_newValColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			// 
			// BaseOldNewMappingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(343, 345);
			this.Controls.Add(this.m_dataGridView);
			this.Controls.Add(this.m_panelGridTop);
			this.Controls.Add(this.m_lineTop);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.m_panelGridBottom);
			this.Controls.Add(this.m_lineBottom);
			this.Controls.Add(this.m_panelBottom);
			this.Controls.Add(this.m_panelTop);
			this.Controls.Add(this.m_panelLeft);
			this.Controls.Add(this.m_panelRight);
			this.Name = "BaseOldNewMappingForm";
			this.Text = "{0} Old/New Mapping";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MappingFormClosingEvent);
			this.Load += new System.EventHandler(this.MappingFormLoadEvent);
			this.m_panelBottom.ResumeLayout(false);
			this.m_panelButtons.ResumeLayout(false);
			this.m_panelGridBottom.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxBoard)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridView)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel m_panelRight;
        private System.Windows.Forms.Panel m_panelLeft;
        private System.Windows.Forms.Panel m_panelTop;
		private System.Windows.Forms.Panel m_panelBottom;
		private System.Windows.Forms.Panel m_panelButtons;
		private System.Windows.Forms.Button m_buttonOK;
		private System.Windows.Forms.Button m_buttonCancel;
		private System.Windows.Forms.GroupBox m_lineBottom;
		private System.Windows.Forms.Panel m_panelGridBottom;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label m_labelDescription;
		private System.Windows.Forms.Panel m_panelTopRight;
		private System.Windows.Forms.Panel m_panelTopMiddle;
		private System.Windows.Forms.PictureBox m_pictureBoxBoard;
		private System.Windows.Forms.Panel m_panelTopLeft;
		private System.Windows.Forms.GroupBox m_lineTop;
		private System.Windows.Forms.Panel m_panelGridTop;
        private System.Windows.Forms.Button m_buttonCopy;
        private System.Windows.Forms.Button m_buttonPaste;
        private System.Windows.Forms.Button m_buttonReset;
        protected System.Windows.Forms.DataGridView m_dataGridView;
		private System.Windows.Forms.DataGridViewTextBoxColumn m_oldValColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn m_newValColumn;
	}
}
