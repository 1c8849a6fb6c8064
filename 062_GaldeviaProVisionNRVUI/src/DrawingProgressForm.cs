/*
 * Supplies the NRV dataset and diagram drawer that the base drawing progress form works through,
 * and builds the results and selection dialogs from that dataset. InitializeComponent creates both
 * objects, so the properties and factory methods below rely on the constructor having run.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonDiagramUI;
using Galdevia.ProVision.NRV.Data;

namespace Galdevia.ProVision.NRV.UI
{
	public class DrawingProgressForm : BaseDrawingProgressForm
	{
		private System.ComponentModel.IContainer components;
		private NRVDataset mDataset;
		private NRVDiagramDrawer mDiagramDrawer;

		/// <summary>
		/// The base class reaches the dataset and drawer only through these overrides, so both
		/// return the fields InitializeComponent fills in.
		/// </summary>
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

		/// <summary>
		/// The results form gets this form's own dataset instance.
		/// </summary>
		protected override BaseConfigResultsForm NewConfigResultsForm()
		{
			return new ConfigResultsForm(mDataset);
		}

		/// <summary>
		/// Other draw categories skip the dialog and return OK; for selected-region drawing, the
		/// selection form's result, including Cancel, goes back to the base unchanged.
		/// </summary>
		protected override DialogResult OnDisplaySelection()
		{
			DialogResult retValue = DialogResult.OK;

			if (NRVConfig.Instance.DrawCategory == DrawCategory.DrawSelectedNRConnections)
			{             
				NetworkRegionSelectionForm form = new NetworkRegionSelectionForm(mDataset.NRTables.NetworkRegion);
				retValue = form.ShowDialog();
			}

			return retValue;
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mDataset = new Galdevia.ProVision.NRV.Data.NRVDataset();
			this.mDiagramDrawer = new Galdevia.ProVision.NRV.Data.NRVDiagramDrawer(this.components);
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
	}
}
