/*
 * Main window of the routing policy viewer, built on the shared diagram form and bound to the RPV
 * configuration singleton and the ".smi" extension. The base class drives the workflow and calls
 * the overrides here. Progress and results forms come from factory methods, and mConfigPath
 * carries the ".smi" path from one to the other. A Sip Entities radio pair mirrors
 * RPVConfig.Instance.DrawSelectedSipEntities: it is loaded in the constructor and written back on
 * save.
 */
using Galdevia.ProVision.ASM_RPV.Data;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramUI;
using System.Windows.Forms;

namespace Galdevia.ProVision.ASM_RPV.UI
{
    public class MainForm : BaseMainForm
    {
        #region Public Fields
        public readonly string ASM_config;
        /// <summary>
        /// Null until NewDrawingProgressForm or PreViewReportButtonClick sets it;
        /// NewConfigResultsForm reads whatever is here.
        /// </summary>
        public string mConfigPath;
        #endregion

        #region Constructor
        public MainForm(string[] args, uint msgId)
            : base(args, msgId, RPVConfig.Instance, new string[] { ".smi" })
        {
            InitializeComponent();

            // With IfEV set to "y", the maximum equals the 415x275 minimum from
            // InitializeComponent, so the window cannot be resized.
            if (IfEV != null && IfEV.Equals("y"))
            {
                MaximumSize = new System.Drawing.Size(415, 275);
            }
            mRadioDrawSelectedSipEntities.Checked = RPVConfig.Instance.DrawSelectedSipEntities;
            // The second radio is set as the inverse of the first, so exactly one is checked
            // whatever the stored value.
            mRadioDrawAllSipEntities.Checked = !mRadioDrawSelectedSipEntities.Checked;
            // Stays disabled until the base calls EnableButtons.
            DisableViewReportButton();
        }
        #endregion Constructor

        #region Override Public methods
        protected override BaseDrawingProgressForm NewDrawingProgressForm(string configPath)
        {
            // For example "net.swi" becomes "net.smi"; the result is kept so NewConfigResultsForm
            // opens the same file.
            mConfigPath = configPath.Replace(".swi", ".smi");
            return new DrawingProgressForm(mConfigPath);
        }

        protected override BaseConfigResultsForm NewConfigResultsForm()
        {
            return new ConfigResultsForm(new RPVDataset(), mConfigPath);
        }
        #endregion

        #region Override Private Methods
        protected override void OnSaveConfig()
        {
            base.OnSaveConfig();
            // Runs after the base save, copying the radio choice into the config singleton.
            RPVConfig.Instance.DrawSelectedSipEntities = mRadioDrawSelectedSipEntities.Checked;
        }

        protected override void EnableButtons()
        {
            base.EnableButtons();
            EnableViewReportButton();
        }
        protected override void PreViewReportButtonClick()
        {
            // Only derives the path when no drawing has set it yet; an existing value is kept.
            if (string.IsNullOrEmpty(mConfigPath))
            {
                var config = GetConfig();
                mConfigPath =  config.Replace(".swi", ".smi");
            }
        }
        #endregion

        #region Dispose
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
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        private RadioButton mRadioDrawAllSipEntities;
        private RadioButton mRadioDrawSelectedSipEntities;
        private GroupBox mGroupSipEntities;

        private void InitializeComponent()
        {
            this.mRadioDrawAllSipEntities = new System.Windows.Forms.RadioButton();
            this.mRadioDrawSelectedSipEntities = new System.Windows.Forms.RadioButton();
            this.mGroupSipEntities = new System.Windows.Forms.GroupBox();
            this.mGroupOptions.SuspendLayout();
            this.mGroupSipEntities.SuspendLayout();
            this.SuspendLayout();
            // 
            // mGroupOptions
            // 
            this.mGroupOptions.Controls.Add(this.mGroupSipEntities);
            this.mGroupOptions.Location = new System.Drawing.Point(5, 279);
            this.mGroupOptions.Size = new System.Drawing.Size(397, 141);
            this.mGroupOptions.TabIndex = 3;
            this.mGroupOptions.Controls.SetChildIndex(this.mGroupSipEntities, 0);
            //
            // mRadioDrawAllSipEntities
            // 
            this.mRadioDrawAllSipEntities.AutoSize = true;
            this.mRadioDrawAllSipEntities.Location = new System.Drawing.Point(13, 20);
            this.mRadioDrawAllSipEntities.Name = "mRadioDrawAllSipEntities";
            this.mRadioDrawAllSipEntities.Size = new System.Drawing.Size(148, 17);
            this.mRadioDrawAllSipEntities.TabIndex = 4;
            this.mRadioDrawAllSipEntities.TabStop = true;
            this.mRadioDrawAllSipEntities.Text = "Draw All with existing data";
            this.mRadioDrawAllSipEntities.UseVisualStyleBackColor = true;
            // 
            // mRadioDrawSelectedSipEntities
            // 
            this.mRadioDrawSelectedSipEntities.AutoSize = true;
            this.mRadioDrawSelectedSipEntities.Checked = true;
            this.mRadioDrawSelectedSipEntities.Location = new System.Drawing.Point(13, 43);
            this.mRadioDrawSelectedSipEntities.Name = "mRadioDrawSelectedSipEntities";
            this.mRadioDrawSelectedSipEntities.Size = new System.Drawing.Size(357, 17);
            this.mRadioDrawSelectedSipEntities.TabIndex = 5;
            this.mRadioDrawSelectedSipEntities.TabStop = true;
            this.mRadioDrawSelectedSipEntities.Text = "Draw All with additional data (you can provide additional data for each)";
            this.mRadioDrawSelectedSipEntities.UseVisualStyleBackColor = true;
            // 
            // mGroupSipEntities
            // 
            this.mGroupSipEntities.Controls.Add(this.mRadioDrawAllSipEntities);
            this.mGroupSipEntities.Controls.Add(this.mRadioDrawSelectedSipEntities);
            this.mGroupSipEntities.Location = new System.Drawing.Point(5, 66);
            this.mGroupSipEntities.Name = "mGroupSipEntities";
            this.mGroupSipEntities.Size = new System.Drawing.Size(387, 68);
            this.mGroupSipEntities.TabIndex = 4;
            this.mGroupSipEntities.TabStop = false;
            this.mGroupSipEntities.Text = "Sip Entities";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(407, 475);
            this.MinimumSize = new System.Drawing.Size(415, 275);
            this.Name = "MainForm";
            this.Text = "Routing Policy Viewer";
            this.mGroupOptions.ResumeLayout(false);
            this.mGroupOptions.PerformLayout();
            this.mGroupSipEntities.ResumeLayout(false);
            this.mGroupSipEntities.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion // End of Windows Form Designer generated code
    }
}
