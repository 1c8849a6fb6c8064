/*
 * Runs a load, save and diagram-drawing job on a BackgroundWorker behind a small modal progress
 * dialog with a cancel button. DoWork loads the data from the given path and saves it. It then
 * shows a results form and an optional selection form, marshalled to the UI thread, before asking
 * the drawer to draw. Progress events from the dataset and the drawer are throttled and relayed
 * through the worker, so the bar and label are updated on the UI thread. When the worker finishes,
 * any error is reported and the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.AVT.Data;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.AVT.UI
{
    public class ProcessingDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button mCancelButton;
        private System.Windows.Forms.ProgressBar mProgressBar;
        private System.Windows.Forms.Label mLabel;
        private System.Windows.Forms.Label mProgressLabel;
        private System.ComponentModel.BackgroundWorker mDrawingThread;
        private Galdevia.ProVision.AVT.Data.AVTDataSet mDataset;
        private Galdevia.ProVision.AVT.Data.AVTDiagramDrawer mDiagramDrawer;

        protected Galdevia.ProVision.AVT.Data.AVTDiagramDrawer DiagramDrawer
        {
            get { return mDiagramDrawer; }
        }

        protected Galdevia.ProVision.AVT.Data.BaseAVTDataSet Dataset
        {
            get { return mDataset; }
        }

        private readonly string mXmlPath;

        /// <summary>
        /// The path is kept for DoWork, which loads from it once the form has loaded; the protected
        /// constructor leaves it null.
        /// </summary>
        public ProcessingDialog(string xmlPath)
            : this()
        {
            this.mXmlPath = xmlPath;
        }

        /// <summary>
        /// Time of the last relayed progress report, read and written only by
        /// DiagramDrawing_ProgressChanged.
        /// </summary>
        private DateTime mLastProgressUpdate = DateTime.Now;
        protected ProcessingDialog()
        {
            InitializeComponent();
        }

        protected ASCIReportResultsForm NewConfigResultsForm()
        {
            return new ASCIReportResultsForm(mDataset);
        }

        /// <summary>
        /// DoWork calls this on the worker thread, so it re-invokes itself on the UI thread before
        /// showing the form. Any result other than OK runs the cancel handler, which sets the
        /// dataset's Cancelled flag that DoWork checks next.
        /// </summary>
        private void DisplayResults()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SimpleCallback(DisplayResults));
                return;
            }

            if (this.NewConfigResultsForm().ShowDialog() != DialogResult.OK)
            {
                mCancelButton_Click(null, null);
            }
        }

        /// <summary>
        /// Same marshalling as DisplayResults, but Invoke returns the boxed DialogResult from the
        /// UI-thread call, so it must be cast back.
        /// </summary>
        private DialogResult DisplaySelection()
        {
            DialogResult result = DialogResult.OK;
            if (this.InvokeRequired)
                result = (DialogResult) this.Invoke(new DialogResultCallback(DisplaySelection));
            else
                result = OnDisplaySelection();

            return result;
        }

        protected DialogResult OnDisplaySelection()
        {
            DialogResult result = DialogResult.OK;
            // The server choice is offered only for the selected-SMGR category with at least one server;
            // otherwise OK is returned and drawing goes ahead.
            if ((AVTConfig.Instance.DrawCategory == DrawCategory.DrawSelectedSMGRConnections &&
                 mDataset.GetSMGRs().Count > 0))
            {
                SMGRSelectionForm selectionForm = new SMGRSelectionForm(mDataset);
                result = selectionForm.ShowDialog();
            }
            return result;
        }

        /// <summary>
        /// Outside the designer, starting the worker here ties the job's lifetime to the dialog
        /// being shown.
        /// </summary>
        private void BaseDrawingProgressForm_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                mDrawingThread.RunWorkerAsync();
                mDataset.ProgressChanged += DiagramDrawing_ProgressChanged;
                DiagramDrawer.ProgressChanged += DiagramDrawing_ProgressChanged;
            }
        }

        /// <summary>
        /// Cancelling both objects lets DoWork stop at whichever stage is running, since it tests
        /// the dataset's and drawer's Cancelled flags between steps.
        /// </summary>
        private void mCancelButton_Click(object sender, EventArgs e)
        {
            mDataset.Cancel();
            this.DiagramDrawer.Cancel();
        }

        /// <summary>
        /// Each stage runs only if the previous one was not cancelled. After drawing, the results
        /// form is shown a second time only when the second save reports process errors.
        /// </summary>
        private void mDrawingThread_DoWork(object sender, DoWorkEventArgs e)
        {
            mDataset.Load(this.mXmlPath);
            if (!mDataset.Cancelled)
            {
                mDataset.Save();
                DisplayResults();

                if (!mDataset.Cancelled)
                {
                    if (!mDataset.HasProcessErrors)
                    {
                        if (mDataset.HasRelevantData)
                        {
                            if (DisplaySelection() == DialogResult.OK)
                            {
                                DiagramDrawer.Draw(mDataset);
                                if (!DiagramDrawer.Cancelled)
                                {
                                    mDataset.Save();
                                    if (mDataset.HasProcessErrors)
                                    {
                                        DisplayResults();
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("There is no relevant data to display", "Information", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread via ReportProgress; the percentage must fall within the bar's
        /// default 0 to 100 range.
        /// </summary>
        private void mDrawingThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            mProgressBar.Value = e.ProgressPercentage;
            mProgressLabel.Text = e.UserState.ToString();
        }

        /// <summary>
        /// Exceptions thrown in DoWork arrive here in e.Error; the dialog closes either way.
        /// </summary>
        private void mDrawingThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show("An error occurred while drawing the Visio diagram.\n" + e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            this.Close();
        }

        /// <summary>
        /// Reports at 0 and 100 always pass, and others only once more than 10 ms have passed since
        /// the last relay. For example, a 42% report 4 ms after the previous one is dropped, so the
        /// UI thread is not flooded. ReportProgress needs WorkerReportsProgress set to true.
        /// </summary>
        private void DiagramDrawing_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 0 || e.ProgressPercentage == 100 || DateTime.Now > mLastProgressUpdate.AddMilliseconds(10))

            {
                mDrawingThread.ReportProgress(e.ProgressPercentage, e.UserState);
                mLastProgressUpdate = DateTime.Now;
            }
        }

        /// <summary>
        /// The container also holds the object passed to the drawer's constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mDiagramDrawer = new Galdevia.ProVision.AVT.Data.AVTDiagramDrawer(this.components);
            this.mDataset = new Galdevia.ProVision.AVT.Data.AVTDataSet();
            this.mCancelButton = new System.Windows.Forms.Button();
            this.mProgressBar = new System.Windows.Forms.ProgressBar();
            this.mLabel = new System.Windows.Forms.Label();
            this.mProgressLabel = new System.Windows.Forms.Label();
            this.mDrawingThread = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.mDataset)).BeginInit();
            this.SuspendLayout();
            // 
            // mDataset
            // 
            this.mDataset.BoundForm = null;
            this.mDataset.DataSetName = "BaseAVTDataSet";
            this.mDataset.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // mCancelButton
            // 
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Location = new System.Drawing.Point(118, 76);
            this.mCancelButton.Margin = new System.Windows.Forms.Padding(2);
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.Size = new System.Drawing.Size(75, 23);
            this.mCancelButton.TabIndex = 2;
            this.mCancelButton.Text = "&Cancel";
            this.mCancelButton.UseVisualStyleBackColor = true;
            this.mCancelButton.Click += new System.EventHandler(this.mCancelButton_Click);
            // 
            // mProgressBar
            // 
            this.mProgressBar.Location = new System.Drawing.Point(12, 44);
            this.mProgressBar.Margin = new System.Windows.Forms.Padding(2);
            this.mProgressBar.Name = "mProgressBar";
            this.mProgressBar.Size = new System.Drawing.Size(276, 19);
            this.mProgressBar.TabIndex = 1;
            // 
            // mLabel
            // 
            this.mLabel.AutoSize = true;
            this.mLabel.Location = new System.Drawing.Point(9, 14);
            this.mLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.mLabel.Name = "mLabel";
            this.mLabel.Size = new System.Drawing.Size(0, 13);
            this.mLabel.TabIndex = 0;
            // 
            // mProgressLabel
            // 
            this.mProgressLabel.Location = new System.Drawing.Point(12, 14);
            this.mProgressLabel.Name = "mProgressLabel";
            this.mProgressLabel.Size = new System.Drawing.Size(276, 13);
            this.mProgressLabel.TabIndex = 0;
            this.mProgressLabel.Text = "Starting the Visio© diagram drawing process...";
            // 
            // mDrawingThread
            // 
            this.mDrawingThread.WorkerReportsProgress = true;
            this.mDrawingThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mDrawingThread_DoWork);
            this.mDrawingThread.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.mDrawingThread_RunWorkerCompleted);
            this.mDrawingThread.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.mDrawingThread_ProgressChanged);
            // 
            // BaseDrawingProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(299, 110);
            this.ControlBox = false;
            this.Controls.Add(this.mProgressLabel);
            this.Controls.Add(this.mCancelButton);
            this.Controls.Add(this.mProgressBar);
            this.Controls.Add(this.mLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "BaseDrawingProgressForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Drawing Visio© Diagram ...";
            this.Load += new System.EventHandler(this.BaseDrawingProgressForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Lets Invoke marshal DisplaySelection and carry its result back to the worker thread.
        /// </summary>
        private delegate DialogResult DialogResultCallback();

        private delegate void SimpleCallback();
    }
}
