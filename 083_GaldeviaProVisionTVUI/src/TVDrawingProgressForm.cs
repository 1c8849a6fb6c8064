using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.TV.Data;

namespace Galdevia.ProVision.TV.UI
{
    /// <summary>
    /// Draws the open trunk project: the network and Trunk Listing pages, or the cloud page, as
    /// the diagram options say. A switch whose platform runs on one of several servers has its
    /// server chosen first.
    /// </summary>
    public class TVDrawingProgressForm : BaseDrawingProgressForm
    {
        private System.ComponentModel.IContainer components;
        private TVDiagramDrawer m_tvDiagramDrawer;
        private readonly TVDataset m_tvDataset;

        /// <summary>
        /// projectPath is the project's file, or null while it is not saved.
        /// </summary>
        public TVDrawingProgressForm(TVDataset tvDataset, string projectPath) : base(projectPath)
        {
            m_tvDataset = tvDataset;
            InitializeComponent();
            // Errors logged by earlier jobs (archiving, passwords) do not stop this drawing; the
            // loading clears the log they are in.
            Log.Instance.ClearProcessedErrors();
        }

        protected override BaseDiagramDataset Dataset
        {
            get { return m_tvDataset; }
        }

        protected override BaseDiagramDrawer DiagramDrawer
        {
            get { return m_tvDiagramDrawer; }
        }

        protected override BaseConfigResultsForm NewConfigResultsForm()
        {
            return new BaseConfigResultsForm(m_tvDataset);
        }

        /// <summary>
        /// A Cancel of the server choice is returned to the caller, which then draws nothing.
        /// </summary>
        protected override DialogResult OnDisplaySelection()
        {
            if (!m_tvDataset.IsServerSelectionRequired())
            {
                return DialogResult.OK;
            }
            ServerSelectionForm dlg = new ServerSelectionForm(m_tvDataset);
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                m_tvDataset.UpdateSwitchPlatforms(dlg.SwitchPlatforms);
            }
            return result;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_tvDiagramDrawer = new TVDiagramDrawer(this.components);
            this.SuspendLayout();
            // 
            // TVDrawingProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(299, 113);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TVDrawingProgressForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
