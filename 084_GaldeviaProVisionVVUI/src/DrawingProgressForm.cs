/*
 * Supplies its own dataset, diagram drawer, results form and vector selection step to the shared
 * drawing progress form. The dataset and drawer are created in InitializeComponent, which runs
 * after the base constructor, so Dataset and DiagramDrawer return null until then. The same
 * dataset instance feeds the selection dialog and the results form.
 */
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.VV.Data;

namespace Galdevia.ProVision.VV.UI
{
    /// <summary>
    /// Loads the config's vectors and draws them; the vectors to draw are chosen first unless all
    /// are drawn.
    /// </summary>
    public class DrawingProgressForm : BaseDrawingProgressForm
    {
        private System.ComponentModel.IContainer components;
        private VVDataset mDataset;
        private VVDiagramDrawer mDiagramDrawer;

        protected override BaseDiagramDataset Dataset
        {
            get { return mDataset; }
        }

        protected override BaseDiagramDrawer DiagramDrawer
        {
            get { return mDiagramDrawer; }
        }

        public DrawingProgressForm(string configPath) : base(configPath)
        {
            InitializeComponent();
        }

        protected override BaseConfigResultsForm NewConfigResultsForm()
        {
            return new ConfigResultsForm(mDataset);
        }

        protected override DialogResult OnDisplaySelection()
        {
            // With DrawAllVectors set, no dialog is shown and OK is returned at once. Otherwise
            // the dialog's own result is returned, and its ticks have been written into the
            // dataset's Vector table rows.
            if (VVConfig.Instance.DrawAllVectors)
            {
                return DialogResult.OK;
            }
            return new VectorSelectionForm(mDataset.VVTables.Vector).ShowDialog();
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
            this.mDataset = new VVDataset();
            this.mDiagramDrawer = new VVDiagramDrawer(this.components);
            this.SuspendLayout();
            // 
            // DrawingProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(299, 110);
            this.Name = "DrawingProgressForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
