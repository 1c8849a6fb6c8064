/*
 * Hosts two embedded browsers, a main one and a pop-up one, and exposes them to the rest of the
 * job through the Crawler members. On Shown it loads a local display page in both, starts the CSV
 * log, loads WfoData and opens ProcessingForm modally. ProcessingForm then calls back into Crawl
 * and into the Navigate and GetDocText methods. Browser events drive WfoStateMachine: completed
 * documents, navigation errors and a closing pop-up call into it with the relevant documents. The
 * Navigate and GetDocText members marshal to the UI thread through Invoke when needed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Galdevia.ProVision.WFO_Helper.Data;

namespace Galdevia.ProVision.WFO_Helper
{
    public partial class WfoHelperForm : Form, Crawler
    {
        /// <summary>
        /// Stores the start parameters in the shared WfoData before the controls exist; Shown later
        /// reads Config and FileName from there.
        /// </summary>
        public WfoHelperForm(string sConfig, string sFileName, string sUrl, string sLogin, string sPassword)
        {
            WfoData.Instance.Url = sUrl;
            WfoData.Instance.Login = sLogin;
            WfoData.Instance.Password = sPassword;
            WfoData.Instance.Config = sConfig;
            WfoData.Instance.FileName = sFileName;

            InitializeComponent();
        }

        /// <summary>
        /// In the WPS_START state, Connect makes the first connection. Otherwise the state machine
        /// is reset to its start page and advanced at once with the currently loaded main document
        /// and no pop-up document.
        /// </summary>
        public void Crawl()
        {
            if (WfoStateMachine.Instance.State == WfoStateMachine.WEB_PAGE_STATE.WPS_START)
            {
                Connect();
            }
            else
            {
                WfoStateMachine.Instance.SetStartPage();
                WfoStateMachine.Instance.Next(m_webBrowserMain.Document, null);
            }
        }

        /// <summary>
        /// Callable from any thread; off the UI thread it re-enters through Invoke. The call waits
        /// only until the navigation has started, not until the page has finished loading.
        /// </summary>
        public void NavigateMain(string sUrl)
        {
            if (m_webBrowserMain.InvokeRequired)
            {
                NavigateMainCallback d = new NavigateMainCallback(NavigateMain);
                Invoke(d, sUrl);
            }
            else
            {
                Trace.WriteLine("NavigateMain: " + sUrl);
                Logger.Instance.Log(Logger.Severity.Debug, "Main web browser navigating to  " + sUrl);
                m_webBrowserMain.Navigate(sUrl);
            }
        }

        public void NavigatePopUp(string sUrl)
        {
            if (m_webBrowserPopup.InvokeRequired)
            {
                NavigatePopUpCallback d = new NavigatePopUpCallback(NavigatePopUp);
                Invoke(d, sUrl);
            }
            else
            {
                Trace.WriteLine("NavigatePopUp: " + sUrl);
                Logger.Instance.Log(Logger.Severity.Debug, "Pop up web browser navigating to  " + sUrl);
                m_webBrowserPopup.Navigate(sUrl);
            }
        }

        /// <summary>
        /// Invoke returns the re-entered call's string as an object, hence the cast.
        /// </summary>
        public string GetMainDocText()
        {
            if (m_webBrowserMain.InvokeRequired)
            {
                GetMainDocTextCallback d = new GetMainDocTextCallback(GetMainDocText);
                return (string) Invoke(d);
            }
            else
            {
                return m_webBrowserMain.DocumentText;
            }
        }

        public string GetPopUpDocText()
        {
            if (m_webBrowserPopup.InvokeRequired)
            {
                GetPopUpDocTextCallback d = new GetPopUpDocTextCallback(GetPopUpDocText);
                return (string)Invoke(d);
            }
            else
            {
                return m_webBrowserPopup.DocumentText;
            }
        }

        /// <summary>
        /// Builds a fresh pop-up browser with its DocumentCompleted handler attached, at a
        /// different position and size from the designer one, and hooks it as Connect hooked the
        /// first one.
        /// </summary>
        private void AddPopUp()
        {
            m_webBrowserPopup = new System.Windows.Forms.WebBrowser();
            this.m_webBrowserPopup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_webBrowserPopup.Location = new System.Drawing.Point(372, 198);
            this.m_webBrowserPopup.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_webBrowserPopup.Name = "m_webBrowserPopup";
            this.m_webBrowserPopup.Size = new System.Drawing.Size(518, 134);
            this.m_webBrowserPopup.TabIndex = 1;
            this.m_webBrowserPopup.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.m_webBrowserPopup_DocumentCompleted);
            this.Controls.Add(m_webBrowserPopup);
            this.PerformLayout();

            ConnectPopUp();
        }

        /// <summary>
        /// When the sender's title tells the state machine that the pop-up should close, the
        /// current pop-up browser is disposed and replaced by a fresh one. Only then is the refresh
        /// clicked on the main page, so later pop-up loads go to the new control.
        /// </summary>
        private void m_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            if (WfoData.Instance.Error) return;

            if (WfoStateMachine.Instance.IsPopUpToClose(((System.Windows.Forms.WebBrowser)sender).DocumentTitle))
            {
                Logger.Instance.Log(Logger.Severity.Debug, "Disposing pop-up web browser control");
                m_webBrowserPopup.Dispose();
                m_webBrowserPopup = null;
                Trace.WriteLine("m_Navigated: to dispose");
                AddPopUp();

                WfoStateMachine.Instance.ClickRefresh(m_webBrowserMain.Document);
            }
        }

        private void m_webBrowserMain_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Pages whose text contains welcomescreen.bmp at a position past 0 are ignored and do
            // not advance the state machine. Once an error is recorded, no page advances it.
            if (((System.Windows.Forms.WebBrowser)sender).DocumentText.IndexOf("welcomescreen.bmp") > 0)
            {
                return;
            }
            if (WfoData.Instance.Error) return; 

            Trace.WriteLine("m_webBrowserMain_DocumentCompleted: " + (((System.Windows.Forms.WebBrowser)sender).Url).AbsoluteUri);
            Logger.Instance.Log(Logger.Severity.Debug, "Main document " + ((System.Windows.Forms.WebBrowser)sender).Url.AbsoluteUri + " loaded.");

            // Loads of the main page advance the state machine with no pop-up document.
            WfoStateMachine.Instance.Next(m_webBrowserMain.Document, null);
        }

        private void m_webBrowserPopup_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (((System.Windows.Forms.WebBrowser)sender).DocumentText.IndexOf("welcomescreen.bmp") > 0)
            {
                return;
            }
            if (WfoData.Instance.Error) return;

            Trace.WriteLine("m_webBrowserPopup_DocumentCompleted: " + (((System.Windows.Forms.WebBrowser)sender).Url).AbsoluteUri);
            Logger.Instance.Log(Logger.Severity.Debug, "Pop up document " + ((System.Windows.Forms.WebBrowser)sender).Url.AbsoluteUri + " loaded.");

            // Error text found in the pop-up goes to InputError with the main document instead of
            // advancing the state machine. In WPS_BULK_RECORDING_NEXT, pop-up loads are ignored
            // and the next step is left to the main page.
            string sError = WfoStateMachine.Instance.GetError(((System.Windows.Forms.WebBrowser)sender).Document);
            if (!string.IsNullOrEmpty(sError))
            {
                WfoStateMachine.Instance.InputError(sError, m_webBrowserMain.Document);
                return;
            }
            else if (WfoStateMachine.Instance.State == WfoStateMachine.WEB_PAGE_STATE.WPS_BULK_RECORDING_NEXT)
            {
                return;
            }
            
            WfoStateMachine.Instance.Next(m_webBrowserMain.Document, ((System.Windows.Forms.WebBrowser)sender).Document);
        }

        /// <summary>
        /// A failed main navigation is reported, cancelled, and passed to the state machine as a
        /// Next call with no documents. m_formProcess must already exist here, which holds once
        /// Shown has created it.
        /// </summary>
        private void m_wbInternal_NavigateError(object sender, ref object url, ref object frame, ref object statusCode, ref bool cancel)
        {
            if (WfoData.Instance.Error) return;

            m_formProcess.SetLabel("Cannot navigate to " + url?.ToString(), false);

            string sMessage = string.Format("Error {0} accessing {1} from main web browser.", statusCode.ToString(), url);
            Logger.Instance.Log(Logger.Severity.ERROR, sMessage);
            cancel = true;
            WfoStateMachine.Instance.Next(null, null);
        }

        /// <summary>
        /// The edit and add links open a new window. It is cancelled, and the pop-up browser loads
        /// its URL rebuilt with the current token and record (GetPopUpURL) instead.
        /// </summary>
        private void m_wbInternal_NewWindow3(ref object ppDisp, ref bool cancel, uint dwFlags, string urlContext, string url)
        {
            cancel = true;
            NavigatePopUp(WfoStateMachine.Instance.GetPopUpURL(m_webBrowserMain.Document, url));
        }

        private void m_wbInternalPopup_NavigateError(object sender, ref object url, ref object frame, ref object statusCode, ref bool cancel)
        {
            if (WfoData.Instance.Error) return; 

            m_formProcess.SetLabel("Cannot navigate to " + url?.ToString(), false);

            string sMessage = string.Format("Error {0} accessing {1} from pop up web browser.", statusCode.ToString(), url);
            Logger.Instance.Log(Logger.Severity.ERROR, sMessage);
            cancel = true;
            WfoStateMachine.Instance.Next(null, null);
        }

        /// <summary>
        /// Runs the whole job from here. ShowDialog blocks until ProcessingForm closes; then the
        /// log is stopped, the outcome is shown and this form closes too.
        /// </summary>
        private void WfoHelperForm_Shown(object sender, EventArgs e)
        {
            string sExePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The page sits beside the assembly's folder: with the assembly in X\bin, the path is
            // X\Data/WFOHelper/display.html.
            string sDisplayPath = Path.Combine(Path.GetDirectoryName(sExePath), "Data/WFOHelper/display.html");
            m_webBrowserPopup.Navigate(sDisplayPath);
            m_webBrowserMain.Navigate(sDisplayPath);

            // If the log cannot start, no work runs and the form closes after the error check
            // below.
            if (Logger.Instance.Start(Path.Combine(WfoData.Instance.Config, WfoData.Instance.FileName + ".csv")))
            {
                Logger.Instance.Log(Logger.Severity.Debug, "Starting WFO Helper.");
                WfoData.Instance.Load();

                if (!WfoData.Instance.Error)
                {
                    m_formProcess = new ProcessingForm(this);
                    // From here on, the state machine reports its status through the processing
                    // form.
                    WfoStateMachine.Instance.DisplayStatus = m_formProcess;
                    m_formProcess.ShowDialog();
                }

                Logger.Instance.Log(Logger.Severity.Debug, "Closing WFO Helper.");
                Logger.Instance.Stop();
            }

            if (WfoData.Instance.Error)
            {
                MessageBox.Show("WFO Helper terminated with error.\n\nCheck log for more details.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (!WfoData.Instance.Cancelled && WfoData.Instance.Warning)
            {
                MessageBox.Show("WFO Helper finished with warnings.\n\nCheck log for more details.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            Close();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WfoHelperForm));
            this.m_webBrowserMain = new System.Windows.Forms.WebBrowser();
            this.m_webBrowserPopup = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // m_webBrowserMain
            // 
            this.m_webBrowserMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_webBrowserMain.Location = new Point(-1, 0);
            this.m_webBrowserMain.MinimumSize = new Size(20, 20);
            this.m_webBrowserMain.Name = "m_webBrowserMain";
            this.m_webBrowserMain.Size = new Size(460, 456);
            this.m_webBrowserMain.TabIndex = 0;
            this.m_webBrowserMain.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.m_webBrowserMain_DocumentCompleted);
            // 
            // m_webBrowserPopup
            // 
            this.m_webBrowserPopup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_webBrowserPopup.Location = new Point(465, 0);
            this.m_webBrowserPopup.MinimumSize = new Size(20, 20);
            this.m_webBrowserPopup.Name = "m_webBrowserPopup";
            this.m_webBrowserPopup.Size = new Size(425, 456);
            this.m_webBrowserPopup.TabIndex = 1;
            this.m_webBrowserPopup.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.m_webBrowserPopup_DocumentCompleted);
            // 
            // WfoHelperForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(889, 455);
            this.Controls.Add(this.m_webBrowserPopup);
            this.Controls.Add(this.m_webBrowserMain);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MinimumSize = new Size(467, 382);
            this.Name = "WfoHelperForm";
            this.Text = "WFO Helper";
            this.Shown += new EventHandler(this.WfoHelperForm_Shown);
            this.ResumeLayout(false);
        }

        public delegate string GetMainDocTextCallback();
        public delegate string GetPopUpDocTextCallback();
        public delegate void NavigateMainCallback(string sText);
        public delegate void NavigatePopUpCallback(string sText);

        /// <summary>
        /// Set in Shown and used by the navigation error handlers.
        /// </summary>
        ProcessingForm m_formProcess;
        SHDocVw.WebBrowser m_wbInternal;
        SHDocVw.WebBrowser m_wbInternalPopup;

        private IContainer components;
        private System.Windows.Forms.WebBrowser m_webBrowserMain;
        private System.Windows.Forms.WebBrowser m_webBrowserPopup;
    }
}
