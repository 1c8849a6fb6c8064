/*
 * Runs a modal progress dialog that drives diagram drawing on a BackgroundWorker. Load starts the
 * worker and subscribes to progress from the dataset and the drawer. The worker loads the dataset
 * from the config path, then shows the results and selection dialogs on the UI thread through
 * Invoke, and then draws. Progress from both sources is throttled and forwarded through
 * ReportProgress. When the worker completes, the dialog reports any error and closes itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonUI;


namespace Galdevia.ProVision.Common.CommonDiagramUI
{
  public partial class BaseDrawingProgressForm : System.Windows.Forms.Form
  {
    readonly string mConfigPath;
    /// <summary>
    /// Time the last progress event arrived, whether or not it was forwarded; used for throttling.
    /// </summary>
    DateTime mLastProgressUpdate = DateTime.Now;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button mCancelButton;
    private System.Windows.Forms.ProgressBar mProgressBar;
    private System.Windows.Forms.Label mLabel;
    private System.Windows.Forms.Label mProgressLabel;
    private System.ComponentModel.BackgroundWorker mDrawingThread;

    public BaseDrawingProgressForm(string configPath)
      : this()
    {
      mConfigPath = configPath;
    }

    protected BaseDrawingProgressForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Hook for subclasses, called on the UI thread; any result other than OK skips drawing.
    /// </summary>
    protected virtual DialogResult OnDisplaySelection()
    {
      return DialogResult.OK;
    }

    #region Implementation
    void DisplayResults()
    {
      // Called from the worker thread; Invoke runs this on the UI thread and blocks the worker
      // until the results dialog closes.
      if (this.InvokeRequired)
      {
        this.Invoke(new SimpleCallback(DisplayResults));
      }
      else
      {
        if (NewConfigResultsForm().ShowDialog() != DialogResult.OK)
        {
          // A non-OK result cancels both the dataset and the drawer, so the Cancelled checks in
          // DoWork stop further steps.
          mCancelButton_Click(null, null);
        }
      }
    }

    DialogResult DisplaySelection()
    {
      DialogResult res = DialogResult.OK;

      if (this.InvokeRequired)
      {
        // Invoke returns object, so the dialog result is cast back.
        res = (DialogResult)this.Invoke(new DialogResultCallback(DisplaySelection));
      }
      else
      {
        res = OnDisplaySelection();
      }
      return res;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Windows Event Handlers

    private void InitializeComponent()
    {
      this.mCancelButton = new System.Windows.Forms.Button();
      this.mProgressBar = new System.Windows.Forms.ProgressBar();
      this.mLabel = new System.Windows.Forms.Label();
      this.mProgressLabel = new System.Windows.Forms.Label();
      this.mDrawingThread = new System.ComponentModel.BackgroundWorker();
      this.SuspendLayout();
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

    void BaseDrawingProgressForm_Load(object sender, System.EventArgs e)
    {
      if (!DesignMode)
      {
        mDrawingThread.RunWorkerAsync();
        Dataset.ProgressChanged += new ProgressChangedEventHandler(DiagramDrawing_ProgressChanged);
        DiagramDrawer.ProgressChanged += new ProgressChangedEventHandler(DiagramDrawing_ProgressChanged);
      }
    }

    private void mCancelButton_Click(object sender, System.EventArgs e)
    {
      // These calls only request cancellation; DoWork acts on the Cancelled flags.
      Dataset.Cancel();
      DiagramDrawer.Cancel();
    }

    private void mDrawingThread_DoWork(object sender, DoWorkEventArgs e)
    {
      // Errors or warnings are saved and shown first. Warnings alone still allow drawing, but
      // errors stop it. After drawing, results are shown again only if new errors arose.
      Dataset.Load(mConfigPath);

      if (!Dataset.Cancelled)
      {
        if (Dataset.HasProcessErrors || Dataset.HasProcessWarnings)
        {
          Dataset.Save();
          DisplayResults();
        }

        if (!Dataset.Cancelled && !Dataset.HasProcessErrors)
        {
          if (Dataset.HasRelevantData)
          {
            if (DisplaySelection() == DialogResult.OK)
            {
              DiagramDrawer.Draw(Dataset);

              if (!DiagramDrawer.Cancelled)
              {
                Dataset.Save();

                if (Dataset.HasProcessErrors)
                {
                  DisplayResults();
                }
              }
            }
          }
          else
          {
            MessageBox.Show("There is no relevant data to display", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
        }
      }
    }

    private void mDrawingThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      // Raised on the thread that started the worker (the UI thread, from Load), so controls can
      // be set directly.
      mProgressBar.Value = e.ProgressPercentage;
      mProgressLabel.Text = e.UserState.ToString();
    }

    private void mDrawingThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // The dataset may outlive this form (TV draws its open project): its progress no longer comes here.
      Dataset.ProgressChanged -= new ProgressChangedEventHandler(DiagramDrawing_ProgressChanged);
      // An exception thrown in DoWork arrives here as e.Error.
      if (e.Error != null)
      {
        MessageBox.Show("An error occurred while drawing the Visio diagram.\n" + e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }

      this.Close();
    }
    #endregion Windows Event Handlers

    #region Mediator Event Handlers
    void DiagramDrawing_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      // 0 and 100 are always forwarded, and other values only when more than 10 ms have passed
      // since the previous event received. For example, events at 0, 5 and 12 ms with values 3, 4
      // and 5: 3 passes if the earlier event was long ago, and 4 and 5 are dropped.
      if (e.ProgressPercentage == 0 || e.ProgressPercentage == 100 || DateTime.Now > mLastProgressUpdate.AddMilliseconds(10))
      {
        mDrawingThread.ReportProgress(e.ProgressPercentage, e.UserState);
      }

      mLastProgressUpdate = DateTime.Now;
    }
    #endregion

    /// <summary>
    /// Delegates for Invoke so the worker thread can call back onto the UI thread.
    /// </summary>
    private delegate void SimpleCallback();
    private delegate DialogResult DialogResultCallback();
  }
}
