/*
 * Builds the PVN table and the MGC import file from the shared dataset, then completes the
 * migration report with the replaced TNs and saves those replacements as CSV. DoWork runs these
 * data steps in sequence. LoadComplete lets the base finish first, then enables the Subscribers
 * button only if the run was not canceled and voicemail mapping is configured. The Subscribers
 * button builds its report on the first click and reuses it after that.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.NMT.Data;

namespace Galdevia.ProVision.NMT.UI
{
	public class CreateTable : ProcessingDialog
	{
		/// <summary>
		/// Cached subscriber report; null means it has not been built yet or its last display
		/// failed, so the next click rebuilds it.
		/// </summary>
		private BaseExcelReport m_SubscriberReport;
		/// <summary>
		/// Supplies the replaced TNs to the migration report and writes them out as CSV in DoWork.
		/// </summary>
		private CS1kTNReplacement m_TNReplacement;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CreateTable(
				 string configPath
			   , string cs1kConfigPath
			   , string AsmConfigPath
			   , string sCustId
			   , NMTDataSet data
			   , CS1kTNReplacement TnReplacement
		)
			: base(
				configPath
			  , cs1kConfigPath
			  , AsmConfigPath
			  , sCustId
			  , data
			)
		{
			// Empties the shared log and summary before this dialog's processing adds to them.
			mData.Log.Clear();
			mData.Summary.Clear();

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_buttonNext.Text = "&Re-run";
			// The Subscribers button is shown here but stays disabled until LoadComplete decides
			// to enable it.
			mButtonSubscribers.Visible = true;
			mButtonSubscribers.Enabled = false;
			mButtonLog.Enabled = false;
			mButtonReport.Enabled = false;

			m_TNReplacement = TnReplacement;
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
			mData.CreatePvnTable(m_sConfig, m_sAsmConfig);

			mData.CreateMgcImportFile(m_sAsmConfig);

			m_bFinalProcessingCall = true;

			mData.CompleteMigrationReport(m_TNReplacement.TNsReplaced);

			m_TNReplacement.StoreReplacedTNsAsCSV();
		}

		protected override void LoadComplete()
		{
			//
			// call the base class to do all its work.
			//
			base.LoadComplete();

			// A canceled run keeps Subscribers disabled and skips the voicemail check.
			if(mData.Canceled)
			{
				mButtonSubscribers.Enabled = false;
				return;
			}

			if(NMTConfig.Instance.MapVoicemail)
			{
				mButtonSubscribers.Enabled = true;
			}
		}

		private void mButtonSubscribers_Click(object sender, System.EventArgs e)
		{
			// Only the first click builds a report, as Excel or CSV depending on configuration;
			// later clicks call DisplayOnly on the cached one.
			if(m_SubscriberReport == null)
			{
				if(NMTConfig.Instance.UseExcel)
				{
					m_SubscriberReport = new ExcelReport("Subscribers",
												 mData.Subscribers,
												 m_sConfig);
				}

				else
				{
					m_SubscriberReport = new NmtCsvReport("Subscribers",
												 mData.Subscribers,
												 m_sConfig);
				}

				try
				{
					m_SubscriberReport.DisplayReport();
				}
				catch(Exception ex)
				{
					MessageBox.Show("Could not display the Log Report: " + ex.Message, "Error", MessageBoxButtons.OK,
						MessageBoxIcon.Hand);
					// Dropping the failed report makes the next click try building it again.
					m_SubscriberReport = null;
				}
			}
			else
				{
				m_SubscriberReport.DisplayOnly();
			}
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.mButtonSubscribers.Click += new System.EventHandler(this.mButtonSubscribers_Click);
			// 
			// CreateTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(656, 379);
			this.Name = "CreateTable";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
