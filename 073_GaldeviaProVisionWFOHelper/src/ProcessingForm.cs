/*
 * Shows a small modal progress window that runs a job one table at a time. Shown starts DoTable on
 * a BackgroundWorker, whose DoWork loads the current table through Importer and, for SET or
 * DELETE, prepares the web-side ports. The completed handler then reports what was loaded and
 * either asks the Crawler to crawl or ends early. CompleteCrawl stores the results, moves WfoData
 * to the next table and repeats DoTable synchronously until no table remains. State is shared
 * through the WfoData, Importer and WfoStateMachine singletons, and the window can close only
 * after Complete has set m_bCanClose.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Galdevia.ProVision.WFO_Helper.Data;

namespace Galdevia.ProVision.WFO_Helper
{
    public class ProcessingForm : Form, DisplayStatus
    {
        public ProcessingForm(Crawler crawler)
        {
            m_crawler = crawler;
            InitializeComponent();
        }

        /// <summary>
        /// These four members only delegate to the crawler, so the form can stand in wherever a
        /// navigation and document-text source is needed.
        /// </summary>
        public void NavigateMain(string sUrl)
        {
            m_crawler.NavigateMain(sUrl);
        }

        public void NavigatePopUp(string sUrl)
        {
            m_crawler.NavigatePopUp(sUrl);
        }

        public string GetMainDocText()
        {
            return m_crawler.GetMainDocText();
        }

        public string GetPopUpDocText()
        {
            return m_crawler.GetPopUpDocText();
        }

        /// <summary>
        /// Starts processing the current table. With bAsync the load runs on m_threadImportData and
        /// the rest continues in its completed handler. Without it, DoWork and RunWorkerCompleted
        /// run in order on the calling thread, which is how CompleteCrawl handles every table after
        /// the first.
        /// </summary>
        private void DoTable(bool bAsync)
        {
            // DELETE shows no opening message; its label comes later from RunWorkerCompleted.
            if (WfoData.Instance.Operation != ConfigReader.OPERATION.DELETE)
            {
                string sLabel = $"Opening ProVison table {WfoData.Instance.CurrentTable} ...";

                SetLabel(sLabel);
                // DoEvents lets the label repaint before a load that may be long and synchronous.
                Application.DoEvents();
            }

            if (bAsync)
            {
                m_threadImportData.RunWorkerAsync();
            }
            else
            {
                DoWork();
                RunWorkerCompleted();
            }
        }

        public void SetLabel(string sText)
        {
            SetLabel(sText, true);
        }

        /// <summary>
        /// Callable from any thread: off the UI thread it re-enters itself through Invoke, which
        /// blocks until the UI thread has set the text. Callers pass bLog false when they log the
        /// same text themselves at a chosen severity.
        /// </summary>
        public void SetLabel(string sText, bool bLog)
        {
            if (m_labelOperation.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetLabel);
                Invoke(d, new object[] { sText, bLog });
            }
            else
            {
                m_labelOperation.Text = sText;
                if (bLog) Logger.Instance.Log(Logger.Severity.Debug, sText);
            }
        }

        /// <summary>
        /// Runs when a crawl ends and marshals to the UI thread the same way SetLabel does. On
        /// error or cancel it stops the sequence; otherwise it saves the current table's results,
        /// reports them and either starts the next table or finishes.
        /// </summary>
        public void CompleteCrawl()
        {
            if (m_labelOperation.InvokeRequired)
            {
                CompleteCallback d = new CompleteCallback(CompleteCrawl);
                Invoke(d);
            }
            else
            {
                string sLabel;

                if (WfoData.Instance.Error || WfoData.Instance.Cancelled)
                {
                    // A cancel without an error still reports the counts gathered so far; an error
                    // reports nothing more here.
                    if (!WfoData.Instance.Error)
                    {
                        sLabel = $"{WfoData.Instance.CurrentTable}: {WfoData.Instance.ChangedCnt} record(s) changed and {WfoData.Instance.AddedCnt} record(s) added";
                        SetLabel(sLabel, false);
                        Logger.Instance.Log(Logger.Severity.INFO, sLabel);
                    }
                    Complete();
                }
                else
                {
                    if (WfoData.Instance.Operation == ConfigReader.OPERATION.GET)
                    {
                        // GET copies the crawled ports into the imported table; SET instead marks
                        // the imported records as sent.
                        WfoData.Instance.WebToPvn(WfoStateMachine.Instance.GetAllPorts(), Importer.Instance.GetTable());
                    }
                    else if (WfoData.Instance.Operation == ConfigReader.OPERATION.SET)
                    {
                        Importer.Instance.GetTable().MarkSent();
                    }

                    // DELETE has no table to save, so its message reports ChangedCnt as deletions.
                    if (WfoData.Instance.Operation != ConfigReader.OPERATION.DELETE)
                    {
                        Importer.Instance.GetTable().Save();

                        sLabel = $"{WfoData.Instance.CurrentTable}: {WfoData.Instance.ChangedCnt} record(s) changed and {WfoData.Instance.AddedCnt} record(s) added";
                    }
                    else
                    {
                        sLabel = $"{WfoData.Instance.CurrentTable}: {WfoData.Instance.ChangedCnt} record(s) deleted";
                    }

                    SetLabel(sLabel, false);
                    Logger.Instance.Log(Logger.Severity.INFO, sLabel);

                    Application.DoEvents();

                    // NextTable moves WfoData to the following table and returns false when none
                    // remain; that next table is processed synchronously on the UI thread.
                    if (WfoData.Instance.NextTable())
                    {
                        DoTable(false);
                    }
                    else
                    {
                        Complete();
                    }
                }
            }
        }

        /// <summary>
        /// Off the UI thread this re-enters through Invoke. A value of 100 also stops the marquee
        /// animation, and values above 100 are clamped to 100. Values below 0 are not clamped and
        /// are rejected by ProgressBar, so callers must not pass them.
        /// </summary>
        public void SetProgress(int iProgress)
        {
            if (m_progressBar.InvokeRequired)
            {
                SetProgressCallback d = new SetProgressCallback(SetProgress);
                Invoke(d, iProgress);
            }
            else
            {
                if (iProgress == 100) m_progressBar.MarqueeAnimationSpeed = 0;
                m_progressBar.Value = Math.Min(100, iProgress);
            }
        }

        /// <summary>
        /// Ends the run and closes the window. With an error it closes at once, and a warning only
        /// fills the bar. A cancel shows Cancelled! for 3 seconds. A clean run shows Done! and
        /// waits six 500 ms steps, calling DoEvents between them so the window keeps repainting
        /// during the roughly 3-second pause.
        /// </summary>
        private void Complete()
        {
            if (!WfoData.Instance.Error)
            {
                if (WfoData.Instance.Cancelled || WfoData.Instance.Warning)
                {
                    if (WfoData.Instance.Warning)
                    {
                        SetProgress(100);
                    }
                    else
                    {
                        SetLabel("Cancelled!", false);
                        Application.DoEvents();
                        Thread.Sleep(3000);
                    }
                }
                else
                {
                    SetProgress(100);
                    SetLabel("Done!", false);
                    Application.DoEvents();
                    Thread.Sleep(500);
                    Application.DoEvents();
                    Thread.Sleep(500);
                    Application.DoEvents();
                    Thread.Sleep(500);
                    Application.DoEvents();
                    Thread.Sleep(500);
                    Application.DoEvents();
                    Thread.Sleep(500);
                    Application.DoEvents();
                    Thread.Sleep(500);
                }
            }

            // The flag must be set before Close, or FormClosing would cancel the close.
            m_bCanClose = true;
            Close();
        }

        /// <summary>
        /// Runs on the worker thread for the first table and on the UI thread afterwards. An
        /// exception from Importer.Run is logged and not rethrown. Exceptions from the later calls
        /// propagate, and when the worker is running they reach the completed handler as e.Error.
        /// </summary>
        private void DoWork()
        {
            try
            {
                Importer.Instance.Run(WfoData.Instance.Config, WfoData.Instance.CurrentTable);
            }
            catch (Exception)
            {
                Logger.Instance.Log(Logger.Severity.ERROR, "Cannot open ProVision table \"" + WfoData.Instance.CurrentTable + "\".");
            }

            // SET sends the imported table's records toward the web ports, and DELETE builds the
            // ports from the configuration alone. GET does nothing more here; its data is copied
            // only later, in CompleteCrawl.
            if (!WfoData.Instance.Error && WfoData.Instance.Operation == ConfigReader.OPERATION.SET)
            {
                WfoData.Instance.PvnToWeb(Importer.Instance.GetTable(), WfoStateMachine.Instance.GetAllPorts());
            }
            else if (!WfoData.Instance.Error && WfoData.Instance.Operation == ConfigReader.OPERATION.DELETE)
            {
                WfoData.Instance.ConfigToWeb(WfoStateMachine.Instance.GetAllPorts());
            }
        }

        private void ProcessingForm_Shown(object sender, EventArgs e)
        {
            DoTable(true);
        }

        /// <summary>
        /// Reports what was loaded for the current table and decides whether a crawl is needed. A
        /// SET with no records, or with no active records, stops without crawling and is logged as
        /// a WARNING; every other non-error case calls the crawler's Crawl. For example, a SET
        /// table with 12 records of which 0 are active logs "has no record to be sent" and calls
        /// Complete.
        /// </summary>
        private void RunWorkerCompleted()
        {
            if (WfoData.Instance.Error)
            {
                Complete();
            }
            else
            {
                string sLabel;
                bool bContinue = true;
                Logger.Severity iLevel;

                if (WfoData.Instance.Operation == ConfigReader.OPERATION.GET)
                {
                    if (Importer.Instance.Count > 0)
                    {
                        sLabel = $"ProVison table {WfoData.Instance.CurrentTable} with {Importer.Instance.Count} record(s) opened.";
                    }
                    else
                    {
                        sLabel = $"ProVison table {WfoData.Instance.CurrentTable} is empty.";
                    }
                    iLevel = Logger.Severity.INFO;
                }
                else if (WfoData.Instance.Operation == ConfigReader.OPERATION.SET)
                {
                    if (Importer.Instance.Count == 0)
                    {
                        sLabel = $"ProVison table {WfoData.Instance.CurrentTable} is empty.";
                        bContinue = false;
                        iLevel = Logger.Severity.WARNING;
                    }
                    else if (Importer.Instance.ActiveCount == 0)
                    {
                        sLabel = $"ProVison table {WfoData.Instance.CurrentTable} with {Importer.Instance.Count} record(s) opened has no record to be sent.";
                        bContinue = false;
                        Logger.Instance.Log(Logger.Severity.WARNING, sLabel);
                        iLevel = Logger.Severity.WARNING;
                    }
                    else
                    {
                        sLabel = $"ProVison table {WfoData.Instance.CurrentTable} with {Importer.Instance.Count} record(s) opened has {Importer.Instance.ActiveCount} record(s) to be sent.";
                        iLevel = Logger.Severity.INFO;
                    }
                }
                else
                {
                    // DELETE counts the ports that DoWork built from the configuration.
                    sLabel = $"{WfoStateMachine.Instance.GetAllPorts().Count} {WfoData.Instance.CurrentTable} record(s) to be deleted.";
                    iLevel = Logger.Severity.INFO;
                }

                SetLabel(sLabel, false);
                Logger.Instance.Log(iLevel, sLabel);
                if (bContinue)
                {
                    m_crawler.Crawl();
                }
                else
                {
                    Complete();
                }
            }
        }

        /// <summary>
        /// Only raises the shared Cancelled flag and interrupts nothing here; the flag is read
        /// later, for example by CompleteCrawl and Complete.
        /// </summary>
        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            Logger.Instance.Log(Logger.Severity.Debug, "Cancelled by the user.");
            WfoData.Instance.Cancelled = true;
        }

        private void ProcessingForm_Load(object sender, EventArgs e)
        {
            m_animationControlCog.StartAnimation();
        }

        /// <summary>
        /// Blocks every close, including the title-bar button, until Complete has run.
        /// </summary>
        private void ProcessingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !m_bCanClose;
        }

        private void m_threadImportData_DoWork(object sender, DoWorkEventArgs e)
        {
            DoWork();
        }

        /// <summary>
        /// Runs on the UI thread after DoWork. A non-null e.Error holds an exception that escaped
        /// DoWork; in that case the table is abandoned and Complete runs instead of the crawl.
        /// </summary>
        private void m_threadImportData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled || e.Error != null)
            {
                if (e.Error != null)
                {
                    Logger.Instance.Log(Logger.Severity.ERROR, "Cannot prepare ProVision table \"" + WfoData.Instance.CurrentTable + "\": " + e.Error.Message);
                }
                Complete();
            }
            else
            {
                RunWorkerCompleted();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProcessingForm));
            this.m_progressBar = new ProgressBar();
            this.m_buttonCancel = new Button();
            this.m_labelOperation = new Label();
            this.m_animationControlCog = new Galdevia.ProVision.Common.CommonUI.AnimationControl();
            this.m_threadImportData = new BackgroundWorker();
            this.SuspendLayout();
            // 
            // m_progressBar
            // 
            this.m_progressBar.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.m_progressBar.Location = new Point(2, 109);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Size = new Size(332, 23);
            this.m_progressBar.Step = 1;
            this.m_progressBar.TabIndex = 7;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = AnchorStyles.Bottom;
            this.m_buttonCancel.Location = new Point(131, 149);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new Size(75, 23);
            this.m_buttonCancel.TabIndex = 8;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            this.m_buttonCancel.Click += new EventHandler(this.m_buttonCancel_Click);
            // 
            // m_labelOperation
            // 
            this.m_labelOperation.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.m_labelOperation.Location = new Point(-1, 82);
            this.m_labelOperation.Name = "m_labelOperation";
            this.m_labelOperation.Size = new Size(338, 23);
            this.m_labelOperation.TabIndex = 6;
            this.m_labelOperation.Text = "Tell the user what is happening...";
            this.m_labelOperation.TextAlign = ContentAlignment.TopCenter;
            // 
            // m_animationControlCog
            // 
            this.m_animationControlCog.Anchor = AnchorStyles.Top;
            this.m_animationControlCog.Bitmap = Properties.Resources.Cogs;
            this.m_animationControlCog.FramesCount = 6;
            this.m_animationControlCog.Location = new Point(111, 7);
            this.m_animationControlCog.Name = "m_animationControlCog";
            this.m_animationControlCog.Size = new Size(113, 72);
            this.m_animationControlCog.TabIndex = 5;
            // 
            // m_threadImportData
            // 
            this.m_threadImportData.WorkerSupportsCancellation = true;
            this.m_threadImportData.DoWork += new DoWorkEventHandler(this.m_threadImportData_DoWork);
            this.m_threadImportData.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.m_threadImportData_RunWorkerCompleted);
            // 
            // ProcessingForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(337, 179);
            this.Controls.Add(this.m_progressBar);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_labelOperation);
            this.Controls.Add(this.m_animationControlCog);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MaximumSize = new Size(353, 217);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(353, 217);
            this.Name = "ProcessingForm";
            this.Text = "WFO Helper";
            this.FormClosing += new FormClosingEventHandler(this.ProcessingForm_FormClosing);
            this.Load += new EventHandler(this.ProcessingForm_Load);
            this.Shown += new EventHandler(this.ProcessingForm_Shown);
            this.ResumeLayout(false);
        }

        public delegate void SetTextCallback(string sText, bool bLog);
        public delegate void SetProgressCallback(int iProgress);
        public delegate void CompleteCallback();

        private Crawler m_crawler;
        /// <summary>
        /// Gate for FormClosing; only Complete sets it.
        /// </summary>
        private bool m_bCanClose = false;

        private IContainer components;
        private ProgressBar m_progressBar;
        private Button m_buttonCancel;
        private Label m_labelOperation;
        private Galdevia.ProVision.Common.CommonUI.AnimationControl m_animationControlCog;
        private BackgroundWorker m_threadImportData;
    }
}
