namespace Galdevia.ProVision.ReportHub
{
    partial class GridSelectForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridSelectForm));
            this.m_listViewAvailableGrid = new System.Windows.Forms.ListView();
            this.m_columnHeaderGrids = new System.Windows.Forms.ColumnHeader();
            this.m_imageListGrid = new System.Windows.Forms.ImageList(this.components);
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.m_panelButton = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonOk = new System.Windows.Forms.Button();
            this.m_labelGrid = new System.Windows.Forms.Label();
            this.m_listViewSelectedGrid = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.m_buttonAllToSelected = new System.Windows.Forms.Button();
            this.m_imageListButtons = new System.Windows.Forms.ImageList(this.components);
            this.m_buttonOneToSelected = new System.Windows.Forms.Button();
            this.m_buttonUp = new System.Windows.Forms.Button();
            this.m_buttonDown = new System.Windows.Forms.Button();
            this.m_buttonAllToAvailable = new System.Windows.Forms.Button();
            this.m_buttonOneToAvailable = new System.Windows.Forms.Button();
            this.m_panelGrids = new System.Windows.Forms.SplitContainer();
            this.m_labelAvailable = new System.Windows.Forms.Label();
            this.m_labelSelected = new System.Windows.Forms.Label();
            this.m_panelButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelGrids)).BeginInit();
            this.m_panelGrids.Panel1.SuspendLayout();
            this.m_panelGrids.Panel2.SuspendLayout();
            this.m_panelGrids.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_listViewAvailableGrid
            // 
            this.m_listViewAvailableGrid.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.m_listViewAvailableGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_listViewAvailableGrid.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_columnHeaderGrids});
            this.m_listViewAvailableGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_listViewAvailableGrid.GridLines = true;
            this.m_listViewAvailableGrid.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_listViewAvailableGrid.HideSelection = false;
            this.m_listViewAvailableGrid.Location = new System.Drawing.Point(17, 22);
            this.m_listViewAvailableGrid.Name = "m_listViewAvailableGrid";
            this.m_listViewAvailableGrid.Size = new System.Drawing.Size(253, 338);
            this.m_listViewAvailableGrid.SmallImageList = this.m_imageListGrid;
            this.m_listViewAvailableGrid.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listViewAvailableGrid.TabIndex = 1;
            this.m_listViewAvailableGrid.UseCompatibleStateImageBehavior = false;
            this.m_listViewAvailableGrid.View = System.Windows.Forms.View.Details;
            this.m_listViewAvailableGrid.SelectedIndexChanged += new System.EventHandler(this.m_listViewGrid_SelectedIndexChanged);
            // 
            // m_columnHeaderGrids
            // 
            this.m_columnHeaderGrids.Text = "Grids";
            this.m_columnHeaderGrids.Width = 482;
            // 
            // m_imageListGrid
            // 
            this.m_imageListGrid.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageListGrid.ImageStream")));
            this.m_imageListGrid.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageListGrid.Images.SetKeyName(0, "Grid.ico");
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_buttonHelp.Location = new System.Drawing.Point(302, 16);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.m_buttonHelp.TabIndex = 2;
            this.m_buttonHelp.Text = "Help";
            this.m_buttonHelp.UseVisualStyleBackColor = true;
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // m_panelButton
            // 
            this.m_panelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panelButton.Controls.Add(this.m_buttonHelp);
            this.m_panelButton.Controls.Add(this.m_buttonCancel);
            this.m_panelButton.Controls.Add(this.m_buttonOk);
            this.m_panelButton.Location = new System.Drawing.Point(55, 394);
            this.m_panelButton.Name = "m_panelButton";
            this.m_panelButton.Size = new System.Drawing.Size(516, 42);
            this.m_panelButton.TabIndex = 2;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(221, 16);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOk.Location = new System.Drawing.Point(140, 16);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Size = new System.Drawing.Size(75, 23);
            this.m_buttonOk.TabIndex = 0;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.UseVisualStyleBackColor = true;
            this.m_buttonOk.Click += new System.EventHandler(this.m_buttonOk_Click);
            // 
            // m_labelGrid
            // 
            this.m_labelGrid.Location = new System.Drawing.Point(16, 9);
            this.m_labelGrid.Name = "m_labelGrid";
            this.m_labelGrid.Size = new System.Drawing.Size(617, 21);
            this.m_labelGrid.TabIndex = 0;
            this.m_labelGrid.Text = "Select multiple ProVision tables and put them into an Excel file. Please note th" +
                "at not all tables are available for this report.";
            // 
            // m_listViewSelectedGrid
            // 
            this.m_listViewSelectedGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_listViewSelectedGrid.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.m_listViewSelectedGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_listViewSelectedGrid.GridLines = true;
            this.m_listViewSelectedGrid.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_listViewSelectedGrid.HideSelection = false;
            this.m_listViewSelectedGrid.Location = new System.Drawing.Point(2, 22);
            this.m_listViewSelectedGrid.Name = "m_listViewSelectedGrid";
            this.m_listViewSelectedGrid.Size = new System.Drawing.Size(253, 338);
            this.m_listViewSelectedGrid.SmallImageList = this.m_imageListGrid;
            this.m_listViewSelectedGrid.TabIndex = 1;
            this.m_listViewSelectedGrid.UseCompatibleStateImageBehavior = false;
            this.m_listViewSelectedGrid.View = System.Windows.Forms.View.Details;
            this.m_listViewSelectedGrid.SelectedIndexChanged += new System.EventHandler(this.m_listViewSelectedGrid_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Grids";
            this.columnHeader1.Width = 482;
            // 
            // m_buttonAllToSelected
            // 
            this.m_buttonAllToSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonAllToSelected.ImageIndex = 2;
            this.m_buttonAllToSelected.ImageList = this.m_imageListButtons;
            this.m_buttonAllToSelected.Location = new System.Drawing.Point(274, 98);
            this.m_buttonAllToSelected.Name = "m_buttonAllToSelected";
            this.m_buttonAllToSelected.Size = new System.Drawing.Size(40, 23);
            this.m_buttonAllToSelected.TabIndex = 2;
            this.m_buttonAllToSelected.UseVisualStyleBackColor = true;
            this.m_buttonAllToSelected.Click += new System.EventHandler(this.m_buttonAllToSelected_Click);
            // 
            // m_imageListButtons
            // 
            this.m_imageListButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageListButtons.ImageStream")));
            this.m_imageListButtons.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageListButtons.Images.SetKeyName(0, "LeftDoubleArrow.ico");
            this.m_imageListButtons.Images.SetKeyName(1, "LeftSingleArrow.ico");
            this.m_imageListButtons.Images.SetKeyName(2, "RightDoubleArrow.ico");
            this.m_imageListButtons.Images.SetKeyName(3, "RightSingleArrow.ico");
            this.m_imageListButtons.Images.SetKeyName(4, "UpSingleArrow.ico");
            this.m_imageListButtons.Images.SetKeyName(5, "DownSingleArrow.ico");
            // 
            // m_buttonOneToSelected
            // 
            this.m_buttonOneToSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonOneToSelected.ImageIndex = 3;
            this.m_buttonOneToSelected.ImageList = this.m_imageListButtons;
            this.m_buttonOneToSelected.Location = new System.Drawing.Point(274, 127);
            this.m_buttonOneToSelected.Name = "m_buttonOneToSelected";
            this.m_buttonOneToSelected.Size = new System.Drawing.Size(40, 23);
            this.m_buttonOneToSelected.TabIndex = 3;
            this.m_buttonOneToSelected.UseVisualStyleBackColor = true;
            this.m_buttonOneToSelected.Click += new System.EventHandler(this.m_buttonOneToSelected_Click);
            // 
            // m_buttonUp
            // 
            this.m_buttonUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonUp.ImageIndex = 4;
            this.m_buttonUp.ImageList = this.m_imageListButtons;
            this.m_buttonUp.Location = new System.Drawing.Point(259, 127);
            this.m_buttonUp.Name = "m_buttonUp";
            this.m_buttonUp.Size = new System.Drawing.Size(40, 23);
            this.m_buttonUp.TabIndex = 2;
            this.m_buttonUp.UseVisualStyleBackColor = true;
            this.m_buttonUp.Click += new System.EventHandler(this.m_buttonUp_Click);
            // 
            // m_buttonDown
            // 
            this.m_buttonDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonDown.ImageIndex = 5;
            this.m_buttonDown.ImageList = this.m_imageListButtons;
            this.m_buttonDown.Location = new System.Drawing.Point(259, 156);
            this.m_buttonDown.Name = "m_buttonDown";
            this.m_buttonDown.Size = new System.Drawing.Size(40, 23);
            this.m_buttonDown.TabIndex = 3;
            this.m_buttonDown.UseVisualStyleBackColor = true;
            this.m_buttonDown.Click += new System.EventHandler(this.m_buttonDown_Click);
            // 
            // m_buttonAllToAvailable
            // 
            this.m_buttonAllToAvailable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonAllToAvailable.ImageIndex = 0;
            this.m_buttonAllToAvailable.ImageList = this.m_imageListButtons;
            this.m_buttonAllToAvailable.Location = new System.Drawing.Point(274, 156);
            this.m_buttonAllToAvailable.Name = "m_buttonAllToAvailable";
            this.m_buttonAllToAvailable.Size = new System.Drawing.Size(40, 23);
            this.m_buttonAllToAvailable.TabIndex = 4;
            this.m_buttonAllToAvailable.UseVisualStyleBackColor = true;
            this.m_buttonAllToAvailable.Click += new System.EventHandler(this.m_buttonAllToAvailable_Click);
            // 
            // m_buttonOneToAvailable
            // 
            this.m_buttonOneToAvailable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonOneToAvailable.ImageIndex = 1;
            this.m_buttonOneToAvailable.ImageList = this.m_imageListButtons;
            this.m_buttonOneToAvailable.Location = new System.Drawing.Point(274, 185);
            this.m_buttonOneToAvailable.Name = "m_buttonOneToAvailable";
            this.m_buttonOneToAvailable.Size = new System.Drawing.Size(40, 23);
            this.m_buttonOneToAvailable.TabIndex = 5;
            this.m_buttonOneToAvailable.UseVisualStyleBackColor = true;
            this.m_buttonOneToAvailable.Click += new System.EventHandler(this.m_buttonOneToAvailable_Click);
            // 
            // m_panelGrids
            // 
            this.m_panelGrids.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_panelGrids.Location = new System.Drawing.Point(0, 24);
            this.m_panelGrids.Name = "m_panelGrids";
            // 
            // m_panelGrids.Panel1
            // 
            this.m_panelGrids.Panel1.Controls.Add(this.m_labelAvailable);
            this.m_panelGrids.Panel1.Controls.Add(this.m_listViewAvailableGrid);
            this.m_panelGrids.Panel1.Controls.Add(this.m_buttonOneToAvailable);
            this.m_panelGrids.Panel1.Controls.Add(this.m_buttonAllToAvailable);
            this.m_panelGrids.Panel1.Controls.Add(this.m_buttonOneToSelected);
            this.m_panelGrids.Panel1.Controls.Add(this.m_buttonAllToSelected);
            // 
            // m_panelGrids.Panel2
            // 
            this.m_panelGrids.Panel2.Controls.Add(this.m_labelSelected);
            this.m_panelGrids.Panel2.Controls.Add(this.m_listViewSelectedGrid);
            this.m_panelGrids.Panel2.Controls.Add(this.m_buttonDown);
            this.m_panelGrids.Panel2.Controls.Add(this.m_buttonUp);
            this.m_panelGrids.Size = new System.Drawing.Size(626, 363);
            this.m_panelGrids.SplitterDistance = 313;
            this.m_panelGrids.TabIndex = 1;
            // 
            // m_labelAvailable
            // 
            this.m_labelAvailable.AutoSize = true;
            this.m_labelAvailable.Location = new System.Drawing.Point(16, 6);
            this.m_labelAvailable.Name = "m_labelAvailable";
            this.m_labelAvailable.Size = new System.Drawing.Size(88, 13);
            this.m_labelAvailable.TabIndex = 0;
            this.m_labelAvailable.Text = "&Available Tables:";
            // 
            // m_labelSelected
            // 
            this.m_labelSelected.AutoSize = true;
            this.m_labelSelected.Location = new System.Drawing.Point(1, 6);
            this.m_labelSelected.Name = "m_labelSelected";
            this.m_labelSelected.Size = new System.Drawing.Size(87, 13);
            this.m_labelSelected.TabIndex = 0;
            this.m_labelSelected.Text = "&Selected Tables:";
            // 
            // GridSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(626, 448);
            this.Controls.Add(this.m_panelButton);
            this.Controls.Add(this.m_panelGrids);
            this.Controls.Add(this.m_labelGrid);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(610, 420);
            this.Name = "GridSelectForm";
            this.Text = "Select Tables";
            this.Load += new System.EventHandler(this.GridSelectForm_Load);
            this.m_panelButton.ResumeLayout(false);
            this.m_panelGrids.Panel1.ResumeLayout(false);
            this.m_panelGrids.Panel1.PerformLayout();
            this.m_panelGrids.Panel2.ResumeLayout(false);
            this.m_panelGrids.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelGrids)).EndInit();
            this.m_panelGrids.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ListView m_listViewAvailableGrid;
        private System.Windows.Forms.ImageList m_imageListGrid;
        private System.Windows.Forms.Button m_buttonHelp;
        private System.Windows.Forms.Panel m_panelButton;
        private System.Windows.Forms.Button m_buttonCancel;
        private System.Windows.Forms.Button m_buttonOk;
        private System.Windows.Forms.Label m_labelGrid;
        private System.Windows.Forms.ColumnHeader m_columnHeaderGrids;
        private System.Windows.Forms.ListView m_listViewSelectedGrid;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Button m_buttonAllToSelected;
        private System.Windows.Forms.ImageList m_imageListButtons;
        private System.Windows.Forms.Button m_buttonOneToSelected;
        private System.Windows.Forms.Button m_buttonUp;
        private System.Windows.Forms.Button m_buttonDown;
        private System.Windows.Forms.Button m_buttonAllToAvailable;
        private System.Windows.Forms.Button m_buttonOneToAvailable;
        private System.Windows.Forms.SplitContainer m_panelGrids;
        private System.Windows.Forms.Label m_labelAvailable;
        private System.Windows.Forms.Label m_labelSelected;
    }
}
