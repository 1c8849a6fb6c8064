/*
 * Provides a window that lets a user pick a JSON file and an SMGR CSV or text file, check them,
 * merge the CSV text into the JSON as one extra property, and hand the result to a JsontoPvnParser
 * on backgroundWorker1, for a new project or for an existing project chosen in the tree. The last
 * file paths, the new/existing choice, the skip/replace choice and the chosen project's index are
 * written through PVNConfigImporterBase sub-keys and read back in the constructor. m_btnGo's Text
 * acts as state ("Send", "Sending...", "Close") that decides what a click does. Its Enabled flag
 * is recomputed by EnableSendButton whenever a path, radio button or tree selection changes. The
 * worker returns a string in e.Result, which the completion handler writes to the log box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using Newtonsoft.Json.Linq;

using Galdevia.ProVision.PvnWebServiceParser;
using Galdevia.ProVision.Common;
using Galdevia.ProVision.Common.CommonUI;
namespace Galdevia.ProVision.PvnConfigImporterUI
{

    ///<summary>
    ///This window provides the ui for importing a JSON & SMGR file set into a ProVision project
    ///</summary>
    public class PvnConfigImporterForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_btnGo;
        private System.Windows.Forms.TextBox m_textBoxOutput;
        private System.Windows.Forms.Label m_labelOutput;
        private System.Windows.Forms.GroupBox m_OutsideGroup;
        private System.Windows.Forms.Button m_BrowseButton;
        private System.Windows.Forms.TextBox m_TextBoxJson;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button m_btnMIMETOTest;

        /// <summary>
        /// Passed unchanged to SiteConfigAsJsonString on every send; the form itself only holds
        /// them.
        /// </summary>
        string m_XmlLoc = "";
        string m_ResultsLoc = "";
        /// <summary>
        /// Set by GetConfigPath only in existing-project mode; in new-project mode it keeps its
        /// previous value, empty at first, when passed to the parser.
        /// </summary>
        public string configPath = "";

        /// <summary>
        /// Filled by GetJsonFileName just before a send, e.g. "C:\data\site.json" becomes "site".
        /// </summary>
        public string jsonFileName = null;
        /// <summary>
        /// Mirrors the Skip/Replace radio pair and is passed to the parser; true matches the Skip
        /// option, which the designer checks by default.
        /// </summary>
        public bool skipNewData = true; 

        /// <summary>
        /// Carried as the third tuple item to backgroundWorker1_DoWork to pick the work; None falls
        /// to the default branch, which returns "Request Ignored!".
        /// </summary>
        private enum ParserOperation
        {
            Send,
            Delete,
            None
        }

        private GroupBox groupBox2;
        private GroupBox groupBox1;
        private ProgressBar m_progressBar1;
        private BackgroundWorker backgroundWorker1;
        private Label label1;
        private Button m_BrowseSMGR;
        private TextBox m_TextBoxSMGR;
        private Label label3;
        private Button m_buttonHelp;
        private CCPConfig mConfig = new CCPConfig();
        private TreeView mPVNProjectTree;
        private ImageList m_imageList;
        /// <summary>
        /// Compared exactly with the worker's result string, so the parser's ImportResult must
        /// equal this text for the extra "Success!" line to appear.
        /// </summary>
        private string successMsg = "The JSON & SMGR file was successfully imported!";
        private GroupBox groupBox3;
        private RadioButton m_radioBExistProj;
        private RadioButton m_radioBNewProj;
        private GroupBox groupBox4;
        private RadioButton m_radioReplace;
        private RadioButton m_radioSkipped;

        /// <summary>
        /// Order matters: controls exist only after InitializeComponent, the tree is filled before
        /// a saved index can select a node, and setting the text boxes raises TextChanged, which
        /// recomputes the Go button.
        /// </summary>
        public PvnConfigImporterForm()
        {
            this.InitializeComponent();
            WindowHelper.PopulateCCPTreeView(mPVNProjectTree);
            mPVNProjectTree.Enabled = false;
            m_TextBoxJson.Text = GetJson();
            m_TextBoxSMGR.Text = GetSmgr();
            // Checking the existing-project radio raises its CheckedChanged handler, which
            // re-enables the tree disabled just above, so this runs after that line.
            ExistingProjectButtonValue();
            SkipNewDataButtonValue();
            if(m_radioBExistProj.Checked == true)
            {
                // Only in existing-project mode; the saved index is looked up among the top-level
                // nodes filled above.
                ExistingProjectIndex();
            }
            m_btnMIMETOTest.Text = "Scrub the dB!";

            // read the stored locations of the most recently imported file set
            // and verify the files are present
            bool bJsonReady = true;
            // For each file: a saved path is checked on disk; an empty one asks the user to
            // browse. Either failure clears the ready flag.
            if (!String.IsNullOrEmpty(m_TextBoxJson.Text))
            {
                String sTextOutput = String.Format("Verifying previous JSON file {0}", m_TextBoxJson.Text);
                OutputAppendText(sTextOutput, false);
                if (System.IO.File.Exists(m_TextBoxJson.Text))
                {
                    this.FileFound("JSON");
                }
                else
                {
                    this.FileNotFound(out bJsonReady, out sTextOutput , "JSON");
                }
            }
            else
            {
                this.BrowseFile(out bJsonReady,"JSON");
            }
            bool bSmgrReady = true;
            if (!String.IsNullOrEmpty(m_TextBoxSMGR.Text))
            {
                String sTextOutput = String.Format("Verifying previous SMGR file {0} ", m_TextBoxSMGR.Text);
                OutputAppendText(sTextOutput, false);
                if (System.IO.File.Exists(m_TextBoxSMGR.Text))
                {
                    this.FileFound("SMGR");
                }
                else
                {
                    this.FileNotFound(out bSmgrReady, out sTextOutput, "SMGR");
                }
            }
            else
            {
                this.BrowseFile(out bSmgrReady, "SMGR");
            }

            // The ready message appears only when both saved paths point to existing files.
            if (bJsonReady && bSmgrReady)
            {
                OutputAppendText("Ready to Convert JSON & SMGR File", true);
            }

        }

        #region Background worker methods
        /// <summary>
        /// Runs on the worker thread; the parser gets the worker so it can report progress. If the
        /// call returns true, or returns false with an ImportResult lacking "success", that
        /// ImportResult becomes the result; a false return whose text contains "success" yields the
        /// generic error string instead.
        /// </summary>
        private void SendtoConfigParser(JsontoPvnParser torsarix, string sSiteData,
            BackgroundWorker worker, DoWorkEventArgs e)
        {
            torsarix.BGworker = worker;
            if (torsarix.SiteConfigAsJsonString(sSiteData, m_XmlLoc, m_ResultsLoc, jsonFileName, configPath, skipNewData))
            {
                e.Result = torsarix.ImportResult;
                return;
            }
            else if (!torsarix.ImportResult.Contains("success"))
            {
                e.Result = torsarix.ImportResult;
            }
            else
            {
                e.Result = "Encountered an error while importing the agency file:";
                return;
            }
        }

        /// <summary>
        /// Same result pattern as SendtoConfigParser, keyed on ScrubMySqlDb and the text "now
        /// empty": true or text without "now empty" passes ImportResult through; otherwise the
        /// generic error string is returned.
        /// </summary>
        private void DeleteAllDbRecords(JsontoPvnParser torsarix, BackgroundWorker worker,
            DoWorkEventArgs e)
        {
            torsarix.BGworker = worker;
            if (torsarix.ScrubMySqlDb())
            {
                e.Result = torsarix.ImportResult;
                return;
            }
            else if (!torsarix.ImportResult.Contains("now empty"))
            {
                e.Result = torsarix.ImportResult;
            }
            else
            {
                e.Result = "Encountered an error while importing the agency file:";
                return;
            }
        }
        #endregion

        #region Form DisplayText methods
        private void OutputAppendText(String sText)
        {
            OutputAppendText(sText, true);
        }

        /// <summary>
        /// With bNewLine false the next append continues on the same line, which the constructor's
        /// "Verifying..." messages rely on.
        /// </summary>
        private void OutputAppendText(String sText, bool bNewLine)
        {
            m_textBoxOutput.AppendText(sText);
            if (bNewLine)
            {
                m_textBoxOutput.AppendText(Environment.NewLine);
            }
        }

        #endregion

        /// <summary>
        /// The leading CRLF ends the "Verifying..." line that the constructor wrote without a
        /// newline.
        /// </summary>
        private void FileFound(String fileName)
        {            
            this.OutputAppendText("\r\n" + fileName + " file found",true);
            m_btnGo.Enabled = EnableSendButton();
        }

        /// <summary>
        /// The text has no placeholders and the argument array is empty, so String.Format returns
        /// it as built; it is also shown as an error dialog.
        /// </summary>
        private void FileNotFound(out bool isValid, out string sVerify, string fileName)
        {
            isValid = false;
            sVerify = String.Format(
                "\r\n" + fileName + " file not found...\r\nBrowse to find a valid " + fileName + " file", new object[] { });
            this.LogErrorMessage(sVerify);
            m_btnGo.Enabled = EnableSendButton();
        }


        /// <summary>
        /// Used when no path was saved: marks the file as not ready and prompts through the log and
        /// a dialog.
        /// </summary>
        private void BrowseFile(out bool isValid, string fileName)
        {
            isValid = false;
            this.LogErrorMessage("Select the " + fileName + " file...");
            m_btnGo.Enabled = EnableSendButton();
        }

        private void JsonLocation(String sLocation)
        {
            PVNConfigImporterBase.SetSubKeyValue("JSON_Location", sLocation);
        }

        private void SmgrLocation(String sLocation)
        {
            PVNConfigImporterBase.SetSubKeyValue("SMGR_Location", sLocation);
        }

        /// <summary>
        /// Stored as "true" or "false"; the readers compare with "true" exactly, so a missing or
        /// other value restores New Project here and Replace for the skip key.
        /// </summary>
        private void ExistButtonValue(String bVal)
        {
            PVNConfigImporterBase.SetSubKeyValue("EXIST_BUTTON_VALUE", bVal);
        }
        private void skipButtonVal(String bVal)
        {
            PVNConfigImporterBase.SetSubKeyValue("SKIP_BUTTON_VALUE", bVal);
        }

        /// <summary>
        /// Stores SelectedNode.Index, the node's position among its siblings, as a decimal string;
        /// ExistingProjectIndex reads it back as a top-level index.
        /// </summary>
        private void ExistProjIndex(string projIndex)
        {
            PVNConfigImporterBase.SetSubKeyValue("EXIST_PROJ_INDEX", projIndex);
        }

        private String GetJson()
        {
            return PVNConfigImporterBase.GetSubKeyValue("JSON_Location");
        }

        private String GetSmgr()
        {
            return PVNConfigImporterBase.GetSubKeyValue("SMGR_Location");
        }

        private String GetExistButtonValue()
        {
            return PVNConfigImporterBase.GetSubKeyValue("EXIST_BUTTON_VALUE");
        }
        private String GetSkipButtonValue()
        {
            return PVNConfigImporterBase.GetSubKeyValue("SKIP_BUTTON_VALUE");
        }

        private String GetExistProjIndex()
        {
            return PVNConfigImporterBase.GetSubKeyValue("EXIST_PROJ_INDEX");
        }
        /// <summary>
        /// Opens the help file at the topic "HelpMainSection/HelpMainTopic"; m_buttonHelp_Click
        /// runs it on its own thread.
        /// </summary>
        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic, mConfig.HelpMainSection + "/" + mConfig.HelpMainTopic, mConfig.ToolName);
        }

        /// <summary>
        /// Drops the last five characters, the ".json" that ValidateFile has checked before
        /// m_btnGo_Click calls this.
        /// </summary>
        private void GetJsonFileName()
        {
            jsonFileName = Path.GetFileName(m_TextBoxJson.Text);
            jsonFileName = jsonFileName.Substring(0, jsonFileName.Length - 5); // remove .json file extension
        }

        /// <summary>
        /// Checks run in order (exists, readable, extension) and the first failure logs, shows a
        /// dialog and returns false. name must be "Json" or "Smgr" to get an extension check.
        /// </summary>
        private bool ValidateFile(string path, string name)
        {
            if (!System.IO.File.Exists(path))
            {
                LogErrorMessage(name + " file does not exist.. Please browse again");
                return false;
            }
            else if (IsFileLocked(path))
            {
                LogErrorMessage(name + " file is been used by another process, please close it.");
                return false;
            }
            else if (!ValidateFileExtension(path, name))
            {
                LogErrorMessage("Please select a valid " + name + " file.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Case-sensitive suffix test: "site.JSON" fails, "users.txt" passes for "Smgr". Any
        /// fileType other than "Json" or "Smgr" returns true.
        /// </summary>
        private bool ValidateFileExtension(string file, string fileType)
        {
            if (fileType == "Json")
            {
                // Json file should not be less than 5 chars
                if (file.Substring(file.Length - 5, 5) != ".json")
                {
                    return false;
                }
            }
            else if (fileType == "Smgr")
            {
                // Smgr Csv file should not be less than 4 chars
                string lastFour = file.Substring(file.Length - 4, 4);
                if (lastFour != ".csv" && lastFour != ".txt")
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Every error goes both to the log box and to a modal dialog.
        /// </summary>
        private void LogErrorMessage(string msg)
        {
            OutputAppendText(msg, true);
            WindowHelper.DisplayError(msg, new String[] { });
        }

        /// <summary>
        /// Opening for read and closing at once; an IOException, such as a sharing violation,
        /// counts as locked. Other exception types are not caught here.
        /// </summary>
        private bool IsFileLocked(string file)
        {
            try
            {
                using (File.OpenRead(file))
                {
                    return false; // File can be opened for reading
                }
            }
            catch (IOException)
            {
                return true;  // File is locked
            }
        }

        /// <summary>
        /// Both strings are by ref, so the caller's CSV text also loses its line breaks. Example:
        /// {"a":1} with "x,y\r\n" gives {"a":1,"SmgrUserCommProfile":"x,y"}. The insert goes before
        /// the last '}', taken to close the root object.
        /// </summary>
        private static void MergeCsvJson(ref string sSiteData, ref string sSmgrSiteData)
        {
            // Remove the new lines from CSV file 
            sSmgrSiteData = sSmgrSiteData.Replace("\r\n", "").Replace("\n", "");

            // Write CSV Data as a new Json attribute 
            // and update the root node with ending curly bracket
            int lastBracket = sSiteData.LastIndexOf('}');
            sSiteData = sSiteData.Substring(0, lastBracket) + ",\"SmgrUserCommProfile\":\"" + sSmgrSiteData + "\"}";
        }

        /// <summary>
        /// Split with a count of 9 yields at most nine parts and the ninth keeps any extra commas,
        /// so this accepts text with eight or more commas. "a,b,c,d,e,f,g,h,i,j" gives nine parts,
        /// the last "i,j", and passes; "a,b" gives two and fails.
        /// </summary>
        private bool ValidSmgrCsvFile(string sSmgrSiteData)
        {
            if (string.IsNullOrWhiteSpace(sSmgrSiteData))
                return false;

            // Check if CSV has 9 values
            string[] csvValues = sSmgrSiteData.Trim().Split(new[] { ',' }, 9);
            if (csvValues.Length != 9)
                return false;

            return true;
        }

        /// <summary>
        /// Reads the fields through dynamic access on the parsed JObject; ?. on cms keeps a missing
        /// cms object from being dereferenced.
        /// </summary>
        private void DisplayValuesFromJson()
        {
            // Read entire text file content in one string
            if (ValidateFile(m_TextBoxJson.Text, "Json"))
            {
                string text = File.ReadAllText(m_TextBoxJson.Text, System.Text.Encoding.UTF8);
                dynamic jObject = JObject.Parse(text);

                String sAgencyName = jObject.agencyName;
                String sDataCenter = jObject.dataCenter;
                String sCM = jObject.cm;
                String sCMS = jObject.cms?.number;

                String sTextOutput = String.Format("Agency Name: {0}\r\nData Center: {1}\r\nCM: {2}\r\nCMS: {3}", sAgencyName, sDataCenter, sCM, sCMS);
                OutputAppendText(sTextOutput);
            }
        }

        /// <summary>
        /// Runs on every text change in either path box; "Send" is shown only when both files
        /// exist, and the progress bar is reset each time.
        /// </summary>
        private void ValidateFileUpload()
        {
            if (File.Exists(m_TextBoxJson.Text) && File.Exists(m_TextBoxSMGR.Text))
            {
                m_btnGo.Enabled = EnableSendButton();
                m_btnGo.Text = "Send";
            }
            else
            {
                m_btnGo.Enabled = EnableSendButton();
            }
            m_progressBar1.Value = 0;
        }

        /// <summary>
        /// New project needs both files present with the right extensions. Existing project also
        /// needs a selected tree node whose ImageIndex equals WindowHelper.PROJECT_IMAGE. The
        /// &amp;&amp; order means extensions are checked only for files that exist.
        /// </summary>
        private bool EnableSendButton()
        {
            bool selectBoth = false;
            if (m_radioBNewProj.Checked)
            {
                return (
                    File.Exists(m_TextBoxJson.Text) && File.Exists(m_TextBoxSMGR.Text) &&
                    ValidateFileExtension(m_TextBoxJson.Text, "Json") &&
                    ValidateFileExtension(m_TextBoxSMGR.Text, "Smgr"));
            }
            else
            {
                selectBoth = File.Exists(m_TextBoxJson.Text) && File.Exists(m_TextBoxSMGR.Text) &&
                             ValidateFileExtension(m_TextBoxJson.Text, "Json") &&
                             ValidateFileExtension(m_TextBoxSMGR.Text, "Smgr") &&
                             mPVNProjectTree.SelectedNode != null && mPVNProjectTree.SelectedNode.ImageIndex == WindowHelper.PROJECT_IMAGE;
            }
            return selectBoth;
        }

        /// <summary>
        /// Builds configPath from the projects base path and the selected project's name, and saves
        /// the node index for the next start; it reads SelectedNode, which EnableSendButton
        /// requires in this mode.
        /// </summary>
        private void GetConfigPath()
        {
            if (m_radioBExistProj.Checked == true)
            {
                configPath = Path.Combine(Galdevia.ProVision.Common.CommonData.BaseConfig.PVProjectsPath, WindowHelper.GetProject(mPVNProjectTree));
                int selectedIndex = mPVNProjectTree.SelectedNode.Index;
                string projIndex = selectedIndex.ToString();
                ExistProjIndex(projIndex);
            }
        }

        private void SkipNewDataButtonValue()
        {
            if (GetSkipButtonValue() == "true")
            {
                this.m_radioSkipped.Checked = true;
            }
            else
            {
                this.m_radioReplace.Checked = true;
            }
        }

        private void ExistingProjectButtonValue()
        {
            if (GetExistButtonValue() == "true")
            {
                this.m_radioBExistProj.Checked = true;
            }
            else
            {
                this.m_radioBExistProj.Checked = false;
            }
        }

        /// <summary>
        /// A missing or non-numeric saved value, or an index outside the top-level nodes, throws
        /// and is caught; the catch only refreshes the Go button.
        /// </summary>
        private void ExistingProjectIndex()
        {
            try
            {
                int iter = Int32.Parse(GetExistProjIndex());
                TreeNode selNode = mPVNProjectTree.Nodes[iter];
                mPVNProjectTree.SelectedNode = selNode;
                Highlight_Selected_Project();
            }
            catch
            {
                m_btnGo.Enabled = EnableSendButton();
            }
        }

        private void Highlight_Selected_Project()
        {
            if (mPVNProjectTree.SelectedNode != null)
            {
                mPVNProjectTree.SelectedNode.BackColor = System.Drawing.SystemColors.Highlight;
                mPVNProjectTree.SelectedNode.ForeColor = System.Drawing.SystemColors.HighlightText;
            }
        }

        /// <summary>
        /// The button text is the state: "Close" closes the form, and "Sending..." ignores repeated
        /// clicks while the worker runs.
        /// </summary>
        private void m_btnGo_Click(object sender, System.EventArgs e)
        {
            if (m_btnGo.Text == "Close")
            {
                this.Close();
                return;
            }
            else if (m_btnGo.Text == "Sending...")
            {
                return;
            }

            this.OutputAppendText("Converting JSON & SMGR file...");

            // Set before validation; every early return below puts the text back to "Send".
            m_btnGo.Text = "Sending...";
            
            if (!ValidateFile(m_TextBoxJson.Text, "Json") || !ValidateFile(m_TextBoxSMGR.Text, "Smgr"))
            {
                m_btnGo.Text = "Send";
                return;
            }

            JsontoPvnParser torsarix = new JsontoPvnParser(JsontoPvnParser.WebServiceConsumer.Torsarix);

            // Read the json file(s) into a strings
            string text = File.ReadAllText(m_TextBoxJson.Text, System.Text.Encoding.UTF8);

            // Read the CSV file into a string
            string csvText = File.ReadAllText(m_TextBoxSMGR.Text, System.Text.Encoding.UTF8);

            // Check if CSV has 9 values
            if (!ValidSmgrCsvFile(csvText))
            {
                LogErrorMessage("CSV file should contain 9 values.");
                m_btnGo.Text = "Send";
                return;
            }

            // jsonFileName and configPath are set here, on the UI thread, because
            // SendtoConfigParser reads them on the worker thread after RunWorkerAsync.
            MergeCsvJson(ref text, ref csvText);

            GetJsonFileName();
            GetConfigPath();

            // pass information to the worker thread
            var importTuple = Tuple.Create(torsarix, text, ParserOperation.Send);

            // run backgroundWorker
            this.backgroundWorker1.RunWorkerAsync(importTuple);
        }

        /// <summary>
        /// The initial folder comes from the current path; if Path.GetDirectoryName throws, the
        /// empty catch leaves the flag false and Personal is used.
        /// </summary>
        private void m_BrowseButton_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            bool bSetInitialDirectory = false;
            if (!String.IsNullOrEmpty(m_TextBoxJson.Text))
            {
                try
                {
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(m_TextBoxJson.Text);
                    bSetInitialDirectory = true;
                }
                catch
                {
                }

            }

            if (bSetInitialDirectory == false)
            {
                openFileDialog.InitialDirectory = Environment.GetFolderPath(
                                                    Environment.SpecialFolder.Personal);
            }
            openFileDialog.Filter = "json files (*.json)|*.json|txt files (*.txt)|*.txt|All Files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            openFileDialog.RestoreDirectory = true;
            openFileDialog.FileName = m_TextBoxJson.Text;
            if (String.IsNullOrEmpty(m_TextBoxJson.Text))
                openFileDialog.FileName = "";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                m_TextBoxJson.Text = openFileDialog.FileName;

                String sTextOutput = String.Format("\"{0}\" selected.\r\nReady to convert...", m_TextBoxJson.Text);
                OutputAppendText(sTextOutput);
                DisplayValuesFromJson();
                // Saved only after a confirmed choice, so a cancelled dialog keeps the stored
                // path.
                this.JsonLocation(m_TextBoxJson.Text);
            }
        }

        /// <summary>
        /// Unlike the JSON browser, no initial folder is set; the dialog starts from FileName.
        /// </summary>
        private void m_BrowseSMGR_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "CSV files (*.csv)|*.csv|Text files (*.txt)|*.txt|All Files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            openFileDialog.RestoreDirectory = true;
            openFileDialog.FileName = m_TextBoxSMGR.Text;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                m_TextBoxSMGR.Text = openFileDialog.FileName;

                String sTextOutput = String.Format("\"{0}\" selected.\r\nReady to convert...", m_TextBoxSMGR.Text);
                OutputAppendText(sTextOutput);
                this.SmgrLocation(m_TextBoxSMGR.Text);
            }
        }

        private void m_TextBoxJson_TextChanged(object sender, EventArgs e)
        {
            ValidateFileUpload();
        }

        private void m_TextBoxSMGR_TextChanged(object sender, EventArgs e)
        {
            ValidateFileUpload();
        }
        #region backgroundWorker1 methods
        /// <summary>
        /// The cast needs the exact tuple type Tuple&lt;JsontoPvnParser, string,
        /// ParserOperation&gt;, which both Tuple.Create callers produce.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Get the BackgroundWorker that raised this event.
            var operationTuple = (Tuple<JsontoPvnParser, string, ParserOperation>)e.Argument;
            BackgroundWorker backgroundWorker = sender as BackgroundWorker;

            switch (operationTuple.Item3)
            {
                case ParserOperation.Send:
                    SendtoConfigParser(operationTuple.Item1, operationTuple.Item2, backgroundWorker, e);
                    break;
                case ParserOperation.Delete:
                    DeleteAllDbRecords(operationTuple.Item1, backgroundWorker, e);
                    break;
                default:
                    e.Result = "Request Ignored!";
                    break;
            }
        }

        /// <summary>
        /// Raised on the UI thread; the value must fit the bar's range, 0 to 100 by default.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Display the progress on the form
            m_progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs on the UI thread; in every outcome the button becomes "Close", so the next click
        /// closes the form.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if ((e.Error != null))
            {
                this.OutputAppendText("Encounterd error during conversion...", false);
            }
            else if (e.Cancelled)
            {
                this.OutputAppendText("Conversion cancelled...", false);
            }
            else
            {
                if (e.Result.ToString() == successMsg)
                {
                    this.OutputAppendText(e.Result.ToString());
                    this.OutputAppendText("Success!...\r\nUse Browse buttons to parse another file set.\r\n");
                }
                else
                {
                    this.OutputAppendText(e.Result.ToString());
                }

            }

            m_btnGo.Text = "Close";
        }

        #endregion

        /// <summary>
        /// Sends the Delete operation with an empty data string; the designer hides this button.
        /// </summary>
        private void m_btnMIMETOTest_Click(object sender, EventArgs e)
        {
            // pass information to the worker thread
            var operationTuple = Tuple.Create(
                new JsontoPvnParser(JsontoPvnParser.WebServiceConsumer.Torsarix),
                "", ParserOperation.Delete);

            // run backgroundWorker
            this.backgroundWorker1.RunWorkerAsync(operationTuple);
        }

        /// <summary>
        /// The help viewer runs on a separate thread, so the click returns at once.
        /// </summary>
        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            Thread thread = new Thread(new ThreadStart(DisplayHelp));
            thread.Start();
        }

        /// <summary>
        /// Enabling the tree and the duplicate options is what lets EnableSendButton pass in this
        /// mode.
        /// </summary>
        private void m_radioBExistProj_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_radioBExistProj.Checked)
            {
                // enable the projects table and the duplicate handling options
                this.mPVNProjectTree.Enabled = true;
                m_radioReplace.Enabled = true;
                m_radioSkipped.Enabled = true;
                m_btnGo.Enabled = EnableSendButton();

                // store the flag that the Existing Project radio button is selected
                this.ExistButtonValue("true");
            }
        }

        /// <summary>
        /// Assigning a default Color (Color.Empty) removes the manual highlight so the node uses
        /// the tree's own colours.
        /// </summary>
        private void m_radioBNewProj_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_radioBNewProj.Checked)
            {
                // disable the projects table and the duplicate handling options
                this.mPVNProjectTree.Enabled = false;
                m_radioReplace.Enabled = false;
                m_radioSkipped.Enabled = false;
                m_btnGo.Enabled = EnableSendButton();

                // store the flag that the New Project radio button is selected
                this.ExistButtonValue("false");
                if (mPVNProjectTree.SelectedNode != null)
                {
                    mPVNProjectTree.SelectedNode.BackColor = new System.Drawing.Color();
                    mPVNProjectTree.SelectedNode.ForeColor = new System.Drawing.Color();
                }
            }
        }

        private void m_radioSkipped_CheckedChanged(object sender, EventArgs e)
        {
            if (m_radioSkipped.Checked == true)
            {
                Highlight_Selected_Project();
                skipNewData = true;
                this.skipButtonVal("true");
            }
        }

        /// <summary>
        /// Raised whenever Replace changes; it acts only when Skip is unchecked, i.e. Replace is
        /// now selected.
        /// </summary>
        private void m_radioReplace_CheckedChanged(object sender, EventArgs e)
        {
            if (m_radioSkipped.Checked == false)
            {
                Highlight_Selected_Project();
                skipNewData = false;
                this.skipButtonVal("false");
            }
        }

        private void mPVNProjectTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Highlight_Selected_Project();
            m_btnGo.Enabled = EnableSendButton();
        }

        /// <summary>
        /// Clears the painted highlight from the old node before the selection moves; AfterSelect
        /// then paints the new one.
        /// </summary>
        private void mPVNProjectTree_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node != mPVNProjectTree.SelectedNode && mPVNProjectTree.SelectedNode != null)
            {
                mPVNProjectTree.SelectedNode.BackColor = new System.Drawing.Color();
                mPVNProjectTree.SelectedNode.ForeColor = new System.Drawing.Color();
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
        /// The designer starts with Go disabled, New Project checked, Skip checked, and both
        /// duplicate options disabled; the worker reports progress and supports cancellation.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Config");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("IX Messaging", new System.Windows.Forms.TreeNode[] {
            treeNode1});
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Config");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Session Manager", new System.Windows.Forms.TreeNode[] {
            treeNode3});
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Config");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Switch", new System.Windows.Forms.TreeNode[] {
            treeNode5});
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Project", -2, 1, new System.Windows.Forms.TreeNode[] {
            treeNode2,
            treeNode4,
            treeNode6});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PvnConfigImporterForm));
            this.m_btnGo = new System.Windows.Forms.Button();
            this.m_textBoxOutput = new System.Windows.Forms.TextBox();
            this.m_labelOutput = new System.Windows.Forms.Label();
            this.m_OutsideGroup = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.m_radioReplace = new System.Windows.Forms.RadioButton();
            this.m_radioSkipped = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.mPVNProjectTree = new System.Windows.Forms.TreeView();
            this.m_imageList = new System.Windows.Forms.ImageList(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.m_progressBar1 = new System.Windows.Forms.ProgressBar();
            this.m_btnMIMETOTest = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_radioBExistProj = new System.Windows.Forms.RadioButton();
            this.m_radioBNewProj = new System.Windows.Forms.RadioButton();
            this.m_BrowseSMGR = new System.Windows.Forms.Button();
            this.m_TextBoxSMGR = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_TextBoxJson = new System.Windows.Forms.TextBox();
            this.m_BrowseButton = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.m_OutsideGroup.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_btnGo
            // 
            this.m_btnGo.Enabled = false;
            this.m_btnGo.Location = new System.Drawing.Point(233, 176);
            this.m_btnGo.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_btnGo.Name = "m_btnGo";
            this.m_btnGo.Size = new System.Drawing.Size(149, 41);
            this.m_btnGo.TabIndex = 0;
            this.m_btnGo.Text = "Send To ProVision";
            this.m_btnGo.UseVisualStyleBackColor = true;
            this.m_btnGo.Click += new System.EventHandler(this.m_btnGo_Click);
            // 
            // m_textBoxOutput
            // 
            this.m_textBoxOutput.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_textBoxOutput.Location = new System.Drawing.Point(101, 61);
            this.m_textBoxOutput.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_textBoxOutput.Multiline = true;
            this.m_textBoxOutput.Name = "m_textBoxOutput";
            this.m_textBoxOutput.ReadOnly = true;
            this.m_textBoxOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_textBoxOutput.Size = new System.Drawing.Size(485, 102);
            this.m_textBoxOutput.TabIndex = 9;
            this.m_textBoxOutput.WordWrap = false;
            // 
            // m_labelOutput
            // 
            this.m_labelOutput.AutoSize = true;
            this.m_labelOutput.Location = new System.Drawing.Point(19, 61);
            this.m_labelOutput.Name = "m_labelOutput";
            this.m_labelOutput.Size = new System.Drawing.Size(83, 17);
            this.m_labelOutput.TabIndex = 8;
            this.m_labelOutput.Text = "Event Logs:";
            // 
            // m_OutsideGroup
            // 
            this.m_OutsideGroup.Controls.Add(this.groupBox4);
            this.m_OutsideGroup.Controls.Add(this.groupBox3);
            this.m_OutsideGroup.Controls.Add(this.groupBox2);
            this.m_OutsideGroup.Controls.Add(this.groupBox1);
            this.m_OutsideGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_OutsideGroup.Location = new System.Drawing.Point(0, 0);
            this.m_OutsideGroup.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_OutsideGroup.Name = "m_OutsideGroup";
            this.m_OutsideGroup.Padding = new System.Windows.Forms.Padding(9, 12, 9, 7);
            this.m_OutsideGroup.Size = new System.Drawing.Size(647, 840);
            this.m_OutsideGroup.TabIndex = 10;
            this.m_OutsideGroup.TabStop = false;
            this.m_OutsideGroup.Text = "S&elect Files and Convert to ProVision Project";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.m_radioReplace);
            this.groupBox4.Controls.Add(this.m_radioSkipped);
            this.groupBox4.Location = new System.Drawing.Point(15, 212);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(615, 99);
            this.groupBox4.TabIndex = 14;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Handle Duplicate Records";
            // 
            // m_radioReplace
            // 
            this.m_radioReplace.AutoSize = true;
            this.m_radioReplace.Enabled = false;
            this.m_radioReplace.Location = new System.Drawing.Point(22, 67);
            this.m_radioReplace.Name = "m_radioReplace";
            this.m_radioReplace.Size = new System.Drawing.Size(519, 21);
            this.m_radioReplace.TabIndex = 1;
            this.m_radioReplace.Text = "Replace (If same keys are found, it will Replace existing records with new one)";
            this.m_radioReplace.UseVisualStyleBackColor = true;
            this.m_radioReplace.CheckedChanged += new System.EventHandler(this.m_radioReplace_CheckedChanged);
            // 
            // m_radioSkipped
            // 
            this.m_radioSkipped.AutoSize = true;
            this.m_radioSkipped.Checked = true;
            this.m_radioSkipped.Enabled = false;
            this.m_radioSkipped.Location = new System.Drawing.Point(22, 30);
            this.m_radioSkipped.Name = "m_radioSkipped";
            this.m_radioSkipped.Size = new System.Drawing.Size(504, 21);
            this.m_radioSkipped.TabIndex = 0;
            this.m_radioSkipped.TabStop = true;
            this.m_radioSkipped.Text = "Skip (If same keys are found, it will Skip new records and keep existing one)";
            this.m_radioSkipped.UseVisualStyleBackColor = true;
            this.m_radioSkipped.CheckedChanged += new System.EventHandler(this.m_radioSkipped_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.mPVNProjectTree);
            this.groupBox3.Location = new System.Drawing.Point(20, 317);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(615, 268);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Existing ProVision Projects";
            // 
            // mPVNProjectTree
            // 
            this.mPVNProjectTree.ImageIndex = 0;
            this.mPVNProjectTree.ImageList = this.m_imageList;
            this.mPVNProjectTree.Location = new System.Drawing.Point(22, 21);
            this.mPVNProjectTree.Name = "mPVNProjectTree";
            treeNode1.Name = "";
            treeNode1.Text = "Config";
            treeNode2.Name = "";
            treeNode2.Text = "IX Messaging";
            treeNode3.Name = "";
            treeNode3.Text = "Config";
            treeNode4.Name = "";
            treeNode4.Text = "Session Manager";
            treeNode5.Name = "";
            treeNode5.Text = "Config";
            treeNode6.Name = "";
            treeNode6.Text = "Switch";
            treeNode7.ImageIndex = -2;
            treeNode7.Name = "";
            treeNode7.SelectedImageIndex = 1;
            treeNode7.Text = "Project";
            this.mPVNProjectTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode7});
            this.mPVNProjectTree.SelectedImageIndex = 0;
            this.mPVNProjectTree.Size = new System.Drawing.Size(564, 235);
            this.mPVNProjectTree.TabIndex = 11;
            this.mPVNProjectTree.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.mPVNProjectTree_BeforeSelect);
            this.mPVNProjectTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mPVNProjectTree_AfterSelect);
            // 
            // m_imageList
            // 
            this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
            this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageList.Images.SetKeyName(0, "ProjectFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(1, "ProjectFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(2, "SwitchFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(3, "SwitchFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(4, "ConfigFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(5, "ConfigFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(6, "FormAudixFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(7, "FormAudixFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(8, "MmsFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(9, "MmsFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(10, "ASM_CLOSED.ico");
            this.m_imageList.Images.SetKeyName(11, "ASM_OPEN.ico");
            this.m_imageList.Images.SetKeyName(12, "CCS_CLOSED.ico");
            this.m_imageList.Images.SetKeyName(13, "CCS_OPEN.ico");
            this.m_imageList.Images.SetKeyName(14, "CMS_ CLOSED.ico");
            this.m_imageList.Images.SetKeyName(15, "CMS_OPENED.ico");
            this.m_imageList.Images.SetKeyName(16, "SlsGateway_Closed.ico");
            this.m_imageList.Images.SetKeyName(17, "SlsGateway_Opened.ico");
            this.m_imageList.Images.SetKeyName(18, "Cs1kFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(19, "Cs1kFolderOpen.ico");
            this.m_imageList.Images.SetKeyName(20, "LinuxShellFolderClosed.ico");
            this.m_imageList.Images.SetKeyName(21, "LinuxShellFolderOpened.ico");
            this.m_imageList.Images.SetKeyName(22, "CustomerClosed.ico");
            this.m_imageList.Images.SetKeyName(23, "CustomerOpen.ico");
            this.m_imageList.Images.SetKeyName(24, "OLCLOSED.ico");
            this.m_imageList.Images.SetKeyName(25, "OLOPEN.ico");
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.m_buttonHelp);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.m_progressBar1);
            this.groupBox2.Controls.Add(this.m_textBoxOutput);
            this.groupBox2.Controls.Add(this.m_labelOutput);
            this.groupBox2.Controls.Add(this.m_btnMIMETOTest);
            this.groupBox2.Controls.Add(this.m_btnGo);
            this.groupBox2.Location = new System.Drawing.Point(15, 597);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox2.Size = new System.Drawing.Size(615, 234);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Convert to ProVision Project";
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Location = new System.Drawing.Point(463, 176);
            this.m_buttonHelp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(123, 41);
            this.m_buttonHelp.TabIndex = 13;
            this.m_buttonHelp.Text = "&Help";
            this.m_buttonHelp.UseVisualStyleBackColor = true;
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 29);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 17);
            this.label1.TabIndex = 12;
            this.label1.Text = "Progress:";
            // 
            // m_progressBar1
            // 
            this.m_progressBar1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.m_progressBar1.ForeColor = System.Drawing.SystemColors.Info;
            this.m_progressBar1.Location = new System.Drawing.Point(101, 29);
            this.m_progressBar1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_progressBar1.Name = "m_progressBar1";
            this.m_progressBar1.Size = new System.Drawing.Size(485, 23);
            this.m_progressBar1.TabIndex = 11;
            // 
            // m_btnMIMETOTest
            // 
            this.m_btnMIMETOTest.Location = new System.Drawing.Point(56, 176);
            this.m_btnMIMETOTest.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_btnMIMETOTest.Name = "m_btnMIMETOTest";
            this.m_btnMIMETOTest.Size = new System.Drawing.Size(123, 41);
            this.m_btnMIMETOTest.TabIndex = 10;
            this.m_btnMIMETOTest.Text = "MIMETO Test";
            this.m_btnMIMETOTest.UseVisualStyleBackColor = true;
            this.m_btnMIMETOTest.Visible = false;
            this.m_btnMIMETOTest.Click += new System.EventHandler(this.m_btnMIMETOTest_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_radioBExistProj);
            this.groupBox1.Controls.Add(this.m_radioBNewProj);
            this.groupBox1.Controls.Add(this.m_BrowseSMGR);
            this.groupBox1.Controls.Add(this.m_TextBoxSMGR);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.m_TextBoxJson);
            this.groupBox1.Controls.Add(this.m_BrowseButton);
            this.groupBox1.Location = new System.Drawing.Point(15, 42);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Size = new System.Drawing.Size(615, 165);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select File";
            // 
            // m_radioBExistProj
            // 
            this.m_radioBExistProj.AutoSize = true;
            this.m_radioBExistProj.Location = new System.Drawing.Point(302, 124);
            this.m_radioBExistProj.Name = "m_radioBExistProj";
            this.m_radioBExistProj.Size = new System.Drawing.Size(154, 21);
            this.m_radioBExistProj.TabIndex = 13;
            this.m_radioBExistProj.Text = "Use Existing Project";
            this.m_radioBExistProj.UseVisualStyleBackColor = true;
            this.m_radioBExistProj.CheckedChanged += new System.EventHandler(this.m_radioBExistProj_CheckedChanged);
            // 
            // m_radioBNewProj
            // 
            this.m_radioBNewProj.AutoSize = true;
            this.m_radioBNewProj.Checked = true;
            this.m_radioBNewProj.Location = new System.Drawing.Point(118, 124);
            this.m_radioBNewProj.Name = "m_radioBNewProj";
            this.m_radioBNewProj.Size = new System.Drawing.Size(150, 21);
            this.m_radioBNewProj.TabIndex = 12;
            this.m_radioBNewProj.TabStop = true;
            this.m_radioBNewProj.Text = "Create New Project";
            this.m_radioBNewProj.UseVisualStyleBackColor = true;
            this.m_radioBNewProj.CheckedChanged += new System.EventHandler(this.m_radioBNewProj_CheckedChanged);
            // 
            // m_BrowseSMGR
            // 
            this.m_BrowseSMGR.Location = new System.Drawing.Point(496, 83);
            this.m_BrowseSMGR.Name = "m_BrowseSMGR";
            this.m_BrowseSMGR.Size = new System.Drawing.Size(85, 23);
            this.m_BrowseSMGR.TabIndex = 11;
            this.m_BrowseSMGR.Text = "Browse...";
            this.m_BrowseSMGR.UseVisualStyleBackColor = true;
            this.m_BrowseSMGR.Click += new System.EventHandler(this.m_BrowseSMGR_Click);
            // 
            // m_TextBoxSMGR
            // 
            this.m_TextBoxSMGR.Location = new System.Drawing.Point(101, 81);
            this.m_TextBoxSMGR.Name = "m_TextBoxSMGR";
            this.m_TextBoxSMGR.Size = new System.Drawing.Size(372, 22);
            this.m_TextBoxSMGR.TabIndex = 10;
            this.m_TextBoxSMGR.TextChanged += new System.EventHandler(this.m_TextBoxSMGR_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 84);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 17);
            this.label3.TabIndex = 9;
            this.label3.Text = "SMGR File:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 46);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 17);
            this.label2.TabIndex = 6;
            this.label2.Text = "J&SON File:";
            // 
            // m_TextBoxJson
            // 
            this.m_TextBoxJson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TextBoxJson.Location = new System.Drawing.Point(101, 43);
            this.m_TextBoxJson.Margin = new System.Windows.Forms.Padding(4);
            this.m_TextBoxJson.Name = "m_TextBoxJson";
            this.m_TextBoxJson.Size = new System.Drawing.Size(372, 22);
            this.m_TextBoxJson.TabIndex = 8;
            this.m_TextBoxJson.TextChanged += new System.EventHandler(this.m_TextBoxJson_TextChanged);
            // 
            // m_BrowseButton
            // 
            this.m_BrowseButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_BrowseButton.Location = new System.Drawing.Point(496, 39);
            this.m_BrowseButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_BrowseButton.Name = "m_BrowseButton";
            this.m_BrowseButton.Size = new System.Drawing.Size(85, 26);
            this.m_BrowseButton.TabIndex = 7;
            this.m_BrowseButton.Text = "&Browse...";
            this.m_BrowseButton.UseVisualStyleBackColor = true;
            this.m_BrowseButton.Click += new System.EventHandler(this.m_BrowseButton_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // PvnConfigImporterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(647, 847);
            this.Controls.Add(this.m_OutsideGroup);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "PvnConfigImporterForm";
            this.Text = "Cloud Configuration Parser";
            this.m_OutsideGroup.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
