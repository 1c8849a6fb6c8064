/*
 * Shows the viewer's main options window on top of BaseMainForm. It adds options for which network
 * regions' connections to draw, which connection types to draw, whether to hide unselected regions
 * and whether to show CAC values. The constructor copies these from the shared NRVConfig.Instance
 * into the controls, and OnSaveConfig writes them back after the base save. Two change handlers
 * keep the controls consistent while the user edits.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Galdevia.ProVision.NRV.Data;
using Galdevia.ProVision.Common.CommonDiagramUI;

namespace Galdevia.ProVision.NRV.UI
{
    /// <summary>
    /// Network Region View main form.  Responsible for displaying
    /// NR-related options in the UI, storing (in config) and retrieving
    /// (from config) those options, and telling the rest of the app what
    /// they are.
    /// </summary>
    public class MainForm : BaseMainForm
    {
        private Container components = null;
        private Panel mPanelSeparator1;
        private GroupBox mGroupNRConnections;
        private Label mLabelComment;
        private RadioButton mRadioDrawAllNRConnections;
        private RadioButton mRadioDrawSelectedNRConnections;
        private RadioButton mRadioDrawCoreNRConnections;
        private GroupBox mGroupConnectionTypes;
        private CheckBox mCheckIGAR;
        private CheckBox mCheckIPIGAR;
        private CheckBox mCheckIP;
        private Panel mPanelSeparator2;
        private CheckBox mCheckCAC;
        private CheckBox mCheckHideUnselectedNRs;
		

        public MainForm(string[] args, uint msgId) : base(args, msgId, NRVConfig.Instance)
        {
            // Must run before the config values are applied, because it creates the controls and
            // wires the CheckedChanged handlers. The assignments below therefore also fire those
            // handlers, which sets the hide checkbox's Enabled state.
            InitializeComponent();
            
            // Limit the window size so it doesn't get too big.
            if (IfEV != null && IfEV.Equals("y"))
            {
                // MinimumSize is also 440x400, so in this case the window cannot be resized at
                // all.
                this.MaximumSize = new Size(440, 400);
            }

            // Retrieve certain options from preferences file
            mRadioDrawAllNRConnections.Checked = NRVConfig.Instance.DrawCategory == DrawCategory.DrawAllNRConnections;
            mRadioDrawCoreNRConnections.Checked = NRVConfig.Instance.DrawCategory == DrawCategory.DrawAllCoreNRConnections;
            mRadioDrawSelectedNRConnections.Checked = NRVConfig.Instance.DrawCategory == DrawCategory.DrawSelectedNRConnections;
            mCheckHideUnselectedNRs.Checked = NRVConfig.Instance.HideUnselectedNRs;
            mCheckIP.Checked = NRVConfig.Instance.DrawIPConnections;
            mCheckIPIGAR.Checked = NRVConfig.Instance.DrawIPWithIGAROverflow;
            mCheckIGAR.Checked = NRVConfig.Instance.DrawIGARConnections;
            mCheckCAC.Checked = NRVConfig.Instance.ShowCAC;
        }

        protected override BaseDrawingProgressForm NewDrawingProgressForm(string configPath)
        {
            return new DrawingProgressForm(configPath);
        }

        protected override BaseConfigResultsForm NewConfigResultsForm()
        {
            return new ConfigResultsForm(new NRVDataset());
        }

        protected override void OnSaveConfig()
        {
            base.OnSaveConfig();

            // Save certain options to preferences file so we remember them
            // the next time we start.
            if (mRadioDrawAllNRConnections.Checked) 
                NRVConfig.Instance.DrawCategory = DrawCategory.DrawAllNRConnections;
            else if (mRadioDrawCoreNRConnections.Checked) 
                NRVConfig.Instance.DrawCategory = DrawCategory.DrawAllCoreNRConnections;
            else
                NRVConfig.Instance.DrawCategory = DrawCategory.DrawSelectedNRConnections;
            NRVConfig.Instance.HideUnselectedNRs = mCheckHideUnselectedNRs.Checked;
            NRVConfig.Instance.DrawIPConnections = mCheckIP.Checked;
            NRVConfig.Instance.DrawIPWithIGAROverflow = mCheckIPIGAR.Checked;
            NRVConfig.Instance.DrawIGARConnections = mCheckIGAR.Checked;
            NRVConfig.Instance.ShowCAC = mCheckCAC.Checked;
        }

        /// <summary>
        /// Wired to all three radios, so one switch runs it twice, once for the radio losing its
        /// check and once for the one gaining it. Both runs read only the selected-regions radio,
        /// so they give the same result.
        /// </summary>
        private void mRadioDrawNRConnections_CheckedChanged(object sender, System.EventArgs e)
        {
            mCheckHideUnselectedNRs.Enabled = mRadioDrawSelectedNRConnections.Checked;
        }

        /// <summary>
        /// Wired to all three connection-type checkboxes. Example: with only IGAR ticked, unticking
        /// it leaves all three clear, so IP gets ticked. That assignment re-enters this handler,
        /// which then finds IP ticked and stops.
        /// </summary>
        private void mCheckIPIGAR_CheckedChanged(object sender, System.EventArgs e)
        {
            // Always draw at least one connection type
            if (!mCheckIP.Checked && !mCheckIPIGAR.Checked && !mCheckIGAR.Checked)
                mCheckIP.Checked = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose (disposing);
        }

        /// <summary>
        /// The SetChildIndex calls leave mGroupOptions' docked children at indexes 0 to 3 in the
        /// order connection types, separator2, NR group, separator1. WinForms docks higher indexes
        /// first, so from the top they stack as separator1 with the CAC box, the NR group,
        /// separator2 and the types group, matching their Location values.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mGroupNRConnections = new System.Windows.Forms.GroupBox();
            this.mCheckHideUnselectedNRs = new System.Windows.Forms.CheckBox();
            this.mLabelComment = new System.Windows.Forms.Label();
            this.mRadioDrawAllNRConnections = new System.Windows.Forms.RadioButton();
            this.mRadioDrawCoreNRConnections = new System.Windows.Forms.RadioButton();
            this.mRadioDrawSelectedNRConnections = new System.Windows.Forms.RadioButton();
            this.mPanelSeparator1 = new System.Windows.Forms.Panel();
            this.mCheckCAC = new System.Windows.Forms.CheckBox();
            this.mGroupConnectionTypes = new System.Windows.Forms.GroupBox();
            this.mCheckIGAR = new System.Windows.Forms.CheckBox();
            this.mCheckIPIGAR = new System.Windows.Forms.CheckBox();
            this.mCheckIP = new System.Windows.Forms.CheckBox();
            this.mPanelSeparator2 = new System.Windows.Forms.Panel();
            this.mGroupOptions.SuspendLayout();
            this.mGroupNRConnections.SuspendLayout();
            this.mPanelSeparator1.SuspendLayout();
            this.mGroupConnectionTypes.SuspendLayout();
            this.SuspendLayout();
            // 
            // mGroupOptions
            // 
            this.mGroupOptions.Controls.Add(this.mGroupConnectionTypes);
            this.mGroupOptions.Controls.Add(this.mPanelSeparator2);
            this.mGroupOptions.Controls.Add(this.mGroupNRConnections);
            this.mGroupOptions.Controls.Add(this.mPanelSeparator1);
            this.mGroupOptions.Location = new System.Drawing.Point(5, 258);
            this.mGroupOptions.Size = new System.Drawing.Size(422, 290);
            this.mGroupOptions.Controls.SetChildIndex(this.mPanelSeparator1, 0);
            this.mGroupOptions.Controls.SetChildIndex(this.mGroupNRConnections, 0);
            this.mGroupOptions.Controls.SetChildIndex(this.mPanelSeparator2, 0);
            this.mGroupOptions.Controls.SetChildIndex(this.mGroupConnectionTypes, 0);
            // 
            // mGroupNRConnections
            // 
            this.mGroupNRConnections.Controls.Add(this.mCheckHideUnselectedNRs);
            this.mGroupNRConnections.Controls.Add(this.mLabelComment);
            this.mGroupNRConnections.Controls.Add(this.mRadioDrawAllNRConnections);
            this.mGroupNRConnections.Controls.Add(this.mRadioDrawCoreNRConnections);
            this.mGroupNRConnections.Controls.Add(this.mRadioDrawSelectedNRConnections);
            this.mGroupNRConnections.Dock = System.Windows.Forms.DockStyle.Top;
            this.mGroupNRConnections.Location = new System.Drawing.Point(5, 94);
            this.mGroupNRConnections.Name = "mGroupNRConnections";
            this.mGroupNRConnections.Size = new System.Drawing.Size(412, 129);
            this.mGroupNRConnections.TabIndex = 5;
            this.mGroupNRConnections.TabStop = false;
            this.mGroupNRConnections.Text = "Network Region Connections";
            // 
            // mCheckHideUnselectedNRs
            // 
            this.mCheckHideUnselectedNRs.AutoSize = true;
            this.mCheckHideUnselectedNRs.Location = new System.Drawing.Point(28, 110);
            this.mCheckHideUnselectedNRs.Name = "mCheckHideUnselectedNRs";
            this.mCheckHideUnselectedNRs.Size = new System.Drawing.Size(293, 17);
            this.mCheckHideUnselectedNRs.TabIndex = 3;
            this.mCheckHideUnselectedNRs.Text = "Hide unselected Network Regions and their connections";
            this.mCheckHideUnselectedNRs.UseVisualStyleBackColor = true;
            // 
            // mLabelComment
            // 
            this.mLabelComment.AutoSize = true;
            this.mLabelComment.Location = new System.Drawing.Point(6, 20);
            this.mLabelComment.Name = "mLabelComment";
            this.mLabelComment.Size = new System.Drawing.Size(111, 13);
            this.mLabelComment.TabIndex = 0;
            this.mLabelComment.Text = "Draw connections for:";
            // 
            // mRadioDrawAllNRConnections
            // 
            this.mRadioDrawAllNRConnections.AutoSize = true;
            this.mRadioDrawAllNRConnections.Location = new System.Drawing.Point(9, 41);
            this.mRadioDrawAllNRConnections.Name = "mRadioDrawAllNRConnections";
            this.mRadioDrawAllNRConnections.Size = new System.Drawing.Size(121, 17);
            this.mRadioDrawAllNRConnections.TabIndex = 1;
            this.mRadioDrawAllNRConnections.Text = "All Network Regions";
            this.mRadioDrawAllNRConnections.UseVisualStyleBackColor = true;
            this.mRadioDrawAllNRConnections.CheckedChanged += new System.EventHandler(this.mRadioDrawNRConnections_CheckedChanged);
            // 
            // mRadioDrawCoreNRConnections
            // 
            this.mRadioDrawCoreNRConnections.AutoSize = true;
            this.mRadioDrawCoreNRConnections.Location = new System.Drawing.Point(9, 64);
            this.mRadioDrawCoreNRConnections.Name = "mRadioDrawCoreNRConnections";
            this.mRadioDrawCoreNRConnections.Size = new System.Drawing.Size(146, 17);
            this.mRadioDrawCoreNRConnections.TabIndex = 2;
            this.mRadioDrawCoreNRConnections.Text = "All Core Network Regions";
            this.mRadioDrawCoreNRConnections.UseVisualStyleBackColor = true;
            this.mRadioDrawCoreNRConnections.CheckedChanged += new System.EventHandler(this.mRadioDrawNRConnections_CheckedChanged);
            // 
            // mRadioDrawSelectedNRConnections
            // 
            this.mRadioDrawSelectedNRConnections.AutoSize = true;
            this.mRadioDrawSelectedNRConnections.Location = new System.Drawing.Point(9, 87);
            this.mRadioDrawSelectedNRConnections.Name = "mRadioDrawSelectedNRConnections";
            this.mRadioDrawSelectedNRConnections.Size = new System.Drawing.Size(398, 17);
            this.mRadioDrawSelectedNRConnections.TabIndex = 3;
            this.mRadioDrawSelectedNRConnections.Text = "Selected Network Regions only (you can select Network Regions after loading)";
            this.mRadioDrawSelectedNRConnections.UseVisualStyleBackColor = true;
            this.mRadioDrawSelectedNRConnections.CheckedChanged += new System.EventHandler(this.mRadioDrawNRConnections_CheckedChanged);
            // 
            // mPanelSeparator1
            // 
            this.mPanelSeparator1.Controls.Add(this.mCheckCAC);
            this.mPanelSeparator1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mPanelSeparator1.Location = new System.Drawing.Point(5, 60);
            this.mPanelSeparator1.Name = "mPanelSeparator1";
            this.mPanelSeparator1.Size = new System.Drawing.Size(412, 34);
            this.mPanelSeparator1.TabIndex = 4;
            // 
            // mCheckCAC
            // 
            this.mCheckCAC.AutoSize = true;
            this.mCheckCAC.Location = new System.Drawing.Point(9, 11);
            this.mCheckCAC.Name = "mCheckCAC";
            this.mCheckCAC.Size = new System.Drawing.Size(112, 17);
            this.mCheckCAC.TabIndex = 0;
            this.mCheckCAC.Text = "Show CAC Values";
            this.mCheckCAC.UseVisualStyleBackColor = true;
            // 
            // mGroupConnectionTypes
            // 
            this.mGroupConnectionTypes.Controls.Add(this.mCheckIGAR);
            this.mGroupConnectionTypes.Controls.Add(this.mCheckIPIGAR);
            this.mGroupConnectionTypes.Controls.Add(this.mCheckIP);
            this.mGroupConnectionTypes.Dock = System.Windows.Forms.DockStyle.Top;
            this.mGroupConnectionTypes.Location = new System.Drawing.Point(5, 233);
            this.mGroupConnectionTypes.Name = "mGroupConnectionTypes";
            this.mGroupConnectionTypes.Size = new System.Drawing.Size(412, 51);
            this.mGroupConnectionTypes.TabIndex = 7;
            this.mGroupConnectionTypes.TabStop = false;
            this.mGroupConnectionTypes.Text = "Connection Types";
            // 
            // mCheckIGAR
            // 
            this.mCheckIGAR.AutoSize = true;
            this.mCheckIGAR.Location = new System.Drawing.Point(256, 24);
            this.mCheckIGAR.Name = "mCheckIGAR";
            this.mCheckIGAR.Size = new System.Drawing.Size(114, 17);
            this.mCheckIGAR.TabIndex = 2;
            this.mCheckIGAR.Text = "IGAR Connections";
            this.mCheckIGAR.UseVisualStyleBackColor = true;
            this.mCheckIGAR.CheckedChanged += new System.EventHandler(this.mCheckIPIGAR_CheckedChanged);
            // 
            // mCheckIPIGAR
            // 
            this.mCheckIPIGAR.AutoSize = true;
            this.mCheckIPIGAR.Location = new System.Drawing.Point(118, 24);
            this.mCheckIPIGAR.Name = "mCheckIPIGAR";
            this.mCheckIPIGAR.Size = new System.Drawing.Size(132, 17);
            this.mCheckIPIGAR.TabIndex = 1;
            this.mCheckIPIGAR.Text = "IP with IGAR Overflow";
            this.mCheckIPIGAR.UseVisualStyleBackColor = true;
            this.mCheckIPIGAR.CheckedChanged += new System.EventHandler(this.mCheckIPIGAR_CheckedChanged);
            // 
            // mCheckIP
            // 
            this.mCheckIP.AutoSize = true;
            this.mCheckIP.Location = new System.Drawing.Point(14, 24);
            this.mCheckIP.Name = "mCheckIP";
            this.mCheckIP.Size = new System.Drawing.Size(98, 17);
            this.mCheckIP.TabIndex = 0;
            this.mCheckIP.Text = "IP Connections";
            this.mCheckIP.UseVisualStyleBackColor = true;
            this.mCheckIP.CheckedChanged += new System.EventHandler(this.mCheckIPIGAR_CheckedChanged);
            // 
            // mPanelSeparator2
            // 
            this.mPanelSeparator2.Dock = System.Windows.Forms.DockStyle.Top;
            this.mPanelSeparator2.Location = new System.Drawing.Point(5, 223);
            this.mPanelSeparator2.Name = "mPanelSeparator2";
            this.mPanelSeparator2.Size = new System.Drawing.Size(412, 10);
            this.mPanelSeparator2.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(432, 603);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(440, 400);
            this.Name = "MainForm";
            this.Text = "Network Region Viewer";
            this.mGroupOptions.ResumeLayout(false);
            this.mGroupOptions.PerformLayout();
            this.mGroupNRConnections.ResumeLayout(false);
            this.mGroupNRConnections.PerformLayout();
            this.mPanelSeparator1.ResumeLayout(false);
            this.mPanelSeparator1.PerformLayout();
            this.mGroupConnectionTypes.ResumeLayout(false);
            this.mGroupConnectionTypes.PerformLayout();
            this.ResumeLayout(false);

        }
    }

}
