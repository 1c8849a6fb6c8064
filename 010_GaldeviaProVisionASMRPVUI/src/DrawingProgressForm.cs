/*
 * Progress form for RPV diagrams that gives its base class the RPV dataset and diagram drawer and
 * creates the follow-up forms. InitializeComponent creates both objects, and the base reads them
 * through the overridden Dataset and DiagramDrawer properties. NewConfigResultsForm hands that
 * same dataset and the config path to ConfigResultsForm. When the config option is on,
 * OnDisplaySelection collects the distinct SIP entity locations and shows a location picker until
 * it returns OK or Cancel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.Common.CommonDiagramData;

using Galdevia.ProVision.ASM_RPV.Data;

using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.ASM_RPV.UI
{
    public class DrawingProgressForm : BaseDrawingProgressForm
    {
        /// <summary>
        /// Kept here because this class passes the path to ConfigResultsForm and
        /// LocationSelectionForm.
        /// </summary>
        private readonly string asmConfigPath;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private RPVDataset mDataset;
        private RPVDiagramDrawer mDiagramDrawer;

        #region Properties
        protected override BaseDiagramDataset Dataset
        {
            get
            {
                return mDataset;
            }
        }

        protected override BaseDiagramDrawer DiagramDrawer
        {
            get
            {
                return mDiagramDrawer;
            }
        }
        #endregion

        public DrawingProgressForm(string configPath)
            : base(configPath)
        {
            //
            // Required for Windows Form Designer support
            //
            this.asmConfigPath = configPath;
            // mDataset and mDiagramDrawer are null until this runs. The drawer is created with
            // components, so Dispose releases it.
            InitializeComponent();
        }

        protected override BaseConfigResultsForm NewConfigResultsForm()
        {
            // The results form shares this form's dataset, so it shows whatever the drawing filled
            // in.
            return new ConfigResultsForm(mDataset, asmConfigPath);
        }

        protected override DialogResult OnDisplaySelection()
        {
            
            DialogResult ret = DialogResult.OK;
            // With the option off, OK is returned and no dialog is shown.
            if (RPVConfig.Instance.DrawSelectedSipEntities)
            {
                var locations = new List<string>();
                // Rows are enumerated as objects and cast to SipEntityRow, so every row must be of
                // that type.
                foreach (var se in mDataset.RPVTables.SipEntity.Rows) 
                {
                    locations.Add(((RPVTables.SipEntityRow)se).Location);
                }
                // Distinct keeps the first occurrence of each location in order, so locations "A",
                // "B", "A" give ["A", "B"].
                var dist_locations = locations.Distinct().ToList<string>();
                // A new dialog is created on each pass. Any result other than OK or Cancel shows
                // it again.
                do
                {
                    LocationSelectionForm lsForm = new LocationSelectionForm(dist_locations, asmConfigPath);
                    ret = lsForm.ShowDialog();
                } while (ret != DialogResult.OK && ret != DialogResult.Cancel);
            }
            return ret;
        }

        #region Windows Forms Designer Generated Code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the dataset and drawer that the Dataset and DiagramDrawer properties return.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mDataset = new Galdevia.ProVision.ASM_RPV.Data.RPVDataset();
            this.mDiagramDrawer = new Galdevia.ProVision.ASM_RPV.Data.RPVDiagramDrawer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.mDataset)).BeginInit();
            this.SuspendLayout();
            // 
            // mDataset
            // 
            this.mDataset.DataSetName = "BaseDiagramDataset";
            this.mDataset.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // DrawingProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(299, 110);
            this.Name = "DrawingProgressForm";
            ((System.ComponentModel.ISupportInitialize)(this.mDataset)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
