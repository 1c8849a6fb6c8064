using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.ASM_RPV.UI
{
    partial class ConfigResultsForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigResultsForm));
            this.tabPageSipEntity = new System.Windows.Forms.TabPage();
            this.mGridSipEntity = new System.Windows.Forms.DataGrid();
            this.styleSipEntity = new System.Windows.Forms.DataGridTableStyle();
            this.styleAdapConversion = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridAdapConversion = new System.Windows.Forms.DataGrid();
            this.tabAdapConversion = new System.Windows.Forms.TabPage();
            this.styleDialPattern = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridDialPattern = new System.Windows.Forms.DataGrid();
            this.tabDialPattern = new System.Windows.Forms.TabPage();
            this.styleRoutingPolicy = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridRoutingPolicy = new System.Windows.Forms.DataGrid();
            this.tabRoutingPolicy = new System.Windows.Forms.TabPage();
            this.styleCMRange = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridCMRange = new System.Windows.Forms.DataGrid();
            this.tabCMRange = new System.Windows.Forms.TabPage();
            this.tabPageSipEntityLink = new System.Windows.Forms.TabPage();
            this.mGridSipEntityLink = new System.Windows.Forms.DataGrid();
            this.styleSipEntityLink = new System.Windows.Forms.DataGridTableStyle();
            ((System.ComponentModel.ISupportInitialize)(this.mGridLog)).BeginInit();
            this.mTabControl.SuspendLayout();
            this.tabPageSipEntity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridSipEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridAdapConversion)).BeginInit();
            this.tabAdapConversion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridDialPattern)).BeginInit();
            this.tabDialPattern.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridRoutingPolicy)).BeginInit();
            this.tabRoutingPolicy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridCMRange)).BeginInit();
            this.tabCMRange.SuspendLayout();
            this.tabPageSipEntityLink.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridSipEntityLink)).BeginInit();
            this.SuspendLayout();
            // 
            // mGridLog
            // 
            this.mGridLog.Size = new System.Drawing.Size(600, 208);
            // 
            // mTabControl
            // 
            this.mTabControl.Controls.Add(this.tabPageSipEntity);
            this.mTabControl.Controls.Add(this.tabPageSipEntityLink);
            this.mTabControl.Controls.Add(this.tabAdapConversion);
            this.mTabControl.Controls.Add(this.tabDialPattern);
            this.mTabControl.Controls.Add(this.tabRoutingPolicy);
            this.mTabControl.Controls.Add(this.tabCMRange);
            this.mTabControl.ImageList = this.mImageList;
            this.mTabControl.Location = new System.Drawing.Point(5, 125);
            this.mTabControl.Size = new System.Drawing.Size(600, 241);
            this.mTabControl.Controls.SetChildIndex(this.tabPageSipEntity, 0);
            this.mTabControl.Controls.SetChildIndex(this.tabPageSipEntityLink, 0);
            this.mTabControl.Controls.SetChildIndex(this.tabAdapConversion, 0);
            this.mTabControl.Controls.SetChildIndex(this.tabDialPattern, 0);
            this.mTabControl.Controls.SetChildIndex(this.tabRoutingPolicy, 0);
            this.mTabControl.Controls.SetChildIndex(this.tabCMRange, 0);
            // 
            // mImageList
            // 
            this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
            this.mImageList.Images.SetKeyName(0, "Error.ico");
            // 
            // tabPageSipEntity
            // 
            this.tabPageSipEntity.Controls.Add(this.mGridSipEntity);
            this.tabPageSipEntity.Location = new System.Drawing.Point(4, 22);
            this.tabPageSipEntity.Name = "tabPageSipEntity";
            this.tabPageSipEntity.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSipEntity.Size = new System.Drawing.Size(534, 215);
            this.tabPageSipEntity.TabIndex = 1;
            this.tabPageSipEntity.Text = "SIP Entities";
            this.tabPageSipEntity.UseVisualStyleBackColor = true;
            // 
            // mGridSipEntity
            // 
            this.mGridSipEntity.AllowNavigation = false;
            this.mGridSipEntity.CaptionVisible = false;
            this.mGridSipEntity.DataMember = "SipEntity";
            this.mGridSipEntity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridSipEntity.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.mGridSipEntity.Location = new System.Drawing.Point(3, 3);
            this.mGridSipEntity.Name = "mGridSipEntity";
            this.mGridSipEntity.ReadOnly = true;
            this.mGridSipEntity.Size = new System.Drawing.Size(528, 209);
            this.mGridSipEntity.TabIndex = 1;
            this.mGridSipEntity.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.styleSipEntity});
            // 
            // styleSipEntity
            // 
            this.styleSipEntity.DataGrid = this.mGridSipEntity;
            this.styleSipEntity.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.styleSipEntity.MappingName = "SipEntity";
            // 
            // styleAdapConversion
            // 
            this.styleAdapConversion.DataGrid = this.dataGridAdapConversion;
            this.styleAdapConversion.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.styleAdapConversion.MappingName = "AdapConversion";
            // 
            // styleDialPattern
            // 
            this.styleDialPattern.DataGrid = this.dataGridDialPattern;
            this.styleDialPattern.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.styleDialPattern.MappingName = "DialPattern";
            // 
            // styleCMRange
            // 
            this.styleCMRange.DataGrid = this.dataGridCMRange;
            this.styleCMRange.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.styleCMRange.MappingName = "CMRange";
            // 
            // styleRoutingPolicy
            // 
            this.styleRoutingPolicy.DataGrid = this.dataGridRoutingPolicy;
            this.styleRoutingPolicy.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.styleRoutingPolicy.MappingName = "RoutingPolicy";
            // 
            // dataGridAdapConversion
            // 
            this.dataGridAdapConversion.AllowNavigation = false;
            this.dataGridAdapConversion.CaptionVisible = false;
            this.dataGridAdapConversion.DataMember = "SipAdapConversion";
            this.dataGridAdapConversion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridAdapConversion.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridAdapConversion.Location = new System.Drawing.Point(3, 3);
            this.dataGridAdapConversion.Name = "dataGridAdapConversion";
            this.dataGridAdapConversion.ReadOnly = true;
            this.dataGridAdapConversion.Size = new System.Drawing.Size(528, 209);
            this.dataGridAdapConversion.TabIndex = 9;
            // 
            // tabAdapConversion
            // 
            this.tabAdapConversion.Controls.Add(this.dataGridAdapConversion);
            this.tabAdapConversion.Location = new System.Drawing.Point(4, 22);
            this.tabAdapConversion.Name = "tabAdapConversion";
            this.tabAdapConversion.Padding = new System.Windows.Forms.Padding(3);
            this.tabAdapConversion.Size = new System.Drawing.Size(534, 215);
            this.tabAdapConversion.TabIndex = 5;
            this.tabAdapConversion.Text = "SIP Adaptation Conversion";
            this.tabAdapConversion.UseVisualStyleBackColor = true;
            // 
            // dataGridDialPattern
            // 
            this.dataGridDialPattern.AllowNavigation = false;
            this.dataGridDialPattern.CaptionVisible = false;
            this.dataGridDialPattern.DataMember = "SipDialPattern";
            this.dataGridDialPattern.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridDialPattern.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridDialPattern.Location = new System.Drawing.Point(3, 3);
            this.dataGridDialPattern.Name = "dataGridDialPattern";
            this.dataGridDialPattern.ReadOnly = true;
            this.dataGridDialPattern.Size = new System.Drawing.Size(528, 209);
            this.dataGridDialPattern.TabIndex = 9;
            // 
            // tabDialPattern
            // 
            this.tabDialPattern.Controls.Add(this.dataGridDialPattern);
            this.tabDialPattern.Location = new System.Drawing.Point(4, 22);
            this.tabDialPattern.Name = "tabDialPattern";
            this.tabDialPattern.Padding = new System.Windows.Forms.Padding(3);
            this.tabDialPattern.Size = new System.Drawing.Size(534, 215);
            this.tabDialPattern.TabIndex = 5;
            this.tabDialPattern.Text = "SIP Dial Pattern";
            this.tabDialPattern.UseVisualStyleBackColor = true;
            // 
            // dataGridRoutingPolicy
            // 
            this.dataGridRoutingPolicy.AllowNavigation = false;
            this.dataGridRoutingPolicy.CaptionVisible = false;
            this.dataGridRoutingPolicy.DataMember = "SipRoutingPolicy";
            this.dataGridRoutingPolicy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridRoutingPolicy.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridRoutingPolicy.Location = new System.Drawing.Point(3, 3);
            this.dataGridRoutingPolicy.Name = "dataGridRoutingPolicy";
            this.dataGridRoutingPolicy.ReadOnly = true;
            this.dataGridRoutingPolicy.Size = new System.Drawing.Size(528, 209);
            this.dataGridRoutingPolicy.TabIndex = 9;
            // 
            // tabRoutingPolicy
            // 
            this.tabRoutingPolicy.Controls.Add(this.dataGridRoutingPolicy);
            this.tabRoutingPolicy.Location = new System.Drawing.Point(4, 22);
            this.tabRoutingPolicy.Name = "tabRoutingPolicy";
            this.tabRoutingPolicy.Padding = new System.Windows.Forms.Padding(3);
            this.tabRoutingPolicy.Size = new System.Drawing.Size(534, 215);
            this.tabRoutingPolicy.TabIndex = 5;
            this.tabRoutingPolicy.Text = "SIP Routing Policy";
            this.tabRoutingPolicy.UseVisualStyleBackColor = true;
            // 
            // dataGridCMRange
            // 
            this.dataGridCMRange.AllowNavigation = false;
            this.dataGridCMRange.CaptionVisible = false;
            this.dataGridCMRange.DataMember = "CMRange";
            this.dataGridCMRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridCMRange.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridCMRange.Location = new System.Drawing.Point(3, 3);
            this.dataGridCMRange.Name = "dataGridCMRange";
            this.dataGridCMRange.ReadOnly = true;
            this.dataGridCMRange.Size = new System.Drawing.Size(528, 209);
            this.dataGridCMRange.TabIndex = 9;
            // 
            // tabCMRange
            // 
            this.tabCMRange.Controls.Add(this.dataGridCMRange);
            this.tabCMRange.Location = new System.Drawing.Point(4, 22);
            this.tabCMRange.Name = "tabCMRange";
            this.tabCMRange.Padding = new System.Windows.Forms.Padding(3);
            this.tabCMRange.Size = new System.Drawing.Size(534, 215);
            this.tabCMRange.TabIndex = 5;
            this.tabCMRange.Text = "CM Range";
            this.tabCMRange.UseVisualStyleBackColor = true;
            // 
            // tabPageSipEntityLink
            // 
            this.tabPageSipEntityLink.Controls.Add(this.mGridSipEntityLink);
            this.tabPageSipEntityLink.Location = new System.Drawing.Point(4, 22);
            this.tabPageSipEntityLink.Name = "tabPageSipEntityLink";
            this.tabPageSipEntityLink.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSipEntityLink.Size = new System.Drawing.Size(534, 215);
            this.tabPageSipEntityLink.TabIndex = 3;
            this.tabPageSipEntityLink.Text = "SIP Entity Links";
            this.tabPageSipEntityLink.UseVisualStyleBackColor = true;
            // 
            // mGridSipEntityLink
            // 
            this.mGridSipEntityLink.CaptionVisible = false;
            this.mGridSipEntityLink.DataMember = "SipEntityLink";
            this.mGridSipEntityLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGridSipEntityLink.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.mGridSipEntityLink.Location = new System.Drawing.Point(3, 3);
            this.mGridSipEntityLink.Name = "mGridSipEntityLink";
            this.mGridSipEntityLink.ReadOnly = true;
            this.mGridSipEntityLink.Size = new System.Drawing.Size(528, 209);
            this.mGridSipEntityLink.TabIndex = 1;
            this.mGridSipEntityLink.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.styleSipEntityLink});
            // 
            // styleSipEntityLink
            // 
            this.styleSipEntityLink.DataGrid = this.mGridSipEntityLink;
            this.styleSipEntityLink.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.styleSipEntityLink.MappingName = "SipEntityLink";
            // 
            // ConfigResultsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(600, 416);
            this.Name = "ConfigResultsForm";
            ((System.ComponentModel.ISupportInitialize)(this.mGridLog)).EndInit();
            this.mTabControl.ResumeLayout(false);
            this.tabPageSipEntity.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridSipEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridAdapConversion)).EndInit();
            this.tabAdapConversion.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridDialPattern)).EndInit();
            this.tabDialPattern.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridRoutingPolicy)).EndInit();
            this.tabRoutingPolicy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridCMRange)).EndInit();
            this.tabCMRange.ResumeLayout(false);
            this.tabPageSipEntityLink.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridSipEntityLink)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGrid mGridSipEntityLink;
        private System.Windows.Forms.DataGrid mGridSipEntity;
        private System.Windows.Forms.DataGridTableStyle styleSipEntity;
        private System.Windows.Forms.TabPage tabPageSipEntityLink;
        private System.Windows.Forms.DataGridTableStyle styleSipEntityLink;
        private System.Windows.Forms.TabPage tabPageSipEntity;
        private System.Windows.Forms.TabPage tabAdapConversion;
        private System.Windows.Forms.DataGrid dataGridAdapConversion;
        private System.Windows.Forms.DataGridTableStyle styleAdapConversion;
        private System.Windows.Forms.TabPage tabRoutingPolicy;
        private System.Windows.Forms.DataGrid dataGridRoutingPolicy;
        private System.Windows.Forms.DataGridTableStyle styleRoutingPolicy;
        private System.Windows.Forms.TabPage tabDialPattern;
        private System.Windows.Forms.DataGrid dataGridDialPattern;
        private System.Windows.Forms.DataGridTableStyle styleDialPattern;
        private System.Windows.Forms.TabPage tabCMRange;
        private System.Windows.Forms.DataGrid dataGridCMRange;
        private System.Windows.Forms.DataGridTableStyle styleCMRange;
        #endregion
    }
}
