/*
 * Creates the conversion table from the target and ASM configuration paths, completes the
 * migration report, and then lets the user open a subscribers report. DoWork does the processing.
 * LoadComplete enables the subscribers button unless the data was canceled. The subscriber report
 * object is built on the first click and reused afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.HSMT.UI;
using Galdevia.ProVision.HSMT.Data;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.HSMT.UI

{
	/// <summary>
	/// Processing dialog that creates the conversion table.
	/// </summary>
	public class CreateTable : ProcessingDialog
	{
		/// <summary>
		/// Cached subscriber report; null until a report has been built, and reset to null if
		/// displaying it fails.
		/// </summary>
		private BaseExcelReport m_SubscriberReport;
		private System.ComponentModel.IContainer components;

		public CreateTable( string targetCMconfigPath, string sourceCMConfigPath, string AsmConfigPath, HSMTDataSet data ) : base( targetCMconfigPath, sourceCMConfigPath, AsmConfigPath, data )
		{
			// Clears the log and summary so this run starts without entries left from earlier
			// runs.
			mData.Log.Clear();
			mData.Summary.Clear();

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Relabels the next button and keeps the subscribers, log and report buttons disabled
			// until processing finishes.
			m_buttonNext.Text = "&Re-run";
			mButtonSubscribers.Visible = true;
			mButtonSubscribers.Enabled = false;
			mButtonLog.Enabled = false;
			mButtonReport.Enabled = false;
		}

		public CreateTable()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void DoWork()
		{
			mData.CreatePvnTable( m_sTargetCMConfig, m_sAsmConfig );
			// Marks the final processing call after the table is created and before the migration
			// report is completed.
			m_bFinalProcessingCall = true;
			mData.CompleteMigrationReport();

		}
		protected override void LoadComplete()
		{
			base.LoadComplete();
			if ( mData.Canceled )
				mButtonSubscribers.Enabled = false;
			else
				mButtonSubscribers.Enabled = true;

		}


		private void mButtonSubscribers_Click(object sender, System.EventArgs e)
		{
			// The first click builds an Excel or CSV report, depending on the configuration. Later
			// clicks reuse the cached report through DisplayOnly.
			if (m_SubscriberReport == null)
			{
				if ( HSMTConfig.Instance.UseExcel )
				{
					m_SubscriberReport = new ExcelReport ( "Subscribers", mData.Subscribers, m_sTargetCMConfig );
				}
				else
				{
					m_SubscriberReport = new HsmtCsvReport( "Subscribers", mData.Subscribers, m_sTargetCMConfig );
				}
				try
				{
					m_SubscriberReport.DisplayReport();
				}
				catch ( Exception ex )
				{
					MessageBox.Show ( "Could not display the Log Report: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop );
					// Dropping the failed report lets the next click rebuild it and try again.
					m_SubscriberReport = null;
				}
			}
			else
				m_SubscriberReport.DisplayOnly();
		}

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateTable));
            this.SuspendLayout();
            //
            // mButtonSubscribers
            // 
            this.mButtonSubscribers.Click += new System.EventHandler(this.mButtonSubscribers_Click);
            // 
            // CreateTable
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(656, 379);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CreateTable";
            this.ResumeLayout(false);

		}
		#endregion


	}
}
