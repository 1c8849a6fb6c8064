/*
 * Extends the shared diagram main form with the Vector Viewer's options: a Layout group of three
 * radio buttons and two checkboxes, placed in the inherited options group. The constructor copies
 * the stored VVConfig values into the controls, and OnSaveConfig writes them back after the base's
 * own save.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Galdevia.ProVision.VV.Data;
using VVLayout = Galdevia.ProVision.VV.Data.Layout;
using Galdevia.ProVision.Common.CommonDiagramUI;

namespace Galdevia.ProVision.VV.UI
{
    /// <summary>
    /// Vector Viewer main form: the config to draw and the options, kept in VVConfig: the layout
    /// (a page a vector, or multi-page Letter or A4 print pages), whether all vectors are drawn (else
    /// they are chosen after loading) and whether fail flows are shown.
    /// </summary>
    public class MainForm : BaseMainForm
    {
        private Container components = null;
        private GroupBox mGroupLayout;
        private RadioButton mRadioSinglePage;
        private RadioButton mRadioMultiLetterPage;
        private RadioButton mRadioMultiA4Page;
        private Panel mPanelSeparator1;
        private CheckBox mCheckDrawAllVectors;
        private CheckBox mCheckShowFailFlows;

        public MainForm(string[] args, uint msgId) : base(args, msgId, VVConfig.Instance)
        {
            InitializeComponent();

            if (IfEV != null && IfEV.Equals("y"))
            {
                this.MaximumSize = new Size(440, 480);
            }

            // If Layout holds none of the three values, no button starts checked, and a later save
            // then stores SinglePage.
            mRadioSinglePage.Checked = VVConfig.Instance.Layout == VVLayout.SinglePage;
            mRadioMultiLetterPage.Checked = VVConfig.Instance.Layout == VVLayout.MultiLetterPage;
            mRadioMultiA4Page.Checked = VVConfig.Instance.Layout == VVLayout.MultiA4Page;
            mCheckDrawAllVectors.Checked = VVConfig.Instance.DrawAllVectors;
            mCheckShowFailFlows.Checked = VVConfig.Instance.ShowFailFlows;
        }

        protected override BaseDrawingProgressForm NewDrawingProgressForm(string configPath)
        {
            return new DrawingProgressForm(configPath);
        }

        protected override BaseConfigResultsForm NewConfigResultsForm()
        {
            // Each call builds a new, empty VVDataset for the results form.
            return new ConfigResultsForm(new VVDataset());
        }

        protected override void OnSaveConfig()
        {
            base.OnSaveConfig();

            // Letter is tested before A4, and any other state, including no checked button, is
            // saved as SinglePage.
            if (mRadioMultiLetterPage.Checked)
                VVConfig.Instance.Layout = VVLayout.MultiLetterPage;
            else if (mRadioMultiA4Page.Checked)
                VVConfig.Instance.Layout = VVLayout.MultiA4Page;
            else
                VVConfig.Instance.Layout = VVLayout.SinglePage;
            VVConfig.Instance.DrawAllVectors = mCheckDrawAllVectors.Checked;
            VVConfig.Instance.ShowFailFlows = mCheckShowFailFlows.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Both added containers dock to the top of the options group; the two SetChildIndex calls
        /// set their z-order, which decides how they stack.
        /// </summary>
        private void InitializeComponent()
        {
            this.mGroupLayout = new System.Windows.Forms.GroupBox();
            this.mRadioSinglePage = new System.Windows.Forms.RadioButton();
            this.mRadioMultiLetterPage = new System.Windows.Forms.RadioButton();
            this.mRadioMultiA4Page = new System.Windows.Forms.RadioButton();
            this.mPanelSeparator1 = new System.Windows.Forms.Panel();
            this.mCheckDrawAllVectors = new System.Windows.Forms.CheckBox();
            this.mCheckShowFailFlows = new System.Windows.Forms.CheckBox();
            this.mGroupOptions.SuspendLayout();
            this.mGroupLayout.SuspendLayout();
            this.mPanelSeparator1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mGroupOptions
            // 
            this.mGroupOptions.Controls.Add(this.mGroupLayout);
            this.mGroupOptions.Controls.Add(this.mPanelSeparator1);
            this.mGroupOptions.Location = new System.Drawing.Point(5, 258);
            this.mGroupOptions.Size = new System.Drawing.Size(422, 200);
            this.mGroupOptions.Controls.SetChildIndex(this.mPanelSeparator1, 0);
            this.mGroupOptions.Controls.SetChildIndex(this.mGroupLayout, 0);
            // 
            // mPanelSeparator1
            // 
            this.mPanelSeparator1.Controls.Add(this.mCheckShowFailFlows);
            this.mPanelSeparator1.Controls.Add(this.mCheckDrawAllVectors);
            this.mPanelSeparator1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mPanelSeparator1.Name = "mPanelSeparator1";
            this.mPanelSeparator1.Size = new System.Drawing.Size(412, 50);
            this.mPanelSeparator1.TabIndex = 4;
            // 
            // mCheckDrawAllVectors
            // 
            this.mCheckDrawAllVectors.AutoSize = true;
            this.mCheckDrawAllVectors.Location = new System.Drawing.Point(9, 6);
            this.mCheckDrawAllVectors.Name = "mCheckDrawAllVectors";
            this.mCheckDrawAllVectors.TabIndex = 0;
            this.mCheckDrawAllVectors.Text = "Draw All Vectors (you can select vectors after loading otherwise)";
            this.mCheckDrawAllVectors.UseVisualStyleBackColor = true;
            // 
            // mCheckShowFailFlows
            // 
            this.mCheckShowFailFlows.AutoSize = true;
            this.mCheckShowFailFlows.Location = new System.Drawing.Point(9, 28);
            this.mCheckShowFailFlows.Name = "mCheckShowFailFlows";
            this.mCheckShowFailFlows.TabIndex = 1;
            this.mCheckShowFailFlows.Text = "Show Fail Flows";
            this.mCheckShowFailFlows.UseVisualStyleBackColor = true;
            // 
            // mGroupLayout
            // 
            this.mGroupLayout.Controls.Add(this.mRadioMultiA4Page);
            this.mGroupLayout.Controls.Add(this.mRadioMultiLetterPage);
            this.mGroupLayout.Controls.Add(this.mRadioSinglePage);
            this.mGroupLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.mGroupLayout.Name = "mGroupLayout";
            this.mGroupLayout.Size = new System.Drawing.Size(412, 90);
            this.mGroupLayout.TabIndex = 5;
            this.mGroupLayout.TabStop = false;
            this.mGroupLayout.Text = "Layout";
            // 
            // mRadioSinglePage
            // 
            this.mRadioSinglePage.AutoSize = true;
            this.mRadioSinglePage.Location = new System.Drawing.Point(9, 19);
            this.mRadioSinglePage.Name = "mRadioSinglePage";
            this.mRadioSinglePage.TabIndex = 0;
            this.mRadioSinglePage.Text = "A page for each vector";
            this.mRadioSinglePage.UseVisualStyleBackColor = true;
            // 
            // mRadioMultiLetterPage
            // 
            this.mRadioMultiLetterPage.AutoSize = true;
            this.mRadioMultiLetterPage.Location = new System.Drawing.Point(9, 42);
            this.mRadioMultiLetterPage.Name = "mRadioMultiLetterPage";
            this.mRadioMultiLetterPage.TabIndex = 1;
            this.mRadioMultiLetterPage.Text = "Letter print pages";
            this.mRadioMultiLetterPage.UseVisualStyleBackColor = true;
            // 
            // mRadioMultiA4Page
            // 
            this.mRadioMultiA4Page.AutoSize = true;
            this.mRadioMultiA4Page.Location = new System.Drawing.Point(9, 65);
            this.mRadioMultiA4Page.Name = "mRadioMultiA4Page";
            this.mRadioMultiA4Page.TabIndex = 2;
            this.mRadioMultiA4Page.Text = "A4 print pages";
            this.mRadioMultiA4Page.UseVisualStyleBackColor = true;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(432, 510);
            this.MinimumSize = new System.Drawing.Size(440, 400);
            this.Name = "MainForm";
            this.Text = "Vector Viewer";
            this.mGroupOptions.ResumeLayout(false);
            this.mGroupOptions.PerformLayout();
            this.mGroupLayout.ResumeLayout(false);
            this.mGroupLayout.PerformLayout();
            this.mPanelSeparator1.ResumeLayout(false);
            this.mPanelSeparator1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
