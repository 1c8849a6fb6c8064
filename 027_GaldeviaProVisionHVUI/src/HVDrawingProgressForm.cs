/*
 * Supplies the HV-specific dataset, diagram drawer and report form to the shared drawing-progress
 * base form, and runs the selection dialogs that narrow what gets drawn. Both the drawer and the
 * dataset are created in InitializeComponent. The same dataset instance is handed to the report
 * form, the location picker and the media server picker, so selections written by those dialogs
 * are visible to the drawer and the report. OnDisplaySelection returns the last dialog result, so
 * a Cancel from either dialog is passed back to the base form.
 */
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.HV.Data;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Galdevia.ProVision.HV.UI
{
    /// <summary>
    /// The HV version of HVDrawingProgressForm .
    /// </summary>
    ///
    [System.Runtime.InteropServices.ComVisible(false)]
    public class HVDrawingProgressForm : BaseDrawingProgressForm
    {
        /// <summary>
        /// Keeps the path given to the base constructor; the protected constructor leaves it null.
        /// </summary>
        private readonly string hvConfigPath;
        private System.ComponentModel.IContainer components;
        private Galdevia.ProVision.HV.Data.HVDiagramDrawer m_hvDiagramDrawer;
        private Galdevia.ProVision.HV.Data.HVDiagramDataset m_hvDiagramDataset;

        /// <summary>
        /// Constructor for HVDrawingProgressForm.  Calls base class constructors and InitializeComponent for Hv classes.
        /// </summary>
        /// 
        public HVDrawingProgressForm(string configPath) : base(configPath)
        {
            this.hvConfigPath = configPath;
            InitializeComponent();


        }

        /// <summary>
        /// Runs the base class's parameterless constructor instead of passing a configuration path.
        /// </summary>
        protected HVDrawingProgressForm()
        {
            InitializeComponent();
        }

        #region implementations protected...

        protected override BaseDiagramDataset Dataset
        {
            get
            {
                return this.m_hvDiagramDataset;
            }
        }

        protected override BaseDiagramDrawer DiagramDrawer
        {
            get
            {
                return this.m_hvDiagramDrawer;
            }
        }

        /// <summary>
        /// Built over the same dataset, so the report reflects the locations and server chosen in
        /// OnDisplaySelection.
        /// </summary>
        protected override BaseConfigResultsForm NewConfigResultsForm()
        {
            return new HVReportForm(this.m_hvDiagramDataset);
        }

        protected override DialogResult OnDisplaySelection()
        {
            //Location selection
            DialogResult dlgresult = DialogResult.OK;
            // When every location is to be drawn, the location dialog is skipped, dlgresult stays
            // OK and SelectedLocations is left unchanged.
            bool drawall = HVConfig.Instance.DrawAllLocations;
            if (!drawall)
            {
                LocationSelectionForm locdlg = new LocationSelectionForm(this.m_hvDiagramDataset);
                dlgresult = locdlg.ShowDialog();
            }

            if (dlgresult == DialogResult.OK)
            {
                if (m_hvDiagramDataset.IsMainSiteLocationSelectionRequired() || m_hvDiagramDataset.IsMediaServerSelectionRequired())
                {
                    MediaServerSelect dlg = new MediaServerSelect(this.m_hvDiagramDataset);
                    // With no data the server dialog is not shown and OK is returned without
                    // setting MainSiteLocation or SelectedServer.
                    if (dlg.HasData)
                    {
                        dlgresult = dlg.ShowDialog();
                        if (dlgresult == DialogResult.OK)
                        {
                            string location = dlg.SelectedLocationValue;

                            // Values of one character or fewer are ignored. For "12:North", Split
                            // gives "12" and "North" and MainSiteLocation becomes 12; a
                            // non-numeric first part makes Int32.Parse throw.
                            if ((location != null) && (location.Length > 1))
                            {
                                string[] arrLocation = location.Split(':');
                                m_hvDiagramDataset.MainSiteLocation = (arrLocation != null) && (arrLocation.Length > 0) ? Int32.Parse(arrLocation.First()) : -1;
                            }
                            // Set on every OK, even when the location value was too short to
                            // parse.
                            m_hvDiagramDataset.SelectedServer = dlg.SelectedServerValue;
                        }
                    }
                }
            }

            return dlgresult;
        }

        #endregion implementations

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The drawer was registered with components, so disposing components also disposes the
            // drawer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.m_hvDiagramDrawer = new Galdevia.ProVision.HV.Data.HVDiagramDrawer(this.components);
            this.m_hvDiagramDataset = new Galdevia.ProVision.HV.Data.HVDiagramDataset();
            ((System.ComponentModel.ISupportInitialize)(this.m_hvDiagramDataset)).BeginInit();
            this.SuspendLayout();
            // 
            // m_hvDiagramDataset
            // 
            this.m_hvDiagramDataset.BoundForm = null;
            this.m_hvDiagramDataset.DataSetName = "BaseDiagramDataset";
            this.m_hvDiagramDataset.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // HVDrawingProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(299, 113);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "HVDrawingProgressForm";
            ((System.ComponentModel.ISupportInitialize)(this.m_hvDiagramDataset)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
