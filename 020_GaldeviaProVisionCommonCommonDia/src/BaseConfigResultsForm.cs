/*
 * Shows a diagram dataset's event log in a read-only grid and colours each row's Severity cell by
 * its level. The public constructor binds the grid to the dataset and picks the success or error
 * state from HasProcessErrors. The instance DisplayReport reloads the dataset from the report
 * file, binds the grids again and shows the dialog modally with only the loaded-from-report
 * notice. The static DisplayReport opens the same report file in the configured browser instead.
 * Both overloads do nothing further when ReportExists finds no file, because it has already told
 * the user.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.Common.CommonDiagramUI
{
  public class BaseConfigResultsForm : System.Windows.Forms.Form
  {
    /// <summary>
    /// Taken from the dataset's Config; it supplies the report path and the help settings used
    /// below.
    /// </summary>
    readonly BaseDiagramConfig mConfig;
    readonly BaseDiagramDataset mDataset;

    System.ComponentModel.IContainer components;
    System.Windows.Forms.Label mLabelSuccess;
    Button mOKButton;
    protected DataGrid mGridLog;
    Label mLabelError;
    TabPage mTabPageLog;
    ColourTextBoxColumn mColumnSeverity;
    Button mHelpButton;
    Button mCancelButton;
    Button mViewReportButton;
    protected TabControl mTabControl;
    Label mLabelLoadedFromReport;
    protected ImageList mImageList;

    public BaseConfigResultsForm(BaseDiagramDataset dataset)
      : this()
    {
      if (dataset == null)
      {
        throw new ArgumentNullException("Dataset must not be null.");
      }

      mDataset = dataset;
      mConfig = mDataset.Config;
      mGridLog.DataSource = mDataset;
      // With errors, OK is hidden, so the dialog can only end through Cancel; the drawing progress
      // form treats any non-OK result as a request to cancel.
      mOKButton.Visible = !mDataset.HasProcessErrors;
      mLabelSuccess.Visible = !mDataset.HasProcessErrors;
      mLabelError.Visible = mDataset.HasProcessErrors;
    }

    protected BaseConfigResultsForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    internal void DisplayReport()
    {
      // ReportExists has already shown a message when this is false, so nothing is loaded or
      // shown.
      if (ReportExists(mConfig.Report))
      {
        mDataset.LoadFromReport();
        // LoadFromReport changes rows of a table the grid is already bound to, so the grid must be
        // bound again before it shows them.
        BindGridsAgain(this);
        mLabelLoadedFromReport.Visible = true;
        mLabelSuccess.Visible = false;
        mLabelError.Visible = false;
        // In report mode the validation labels and OK are replaced by the loaded-from-report
        // notice.
        mOKButton.Visible = false;
        this.ShowDialog();
      }
    }

    internal static void DisplayReport(BaseDiagramConfig config)
    {
      if (ReportExists(config.Report))
      {
        try
        {
          // The path is quoted so that a path with spaces reaches the browser as a single
          // argument.
          System.Diagnostics.Process.Start(BaseDiagramConfig.DefaultBrowser, string.Format("\"{0}\"", config.Report));
        }
        catch (Exception ex)
        {
          MessageBox.Show("Failed to open the report in the default browser.\n " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
      }
    }


    /// <summary>
    /// Mono's DataGrid shows no rows merged into a table it is already bound to; a new binding
    /// context binds each grid again.
    /// </summary>
    static void BindGridsAgain(Control parent)
    {
      // Recurses depth-first through every child, so a nested grid is reached, for example
      // mGridLog inside its tab page, tab control and panel.
      foreach (Control control in parent.Controls)
      {
        if (control is DataGrid)
        {
          control.BindingContext = new BindingContext();
        }
        BindGridsAgain(control);
      }
    }

    void DisplayHelp()
    {
      // The help topic is the main section and the validation topic joined by "/".
      string topic = mConfig.HelpMainSection + "/" + mConfig.HelpConfigValidationTopic;
      WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic, topic, mConfig.ToolName);
    }

    #region Event Handlers
    static bool ReportExists(string report)
    {
      bool exists = File.Exists(report);

      if (!exists)
      {
        MessageBox.Show("There is no report file to display", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      return exists;
    }

    void mHelpButton_Click(object sender, System.EventArgs e)
    {
      // DisplayHelp runs on its own thread, so the click handler returns at once.
      Thread thread = new Thread(new ThreadStart(DisplayHelp));
      thread.Start();
    }

    protected virtual void mViewReportFileButton_Click(object sender, System.EventArgs e)
    {
      // Uses the static overload, so the report opens in the browser rather than in this dialog.
      DisplayReport(mConfig);
    }
    #endregion Event Handlers

    private void mColumnSeverity_PaintCell(object sender, PaintCellEventArgs e)
    {
      // The grid's DataMember is "EventLog", so each painted row is an event log row. Severity is
      // compared as text with the enum names: "Error" gives white on red, "Warning" gives black on
      // yellow, and any other value gives black on white.
      BaseDiagramDataset.EventLogRow row = (BaseDiagramDataset.EventLogRow)e.Row;

      if (row.Severity == Severity.Error.ToString())
      {
        e.ForeBrush = Brushes.White;
        e.BackBrush = Brushes.Red;
      }
      else if (row.Severity == Severity.Warning.ToString())
      {
        e.ForeBrush = Brushes.Black;
        e.BackBrush = Brushes.Yellow;
      }
      else
      {
        e.ForeBrush = Brushes.Black;
        e.BackBrush = Brushes.White;
      }
    }
	
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseConfigResultsForm));
      System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
      System.Windows.Forms.DataGridTableStyle dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
      this.mGridLog = new System.Windows.Forms.DataGrid();
      this.mColumnSeverity = new Galdevia.ProVision.Common.CommonUI.ColourTextBoxColumn();
      this.mViewReportButton = new System.Windows.Forms.Button();
      this.mHelpButton = new System.Windows.Forms.Button();
      this.mCancelButton = new System.Windows.Forms.Button();
      this.mOKButton = new System.Windows.Forms.Button();
      this.mTabControl = new System.Windows.Forms.TabControl();
      this.mTabPageLog = new System.Windows.Forms.TabPage();
      this.mLabelLoadedFromReport = new System.Windows.Forms.Label();
      this.mLabelError = new System.Windows.Forms.Label();
      this.mLabelSuccess = new System.Windows.Forms.Label();
      this.mImageList = new System.Windows.Forms.ImageList(this.components);
      System.Windows.Forms.Panel panelBase = new System.Windows.Forms.Panel();
      System.Windows.Forms.Panel panelOKButton = new System.Windows.Forms.Panel();
      System.Windows.Forms.Panel panelMain = new System.Windows.Forms.Panel();
      ((System.ComponentModel.ISupportInitialize)(this.mGridLog)).BeginInit();
      panelBase.SuspendLayout();
      panelOKButton.SuspendLayout();
      panelMain.SuspendLayout();
      this.mTabControl.SuspendLayout();
      this.mTabPageLog.SuspendLayout();
      this.SuspendLayout();
      // 
      // mGridLog
      // 
      this.mGridLog.AllowNavigation = false;
      this.mGridLog.CaptionVisible = false;
      this.mGridLog.DataMember = "EventLog";
      this.mGridLog.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mGridLog.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.mGridLog.Location = new System.Drawing.Point(3, 3);
      this.mGridLog.Name = "mGridLog";
      this.mGridLog.ReadOnly = true;
      this.mGridLog.Size = new System.Drawing.Size(528, 209);
      this.mGridLog.TabIndex = 0;
      this.mColumnSeverity.Format = "";
      this.mColumnSeverity.FormatInfo = null;
      this.mColumnSeverity.HeaderText = "Severity";
      this.mColumnSeverity.MappingName = "Severity";
      this.mColumnSeverity.NullText = "";
      this.mColumnSeverity.Width = 75;
      this.mColumnSeverity.PaintCell += new Galdevia.ProVision.Common.CommonUI.PaintCellEventHandler(this.mColumnSeverity_PaintCell);
      dataGridTextBoxColumn1.Format = "";
      dataGridTextBoxColumn1.FormatInfo = null;
      dataGridTextBoxColumn1.HeaderText = "Message";
      dataGridTextBoxColumn1.MappingName = "Message";
      dataGridTextBoxColumn1.NullText = "";
      dataGridTextBoxColumn1.Width = 1000;
      dataGridTableStyle1.DataGrid = this.mGridLog;
      dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.mColumnSeverity,
            dataGridTextBoxColumn1});
      dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      dataGridTableStyle1.MappingName = "EventLog";
      this.mGridLog.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            dataGridTableStyle1});
      // 
      // panelBase
      // 
      panelBase.Controls.Add(this.mViewReportButton);
      panelBase.Controls.Add(panelOKButton);
      panelBase.Dock = System.Windows.Forms.DockStyle.Bottom;
      panelBase.Location = new System.Drawing.Point(0, 366);
      panelBase.Name = "panelBase";
      panelBase.Size = new System.Drawing.Size(552, 50);
      panelBase.TabIndex = 1;
      // 
      // mViewReportButton
      // 
      this.mViewReportButton.Location = new System.Drawing.Point(12, 15);
      this.mViewReportButton.Name = "mViewReportButton";
      this.mViewReportButton.Size = new System.Drawing.Size(105, 23);
      this.mViewReportButton.TabIndex = 1;
      this.mViewReportButton.Text = "&View Report File";
      this.mViewReportButton.UseVisualStyleBackColor = true;
      this.mViewReportButton.Click += new System.EventHandler(this.mViewReportFileButton_Click);
      // 
      // panelOKButton
      // 
      panelOKButton.Controls.Add(this.mHelpButton);
      panelOKButton.Controls.Add(this.mCancelButton);
      panelOKButton.Controls.Add(this.mOKButton);
      panelOKButton.Dock = System.Windows.Forms.DockStyle.Right;
      panelOKButton.Location = new System.Drawing.Point(290, 0);
      panelOKButton.Name = "panelOKButton";
      panelOKButton.Size = new System.Drawing.Size(262, 50);
      panelOKButton.TabIndex = 0;
      // 
      // mHelpButton
      // 
      this.mHelpButton.Location = new System.Drawing.Point(177, 15);
      this.mHelpButton.Name = "mHelpButton";
      this.mHelpButton.Size = new System.Drawing.Size(74, 23);
      this.mHelpButton.TabIndex = 2;
      this.mHelpButton.Text = "&Help";
      this.mHelpButton.UseVisualStyleBackColor = true;
      this.mHelpButton.Click += new System.EventHandler(this.mHelpButton_Click);
      // 
      // mCancelButton
      // 
      this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.mCancelButton.Location = new System.Drawing.Point(97, 15);
      this.mCancelButton.Name = "mCancelButton";
      this.mCancelButton.Size = new System.Drawing.Size(74, 23);
      this.mCancelButton.TabIndex = 1;
      this.mCancelButton.Text = "&Cancel";
      this.mCancelButton.UseVisualStyleBackColor = true;
      // 
      // mOKButton
      // 
      this.mOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.mOKButton.Location = new System.Drawing.Point(17, 15);
      this.mOKButton.Name = "mOKButton";
      this.mOKButton.Size = new System.Drawing.Size(74, 23);
      this.mOKButton.TabIndex = 0;
      this.mOKButton.Text = "&OK";
      this.mOKButton.UseVisualStyleBackColor = true;
      // 
      // panelMain
      // 
      panelMain.Controls.Add(this.mTabControl);
      panelMain.Controls.Add(this.mLabelLoadedFromReport);
      panelMain.Controls.Add(this.mLabelError);
      panelMain.Controls.Add(this.mLabelSuccess);
      panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
      panelMain.Location = new System.Drawing.Point(0, 0);
      panelMain.Name = "panelMain";
      panelMain.Padding = new System.Windows.Forms.Padding(5, 5, 5, 0);
      panelMain.Size = new System.Drawing.Size(552, 366);
      panelMain.TabIndex = 0;
      // 
      // mTabControl
      // 
      this.mTabControl.Controls.Add(this.mTabPageLog);
      this.mTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mTabControl.Location = new System.Drawing.Point(5, 125);
      this.mTabControl.Name = "mTabControl";
      this.mTabControl.SelectedIndex = 0;
      this.mTabControl.Size = new System.Drawing.Size(542, 241);
      this.mTabControl.TabIndex = 2;
      // 
      // mTabPageLog
      // 
      this.mTabPageLog.Controls.Add(this.mGridLog);
      this.mTabPageLog.Location = new System.Drawing.Point(4, 22);
      this.mTabPageLog.Name = "mTabPageLog";
      this.mTabPageLog.Padding = new System.Windows.Forms.Padding(3);
      this.mTabPageLog.Size = new System.Drawing.Size(534, 215);
      this.mTabPageLog.TabIndex = 0;
      this.mTabPageLog.Text = "Event Log";
      this.mTabPageLog.UseVisualStyleBackColor = true;
      // 
      // mLabelLoadedFromReport
      // 
      this.mLabelLoadedFromReport.Dock = System.Windows.Forms.DockStyle.Top;
      this.mLabelLoadedFromReport.Location = new System.Drawing.Point(5, 85);
      this.mLabelLoadedFromReport.Name = "mLabelLoadedFromReport";
      this.mLabelLoadedFromReport.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
      this.mLabelLoadedFromReport.Size = new System.Drawing.Size(542, 40);
      this.mLabelLoadedFromReport.TabIndex = 3;
      this.mLabelLoadedFromReport.Text = "Report is based on the most recent data extracted from ProVision.";
      this.mLabelLoadedFromReport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.mLabelLoadedFromReport.Visible = false;
      // 
      // mLabelError
      // 
      this.mLabelError.Dock = System.Windows.Forms.DockStyle.Top;
      this.mLabelError.Location = new System.Drawing.Point(5, 45);
      this.mLabelError.Name = "mLabelError";
      this.mLabelError.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
      this.mLabelError.Size = new System.Drawing.Size(542, 40);
      this.mLabelError.TabIndex = 1;
      this.mLabelError.Text = "One or more errors or inconsistencies were found when loading the selected config" +
    "uration:";
      this.mLabelError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.mLabelError.Visible = false;
      // 
      // mLabelSuccess
      // 
      this.mLabelSuccess.Dock = System.Windows.Forms.DockStyle.Top;
      this.mLabelSuccess.Location = new System.Drawing.Point(5, 5);
      this.mLabelSuccess.Name = "mLabelSuccess";
      this.mLabelSuccess.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
      this.mLabelSuccess.Size = new System.Drawing.Size(542, 40);
      this.mLabelSuccess.TabIndex = 0;
      this.mLabelSuccess.Text = "The configuration was loaded successfully. Click OK to continue.";
      this.mLabelSuccess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.mLabelSuccess.Visible = false;
      // 
      // mImageList
      // 
      this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
      this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.mImageList.Images.SetKeyName(0, "Error.ico");
      // 
      // BaseConfigResultsForm
      // 
      this.AcceptButton = this.mOKButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(552, 416);
      this.Controls.Add(panelMain);
      this.Controls.Add(panelBase);
      this.MinimumSize = new System.Drawing.Size(400, 250);
      this.Name = "BaseConfigResultsForm";
      this.Text = "Configuration Validation Results";
      ((System.ComponentModel.ISupportInitialize)(this.mGridLog)).EndInit();
      panelBase.ResumeLayout(false);
      panelOKButton.ResumeLayout(false);
      panelMain.ResumeLayout(false);
      this.mTabControl.ResumeLayout(false);
      this.mTabPageLog.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
