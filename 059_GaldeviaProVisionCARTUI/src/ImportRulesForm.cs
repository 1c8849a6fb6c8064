/*
 * Lets a user pick an XML rules file, checks it against the DTD kept in the config data folder,
 * and merges its rules into the user defined rules file in that folder. Browsing fills the text
 * box and the stored path. Validation copies the chosen file into a temp file whose DOCTYPE names
 * the config DTD and reads that copy through a validating reader. Only when the read ends without
 * error does it close the form and run the merge. The merge reads the path of the user defined
 * rules file that validation stored, so it has to run after validation. It works on raw text lines
 * and uses parsed XML only to look up rule and step names, so each rule and step start tag must
 * sit on its own line with its name written as name="...".
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.CART.Model;
using System.Xml.Linq;
using System.IO;
using System.Security;
using System.Security.Permissions;
namespace Galdevia.ProVision.CART.UI
{
    public partial class ImportRulesForm : Form
    {
        /// <summary>
        /// Kept as a field so the finally block of the validate handler can close it after a
        /// successful read.
        /// </summary>
        private XmlReader xmlReader;
        /// <summary>
        /// Path of the file the user picked. It is set when browsing and again at validation, and
        /// the merge reads it as the source of new rules.
        /// </summary>
        protected string userDefinedRuleFile = string.Empty;
        protected string xmlParseResult = string.Empty;
        /// <summary>
        /// Set only when the user declines to merge into an existing rules file, which is then
        /// deleted. Exposed through CancelClicked.
        /// </summary>
        private bool cancelClicked;
        /// <summary>
        /// These three paths are filled from Config.ConfigDataPath at the start of validation. The
        /// merge reads userDefinedRules, so it depends on validation having set it first.
        /// </summary>
        private string dtdFilePath = string.Empty;
        private string userDefinedRules = string.Empty;
        private string tempFile = string.Empty;
        /// <summary>
        /// Full path of the last chosen file, reused as the dialog's starting location on the next
        /// browse.
        /// </summary>
        private string fileSavedPath = string.Empty;
        public bool CancelClicked { get => cancelClicked; set => cancelClicked = value; }

        public ImportRulesForm()
        {
            InitializeComponent();
        }

        private void m_buttonBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileBrowser = new OpenFileDialog();
            fileBrowser.Title = "Browse XML File";
            fileBrowser.Filter = "XML Files|*.xml|XSD Files|*.xsd";
            // Starts at the root of drive C when nothing has been chosen yet; otherwise starts
            // from the path of the last chosen file.
            fileBrowser.InitialDirectory = string.IsNullOrEmpty(fileSavedPath) ?
                    System.IO.Path.GetFullPath("C:\\")
                    : System.IO.Path.GetFullPath(fileSavedPath);
            fileBrowser.RestoreDirectory = false;
            // Only an OK result updates the text box and both stored paths, so cancelling the
            // dialog keeps the earlier choice.
            if (fileBrowser.ShowDialog() == DialogResult.OK)
            {
                m_textSelectedFile.Text = fileBrowser.FileName;
                userDefinedRuleFile = m_textSelectedFile.Text;
                fileSavedPath = fileBrowser.FileName;

            }
            fileBrowser.AddExtension = true;
            fileBrowser.CheckFileExists = true;
            fileBrowser.CheckPathExists = true;
        }

        private void m_buttonValidate_Click(object sender, EventArgs e)
        {
            // Every catch block sets this, and the finally block uses it to choose between
            // clean-up and going on to the import.
            bool cancel = false;

            // check if something is selected
            if (string.IsNullOrEmpty(m_textSelectedFile.Text))
            {
                WindowHelper.DisplayError("Enter user defined rules file name.");
                return;
            }

            // check if file exists
            if (!File.Exists(m_textSelectedFile.Text))
            {
                WindowHelper.DisplayError("Invalid user defined rules file name." +
                    "Use 'Choose File' button to browse to a valid user defined rules xml file.");
                return;
            }

            // The text box is read again here because the user may have typed a path instead of
            // browsing.
            userDefinedRuleFile = m_textSelectedFile.Text;

            try
            {

                // All three paths point into the config data folder, so writing the temp file
                // needs write access there. Denied access ends in the UnauthorizedAccessException
                // handler.
                dtdFilePath = Path.Combine(Config.ConfigDataPath, "cartRule.dtd");
                userDefinedRules = Path.Combine(Config.ConfigDataPath, Config.CARTUserDefinedRuleFile);
                tempFile = Path.Combine(Config.ConfigDataPath, "tempFile.xml");

                //Write content of selected file into a temp file. DTD section is escaped form the file because it will be imported from the
                //CARTRule.dtd from the ConfigData folder.
                StringBuilder newFile = new StringBuilder();
                // Every line containing ".dtd" is dropped, so the file's own DOCTYPE is left out
                // and the DTD of the config folder is named before the root element instead. Any
                // other line with that text is dropped as well.
                string[] files = File.ReadAllLines(userDefinedRuleFile);
                foreach (string line in files)
                {
                    if (!line.Contains(".dtd"))
                    {
                        // For a file made of an XML declaration, a DOCTYPE line naming some .dtd,
                        // and then <rules>, the DOCTYPE line is dropped and the new DOCTYPE with
                        // the full DTD path is written on its own line just ahead of <rules>.
                        // TrimStart lets an indented root tag match.
                        if (line.TrimStart().StartsWith("<rules"))
                        {
                            newFile.Append("<!DOCTYPE rules SYSTEM \"" + Path.GetFullPath(dtdFilePath) + "\">\n");
                        }
                        newFile.Append(line);
                        newFile.Append("\n");
                    }
                }
                // Overwrites any earlier temp file of the same name. The finally block deletes it
                // again whether validation passes or fails.
                File.WriteAllText(tempFile, newFile.ToString());

                XmlReaderSettings settings = new XmlReaderSettings();
                // The DTD named in the temp file has to be parsed before its declarations can be
                // read.
                settings.DtdProcessing = DtdProcessing.Parse;
                settings.ValidationType = ValidationType.DTD;
                // The permission set carried by the resolver grants only read access, and only to
                // the full path of the config DTD.
                PermissionSet dtdPermissions = new PermissionSet(PermissionState.None);
                dtdPermissions.AddPermission(new FileIOPermission(FileIOPermissionAccess.Read, Path.GetFullPath(dtdFilePath)));
                settings.XmlResolver = new XmlSecureResolver(new XmlUrlResolver(), dtdPermissions);
                // Validation errors are routed to the handler below, which turns each one into an
                // exception.
                settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(xml_ValidationEventHandler);

                NameTable nt = new NameTable();
                // The temp file declares the document type "rules" with the DTD in the config
                // folder, so its root element must be "rules". (A DTD given by the parser context
                // instead is not read by every XML reader.)
                XmlParserContext context = new XmlParserContext(nt, new XmlNamespaceManager(nt), "en", XmlSpace.Default);
                // Only the temp copy is read, so the text that is validated has the config DTD
                // inserted and differs from the file as chosen.
                using (Stream fs = File.OpenRead(tempFile))
                {

                    xmlReader = XmlReader.Create(fs, settings, context);

                    // The loop body is empty on purpose: reading every node is what drives DTD
                    // validation, and the first error comes out of Read as an exception.
                    while (xmlReader.Read())
                    {
                    }
                }
            }
            catch (System.Xml.Schema.XmlSchemaException ex)
            {
                // Raised by the validation handler for a DTD mismatch. Like every catch here, it
                // sets cancel and returns, and the finally block still runs afterwards.
                WindowHelper.DisplayError("Validation error: {0}", ex.Message);
                cancel = true;
                return;
            }
            catch (System.Xml.XmlException ex)
            {
                // Malformed XML in the temp copy is reported with the parser's own message.
                WindowHelper.DisplayError(ex.Message);
                cancel = true;
                return;
            }
            catch (System.UnauthorizedAccessException)
            {
                // Covers reading the chosen file as well as writing or deleting the temp file in
                // the config folder.
                WindowHelper.DisplayError("File access is denied. \n Please run ProVision as administrator.");
                cancel = true;
                return;
            }
            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
                cancel = true;
                return;
            }

            finally
            {
                // The early returns before the try never reach this block, and they need no
                // clean-up because no temp file exists yet at that point.
                if (cancel)
                {
                    // Clearing the path makes the user choose a file again before retrying.
                    m_textSelectedFile.Text = string.Empty;
                    if (File.Exists(tempFile))
                        File.Delete(tempFile);
                }
                else
                {

                    WindowHelper.DisplayInfo("Validation is successfully completed!\n Import/Merge of new rules started...");
                    // The stream under the reader was already disposed at the end of the using
                    // block; this call ends the reader's own use.
                    xmlReader.Close();
                    // DialogResult and Close come before the merge, so the form's DialogResult
                    // stays OK even when the merge is stopped or declined. Only CancelClicked
                    // marks a declined merge.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    if (File.Exists(tempFile))
                        File.Delete(tempFile);
                    // The merge reads userDefinedRuleFile, the file as chosen, because the temp
                    // copy has already been deleted.
                    AddRulesToUserDefinedRules();
                }
            }

        }

        /// <summary>
        /// The message carries the line and position taken from the reader's exception, and that
        /// exception is kept as the inner exception.
        /// </summary>
        private void xml_ValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            // A file that does not fit the DTD is refused: the error ends the reading and the
            // validation.
            throw new System.Xml.Schema.XmlSchemaException(String.Format("User defined rule validation error. \nAt line: {0}, position: {1}, \n Message: {2}",
                e.Exception.LineNumber, e.Exception.LinePosition, e.Message), e.Exception);
        }

        /// <summary>
        /// Leaves CancelClicked untouched, and no file is written or deleted.
        /// </summary>
        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Chooses between three paths. With an existing rules file, the user either merges into it
        /// or deletes it. Without one, the chosen file's lines become the new rules file. Every
        /// step name is checked against CART.xml through the helper, and a clash stops the
        /// operation.
        /// </summary>
        private void AddRulesToUserDefinedRules()
        {
            if (File.Exists(userDefinedRules))
            {
                // Cancel deletes the existing rules file and sets cancelClicked, and nothing from
                // the chosen file is written in that case.
                if (MessageBox.Show("The userDefinedRules.xml already exists.\n Click OK if you want to merge new rules in same file or\n click Cancel to delete existing file\n from <ProVision_Installed_path>\\Data\\userDefinedRules.xml", "Confirmation", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    StringBuilder newFile = new StringBuilder();
                    string[] existingRulesInFile = File.ReadAllLines(userDefinedRules);
                    // The chosen file is parsed only to look up rule and step names. The text
                    // placed in the result comes from the raw lines.
                    XDocument newRulesXML = XDocument.Load(userDefinedRuleFile);
                    string readRuleName = null;
                    string readStepName = null;
                    // copy is true while inside an existing rule that the new file lacks. skipStep
                    // is true while dropping the lines of an existing step that the new file
                    // replaces, and overwriteStep is false during that drop.
                    bool copy = false;
                    bool deleteRule = false;
                    bool skipStep = false;
                    bool overwriteStep = true;
                    XDocument vc = XDocument.Load(userDefinedRules);
                    string[] NewRulesInFile = File.ReadAllLines(userDefinedRuleFile);
                    // Once this is set, the remaining existing lines are ignored, the new lines
                    // are not appended, and the rules file keeps its old content.
                    bool exitOperation = false;


                    foreach (string line in existingRulesInFile)
                    {
                        if (!exitOperation)
                        {
                            // A rule absent from the new file is copied whole, up to and including
                            // its closing tag.
                            if (copy)
                            {
                                if (line.Contains("</rule>"))
                                {
                                    addLineToUserFile(line, newFile);
                                    copy = false;
                                }
                                else
                                {
                                    addLineToUserFile(line, newFile);
                                }


                            }
                            else if (skipStep)
                            {
                                if (deleteRule)
                                {
                                    if (line.Contains("</step>"))
                                    {
                                        addLineToUserFile(line, newFile);
                                        deleteRule = false;
                                        skipStep = false;
                                    }
                                    else
                                    {
                                        addLineToUserFile(line, newFile);
                                    }
                                }
                                else
                                {
                                    // Lines of a replaced step are dropped through its closing
                                    // tag. The new file supplies its own version of the step when
                                    // its lines are appended later.
                                    if (line.Contains("</step>"))
                                    {
                                        skipStep = false;
                                        overwriteStep = true;
                                    }

                                }

                            }
                            else
                            {
                                // Lines naming a .dtd are left out; every other line goes through
                                // the rule and step checks.
                                if (!line.Contains(".dtd"))
                                {

                                    if (line.Contains("<rule "))
                                    {
                                        bool ruleNotFound = true;

                                        // For <rule name="Audit">, skipping six characters past
                                        // the index of name= leaves Audit">. Then end is 5, and
                                        // removing the "> tail gives Audit. This only works when
                                        // name is the tag's last attribute.
                                        var position = line.IndexOf("name=");
                                        var test = line.Substring(position + 6);
                                        var end = test.IndexOf("\">");
                                        readRuleName = test.Replace(test.Substring(end), "");

                                        // If the new file has a rule of the same name, only the
                                        // existing opening tag is written here and its steps are
                                        // checked one by one. The new file's rule of that name is
                                        // still appended later as its own element.
                                        var names = from elements in newRulesXML.Elements("rules").Elements("rule")
                                                    select elements.Attribute("name");
                                        foreach (XAttribute name in names)
                                        {
                                            if (name.Value == readRuleName)
                                            {
                                                ruleNotFound = false;
                                                addLineToUserFile(line, newFile);
                                                break;
                                            }

                                        }
                                        if (ruleNotFound)
                                        {
                                            addLineToUserFile(line, newFile);
                                            copy = true;
                                        }

                                    }
                                    else if (line.Contains("<step "))
                                    {
                                        // For <step name="S1" order="2">, the text after name=" is
                                        // S1" order="2">. The first quote sits at 2, and removing
                                        // everything from there gives S1, so a step tag may carry
                                        // further attributes after name.
                                        var position = line.IndexOf("name=");
                                        var test = line.Substring(position + 6);
                                        var end = test.IndexOf("\"");
                                        readStepName = test.Replace(test.Substring(end), "");



                                        // When the helper reports the step as present in CART.xml,
                                        // the merge stops and the existing file is kept unchanged.
                                        if (XmlHelper.CheckIfStepAlreadyExistsInPreDefinedCARTXML(readRuleName, readStepName))
                                        {
                                            MessageBox.Show(String.Format("Rule: {0}, Step: {1}.\n Step with the same name already exists in CART.xml.\n You can't overwrite this step.\n To be able to add new, click OK,\n change the step name and repeat the import rule process.", readRuleName, readStepName), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            exitOperation = true;
                                        }


                                        else
                                        {
                                            // Only steps under the rule of the same name in the
                                            // new file count as duplicates. A step with this name
                                            // under another rule does not.
                                            var stepNames = from elements in newRulesXML.Elements("rules").Elements("rule").Where(elements => (string)elements.Attribute("name") == readRuleName).Elements("steps").Elements("step")
                                                            select new { stepName = elements.Attribute("name") };
                                            foreach (var stepName in stepNames)
                                            {
                                                if (stepName.stepName.Value == readStepName)
                                                {
                                                    // OK marks the existing step for dropping. Cancel
                                                    // sets exitOperation, and the merge then ignores all
                                                    // later lines.
                                                    if (MessageBox.Show("For Rule - " + readRuleName + ", Step - "+ readStepName + "\n Step with same name already exists in userDefinedRules.xml, \n Click OK to overwrite the existing step.\n Click Cancel to stop import operation.", "Question", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                                                    {
                                                        overwriteStep = false;
                                                        deleteRule = false;
                                                        skipStep = true;
                                                        break;
                                                    }
                                                    else
                                                        exitOperation = true;
                                                }
                                            }
                                        }
                                        // With no clash, the existing step's opening tag is kept
                                        // and its body follows through the plain-line branch.
                                        if (overwriteStep)
                                        {
                                            addLineToUserFile(line, newFile);
                                            deleteRule = true;

                                        }
                                    }
                                    else if (!line.Contains("</rules>"))
                                    {
                                        // The closing root tag is held back here so that the new
                                        // file's rules land inside the root element. The new
                                        // file's own </rules> line then closes it.
                                        addLineToUserFile(line, newFile);
                                    }

                                }

                            }
                        }
                        

                    }
                    if (!exitOperation)
                    {
                        foreach (string line in NewRulesInFile)
                        {
                            if (!exitOperation)
                            {
                                // Drops the new file's XML declaration, DTD line and root opening
                                // tag, since the existing file's text already supplies these.
                                if (!line.Contains(".dtd") && !line.Contains("<?") && !line.Contains("<rules>"))
                                {
                                    if (line.Contains("<rule "))
                                    {
                                        var position = line.IndexOf("name=");
                                        var test = line.Substring(position + 6);
                                        var end = test.IndexOf("\">");
                                        readRuleName = test.Replace(test.Substring(end), "");

                                        addLineToUserFile(line, newFile);

                                    }
                                    else if (line.Contains("<step "))
                                    {

                                        var position = line.IndexOf("name=");
                                        var test = line.Substring(position + 6);
                                        var end = test.IndexOf("\"");
                                        readStepName = test.Replace(test.Substring(end), "");


                                        // Same CART.xml check as in the first pass; the clashing
                                        // step line itself is not written.
                                        if (XmlHelper.CheckIfStepAlreadyExistsInPreDefinedCARTXML(readRuleName, readStepName))
                                        {
                                            MessageBox.Show(String.Format("Rule: {0}, Step: {1}.\n Step with the same name already exists in CART.xml.\n You can't overwrite this step.\n To be able to add new, click OK,\n change the step name and repeat the import rule process.", readRuleName, readStepName), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            exitOperation = true;

                                        }

                                        else
                                        {
                                            addLineToUserFile(line, newFile);
                                        }

                                    }

                                    else
                                    {
                                        addLineToUserFile(line, newFile);
                                    }

                                }
                                // On a clash, the text gathered so far is closed with steps, rule
                                // and root end tags. The exitOperation check above ran before this
                                // loop, so this cut-short text is still written to the rules file.
                                if (exitOperation)
                                {
                                    addLineToUserFile("      </steps>", newFile);
                                    addLineToUserFile("   </rule>", newFile);
                                    addLineToUserFile("</rules>", newFile);
                                }

                            }
                        }
                        // Replaces the whole rules file with the merged text.
                        File.WriteAllText(userDefinedRules, newFile.ToString());
                    }
                }
                else
                {
                    cancelClicked = true;
                    File.Delete(userDefinedRules);
                }
            }
            else
            {
                // No rules file exists yet, so the chosen file's lines are copied as they are,
                // minus those naming a .dtd, and each step is checked against CART.xml.
                bool exitOperation = false;
                StringBuilder newFile = new StringBuilder();
                string[] NewRulesInFile = File.ReadAllLines(userDefinedRuleFile);
                bool skipStep = false;
                string readRuleName = null;
                string readStepName = null;

                foreach (string line in NewRulesInFile)
                {
                    if (!exitOperation)
                    {
                        if (!line.Contains(".dtd"))
                        {
                            if (skipStep)
                            {
                                if (line.Contains("</step>"))
                                {
                                    skipStep = false;
                                }

                            }
                            else
                            {
                                if (line.Contains("<rule "))
                                {
                                    var position = line.IndexOf("name=");
                                    var test = line.Substring(position + 6);
                                    var end = test.IndexOf("\">");
                                    readRuleName = test.Replace(test.Substring(end), "");
                                    newFile.Append(line);
                                    newFile.Append("\n");
                                }
                                else if (line.Contains("<step "))
                                {

                                    var position = line.IndexOf("name=");
                                    var test = line.Substring(position + 6);
                                    var end = test.IndexOf("\"");
                                    readStepName = test.Replace(test.Substring(end), "");


                                    // A clash stops the copy, and the file written so far is
                                    // deleted below, so no rules file is left behind.
                                    if (XmlHelper.CheckIfStepAlreadyExistsInPreDefinedCARTXML(readRuleName, readStepName))
                                    {
                                        MessageBox.Show(String.Format("Rule: {0}, Step: {1}.\n Step with the same name already exists in CART.xml.\n You can't overwrite this step.\n To be able to add new, click OK,\n change the step name and repeat the import rule process.", readRuleName, readStepName), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        exitOperation = true;

                                    }

                                    else
                                    {
                                        newFile.Append(line);
                                        newFile.Append("\n");
                                    }
                                }
                                else
                                {
                                    newFile.Append(line);
                                    newFile.Append("\n");
                                }
                            }
                        }


                        // The file is rewritten from the whole buffer after each line, so at any
                        // point it holds every line copied so far.
                        File.WriteAllText(userDefinedRules, newFile.ToString());

                    }
                }
                if (exitOperation)
                {
                    File.Delete(userDefinedRules);
                }
            }
        }

        /// <summary>
        /// Each line added to the result ends in a single "\n", whatever line ending the source
        /// file used.
        /// </summary>
        private void addLineToUserFile(string line, StringBuilder newFile)
        {
            newFile.Append(line);
            newFile.Append("\n");
        }
    }
}
