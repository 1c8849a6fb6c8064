/*
 * Lets the user pick one of four agent-station tasks and the input each needs, checks that input,
 * and writes the choices into the shared AACCMTConfig instance before closing with OK. The task
 * radios' CheckedChanged handlers enable or disable the range and workbook groups, and
 * OptionsForm_Load checks radios from the saved config, which runs those same handlers. On Next,
 * Create turns typed or file-read text into an extension list through parseForExt and AddUnique,
 * while Load tests that the workbook opens exclusively and that the domain is a DNS host name. Any
 * error text is shown and keeps the dialog open, and help topics follow the checked radio.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.AACCMT.Data;
using Galdevia.ProVision.Common.CommonDiagramData;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.AACCMT.UI
{
    public partial class OptionsForm : Form
    {
        /// <summary>
        /// Shown when the workbook is open elsewhere; {0} receives the file name taken from the
        /// path.
        /// </summary>
        protected string m_excelWarning =  "AACCMT has detected that \"{0}\" is currently open.\n\n"
                      + "Please, close this document before continuing.";

        /// <summary>
        /// Searched for in the exception message from the exclusive open in ExcelCheck; a match
        /// selects m_excelWarning instead of the raw message.
        /// </summary>
        protected string m_openExError = "is being used by another process";
        protected string m_configPathError = "Please provide a valid path and file name for the SIP Config Tool workbook.\n\n";


        /// <summary>
        /// Help page names; helpByRadio copies one into mConfig.HelpbyRadio according to the
        /// checked task radio.
        /// </summary>
        protected string m_helpCreate = "Creating_agent_stations.htm";
        protected string m_helpModify = "Modifying_the_station_names.htm";
        protected string m_helpLoad = "Loading_Communication_Manager_stations_in_the_SIP_configuration_tool.htm";
        protected string m_helpCheck = "Validating_Communication_Manager_stations_against_agent_names.htm";

        /// <summary>
        /// Singleton shared with the rest of the tool: read for the saved task and range on load,
        /// written with the task, extensions, workbook path, domain and help page.
        /// </summary>
        private readonly AACCMTConfig mConfig;
        private const string STATION_OBJECT = "Stations";
        private const string DOMAIN_OK = "Dns";
        /// <summary>
        /// Result of the last extension parse; replaced by ValidateExtRange or
        /// ValidateExtRangeFromFile and tested for emptiness by the Next click and the closing
        /// handler.
        /// </summary>
        private List<string> ExtList;        
        /// <summary>
        /// Set by a Next click and cleared on error or by the closing handler, so the
        /// empty-extension cancel only applies to a close started by Next.
        /// </summary>
        private bool m_bNext;
        public string m_sipPath;

        public OptionsForm()
        {
            InitializeComponent();
            // The designer already attaches this handler to FormClosing, so it can run twice in
            // one close; whichever run comes second finds m_bNext cleared and leaves e.Cancel
            // alone.
            this.Closing += OptionForm_FormClosing;            
            mConfig = AACCMTConfig.Instance;
            ExtList = new List<string>();

        }

        #region Events
        /// <summary>
        /// Runs on both check and uncheck; the workbook group is disabled only while Create is
        /// checked. The range radio is then reset from mConfig.Range, with FromString and any other
        /// value choosing Extensions.
        /// </summary>
        private void m_radioCreate_CheckedChanged(object sender, EventArgs e)
        {
            m_workbookPanel.Enabled = !m_radioCreate.Checked;

            switch (mConfig.Range)
            {
                case AACCMTConfig.RANGE.FromString:
                    m_radioExtRange.Checked = true;
                    break;
                case AACCMTConfig.RANGE.FromFile:
                    m_radioRangeFile.Checked = true;
                    break;
                default:
                    m_radioExtRange.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Checking a radio here raises its CheckedChanged handler, so the panel states follow the
        /// saved task with no extra code. Only Create restores the range choice.
        /// </summary>
        private void OptionsForm_Load(object sender, EventArgs e)
        {
            switch (mConfig.Task)
            {
                case AACCMTConfig.TASK.Create:
                    m_radioCreate.Checked = true;
                    switch (mConfig.Range)
                    {
                        case AACCMTConfig.RANGE.FromString:
                            m_radioExtRange.Checked = true;
                            break;
                        case AACCMTConfig.RANGE.FromFile:
                            m_radioRangeFile.Checked = true;
                            break;
                    }
                    break;

                case AACCMTConfig.TASK.Load:
                    m_radioLoad.Checked = true;
                    break;

                case AACCMTConfig.TASK.Modify:
                    m_radioModify.Checked = true;
                    break;

                case AACCMTConfig.TASK.Check:
                    m_radioCheck.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Modify needs neither input group; the group states at any moment come from the handlers
        /// of both the radio losing and the radio gaining the check.
        /// </summary>
        private void m_radioModify_CheckedChanged(object sender, EventArgs e)
        {
            m_workbookPanel.Enabled = !m_radioModify.Checked;
            m_RangePanel.Enabled = !m_radioModify.Checked;
        }

        private void m_radioLoad_CheckedChanged(object sender, EventArgs e)
        {
            m_RangePanel.Enabled = !m_radioLoad.Checked;
        }

        private void m_radioCheck_CheckedChanged(object sender, EventArgs e)
        {
            m_RangePanel.Enabled = !m_radioCheck.Checked;
            m_workbookPanel.Enabled = !m_radioCheck.Checked;
        }

        /// <summary>
        /// Only the Extensions radio is wired here, but both range radios share one group box, so
        /// picking File Name unchecks it and runs this too. Clearing the unused box matters: Next
        /// uses typed extensions when that box is non-blank and otherwise reads the file name box.
        /// </summary>
        private void m_radioExt_CheckedChanged(object sender, EventArgs e)
        {
            m_txtRangeFilename.Enabled = !m_radioExtRange.Checked;
            m_btnBrowseRangeFile.Enabled = !m_radioExtRange.Checked;
            m_txtExtensionRange.Enabled = m_radioExtRange.Checked;
            if (m_txtExtensionRange.Enabled)
                m_txtRangeFilename.Text = "";
            else
                m_txtExtensionRange.Text = "";
        }

        /// <summary>
        /// Checks the input for the checked task and writes it to mConfig, then sets DialogResult
        /// to OK to close or None to stay open. With no task radio checked, the final else records
        /// Check.
        /// </summary>
        private void m_nextBtn_Click(object sender, EventArgs e)
        {
            m_bNext = true;
            string ErrorStr = null;

            helpByRadio();

            if (m_radioCreate.Checked)
            {
                mConfig.Task = AACCMTConfig.TASK.Create;
                if (!string.IsNullOrWhiteSpace(m_txtExtensionRange.Text))
                {
                    ErrorStr = ValidateExtRange(m_txtExtensionRange.Text);
                }
                else
                {
                    ErrorStr = ValidateExtRangeFromFile(m_txtRangeFilename.Text);
                }
                // An empty list means nothing usable was parsed; this text is put in front of any
                // parse or file message.
                if (ExtList.Count == 0)
                {
                    ErrorStr = "No Extensions specified.\n" + ErrorStr;
                }
                // Duplicate and over-limit messages also count as errors, so such a list is not
                // stored and the dialog stays open.
                if (string.IsNullOrWhiteSpace(ErrorStr))
                {
                    mConfig.Extensions = ExtList;
                }
            }
            else if (m_radioModify.Checked)
            {
                mConfig.Task = AACCMTConfig.TASK.Modify;
                mConfig.LoadingSIP = false;
            }
            else if (m_radioLoad.Checked)
            {
                // ExcelCheck ends its text with two newlines even on success, so a clean check
                // leaves only whitespace, which IsNullOrWhiteSpace treats as no error.
                ErrorStr = ValidateWorkBook(m_txtWorkBook.Text, m_txtDomain.Text);
                if (string.IsNullOrWhiteSpace(ErrorStr))
                {
                    mConfig.Task = AACCMTConfig.TASK.Load;
                    mConfig.LoadingSIP = true;
                    mConfig.SIPConfig = m_txtWorkBook.Text;
                }
            }
            else
            {
                mConfig.Task = AACCMTConfig.TASK.Check;               
            }
              
            if (!string.IsNullOrWhiteSpace(ErrorStr))
            {
                MessageBox.Show(ErrorStr, "", MessageBoxButtons.OK);
                // Clearing the flag keeps the closing handler from acting on this failed attempt.
                m_bNext = false;
                this.DialogResult = DialogResult.None;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Cancels only a close that follows a Next click for Create while no extensions are held;
        /// the flag is cleared on every run, so a later Cancel is not blocked by an earlier Next.
        /// </summary>
        private void OptionForm_FormClosing(object sender, CancelEventArgs e)
        {
            if (m_bNext && mConfig.Task == AACCMTConfig.TASK.Create)
            {
                if (ExtList == null || ExtList.Count == 0)
                {
                    e.Cancel = true;
                }
            }
            m_bNext = false;
        }

        private void m_btnBrowseRangeFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDlg = new OpenFileDialog();
            fileDlg.Filter = "CSV files (*.txt)|*.txt|Text files (*.csv)|*.csv|All files (*.*)|*.*";
            fileDlg.FilterIndex = 1;
            fileDlg.RestoreDirectory = true;
            fileDlg.FileName = m_txtRangeFilename.Text;

            if (fileDlg.ShowDialog() == DialogResult.OK)
            {
                m_txtRangeFilename.Text = fileDlg.FileName;
            }
        }

        private void m_btnBrowseWorkBook_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDlg = new OpenFileDialog();
            fileDlg.Filter = "Excel Worksheets (*.xls)|*.xls|All files (*.*)|*.*";
            fileDlg.FilterIndex = 1;
            fileDlg.RestoreDirectory = true;
            fileDlg.FileName = m_txtWorkBook.Text;

            if (fileDlg.ShowDialog() == DialogResult.OK)
            {
                m_txtWorkBook.Text = fileDlg.FileName;
            }
        }
        private void m_txtdomain_hover(object sender, EventArgs e)
        {
            ToolTip tt = new ToolTip();
            tt.SetToolTip(m_txtDomain, "ex:\n"
                                    + "    mycompany.com,\n"
                                    + "    mydept.mycompany.org,\n"
                                    + "    my-biz.ca,\n"
                                    + "    mygov.au");

        }

        private void mHelpButton_Click(object sender, EventArgs e)
        {
            helpByRadio();  // assure that selection updates help file still loading

            // DisplayHelp reads mConfig.HelpbyRadio from this thread, so helpByRadio must update
            // it before the thread starts.
            Thread thread = new Thread(DisplayHelp);
            thread.Start();
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Splits on commas; each item is a single number or a from-to range, and all messages
        /// accumulate in Errors instead of stopping at the first. Example: "1001, 1003-1005,1001"
        /// gives 1001, 1003, 1004, 1005 plus "Duplicate extension 1001 ignored." The local ExtList
        /// hides the field; callers assign the result.
        /// </summary>
        private List<string> parseForExt(string ExtStr, out string Errors)
        {
            List<string> ExtList = new List<string>();

            Errors = null;
            string ErrorsOut = null;

            string[] exts = ExtStr.Split(',');

            foreach (string ext in exts)
            {
                string[] fromToExt = ext.Split('-');
                switch (fromToExt.Length)
                {
                    case 1:
                        // Blank items, such as from ",," or the trailing comma added by
                        // ValidateExtRangeFromFile, are skipped silently.
                        if (string.IsNullOrWhiteSpace(ext.Trim()))
                        {
                            continue;
                        }
                        int ie;
                        // TryParse accepts surrounding spaces, so " 1001" is stored trimmed as
                        // "1001"; single items keep their digits as typed, so "0100" stays "0100".
                        if (!Int32.TryParse(ext, out ie))
                        {
                            Errors += "Numeric value expected [" + ext + "]\n";
                        }
                        else if (!AddUnique(ExtList, ext.Trim(), out ErrorsOut))
                        {
                            Errors += ErrorsOut;
                        }
                        break;

                    // Exactly one hyphen makes a range; "1-2-3" has three parts and reaches the
                    // default case, and "-5" gives an empty 'from' part.
                    case 2:
                        int fromExt;
                        int toExt;
                        if (!Int32.TryParse(fromToExt[0], out fromExt))
                        {
                            Errors += "Numeric value expected for 'from' [" + ext + "]\n";
                        }
                        if (!Int32.TryParse(fromToExt[1], out toExt))
                        {
                            Errors += "Numeric value expected for 'to' [" + ext + "]\n";
                        }
                        // For "1005-1003" the message is recorded and the loop adds nothing, since
                        // 1005 already exceeds 1003.
                        if (toExt < fromExt)
                        {
                            Errors += "Invalid Range [" + ext + "]\n";
                        }
                        // Range members are stored as i.ToString(), so "0100-0101" yields "100"
                        // and "101". A range stops once the list is over the limit.
                        for (int i = fromExt; i <= toExt && ExtList.Count <= 1500; i++)
                        {
                            if (!AddUnique(ExtList, i.ToString(), out ErrorsOut))
                            {
                                Errors += ErrorsOut;
                            }
                        }
                        break;

                    default:
                        Errors += "Invalid Expression [" + ext + "]\n";
                        break;
                }
            }

            // The range loop still adds while the count is 1500, so "1-2000" stops at 1501 entries
            // and this reports "[1501] requested"; single items are not capped.
            if (ExtList.Count > 1500)
            {
                Errors += "Sorry, "
                       +  "Maximum " + 1500
                       +  " stations can be created, [" + ExtList.Count + "] requested.\n";
            }
            return ExtList;
        }

        /// <summary>
        /// List.Contains compares strings exactly, so "100" and "0100" are distinct; a repeat
        /// returns false with a message and is not added.
        /// </summary>
        bool AddUnique(List<string> ExtList, string ExtStr, out string ErrStr)
        {
            bool retStat = true;
            ErrStr = null;

            if (!ExtList.Contains(ExtStr))
            {
                ExtList.Add(ExtStr);
            }
            else
            {
                retStat = false;
                ErrStr = "Duplicate extension " + ExtStr + " ignored.\n";
            }
            return retStat;
        }

        private string ValidateExtRange(string RangeText)
        {
            string ErrorStr = null;
            if (!string.IsNullOrWhiteSpace(RangeText))
            {
                ExtList = parseForExt(RangeText, out ErrorStr);
            }
            return ErrorStr;
        }

        /// <summary>
        /// ExtList is reset first, so a missing or unreadable file leaves an empty list, which the
        /// Next click reports as no extensions.
        /// </summary>
        private string ValidateExtRangeFromFile(string RangeFilename)
        {
            string ErrorStr = null;
            ExtList = new List<string>();

            if (!System.IO.File.Exists(RangeFilename))
            {
                ErrorStr = "The file " + RangeFilename + " does not exist.";
                return ErrorStr;
            }

            string strLine;
            System.IO.StreamReader sr;
            try
            {
                sr = System.IO.File.OpenText(RangeFilename);
            }
            catch (Exception ex)
            {
                ErrorStr = "Cannot open the file " + RangeFilename + ".\n" + ex.Message;
                return ErrorStr;
            }

            string RangeText = "";
            while ((strLine = sr.ReadLine()) != null)
            {
                if (!string.IsNullOrWhiteSpace(strLine))
                {
                    // Non-blank lines are joined as comma-separated items and parsed once like typed
                    // text, so duplicates and the 1500 limit are checked across the whole file.
                    RangeText += strLine + ",";
                }
            }
            sr.Close();

            // Lines "1001" and "1003-1004" give RangeText "1001,1003-1004," and the list 1001,
            // 1003, 1004.
            ExtList = parseForExt(RangeText, out ErrorStr);
            return ErrorStr;
        }

        /// <summary>
        /// Runs both checks so their messages appear together; a valid domain is written to
        /// mConfig.SIPDomain whatever the workbook result.
        /// </summary>
        private string ValidateWorkBook(string workbookText, string domainText)
        {
            string ErrorStr = "";
            string sipName=null;

            // Check Excel open
            ErrorStr = ExcelCheck(workbookText, out sipName);

            if (string.IsNullOrWhiteSpace(domainText))
            {
                ErrorStr += "Please enter a domain URI.\n" + "\n";
            }
            else if (Uri.CheckHostName(domainText).ToString() == DOMAIN_OK)
            {
                mConfig.SIPDomain = m_txtDomain.Text;
            }
            else
            {
                ErrorStr += "Please verify the Domain URI.\n" + "\n";
            }

            return ErrorStr;

        }

        /// <summary>
        /// Opens the workbook for reading with FileShare.None, which fails while any other process
        /// holds it, and closes it at once. Returns the in-use warning or the exception text plus
        /// two newlines, even on success. sipName gets the bare file name.
        /// </summary>
        public string ExcelCheck(string sipPath, out string sipName)
        {
            string ErrorStr = "";
            sipName = null;
            string fileName = System.IO.Path.GetFileName(sipPath);
            // A path without a file name is rejected before any open is tried.
            if (string.IsNullOrEmpty(fileName))
            {
                // An empty box or "C:\data\" gives an empty file name; sipName then stays null.
                return m_configPathError;
            }

            sipName = fileName;

            try
            {
                System.IO.FileStream theXls = System.IO.File.Open(sipPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None);
                theXls.Close();
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains(m_openExError))
                {
                    ErrorStr = String.Format(m_excelWarning, sipName);
                }
                else
                {
                    // Other failures, such as a missing file, return the exception's own message.
                    ErrorStr = ex.Message;
                }
            }

            ErrorStr += "\n" + "\n";

            return ErrorStr;
        }
        #endregion

        /// <summary>
        /// With HelpbyRadio set to m_helpCreate, the topic is HelpMainSection followed by
        /// "/Creating_agent_stations.htm".
        /// </summary>
        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, System.Windows.Forms.HelpNavigator.Topic,
                                         mConfig.HelpMainSection + "/" + mConfig.HelpbyRadio, mConfig.ToolName);
        }

        /// <summary>
        /// With no task radio checked the Check page is used, matching the Next click's fallback to
        /// Check.
        /// </summary>
        private void helpByRadio()
        {
            if (m_radioCreate.Checked)
            {
                mConfig.HelpbyRadio = m_helpCreate;
            }
            else if (m_radioModify.Checked)
            {
                mConfig.HelpbyRadio = m_helpModify;
            }
            else if (m_radioLoad.Checked)
            {
                mConfig.HelpbyRadio = m_helpLoad;
            }
            else
            {
                mConfig.HelpbyRadio = m_helpCheck;
            }
        }
    }
}
