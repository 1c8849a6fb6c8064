/*
 * Shows a progress dialog while an Excel file is imported on a BackgroundWorker that starts when
 * the form loads. The form also acts as the importer's Reporter, supplying the table file, Excel
 * file and import type, and taking status text through SetLabel. The importer's progress reports
 * move the bar, and the worker's completion sets DialogResult and closes the form. Afterwards the
 * caller reads Error and the three record counts.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Galdevia.ProVision.PVNExcelImporter.Model;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.PVNExcelImporter
{
	public class ImportForm : System.Windows.Forms.Form, Reporter
	{
		/// <summary>
		/// Set only when the worker ends with an exception, so it holds a message only after an
		/// Abort result.
		/// </summary>
		private string m_sError;
		private string m_sTableFile;
		private string m_sExcelFile;
		private ExcelImporter.IMPORT_TYPE m_typeImport;
		private System.ComponentModel.IContainer components;
		private Galdevia.ProVision.Common.CommonUI.AnimationControl m_animationControlCog;
		private System.ComponentModel.BackgroundWorker m_threadImportExcel;
		private System.Windows.Forms.Label m_labelOperation;
		private System.Windows.Forms.Button m_buttonCancel;
		private System.Windows.Forms.Button m_buttonHelp;
		private System.Windows.Forms.ProgressBar m_progressBar;

		/// <summary>
		/// Shared by the worker thread during the run and by the count properties, which are
		/// meaningful only after the dialog has closed.
		/// </summary>
		private ExcelImporter m_importer = new ExcelImporter();

		public delegate void SetTextCallback (string sText);

		public string Error
		{
			get { return m_sError; }
		}

		public int ChangedRecordsCnt 
		{
			get {return m_importer.ChangedCnt;}
		}

		public int NewRecordsCnt 
		{
			get {return m_importer.AddedCnt;}
		}

		public int NotModifiedRecordsCnt 
		{
			get {return m_importer.NotChangedCnt;}
		}

		public ImportForm(string sTableFile, string sExcelFile, ExcelImporter.IMPORT_TYPE typeImport)
		{
			m_sTableFile = sTableFile;
			m_sExcelFile = sExcelFile;
			m_typeImport = typeImport;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Runs on the worker thread and passes the worker and its event args to the importer, so
		/// progress reports and the cancel request reach it.
		/// </summary>
		private void m_threadImportExcel_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			BackgroundWorker bw = sender as BackgroundWorker;
			m_importer.Run(this, bw, e); 
		}

		/// <summary>
		/// Raised on the form's thread after the worker has stopped, so IsBusy is false here and
		/// the Close below is not turned into another cancel request.
		/// </summary>
		private void m_threadImportExcel_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			if (e.Cancelled) 
			{
				DialogResult = DialogResult.Cancel;
			} 
			else if (e.Error != null) 
			{
				// Excel is closed only on the error path; a cancelled or successful run leaves
				// that to the importer.
				m_sError = e.Error.Message;
				DialogResult = DialogResult.Abort;
				SetLabel("Closing Excel ...");
				m_importer.CloseExcel();
			} 
			else 
			{
				DialogResult = DialogResult.OK;
			}
			Close();
		}

		private void ProcessingForm_Load(object sender, System.EventArgs e)
		{
			// Skipped in the designer, where the animation and import must not start.
			if (this.DesignMode)
				return;

			m_animationControlCog.StartAnimation();
			m_threadImportExcel.RunWorkerAsync();
		}

		private void m_buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Disabling the button keeps CancelAsync from being requested more than once while the
			// importer winds down.
			if (m_threadImportExcel.WorkerSupportsCancellation)
			{
				m_buttonCancel.Enabled = false;
				m_threadImportExcel.CancelAsync();
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// While the worker runs, a close request becomes a cancel request. Completed closes
			// the form once the importer has stopped.
			if (m_threadImportExcel.IsBusy)
			{
				e.Cancel = true;
				m_buttonCancel.Enabled = false;
				m_threadImportExcel.CancelAsync();
			}
			base.OnFormClosing(e);
		}

		private void m_threadImportExcel_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			// The bar keeps its default 0 to 100 range, so a reported percentage outside it would
			// throw here.
			m_progressBar.Value = e.ProgressPercentage;
		}

		private void m_buttonHelp_Click(object sender, System.EventArgs e)
		{
			// Help is opened on its own thread, so the dialog keeps responding while the import
			// runs.
			new Thread(new ThreadStart(DisplayHelp)).Start();
		}

		//----------------------------------------------------------------------
		// Implementation of the Reporter interface.
		//----------------------------------------------------------------------
		public void SetLabel(string sText)
		{
			// Called from the worker thread by the importer, so the call is marshalled back to the
			// label's thread through Invoke.
			if (m_labelOperation.InvokeRequired)
			{
				SetTextCallback st = new SetTextCallback(SetLabel);
				m_labelOperation.Invoke(st, new object[] {sText});
			}
			else
				m_labelOperation.Text = sText;
		}

		/// <summary>
		/// These getters give the importer the values passed to the constructor.
		/// </summary>
		public string GetTable()
		{
			return m_sTableFile;
		}

		public string GetExcelFile()
		{
			return m_sExcelFile;
		}

		public ExcelImporter.IMPORT_TYPE GetImportType()
		{
			return m_typeImport;
		}

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			// if they pressed F1, show help
			if (keyData == System.Windows.Forms.Keys.F1)
			{
				new Thread(new ThreadStart(DisplayHelp)).Start();
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void DisplayHelp()
		{
			WindowHelper.DisplayHelpFile(null, Config.HelpPath, System.Windows.Forms.HelpNavigator.Topic, Config.HelpMainSection + "/" + Config.HelpProcessTopic, Config.ToolName);
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportForm));
			this.m_labelOperation = new System.Windows.Forms.Label();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_buttonHelp = new System.Windows.Forms.Button();
			this.m_progressBar = new System.Windows.Forms.ProgressBar();
			this.m_animationControlCog = new Galdevia.ProVision.Common.CommonUI.AnimationControl();
			this.m_threadImportExcel = new System.ComponentModel.BackgroundWorker();
			this.SuspendLayout();
			// 
			// m_labelOperation
			// 
			this.m_labelOperation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_labelOperation.Location = new System.Drawing.Point(0, 75);
			this.m_labelOperation.Name = "m_labelOperation";
			this.m_labelOperation.Size = new System.Drawing.Size(338, 23);
			this.m_labelOperation.TabIndex = 1;
			this.m_labelOperation.Text = "Tell the user what is happening...";
			this.m_labelOperation.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
			this.m_buttonCancel.Location = new System.Drawing.Point(90, 142);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.m_buttonCancel.TabIndex = 3;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.UseVisualStyleBackColor = true;
			this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
			// 
			// m_buttonHelp
			// 
			this.m_buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
			this.m_buttonHelp.Location = new System.Drawing.Point(171, 142);
			this.m_buttonHelp.Name = "m_buttonHelp";
			this.m_buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.m_buttonHelp.TabIndex = 4;
			this.m_buttonHelp.Text = "Help";
			this.m_buttonHelp.UseVisualStyleBackColor = true;
			this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
			// 
			// m_progressBar
			// 
			this.m_progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_progressBar.Location = new System.Drawing.Point(3, 102);
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.Size = new System.Drawing.Size(332, 23);
			this.m_progressBar.TabIndex = 2;
			// 
			// m_animationControlCog
			// 
			this.m_animationControlCog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.m_animationControlCog.Bitmap = Galdevia.ProVision.PVNExcelImporter.Properties.Resources.Cogs;
			this.m_animationControlCog.FramesCount = 6;
			this.m_animationControlCog.Location = new System.Drawing.Point(112, 0);
			this.m_animationControlCog.Name = "m_animationControlCog";
			this.m_animationControlCog.Size = new System.Drawing.Size(113, 72);
			this.m_animationControlCog.TabIndex = 0;
			// 
			// m_threadImportExcel
			// 
			this.m_threadImportExcel.WorkerReportsProgress = true;
			this.m_threadImportExcel.WorkerSupportsCancellation = true;
			this.m_threadImportExcel.DoWork += new System.ComponentModel.DoWorkEventHandler(this.m_threadImportExcel_DoWork);
			this.m_threadImportExcel.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.m_threadImportExcel_RunWorkerCompleted);
			this.m_threadImportExcel.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.m_threadImportExcel_ProgressChanged);
			// 
			// ImportForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(337, 179);
			this.Controls.Add(this.m_progressBar);
			this.Controls.Add(this.m_buttonHelp);
			this.Controls.Add(this.m_buttonCancel);
			this.Controls.Add(this.m_labelOperation);
			this.Controls.Add(this.m_animationControlCog);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(350, 169);
			this.Name = "ImportForm";
			this.Text = "Importing Excel File ...";
			this.Load += new System.EventHandler(this.ProcessingForm_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
