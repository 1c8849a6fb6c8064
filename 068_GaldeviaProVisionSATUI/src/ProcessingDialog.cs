/*
 * Shows progress while either rule steps or report generation run on a BackgroundWorker, the mode
 * being fixed by which constructor built the dialog. The constructor records the mode in
 * mExecuting and sizes the progress bar. Load subscribes the matching progress handler to the
 * RuleExecution or GenerateReport singleton, then starts the worker. Handlers marshal updates onto
 * the UI thread, throttled to one per 100 ms except at 0 and 100. Cancel only raises a stop flag
 * on the singleton; the worker's completion logs the report outcome and closes the form, and
 * FormClosed removes the handler again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SAT.Data;
using Galdevia.ProVision.SAT.UI.Reports;
using Galdevia.ProVision.SAT.Model;


namespace Galdevia.ProVision.SAT.UI
{
  public class ProcessingDialog : System.Windows.Forms.Form
  {
    /// <summary>
    /// Same signature as ProgressChangedEventHandler, so a handler can wrap itself in this delegate
    /// and re-run through Invoke on the UI thread.
    /// </summary>
    private delegate void ProgressChangedCallback(object sender, System.ComponentModel.ProgressChangedEventArgs e);

    private string[] mTopics;
    private string[][] mSteps;
    /// <summary>
    /// Keeps the exact delegate instance subscribed in Load so FormClosed can remove that same
    /// instance from the singleton's event.
    /// </summary>
    protected ProgressChangedEventHandler evProgressChanged;

    /// <summary>
    /// Holds EXECUTE_RULE or EXECUTE_REPORT; every handler branches on it, and a value matching
    /// neither makes them all do nothing.
    /// </summary>
    private string mExecuting;
    /// <summary>
    /// Set only by the report constructor; ReportGenerating_ProgressChanged compares incoming
    /// progress against it to stop the animation.
    /// </summary>
    private int mProgressBarMaxLimit;
    private string mProjectName, mCustomerName, mDescription, mConfigName;
    private bool isAdvanced;
    private SATReportType mReportType;
    private const string TITILE_NAME = "Security Audit Tool - ";

    private const string EXECUTE_RULE = "Rule";
    private const string EXECUTE_REPORT = "Report";

    /// <summary>
    /// Time of the last accepted progress update; both handlers skip intermediate updates that
    /// arrive within 100 ms of it.
    /// </summary>
    private DateTime mLastProgressUpdate = DateTime.Now;
    
    #region Constructor

    /// <summary>
    /// Constructor for ProcessingDialog for executing rules
    /// </summary>
    public ProcessingDialog(string sTitle, string[] topics, string[][] steps)
    {
      InitializeComponent();
      this.Text = TITILE_NAME + sTitle;
      mTopics = topics;
      mSteps = steps;
      mExecuting = EXECUTE_RULE;
      // Counts non-empty steps of non-empty topics. For example, topics {"A","","B"} with steps
      // {{"1","2"},{"9"},{"3",""}} gives 3. The steps array must have an entry at each index of a
      // non-empty topic.
      int maxLimit = 0;
      int topicId = 0;
      foreach (string sTopic in topics)
      {
        if (!String.IsNullOrEmpty(sTopic))
        {
          foreach (string sStepNumber in mSteps[topicId])
          {
            if (!String.IsNullOrEmpty(sStepNumber))
            {
              maxLimit++;
            }
          }
        }
        // Incremented for every topic, empty or not, so topicId stays aligned with the index into
        // mSteps.
        topicId++;
      }
      mProgressBar.Maximum = maxLimit;
    }

    /// <summary>
    /// Consturctor for ProcessingDialog while executing report generation
    /// </summary>
    public ProcessingDialog(SATReportType reportType, 
      string sProjName, string sCustName, string sDescription, string sConfigName)
    {
      InitializeComponent();
      this.Text = TITILE_NAME + "Report Generation";
      mExecuting = EXECUTE_REPORT;
      mProjectName = sProjName;
      mCustomerName = sCustName;
      mDescription = sDescription;
      mConfigName = sConfigName;
      mReportType = reportType;
      // Without the advanced license no prompt is shown and the basic report is used.
      if (SATLicenseHelper.IsSATAdvancedLicensed)
      {
        // This prompt appears during construction, before the dialog itself is shown.
        DialogResult reportTypeResult = MessageBox.Show("Generate SAT Advanced Report?", "Report Type",
          MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        isAdvanced = reportTypeResult == DialogResult.Yes;
      }
      else
        isAdvanced = false;
      // Topics are read only when none are loaded yet, so repeated report runs reuse them.
      if (XmlHelper.Topics.Count == 0)
        XmlHelper.ReadAllTopics();
      // The maximum is the number of tables in the chosen report. The license test repeats what
      // isAdvanced already implies, because isAdvanced is false whenever the license is missing.
      mProgressBarMaxLimit = (SATLicenseHelper.IsSATAdvancedLicensed && isAdvanced ? GenerateReport.Instance.AdvancedReportTables.Length : GenerateReport.Instance.BasicReportTables.Length);
      mProgressBar.Maximum = mProgressBarMaxLimit;
    }
    #endregion

    #region Event Listeners
    /// <summary>
    ///  Method to handle the ProgressChanged event thrown during Rule Execution
    /// </summary>
    private void DiagramDrawing_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      // Suppress the UI thread flooding with progress update.
      if (e.ProgressPercentage == 0 || e.ProgressPercentage == 100 ||
        DateTime.Now > mLastProgressUpdate.AddMilliseconds(100))
      {

        // InvokeRequired required compares the thread ID of the
        // calling thread to the thread ID of the creating thread.
        // If these threads are different, it returns true.
        if (this.InvokeRequired)
        {
          // Invoke blocks the worker until the UI thread has run this handler with the same
          // arguments. The return stops the worker thread from touching controls itself.
          this.Invoke(new ProgressChangedCallback(DiagramDrawing_ProgressChanged),
          new object[] { sender, e });
          return;
        }
        else
        {
          // The animation starts at 0 and stops at 100. Values in between only move the bar.
          if (e.ProgressPercentage == 0)
            m_animationControl.StartAnimation();
          // UserState is cast to String, so a non-string state object would throw
          // InvalidCastException here.
          if (!String.IsNullOrEmpty((String)e.UserState))
          {
            mLabelState.Text = "Running " + e.UserState.ToString() + "...";
          }
          mProgressBar.Value = e.ProgressPercentage;

          if (e.ProgressPercentage == 100)
            m_animationControl.StopAnimation();

          // The timestamp is updated only on the UI thread, after an update has actually been
          // applied.
          mLastProgressUpdate = DateTime.Now;
        }
      }
    }

    /// <summary>
    /// Method to handle the ProgressChanged event thrown during Report Generation
    /// </summary>
    private void ReportGenerating_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
     if (e.ProgressPercentage == 0 || e.ProgressPercentage == 100 ||
       DateTime.Now > mLastProgressUpdate.AddMilliseconds(100)) 
     {
       if (this.InvokeRequired)
       {
         this.Invoke(new ProgressChangedCallback(ReportGenerating_ProgressChanged),
         new object[] { sender, e });
         return;
       }
       else
       {
         if (e.ProgressPercentage == 0)
           m_animationControl.StartAnimation();
         if (!String.IsNullOrEmpty((String)e.UserState))
         {
           mLabelState.Text = "Processing " + e.UserState.ToString() + "...";
         }
         mProgressBar.Value = e.ProgressPercentage;
         // The animation stops only when progress exceeds the table count. With 5 tables, a report
         // of 6 stops it but a report of 5 does not.
         if (e.ProgressPercentage > mProgressBarMaxLimit)
         {
           m_animationControl.StopAnimation();
         }

         mLastProgressUpdate = DateTime.Now;
       }
      }
    }

    /// <summary>
    /// Event handler method for mRunThread's DoWork Event for executing steps
    /// </summary>
    private void mRunThread_DoWork(object sender, DoWorkEventArgs e)
    {
      try
      {
        if (mExecuting == EXECUTE_RULE)
        {
          // The outcome is stored on the singleton for later readers, not on this dialog.
          RuleExecution.Instance.Success = RuleExecution.Instance.RunStepsForTopics(mTopics, mSteps);
        }
        else if (mExecuting == EXECUTE_REPORT)
        {
          // The report parameters are copied onto the shared GenerateReport instance before
          // generation reads them.
          GenerateReport.Instance.ProjectName = mProjectName;
          GenerateReport.Instance.CustomerName = mCustomerName;
          GenerateReport.Instance.ProjectDescription = mDescription;
          GenerateReport.Instance.ConfigName = mConfigName; 
          GenerateReport.Instance.PerformReportGeneration(mReportType, isAdvanced);
        }
      }
      catch (Exception ex)
      {
        // The exception is swallowed here, so RunWorkerCompleted sees no Error. StopAnimation is
        // marshalled to the UI thread because this code runs on the worker.
        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        this.Invoke(new MethodInvoker(m_animationControl.StopAnimation));
      }
    }

    /// <summary>
    /// Event Handler for form load
    /// </summary>
    private void ProcessingDialog_Load(object sender, EventArgs e)
    {
      if (mExecuting == EXECUTE_RULE)
      {
        // The handler is subscribed before RunWorkerAsync so that the first progress events,
        // including 0, are not missed.
        evProgressChanged = new ProgressChangedEventHandler(DiagramDrawing_ProgressChanged);
        RuleExecution.Instance.ProgressChanged += evProgressChanged;
      }
      else if (mExecuting == EXECUTE_REPORT)
      {
        mLabelState.Text = "Processing Report Generation";
        evProgressChanged = new ProgressChangedEventHandler(ReportGenerating_ProgressChanged);
        GenerateReport.Instance.ProgressChanged += evProgressChanged;
      }

      mRunThread.RunWorkerAsync();
    }

    /// <summary>
    /// Event handler for closing after mRunThread has finsihed. Removes all event listeners.
    /// </summary>
    private void ProcessingDialog_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Remove event handler
      if (evProgressChanged != null)
      {
        if (mExecuting == EXECUTE_RULE)
        {
          // Unsubscribing stops the long-lived singleton from holding a reference to this closed
          // form and calling into it.
          RuleExecution.Instance.ProgressChanged -= evProgressChanged;
        }
        else if(mExecuting == EXECUTE_REPORT)
        {
          GenerateReport.Instance.ProgressChanged -= evProgressChanged;
        }
      }
    }

    /// <summary>
    /// Event handler for form closing. Prohibits form from closing if mRunThread is still running.
    /// </summary>
    private void ProcessingDialog_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (mRunThread.IsBusy)
      {
        // While the worker runs, closing is refused; the user must cancel and wait for completion
        // instead.
        e.Cancel = true;
        MessageBox.Show((mExecuting == EXECUTE_RULE ? "Cannot close while running steps.\nCancel operation first." : "Cannot close while generating report."), "Warning", MessageBoxButtons.OK,
          MessageBoxIcon.Warning);

      }
      // When the worker is idle, this clears any cancel set by earlier handlers. It also lets the
      // Close call from RunWorkerCompleted through, since the worker is no longer busy by then.
      if (!mRunThread.IsBusy)
      {
        e.Cancel = false;
      }
    }

    /// <summary>
    /// Logs the outcome of report generation and closes the dialog
    /// </summary>
    private void mRunThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // A recorded error takes precedence over the cancellation flag; a successful report logs
      // nothing here.
      if (mExecuting == EXECUTE_REPORT)
      {
        if (!String.IsNullOrEmpty(GenerateReport.Instance.ReportGenerationError))
        {
          Logger.Instance().LogEvent(SATSeverity.ERROR, GenerateReport.Instance.ReportGenerationError);
        }
        else if (GenerateReport.Instance.ReportGenerationStopped)
        {
          Logger.Instance().LogEvent(SATSeverity.INFO, "Report generation cancelled by user.");
        }
      }
      // RunWorkerCompleted is raised on the UI thread, so closing the form directly is allowed.
      Close();
    }

    #endregion

    #region Button and Control Listeners

    /// <summary>
    /// Fires when Cancel button is clicked. Sends signal to stop running steps or report generation.
    /// </summary>
    private void m_buttonCancel_Click(object sender, EventArgs e)
    {
      if (mExecuting == EXECUTE_RULE)
      {
        // Cancellation is cooperative. The dialog stays open until the worker notices the flag and
        // finishes, which then triggers RunWorkerCompleted.
        RuleExecution.Instance.StopExecution = true;
      }
      else if (mExecuting == EXECUTE_REPORT)
      {
        GenerateReport.Instance.ReportGenerationStopped = true;
      }
      mLabelState.Text = "Cancelling...";
    }


    #endregion

    #region Windows Form Designer generated code

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessingDialog));
      this.mLabelState = new System.Windows.Forms.Label();
      this.mAnimationPanel = new System.Windows.Forms.Panel();
      this.m_animationControl = new Galdevia.ProVision.Common.CommonUI.AnimationControl();
      this.mButtonPanel = new System.Windows.Forms.Panel();
      this.m_buttonCancel = new System.Windows.Forms.Button();
      this.mProgressBar = new System.Windows.Forms.ProgressBar();
      this.mProgressPanel = new System.Windows.Forms.Panel();
      this.mRunThread = new System.ComponentModel.BackgroundWorker();
      this.mAnimationPanel.SuspendLayout();
      this.mButtonPanel.SuspendLayout();
      this.mProgressPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // mLabelState
      // 
      this.mLabelState.Dock = System.Windows.Forms.DockStyle.Top;
      this.mLabelState.ForeColor = System.Drawing.SystemColors.WindowText;
      this.mLabelState.Location = new System.Drawing.Point(0, 0);
      this.mLabelState.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
      this.mLabelState.Name = "mLabelState";
      this.mLabelState.Size = new System.Drawing.Size(527, 15);
      this.mLabelState.TabIndex = 0;
      this.mLabelState.Text = "Running Step<placeholder> ...";
      this.mLabelState.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // mAnimationPanel
      // 
      this.mAnimationPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.mAnimationPanel.Controls.Add(this.m_animationControl);
      this.mAnimationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mAnimationPanel.Location = new System.Drawing.Point(0, 15);
      this.mAnimationPanel.Margin = new System.Windows.Forms.Padding(2);
      this.mAnimationPanel.Name = "mAnimationPanel";
      this.mAnimationPanel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
      this.mAnimationPanel.Size = new System.Drawing.Size(527, 141);
      this.mAnimationPanel.TabIndex = 1;
      // 
      // m_animationControl
      // 
      this.m_animationControl.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.m_animationControl.Bitmap = ((System.Drawing.Bitmap)(resources.GetObject("m_animationControl.Bitmap")));
      this.m_animationControl.FramesCount = 6;
      this.m_animationControl.Location = new System.Drawing.Point(215, 6);
      this.m_animationControl.Name = "m_animationControl";
      this.m_animationControl.Size = new System.Drawing.Size(97, 61);
      this.m_animationControl.TabIndex = 0;
      // 
      // mButtonPanel
      // 
      this.mButtonPanel.Controls.Add(this.m_buttonCancel);
      this.mButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.mButtonPanel.Location = new System.Drawing.Point(0, 113);
      this.mButtonPanel.Name = "mButtonPanel";
      this.mButtonPanel.Size = new System.Drawing.Size(527, 43);
      this.mButtonPanel.TabIndex = 3;
      // 
      // m_buttonCancel
      // 
      this.m_buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.m_buttonCancel.Location = new System.Drawing.Point(226, 10);
      this.m_buttonCancel.Name = "m_buttonCancel";
      this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.m_buttonCancel.TabIndex = 0;
      this.m_buttonCancel.Text = "&Cancel";
      this.m_buttonCancel.UseVisualStyleBackColor = true;
      this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
      // 
      // mProgressBar
      // 
      this.mProgressBar.Dock = System.Windows.Forms.DockStyle.Top;
      this.mProgressBar.Location = new System.Drawing.Point(8, 2);
      this.mProgressBar.Margin = new System.Windows.Forms.Padding(2);
      this.mProgressBar.Name = "mProgressBar";
      this.mProgressBar.Size = new System.Drawing.Size(511, 19);
      this.mProgressBar.TabIndex = 0;
      // 
      // mProgressPanel
      // 
      this.mProgressPanel.Controls.Add(this.mProgressBar);
      this.mProgressPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.mProgressPanel.Location = new System.Drawing.Point(0, 87);
      this.mProgressPanel.Margin = new System.Windows.Forms.Padding(2);
      this.mProgressPanel.Name = "mProgressPanel";
      this.mProgressPanel.Padding = new System.Windows.Forms.Padding(8, 2, 8, 2);
      this.mProgressPanel.Size = new System.Drawing.Size(527, 26);
      this.mProgressPanel.TabIndex = 2;
      // 
      // mRunThread
      // 
      this.mRunThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mRunThread_DoWork);
      this.mRunThread.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.mRunThread_RunWorkerCompleted);
      // 
      // ProcessingDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(527, 156);
      this.Controls.Add(this.mProgressPanel);
      this.Controls.Add(this.mButtonPanel);
      this.Controls.Add(this.mAnimationPanel);
      this.Controls.Add(this.mLabelState);
      this.MinimumSize = new System.Drawing.Size(543, 194);
      this.Name = "ProcessingDialog";
      this.Text = "Security Audit Tool - Running All Steps for <placeholder>";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProcessingDialog_FormClosing);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProcessingDialog_FormClosed);
      this.Load += new System.EventHandler(this.ProcessingDialog_Load);
      this.mAnimationPanel.ResumeLayout(false);
      this.mButtonPanel.ResumeLayout(false);
      this.mProgressPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private System.ComponentModel.IContainer components;
    protected System.Windows.Forms.Label mLabelState;
    private System.Windows.Forms.Panel mAnimationPanel;
    private AnimationControl m_animationControl;
    private System.Windows.Forms.Panel mButtonPanel;
    private System.Windows.Forms.Button m_buttonCancel;
    private System.Windows.Forms.ProgressBar mProgressBar;
    private System.Windows.Forms.Panel mProgressPanel;
    /// <summary>
    /// Only DoWork and RunWorkerCompleted are wired to it; progress arrives through the singletons'
    /// ProgressChanged events rather than this worker's.
    /// </summary>
    private BackgroundWorker mRunThread;
  }
}
