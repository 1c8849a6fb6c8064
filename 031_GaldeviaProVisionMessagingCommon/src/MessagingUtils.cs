/*
 * Holds helpers for messaging screens: help-topic lookup, shared token delimiters, and a runner
 * that launches an external tool while a please-wait form is shown. RunProcessWithWaitForm blocks
 * the calling thread until the tool exits, while the wait form runs on its own thread. The form is
 * handed KillWaitForm as a callback, which kills the process and sets the flag read through
 * IsCancelled. After the run returns, IsCancelled tells cancellation apart from normal completion.
 */
namespace Galdevia.ProVision.Messaging.Common.MessagingUI
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using Galdevia.ProVision.Common.CommonUI;
    using Galdevia.ProVision.Messaging.Common.MessagingData;

    /// <summary>
    /// General utilities
    /// </summary>
    public class MessagingUtils
    {
        /// <summary>
        /// The process and wait form are shared between the run method and the kill callback that
        /// the form invokes.
        /// </summary>
        private Process m_process = null;
        private PleaseWaitForm m_waitForm = null;
        private bool m_cancelled = false;

        /// <summary>
        /// DELIMITERS splits on spaces and tabs; DELIMITERS_IXM on tabs only.
        /// </summary>
        public static char[] DELIMITERS = new char[] { ' ', '\t' };
        public static char[] DELIMITERS_IXM = new char[] { '\t' };

        public static void DisplayHelp(string app, string url)
        {
            // The topic path is app/url, so app "X" and url "a.htm" open topic X/a.htm in the help
            // file at Config.HelpPath.
            WindowHelper.DisplayHelpFile(null, Config.HelpPath, HelpNavigator.Topic, app + "/" + url, app);
        }

        public void RunProcessWithWaitForm(string exe, string arguments, string path, string waitFormHeading, string waitFormMessage)
        {
            if (!File.Exists(exe))
            {
                throw new FileNotFoundException("The ProVision archive tool not found!", exe);
            }
            string toolName = Path.GetFileNameWithoutExtension(exe);
            m_process = new Process();
            m_process.StartInfo.FileName = exe;
            m_process.StartInfo.Arguments = arguments;
            m_process.StartInfo.WorkingDirectory = path;
            m_process.StartInfo.CreateNoWindow = true;
            m_process.StartInfo.UseShellExecute = false;
            // Standard error is redirected and drained asynchronously once the process starts, so
            // a tool that writes a lot to it does not block.
            m_process.StartInfo.RedirectStandardError = true;
            m_waitForm = new PleaseWaitForm(waitFormHeading, waitFormMessage);
            // The form is shown on a separate thread so it stays responsive while this thread
            // blocks in WaitForExit.
            Thread waitFormThread = new Thread(new ThreadStart(DisplayWaitForm));
            waitFormThread.Start();
            NotifyKillDelegate cancelWait = new NotifyKillDelegate(KillWaitForm);
            m_waitForm.Register(cancelWait);
            try
            {
                // On both success and failure the cancel callback is deregistered and the form
                // closed; errors are rethrown to the caller.
                if (!m_process.Start())
                {
                    throw new Exception(string.Format("Failed to start the {0} process!", toolName));
                }
                m_process.BeginErrorReadLine();
                m_process.WaitForExit();
                m_waitForm.Deregister(cancelWait);
                m_waitForm.CloseForm();
            }
            catch (Exception e)
            {
                m_waitForm.Deregister(cancelWait);
                m_waitForm.CloseForm();
                throw e;
            }
        }

        public bool IsCancelled
        {
            get
            {
                return m_cancelled;
            }
        }

        private void KillWaitForm()
        {
            // The flag is set before killing, so WaitForExit returns with IsCancelled already
            // true.
            m_cancelled = true;
            m_process.Kill();
        }

        private void DisplayWaitForm()
        {
            m_waitForm.DisplayForm();
        }
    }
}
