/*
 * Runs one task-dependent load of an AACCDataSet on a BackgroundWorker while showing its progress,
 * an animation and a live log grid. The constructor binds the grid to the data's Log table and
 * subscribes to the static AACCDataSet.LogEvent. The Load handler subscribes to the static
 * ProgressChanged event and starts the worker. DoWork picks its steps from mConfig.Task. Progress
 * and log callbacks are marshalled to the UI thread, and a progress of 100 calls LoadComplete to
 * unlock the buttons. Closing is refused while the worker is busy, and FormClosed removes both
 * static subscriptions.
 */
namespace Galdevia.ProVision.AACCMT.UI
{
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Threading;

  using Galdevia.ProVision.AACCMT.Data;
  using Galdevia.ProVision.AACCMT.UI.Properties;
  using Galdevia.ProVision.Common.CommonData;
  using Galdevia.ProVision.Common.CommonUI;
  using System.Drawing;
  using Form = System.Windows.Forms.Form;

  public class ProcessingDialog : Form
  {
    /// <summary>
    /// These delegates let the handlers below call themselves again through Invoke when they are
    /// raised off the UI thread.
    /// </summary>
    private delegate void CellFormattingCallback(object sender, DataGridViewCellFormattingEventArgs e);
    private delegate void LogAddedCallback(string SLvl, string sDecs);
    private delegate void ProgressChangedCallback(object sender, ProgressChangedEventArgs e);

    /// <summary>
    /// Handler on changed progress, work progress info consider BusyProcessor.
    /// </summary>
    protected ProgressChangedEventHandler evProgressChanged;

    /// <summary>
    /// Generated AACC Data.
    /// </summary>
    protected AACCDataSet mData;

    /// <summary>
    /// Handler on occured event.
    /// </summary>
    protected LogEventDelegate evLog;

    /// <summary>
    /// Configuration setting for Management Tool.
    /// </summary>
    private readonly AACCMTConfig mConfig;

    /// <summary>
    /// Path to config.xml file.
    /// </summary>
    protected string configPath;
    private ExcelReport m_LogReport;

    // SIP config
    protected string SIPconfig;
    protected string SIPdomain;
    protected bool SIPloading;

    private IContainer components;
    protected Label mLabelState;
    private DataGridView m_dataGridViewEventLog;
    protected Button m_buttonNext;
    protected Button m_buttonCancel;
    protected Button m_buttonHelp;
    protected Button mButtonLog;
    private BackgroundWorker mLoadThread;
    private ProgressBar mProgressBar;
    private BindingSource AACCBindingSource;
    private Panel mProgressPanel;
    private Panel mAnimationPanel;
    private Panel mButtonPanel;
    private Panel mStandardButtonPanel;
    private Panel mSpecialButtonPanel;
    private Panel mLogPanel;
    private AnimationControl m_animationControl;
    private DataGridViewImageColumn m_colSeverity;
    private DataGridViewTextBoxColumn m_colDescription;

    /// <summary>
    /// Store done time of last displayed progress.
    /// </summary>
    protected DateTime mLastProgressUpdate = DateTime.Now;


    /// <summary>
    /// Initializes a new instance of the ProcessingDialog class.
    /// </summary>
    /// <param name="configPath">Path to config.xml file.</param>
    /// <param name="data">The AACC data.</param>
    public ProcessingDialog(string configPath, AACCDataSet data)
    {
      this.InitializeComponent();
      this.mData = data;
      // Because the grid's BindingSource points at the Log table, every row that LogAdded appends
      // shows up in the grid without further code.
      this.AACCBindingSource.DataSource = this.mData.Log;

      this.configPath = configPath;
      this.evLog = new LogEventDelegate(this.LogAdded);
      // The event is static, so the subscription outlives this form until
      // ProcessingDialog_FormClosed removes it.
      AACCDataSet.LogEvent += this.evLog;
      this.mConfig = AACCMTConfig.Instance;

      // SIP configuration
      SIPconfig = mConfig.SIPConfig;
      SIPdomain = mConfig.SIPDomain;
      SIPloading = mConfig.LoadingSIP;

      //
      // Log error messages grid
      //
      m_colDescription.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
      m_dataGridViewEventLog.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

    }


    /// <summary>
    /// Initializes a new instance of the ProcessingDialog class.
    /// </summary>
    public ProcessingDialog() 
    {
      // Builds only the controls: no data is bound, no config is read and no event is subscribed
      // here.
      this.InitializeComponent();
    }

    /// <summary>
    /// The throttle runs on the raising thread before marshalling. For example, if the last update
    /// was at .000 s, a 40% report at .050 s is dropped and one at .120 s is shown. Reports of 0
    /// and 100 always pass.
    /// </summary>
    private void DiagramDrawing_ProgressChanged(object sender, ProgressChangedEventArgs e) 
    {
      // update only on change BusyProcessor state OR 100ms since done last progress
      if (e.ProgressPercentage == 0 || e.ProgressPercentage == 100 || DateTime.Now > this.mLastProgressUpdate.AddMilliseconds(100))  
      {
        // Progress was completed or canceled.
        if (this.InvokeRequired) 
        {
          // Invoke blocks the reporting thread until the UI thread has applied this update.
          this.Invoke(new ProgressChangedCallback(this.DiagramDrawing_ProgressChanged), new object[]{ sender, e });
          return;
        }

        if (e.ProgressPercentage == 0)
        {
          this.m_animationControl.StartAnimation();
        } 
        else if (e.ProgressPercentage == 100)
        {
          // LoadComplete runs on the UI thread here because of the Invoke above.
          this.LoadComplete();
        }
          
        // UserState must be null or a string, because the cast fails on any other object type.
        if (!string.IsNullOrEmpty((string)e.UserState)) 
        {
          this.mLabelState.Text = (string)e.UserState;
        }
        // The percentage is written straight to the bar, whose default range is 0 to 100.
        this.mProgressBar.Value = e.ProgressPercentage;
        this.mLastProgressUpdate = DateTime.Now;
      }
    }
    
    protected virtual void LoadComplete() 
    {
      this.m_animationControl.StopAnimation();
      this.mButtonLog.Enabled = true;

      // Next is enabled when model rows exist, or when stations exist and the task is Check or
      // Load. For example, a Create task with 0 models and 5 stations leaves Next disabled.
      if (this.mData.Model.Count > 0 || (this.mData.Station.Count > 0 && (AACCMTConfig.Instance.Task == AACCMTConfig.TASK.Check || AACCMTConfig.Instance.Task == AACCMTConfig.TASK.Load)))
      {
        this.m_buttonNext.Enabled = true;
        if (this.m_buttonCancel.Enabled == false)
        {
          this.m_buttonCancel.Enabled = true;
        }
      }
      
      // From now on the same button closes the dialog, with DialogResult.Cancel.
      this.m_buttonCancel.Text = "&Close";
      this.m_buttonCancel.DialogResult = DialogResult.Cancel;
    }

    private void LogAdded(string SLvl, string sDecs) 
    {
      if (this.InvokeRequired) 
      {
        this.Invoke(new LogAddedCallback(this.LogAdded), new object[]{ SLvl, sDecs });
        return;
      }

      this.mData.Log.AddLogRow(SLvl, sDecs);
      // The grid scrolls to the newest row: with 7 log rows it scrolls to index 6.
      this.m_dataGridViewEventLog.FirstDisplayedScrollingRowIndex = this.mData.Log.Count - 1; 
    }

    private void mLoadThread_DoWork(object sender, DoWorkEventArgs e)
    {
      //
      // Do work based on selected task.
      // 1) Data read and model autogeneration
      // 2) Model read and autoconfiguration
      // 3) Report generation
      // 4) Fix
      //
      try
      {
        // An exception thrown by DoWork is shown to the user, and LoadComplete is then invoked so
        // that the Log and Close buttons still become usable.
        this.DoWork();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        this.Invoke(new MethodInvoker(this.LoadComplete));
      }
    }

    protected virtual void DoWork()
    {
      try
      {
        // Create loads the extensions and builds the model. Modify reads the config and builds the
        // model. Load and Check only read the config. Any other task does nothing.
        switch(this.mConfig.Task)
        {
          case AACCMTConfig.TASK.Create:
            this.mData.Load(this.mConfig.Extensions);
            this.mData.LoadModel(this.configPath);
            break;
          case AACCMTConfig.TASK.Modify:
            this.mData.Read(this.configPath);
            this.mData.LoadModel(this.configPath);
            break;
          case AACCMTConfig.TASK.Load:
            this.mData.Read(this.configPath);
            break;
          case AACCMTConfig.TASK.Check:
            this.mData.Read(this.configPath);
            break;
        }
      }
      catch (Exception ex)
      {
        // The exception is rethrown to mLoadThread_DoWork, which reports it.
        throw ex;  // passes up to parent class
      }
    }

    /// <summary>
    /// Method for calling of help - it is wrapper that enable call for invoke 
    /// (it must be called within self thread).
    /// </summary>
    private void DisplayHelp()
    {
      // The help topic is built as main section + "/" + radio-specific section.
      WindowHelper.DisplayHelpFile(
        null,
        this.mConfig.HelpPath,
        HelpNavigator.Topic,
        this.mConfig.HelpMainSection + "/" + this.mConfig.HelpbyRadio,
        this.mConfig.ToolName);
    }

    private void ProcessingDialog_Load(object sender, EventArgs e)
    {
      this.evProgressChanged = new ProgressChangedEventHandler(this.DiagramDrawing_ProgressChanged);
      // The subscription is made before the worker starts, so the first 0% report is not missed.
      AACCDataSet.ProgressChanged += this.evProgressChanged;

      this.mLoadThread.RunWorkerAsync();
    }

    private void m_dataGridViewEventLog_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      if (this.InvokeRequired) 
      {
        this.Invoke(new CellFormattingCallback(this.m_dataGridViewEventLog_CellFormatting), new object[]{ sender, e });
        return;
      }

      // Severity text is turned into an icon. A null value gets the Info icon, and the three known
      // levels get their own icons with the text as tooltip. Any other value is left as it is.
      if (this.m_dataGridViewEventLog.Columns[e.ColumnIndex].Name.Equals("m_colSeverity")) 
      {
        string SLvl = e.Value as string;
        if (SLvl == null) 
        {
          e.Value = Resources.Info16;
          return;
        }
        this.m_dataGridViewEventLog[e.ColumnIndex, e.RowIndex].ToolTipText = SLvl;

        if (SLvl == "Info")
        {
          e.Value = Resources.Info16;
        }
        else if (SLvl == "Warning")
        {
          e.Value = Resources.Warning16;
        }
        else if (SLvl == "Error")
        {
          e.Value = Resources.Error16;
        }        
      }

      if (this.m_dataGridViewEventLog.Columns[e.ColumnIndex].Name.Equals("m_colDescription"))
      {
        this.m_dataGridViewEventLog[e.ColumnIndex, e.RowIndex].Style.WrapMode = DataGridViewTriState.True;
      }
    }

    /// <summary>
    /// Remove subscribers.
    /// </summary>
    private void ProcessingDialog_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Detaches both static handlers so the data set stops calling into this form after it has
      // closed.
      if (this.evProgressChanged != null) 
      {
        AACCDataSet.ProgressChanged -= this.evProgressChanged;
      }

      if (this.evLog != null) 
      {
        AACCDataSet.LogEvent -= this.evLog;
      }
    }
    
    /// <summary>
    /// Display dedicated Report.
    /// </summary>
    private void mButtonLog_Click(object sender, EventArgs e)
    {
      // The report is built once and reused. If displaying it fails, the field is reset to null so
      // the next click builds it again.
      if (this.m_LogReport == null)
      {
        this.m_LogReport = new ExcelReport("Log Report", mData.Log, this.configPath);

        try
        {
          this.m_LogReport.DisplayReport();
        }
        catch (Exception ex)
        {
          MessageBox.Show("Could not display the Log Report: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
          m_LogReport = null;
        }
      }
      else
      {
        // Later clicks only show the report that already exists.
        this.m_LogReport.DisplayOnly();
      }
    }

    private void ProcessingDialog_FormClosing(object sender, FormClosingEventArgs e)
    {
      // The worker must finish or be cancelled before the window can close, whether through the
      // button or the title bar.
      if (this.mLoadThread.IsBusy)
      {
        e.Cancel = true;
        MessageBox.Show("Cannot close while loading.\nCancel operation first.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }

    private void m_buttonHelp_Click(object sender, EventArgs e)
    {
      // as workaround - new thread is created - because of processing progress state - 
      // if processing progress state was canceled - help not able to start  
      // (mainly thread is shared, then it needs be waiting until help will be closed - deadlock - mainly unable to be continue)
      new Thread(this.DisplayHelp).Start();
    }

    private void m_buttonCancel_Click(object sender, EventArgs e)
    {
      //
      // Cancel or close.
      //
      if (this.mLoadThread.IsBusy)
      {
        // While loading, this button only sets the Canceled flag on the shared data set. The
        // dialog stays open until the worker is no longer busy.
        this.mData.Canceled = true;
      }
      else
      {
        // Once the worker is idle, the same button closes the form.
        this.Close();
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// WinForms docks controls in reverse order of addition. mLabelState is added last, so it takes
    /// the top edge first, followed below it by the animation, progress and button panels. The log
    /// panel fills whatever space remains.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      DataGridViewCellStyle severityCellStyle = new DataGridViewCellStyle();
      this.mLabelState = new Label();
      this.m_dataGridViewEventLog = new DataGridView();
      this.m_colSeverity = new DataGridViewImageColumn();
      this.m_colDescription = new DataGridViewTextBoxColumn();
      this.AACCBindingSource = new BindingSource(this.components);
      this.m_buttonNext = new Button();
      this.m_buttonCancel = new Button();
      this.m_buttonHelp = new Button();
      this.mButtonLog = new Button();
      this.mLoadThread = new BackgroundWorker();
      this.mProgressBar = new ProgressBar();
      this.mProgressPanel = new Panel();
      this.mAnimationPanel = new Panel();
      this.m_animationControl = new AnimationControl();
      this.mButtonPanel = new Panel();
      this.mStandardButtonPanel = new Panel();
      this.mSpecialButtonPanel = new Panel();
      this.mLogPanel = new Panel();
      ((ISupportInitialize)this.m_dataGridViewEventLog).BeginInit();
      ((ISupportInitialize)this.AACCBindingSource).BeginInit();
      this.mProgressPanel.SuspendLayout();
      this.mAnimationPanel.SuspendLayout();
      this.mButtonPanel.SuspendLayout();
      this.mStandardButtonPanel.SuspendLayout();
      this.mSpecialButtonPanel.SuspendLayout();
      this.mLogPanel.SuspendLayout();
      this.SuspendLayout();
      //
      // mLabelState
      //
      this.mLabelState.Dock = DockStyle.Top;
      this.mLabelState.ForeColor = SystemColors.WindowText;
      this.mLabelState.Location = new Point(0, 0);
      this.mLabelState.Margin = new Padding(2, 4, 2, 4);
      this.mLabelState.Name = "mLabelState";
      this.mLabelState.Size = new Size(610, 15);
      this.mLabelState.TabIndex = 1;
      this.mLabelState.Text = "Loading...";
      this.mLabelState.TextAlign = ContentAlignment.TopCenter;
      //
      // m_dataGridViewEventLog
      //
      this.m_dataGridViewEventLog.AllowUserToAddRows = false;
      this.m_dataGridViewEventLog.AllowUserToDeleteRows = false;
      this.m_dataGridViewEventLog.AutoGenerateColumns = false;
      this.m_dataGridViewEventLog.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      this.m_dataGridViewEventLog.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.m_dataGridViewEventLog.Columns.AddRange(new DataGridViewColumn[] { this.m_colSeverity, this.m_colDescription });
      this.m_dataGridViewEventLog.DataSource = this.AACCBindingSource;
      this.m_dataGridViewEventLog.Dock = DockStyle.Fill;
      this.m_dataGridViewEventLog.Location = new Point(8, 4);
      this.m_dataGridViewEventLog.Margin = new Padding(2);
      this.m_dataGridViewEventLog.Name = "m_dataGridViewEventLog";
      this.m_dataGridViewEventLog.ReadOnly = true;
      this.m_dataGridViewEventLog.RowTemplate.Height = 24;
      this.m_dataGridViewEventLog.Size = new Size(594, 186);
      this.m_dataGridViewEventLog.TabIndex = 4;
      this.m_dataGridViewEventLog.CellFormatting += new DataGridViewCellFormattingEventHandler(this.m_dataGridViewEventLog_CellFormatting);
      //
      // m_colSeverity
      //
      this.m_colSeverity.DataPropertyName = "Severity";
      severityCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
      severityCellStyle.NullValue = "System.Drawing.Icon";
      severityCellStyle.WrapMode = DataGridViewTriState.True;
      this.m_colSeverity.DefaultCellStyle = severityCellStyle;
      this.m_colSeverity.FillWeight = 27.41117F;
      this.m_colSeverity.HeaderText = "Severity";
      this.m_colSeverity.Name = "m_colSeverity";
      this.m_colSeverity.ReadOnly = true;
      this.m_colSeverity.Resizable = DataGridViewTriState.False;
      //
      // m_colDescription
      //
      this.m_colDescription.DataPropertyName = "Description";
      this.m_colDescription.FillWeight = 172.5888F;
      this.m_colDescription.HeaderText = "Description";
      this.m_colDescription.Name = "m_colDescription";
      this.m_colDescription.ReadOnly = true;
      this.m_colDescription.SortMode = DataGridViewColumnSortMode.NotSortable;
      //
      // m_buttonNext
      //
      this.m_buttonNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.m_buttonNext.DialogResult = DialogResult.OK;
      this.m_buttonNext.Enabled = false;
      this.m_buttonNext.Location = new Point(6, 6);
      this.m_buttonNext.Margin = new Padding(2);
      this.m_buttonNext.Name = "m_buttonNext";
      this.m_buttonNext.Size = new Size(68, 23);
      this.m_buttonNext.TabIndex = 0;
      this.m_buttonNext.Text = "Ne&xt";
      //
      // m_buttonCancel
      //
      this.m_buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.m_buttonCancel.Location = new Point(78, 6);
      this.m_buttonCancel.Margin = new Padding(2);
      this.m_buttonCancel.Name = "m_buttonCancel";
      this.m_buttonCancel.Size = new Size(68, 23);
      this.m_buttonCancel.TabIndex = 1;
      this.m_buttonCancel.Text = "&Cancel";
      this.m_buttonCancel.Click += new EventHandler(this.m_buttonCancel_Click);
      //
      // m_buttonHelp
      //
      this.m_buttonHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.m_buttonHelp.Location = new Point(150, 6);
      this.m_buttonHelp.Margin = new Padding(2);
      this.m_buttonHelp.Name = "m_buttonHelp";
      this.m_buttonHelp.Size = new Size(68, 23);
      this.m_buttonHelp.TabIndex = 2;
      this.m_buttonHelp.Text = "&Help";
      this.m_buttonHelp.Click += new EventHandler(this.m_buttonHelp_Click);
      //
      // mButtonLog
      //
      this.mButtonLog.Enabled = false;
      this.mButtonLog.Location = new Point(1, 6);
      this.mButtonLog.Margin = new Padding(2);
      this.mButtonLog.Name = "mButtonLog";
      this.mButtonLog.Size = new Size(68, 23);
      this.mButtonLog.TabIndex = 0;
      this.mButtonLog.Text = "&Log";
      this.mButtonLog.Click += new EventHandler(this.mButtonLog_Click);
      //
      // mLoadThread
      //
      this.mLoadThread.DoWork += new DoWorkEventHandler(this.mLoadThread_DoWork);
      //
      // mProgressBar
      //
      this.mProgressBar.Dock = DockStyle.Top;
      this.mProgressBar.Location = new Point(8, 2);
      this.mProgressBar.Margin = new Padding(2);
      this.mProgressBar.Name = "mProgressBar";
      this.mProgressBar.Size = new Size(594, 19);
      this.mProgressBar.TabIndex = 3;
      //
      // mProgressPanel
      //
      this.mProgressPanel.Controls.Add(this.mProgressBar);
      this.mProgressPanel.Dock = DockStyle.Top;
      this.mProgressPanel.Location = new Point(0, 80);
      this.mProgressPanel.Margin = new Padding(2);
      this.mProgressPanel.Name = "mProgressPanel";
      this.mProgressPanel.Padding = new Padding(8, 2, 8, 2);
      this.mProgressPanel.Size = new Size(610, 26);
      this.mProgressPanel.TabIndex = 10;
      //
      // mAnimationPanel
      //
      this.mAnimationPanel.Controls.Add(this.m_animationControl);
      this.mAnimationPanel.Dock = DockStyle.Top;
      this.mAnimationPanel.Location = new Point(0, 15);
      this.mAnimationPanel.Margin = new Padding(2);
      this.mAnimationPanel.Name = "mAnimationPanel";
      this.mAnimationPanel.Padding = new Padding(0, 2, 0, 2);
      this.mAnimationPanel.Size = new Size(610, 65);
      this.mAnimationPanel.TabIndex = 1;
      //
      // m_animationControl
      //
      this.m_animationControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
      this.m_animationControl.Bitmap = Resources.Cogs;
      this.m_animationControl.FramesCount = 6;
      this.m_animationControl.Location = new Point(257, 6);
      this.m_animationControl.Name = "m_animationControl";
      this.m_animationControl.Size = new Size(97, 54);
      this.m_animationControl.TabIndex = 0;
      //
      // mButtonPanel
      //
      this.mButtonPanel.Controls.Add(this.mStandardButtonPanel);
      this.mButtonPanel.Controls.Add(this.mSpecialButtonPanel);
      this.mButtonPanel.Dock = DockStyle.Top;
      this.mButtonPanel.Location = new Point(0, 106);
      this.mButtonPanel.Margin = new Padding(2);
      this.mButtonPanel.Name = "mButtonPanel";
      this.mButtonPanel.Padding = new Padding(8, 2, 8, 2);
      this.mButtonPanel.Size = new Size(610, 46);
      this.mButtonPanel.TabIndex = 0;
      //
      // mStandardButtonPanel
      //
      this.mStandardButtonPanel.Controls.Add(this.m_buttonNext);
      this.mStandardButtonPanel.Controls.Add(this.m_buttonCancel);
      this.mStandardButtonPanel.Controls.Add(this.m_buttonHelp);
      this.mStandardButtonPanel.Dock = DockStyle.Right;
      this.mStandardButtonPanel.Location = new Point(384, 2);
      this.mStandardButtonPanel.Margin = new Padding(2);
      this.mStandardButtonPanel.Name = "mStandardButtonPanel";
      this.mStandardButtonPanel.Size = new Size(218, 42);
      this.mStandardButtonPanel.TabIndex = 9;
      //
      // mSpecialButtonPanel
      //
      this.mSpecialButtonPanel.Controls.Add(this.mButtonLog);
      this.mSpecialButtonPanel.Dock = DockStyle.Left;
      this.mSpecialButtonPanel.Location = new Point(8, 2);
      this.mSpecialButtonPanel.Margin = new Padding(2);
      this.mSpecialButtonPanel.Name = "mSpecialButtonPanel";
      this.mSpecialButtonPanel.Size = new Size(74, 42);
      this.mSpecialButtonPanel.TabIndex = 8;
      //
      // mLogPanel
      //
      this.mLogPanel.Controls.Add(this.m_dataGridViewEventLog);
      this.mLogPanel.Dock = DockStyle.Fill;
      this.mLogPanel.Location = new Point(0, 152);
      this.mLogPanel.Margin = new Padding(2);
      this.mLogPanel.Name = "mLogPanel";
      this.mLogPanel.Padding = new Padding(8, 4, 8, 4);
      this.mLogPanel.Size = new Size(610, 194);
      this.mLogPanel.TabIndex = 1;
      //
      // ProcessingDialog
      //
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(610, 346);
      this.Controls.Add(this.mLogPanel);
      this.Controls.Add(this.mButtonPanel);
      this.Controls.Add(this.mProgressPanel);
      this.Controls.Add(this.mAnimationPanel);
      this.Controls.Add(this.mLabelState);
      this.Margin = new Padding(2);
      this.MinimumSize = new Size(602, 331);
      this.Name = "ProcessingDialog";
      this.Text = "AACC Migration Tool";
      this.FormClosing += new FormClosingEventHandler(this.ProcessingDialog_FormClosing);
      this.FormClosed += new FormClosedEventHandler(this.ProcessingDialog_FormClosed);
      this.Load += new EventHandler(this.ProcessingDialog_Load);
      ((ISupportInitialize)this.m_dataGridViewEventLog).EndInit();
      ((ISupportInitialize)this.AACCBindingSource).EndInit();
      this.mProgressPanel.ResumeLayout(false);
      this.mAnimationPanel.ResumeLayout(false);
      this.mButtonPanel.ResumeLayout(false);
      this.mStandardButtonPanel.ResumeLayout(false);
      this.mSpecialButtonPanel.ResumeLayout(false);
      this.mLogPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
