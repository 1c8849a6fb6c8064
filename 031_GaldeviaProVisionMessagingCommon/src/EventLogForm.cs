/*
 * Shows the shared event log table in a read-only grid sorted newest first, and keeps the window
 * title in step with the log's file path. The constructor registers the form with the log and
 * subscribes to its file changes. The grid is bound and the list-change handler attached only
 * while the form is shown: ShowForm binds them, and a user close unbinds them and hides the form.
 * Pausing rebinds the grid to a copy of the table so new entries stop appearing, and Copy reads
 * from whichever table is bound.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.IO;

using Galdevia.ProVision.MMT.MMTData;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Messaging.Common.MessagingData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonModel;
using Form = System.Windows.Forms.Form;
using Log = Galdevia.ProVision.Messaging.Common.MessagingData.Log;

namespace Galdevia.ProVision.Messaging.Common.MessagingUI {
    public class EventLogForm : Form {
        private delegate void RunCallback();

        /// <summary>
        /// Has the same signature as SetPathInTitle, so that handler can re-invoke itself on the UI
        /// thread.
        /// </summary>
        private delegate void RunEventHandlerCallback(object sender, EventArgs e);

        string m_title;
        protected DataGrid m_gridEventLog;
        private BindingSource m_logBindSource;

        public EventLogForm(string title)
        {
            InitializeComponent();

            m_title = title;
            this.Text = m_title + " - " + Log.Instance().FilePath;

            m_logBindSource = new BindingSource();
            m_logBindSource.DataSource = Log.Instance().EventLogTable.DataSet;
            m_logBindSource.DataMember = Log.Instance().EventLogTable.TableName;
            // Newest first, so row 0 is always the latest entry; the list-change handler relies on
            // this.
            m_logBindSource.Sort = "Time DESC";
            // The log is read only: without a new row, the grid (Mono's) has no cell to edit in
            // an empty log when it gets the focus.
            m_logBindSource.AllowNew = false;

            Log.Instance().SetDisplayForm(this);
            Log.Instance().FileChanged += new EventHandler(SetPathInTitle);
        }

        public void LoadLog(string filePath)
        {
            // The handler is detached and the grid unbound while the table reloads, so the grid
            // does not react to each change during the load; both are restored afterwards.
            m_logBindSource.ListChanged -= new ListChangedEventHandler(m_logBindSource_ListChanged);
            m_gridEventLog.DataSource = null;
            // filePath is a folder, and the log file inside it is always named Log.xml.
            Log.Instance().Load(Path.Combine(filePath, "Log.xml"));
            m_gridEventLog.DataSource = m_logBindSource;
            m_logBindSource.ListChanged += new ListChangedEventHandler(m_logBindSource_ListChanged);
        }

        public void SetPathInTitle(object sender, EventArgs e)
        {
            // FileChanged may be raised on another thread, so the call is marshalled to the thread
            // that owns the form before the title is changed.
            if (this.InvokeRequired)
            {
                this.Invoke(new RunEventHandlerCallback(SetPathInTitle), new Object[] { sender, e });
                return;
            }
            this.Text = m_title + " - " + Log.Instance().FilePath;
        }

        public void ShowForm()
        {
            // Binding and attaching happen only when the form is hidden, so calling this while it
            // is visible does not attach the handler a second time; a visible form is restored if
            // minimized and then brought forward.
            if (!Visible)
            {
                m_gridEventLog.DataSource = m_logBindSource;
                m_logBindSource.ListChanged += new ListChangedEventHandler(m_logBindSource_ListChanged);
                this.Show();
                return;
            }
            else if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;

            this.Select();
        }

        private DataGridTableStyle m_dataGridEventTableStyle;
        private ColourTextBoxColumn m_colSeverity;
        private ColourTextBoxColumn m_colTime;
        private ColourTextBoxColumn m_colEventLogTopic;
        private ColourTextBoxColumn m_colEventLogDescription;
        
        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            lock (m_logBindSource.SyncRoot)
            {
                // The count is read under the lock, and each row index from 0 to count - 1 is
                // selected.
                int count = m_logBindSource.Count;
                for (int i = 0; i < count; i++)
                    m_gridEventLog.Select(i);
            }
        }
    
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataView dv = new DataView();
            // Copies from the paused snapshot when paused, otherwise from the live table; the same
            // sort as the grid keeps the copied order matching what is shown.
            if (m_pauseLogging)
                dv.Table = m_tempDataset.Tables[0];
            else
                dv.Table = Log.Instance().EventLogTable; 
            
            try
            {               
                dv.Sort = "Time DESC";
                WindowHelper.DataGridCopy(m_gridEventLog, m_dataGridEventTableStyle.GridColumnStyles, dv);
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Error: {0}.", ex.Message));
            }
        }

        private void m_logBindSource_ListChanged(object sender, EventArgs e)
        {
            lock (m_logBindSource.SyncRoot)
            {
                // When a row is added while live, the current row moves to index 0, which under
                // the Time DESC sort is the newest entry.
                if (!m_pauseLogging)
                    m_gridEventLog.CurrentRowIndex = 0;
            }
        }

        private bool m_pauseLogging;
        private DataSet m_tempDataset;
        private bool m_handCursor;
        private const string PAUSE_LABLE = "Pause Logging";
        private const string RESUME_LABLE = "Resume Logging";
       private void m_lablePauseResume_Click(object sender, EventArgs e ) {
            // Pausing copies the live table into a new DataSet and binds to that copy. Sort is set
            // again after the DataSource change.
            if (!m_pauseLogging) {
                m_tempDataset = new DataSet();
                DataTable table = Log.Instance().EventLogTable.Copy();
                m_tempDataset.Tables.Add(table);
                m_logBindSource.DataSource = m_tempDataset;
                m_logBindSource.DataMember =  table.TableName;
                m_logBindSource.Sort = "Time DESC";
                m_pauseLogging = true;
                m_lablePauseResume.Text = RESUME_LABLE;
            }
            else {
                // Resuming rebinds to the live table, so entries logged during the pause appear at
                // once.
                m_logBindSource.DataSource = Log.Instance().EventLogTable.DataSet;
                m_logBindSource.DataMember = Log.Instance().EventLogTable.TableName;
                m_logBindSource.Sort = "Time DESC";
                m_pauseLogging = false;
                m_lablePauseResume.Text = PAUSE_LABLE;
            }
        }

        /// <summary>
        /// m_handCursor records that the pointer is over the label, for MouseMove.
        /// </summary>
        private void m_lablePauseResume_MouseEnter( object sender, EventArgs e ) {
            Cursor.Current = Cursors.Hand;
            m_handCursor = true;
        }

        private void m_lablePauseResume_MouseLeave( object sender, EventArgs e ) {
            Cursor.Current = Cursors.Default;
            m_handCursor = false;
        }

        /// <summary>
        /// Cursor.Current can revert as the mouse moves, so each move over the label sets the hand
        /// cursor again.
        /// </summary>
        private void m_lablePauseResume_MouseMove( object sender, MouseEventArgs e ) {
            if (m_handCursor == true ) {
                Cursor.Current = Cursors.Hand;
            }
        }

        private void EventLogForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing by the user only hides the form, so it can be shown again. The grid is unbound and the
            // handler detached while hidden; ShowForm binds and attaches them again.
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            e.Cancel = true;
            m_logBindSource.ListChanged -= new ListChangedEventHandler(m_logBindSource_ListChanged);
            m_gridEventLog.DataSource = null;
            Hide();
        }

        /// <summary>
        /// The table style's MappingName "EventLog" must match the bound table's name, or the
        /// styled columns and the severity painting do not apply.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.m_gridEventLog = new System.Windows.Forms.DataGrid();
            this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_dataGridEventTableStyle = new System.Windows.Forms.DataGridTableStyle();
            this.m_colSeverity = new Galdevia.ProVision.Common.CommonUI.ColourTextBoxColumn();
            this.m_colTime = new Galdevia.ProVision.Common.CommonUI.ColourTextBoxColumn();
            this.m_colEventLogTopic = new Galdevia.ProVision.Common.CommonUI.ColourTextBoxColumn();
            this.m_colEventLogDescription = new Galdevia.ProVision.Common.CommonUI.ColourTextBoxColumn();
            this.m_lablePauseResume = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridEventLog)).BeginInit();
            this.m_contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_gridEventLog
            // 
            this.m_gridEventLog.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_gridEventLog.CaptionBackColor = System.Drawing.Color.PowderBlue;
            this.m_gridEventLog.CaptionForeColor = System.Drawing.SystemColors.Highlight;
            this.m_gridEventLog.CaptionText = "Event Log";
            this.m_gridEventLog.ContextMenuStrip = this.m_contextMenuStrip;
            this.m_gridEventLog.DataMember = "";
            this.m_gridEventLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gridEventLog.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
            this.m_gridEventLog.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.m_gridEventLog.Location = new System.Drawing.Point(0, 0);
            this.m_gridEventLog.Name = "m_gridEventLog";
            this.m_gridEventLog.ReadOnly = true;
            this.m_gridEventLog.RowHeaderWidth = 30;
            this.m_gridEventLog.Size = new System.Drawing.Size(771, 260);
            this.m_gridEventLog.TabIndex = 18;
            this.m_gridEventLog.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.m_dataGridEventTableStyle});
            // 
            // m_contextMenuStrip
            // 
            this.m_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectAllToolStripMenuItem,
            this.copyToolStripMenuItem});
            this.m_contextMenuStrip.Name = "m_contextMenuStrip";
            this.m_contextMenuStrip.Size = new System.Drawing.Size(157, 48);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // m_dataGridEventTableStyle
            // 
            this.m_dataGridEventTableStyle.DataGrid = this.m_gridEventLog;
            this.m_dataGridEventTableStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
            this.m_colSeverity,
            this.m_colTime,
            this.m_colEventLogTopic,
            this.m_colEventLogDescription});
            this.m_dataGridEventTableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.m_dataGridEventTableStyle.MappingName = "EventLog";
            this.m_dataGridEventTableStyle.ReadOnly = true;
            // 
            // m_colSeverity
            // 
            this.m_colSeverity.Format = "";
            this.m_colSeverity.FormatInfo = null;
            this.m_colSeverity.HeaderText = "Severity";
            this.m_colSeverity.MappingName = "Severity";
            this.m_colSeverity.ReadOnly = true;
            this.m_colSeverity.Width = 65;
            this.m_colSeverity.PaintCell += new Galdevia.ProVision.Common.CommonUI.PaintCellEventHandler(this.m_colSeverity_PaintCell);
            // 
            // m_colTime
            // 
            this.m_colTime.Format = "";
            this.m_colTime.FormatInfo = null;
            this.m_colTime.HeaderText = "Time";
            this.m_colTime.MappingName = "Time";
            this.m_colTime.ReadOnly = true;
            this.m_colTime.Width = 120;
            // 
            // m_colEventLogTopic
            // 
            this.m_colEventLogTopic.Format = "";
            this.m_colEventLogTopic.FormatInfo = null;
            this.m_colEventLogTopic.HeaderText = "Topic";
            this.m_colEventLogTopic.MappingName = "Topic";
            this.m_colEventLogTopic.ReadOnly = true;
            this.m_colEventLogTopic.Width = 120;
            // 
            // m_colEventLogDescription
            // 
            this.m_colEventLogDescription.Format = "";
            this.m_colEventLogDescription.FormatInfo = null;
            this.m_colEventLogDescription.HeaderText = "Description";
            this.m_colEventLogDescription.MappingName = "Description";
            this.m_colEventLogDescription.ReadOnly = true;
            this.m_colEventLogDescription.Width = 800;
            // 
            // m_lablePauseResume
            // 
            this.m_lablePauseResume.AutoSize = true;
            this.m_lablePauseResume.BackColor = System.Drawing.Color.PowderBlue;
            this.m_lablePauseResume.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lablePauseResume.ForeColor = System.Drawing.Color.DarkGoldenrod;
            this.m_lablePauseResume.Location = new System.Drawing.Point(90, 5);
            this.m_lablePauseResume.Name = "m_lablePauseResume";
            this.m_lablePauseResume.Size = new System.Drawing.Size(91, 13);
            this.m_lablePauseResume.TabIndex = 19;
            this.m_lablePauseResume.Text = PAUSE_LABLE;
            this.m_lablePauseResume.MouseLeave += new System.EventHandler(this.m_lablePauseResume_MouseLeave);
            this.m_lablePauseResume.Click += new System.EventHandler(m_lablePauseResume_Click);
            this.m_lablePauseResume.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_lablePauseResume_MouseMove);
            this.m_lablePauseResume.MouseEnter += new System.EventHandler(this.m_lablePauseResume_MouseEnter);
            // 
            // EventLogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(771, 260);
            this.Controls.Add(this.m_lablePauseResume);
            this.Controls.Add(this.m_gridEventLog);
            this.Name = "EventLogForm";
            this.Text = "Event Logs";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EventLogForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridEventLog)).EndInit();
            this.m_contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Selection colours take precedence over severity. Otherwise the severity text is compared
        /// with the enum names: Error paints white on red, Warning black on yellow, Fatal white on
        /// orange, and any other value uses the grid's normal colours.
        /// </summary>
        private void m_colSeverity_PaintCell(object sender, PaintCellEventArgs e)
        {
            CommonDataSet.EventLogRow row = (CommonDataSet.EventLogRow)e.Row;
            if (m_gridEventLog.IsSelected(e.RowIndex))
            {
                e.ForeBrush = new SolidBrush(m_gridEventLog.SelectionForeColor);
                e.BackBrush = new SolidBrush(m_gridEventLog.SelectionBackColor);
            }
            else if (row.Severity == MessagingData.Severity.Error.ToString())
            {
                e.ForeBrush = Brushes.White;
                e.BackBrush = Brushes.Red;
            }
            else if (row.Severity == MessagingData.Severity.Warning.ToString())
            {
                e.ForeBrush = Brushes.Black;
                e.BackBrush = Brushes.Yellow;
            }
            else if (row.Severity == MessagingData.Severity.Fatal.ToString())
            {
                e.ForeBrush = Brushes.White;
                e.BackBrush = Brushes.Orange;
            }
            else
            {
                e.ForeBrush = new SolidBrush(m_gridEventLog.ForeColor);
                e.BackBrush = new SolidBrush(m_gridEventLog.BackColor);
            }
        }

        /// <summary>
        /// Disposes the designer container that owns the context menu, then the form itself.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private IContainer components;
        private ContextMenuStrip m_contextMenuStrip;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private Label m_lablePauseResume;

    }
}
