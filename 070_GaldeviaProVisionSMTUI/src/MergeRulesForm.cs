/*
 * Provides a dialog for viewing and changing which merge rule each form in an SMT project uses,
 * reading from and writing to the project's MergeRule, Forms and Switches tables. A filter combo
 * builds its entries from the project's switches, and the chosen entry decides which form names
 * fill the list. Picking a form shows its default rule and alternatives and lists the other forms
 * in its group. Apply writes the chosen rule to that form and to every grouped form, substituting
 * a close match where a form lacks the exact rule, and then rebuilds the filtered list. Event
 * handlers are unhooked while the form's details load, so only real user changes enable Apply.
 */
using System;
using System.Drawing;
using System.Collections; 
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.Runtime.InteropServices ;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.SMT.Data;
using Galdevia.ProVision.SMT.Model;

namespace Galdevia.ProVision.SMT.UI
{
    public class MergeRulesForm : BaseMergeRulesForm
    {
        private GroupBox m_groupBoxGroupedForms;
        private Label m_labelGroupedForms;
        private Button m_buttonApply;
        private Button m_buttonOK;
        private GroupBox m_groupBoxMRSelection;
        private RadioButton m_radioButtonDefaultMR;
        private TextBox m_textBoxDefaultMR;
        private RadioButton m_radioButtonAlternativeMR;
        private ComboBox m_comboBoxAlternativeMR;
        private ListBox m_listBoxGroupedForms;
		private Button m_buttonDisplay;
        /// <summary>
        /// Edit permission given at construction; EnableEdit combines it with each per-form
        /// request, so when it is false the rule controls never become enabled.
        /// </summary>
        private bool m_bEdit;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The switch data must be loaded before PopulateShowBox runs, because it sizes and fills
        /// the filter entries from the project's Switches table.
        /// </summary>
        public MergeRulesForm(SMTProject proj, bool bEdit)
        {
            InitializeComponent();
            m_project = proj;
            m_bEdit = bEdit;
            PopulateShowBox();
            EnableEdit(true);
        }

        /// <summary>
        /// Refills the form list from the current filter; selecting index 0 raises
        /// SelectedIndexChanged, which loads that form's rule details.
        /// </summary>
        protected override void PopulateFormsListBox()
        {
            PopulateListBox();
            if (m_listBoxShow.Items.Count > 0)
            {
                m_listBoxShow.Enabled = true;
                m_listBoxShow.SelectedIndex = 0;
            }
            else
            {
                // With no matching forms, stale details are cleared and the rule controls are
                // disabled so nothing can be applied.
                m_listBoxShow.Enabled = false;
                m_textBoxDefaultMR.Clear();
                m_comboBoxAlternativeMR.Items.Clear();
                EnableEdit(false);
            }
        }
        /// <summary>
        /// Populates comboShow with "All", "DefaultMergeRule",
        /// "CoreWins", "CandXWins", "MergeAll",
        /// "MergeAllCandXPrevails", and "ReportConflictOnly"
        /// </summary>
        protected override void PopulateShowBox()
        {
            // populate each switch except core switch
            m_showCandXWins =  new string[m_project.ProjectDS.Switches.Count - 2];
            // Both arrays hold one entry per switch that passes the filter below; sizing them at
            // Count - 2 relies on exactly two switches being skipped.
            m_showMergeAllCandXPrev = new string[m_project.ProjectDS.Switches.Count - 2];

            string enumStackOnly =
                Enum.Format(typeof (SwitchType), SwitchType.CORE, "g");
            string coreSwitchName =
                m_project.ProjectDS.ProjectProperties[0].CoreSwitch;
            int swIndex = 0; // index for m_showCandXWins,m_showMergeAllCandXPrev
            foreach (SMTDataset.SwitchesRow swRow in m_project.ProjectDS.Switches)
            {
                // Display name "project - switch"; for project P and switch S, the filter entry
                // becomes "Candidate_P - S_Wins", which is also the rule key compared against
                // SelectedRule.
                string swName = swRow.ProjectName + " - " + swRow.SwitchName;
                // Skips switches whose Type text equals the CORE enum name, and the switch named
                // as the project's core switch.
                if (swRow.Type != enumStackOnly && swName != coreSwitchName)
                {
                    m_showCandXWins[swIndex] = "Candidate_X_Wins".Replace("X", swName);
                    m_showMergeAllCandXPrev[swIndex] = "MergeAllWithCandidate_X_Prevailing".Replace("X", swName);
                    swIndex++;
                }
            }
            // populate combo
            m_comboBoxShow.Items.Add("All – Alphabetical");
            m_comboBoxShow.Items.Add("Default Merge Rule");
            m_comboBoxShow.Items.Add("Core Wins");
            m_comboBoxShow.Items.AddRange(m_showCandXWins);
            m_comboBoxShow.Items.Add("Merge All With Core Prevailing");
            m_comboBoxShow.Items.AddRange(m_showMergeAllCandXPrev);
            m_comboBoxShow.Items.Add("Report Conflict Only");
            m_comboBoxShow.Items.Add("Ignore All");
            // last two MR's will always be "ReportConflictOnly","Ignore All"
            m_comboBoxShow.SelectedIndex = 0;
            // Counts the fixed rule entries (Core Wins, Merge All With Core Prevailing, Report
            // Conflict Only, Ignore All) plus the per-switch ones; with five switches that is 4 +
            // 3 + 3 = 10.
            m_maxAlternateRules = 4 + m_showCandXWins.Length + m_showMergeAllCandXPrev.Length;
        }

		/// <summary>
		/// Handle optional Excel reports.
		/// </summary>
		private void m_buttonDisplay_Click(object sender, System.EventArgs e)
		{
			// Builds the report from the whole project dataset, independent of the current filter
			// or selection.
			DisplayMergeRuleTable report = new DisplayMergeRuleTable(m_project.ProjectDS);
			report.DisplayReport();
		}


        /// <summary>
        /// Rebuilds the form list for the selected filter entry, matching each filter against the
        /// trimmed SelectedRule of every MergeRule row.
        /// </summary>
        private void PopulateListBox()
        {
            m_listBoxShow.Items.Clear();

            string selectedShowItem = m_comboBoxShow.SelectedItem.ToString();
            // This label contains an en dash, so the comparison here and in the Apply handler must
            // use the identical character.
            if (selectedShowItem == "All – Alphabetical")
            {
                foreach (SMTDataset.FormsRow formRow in m_project.ProjectDS.Forms)
                {
                    m_listBoxShow.Items.Add(formRow.FormName);
                }
            }
            else if (selectedShowItem == "Default Merge Rule")
            {
                char[] delimiters = new char[] {','};
                foreach (SMTDataset.MergeRuleRow row in m_project.ProjectDS.MergeRule)
                {
                    row.SelectedRule.Trim();
                    // A form uses its default rule when its selected rule equals the first
                    // comma-separated entry of AvailableRules.
                    if (row.SelectedRule.Trim() == row.AvailableRules.Split(delimiters, 2)[0].Trim())
                    {
                        m_listBoxShow.Items.Add(row.FormName);
                    }
                }
            }
            else if (selectedShowItem == "Core Wins")
            {
                // String literals "Core Wins","Ignore All" etc. are the same as value 
                // fields in seeded Reference Data file.
                string selShowItem = RemoveAllOccurencesChar("Core Wins", ' ');
                foreach (SMTDataset.MergeRuleRow row in m_project.ProjectDS.MergeRule)
                {
                    if (selShowItem == row.SelectedRule.Trim())
                    {
                        m_listBoxShow.Items.Add(row.FormName);
                    }
                }
            }
            else if (selectedShowItem == "Ignore All")
            {
                string selShowItem = RemoveAllOccurencesChar("Ignore All", ' ');
                foreach (SMTDataset.MergeRuleRow row in m_project.ProjectDS.MergeRule)
                {
                    if (selShowItem == row.SelectedRule.Trim())
                    {
                        m_listBoxShow.Items.Add(row.FormName);
                    }
                }
            }
            else if (selectedShowItem == "Report Conflict Only")
            {
                string selShowItem = RemoveAllOccurencesChar("Report Conflict Only", ' ');
                foreach (SMTDataset.MergeRuleRow row in m_project.ProjectDS.MergeRule)
                {
                    if (selShowItem == row.SelectedRule.Trim())
                    {
                        m_listBoxShow.Items.Add(row.FormName);
                    }
                }
            }
            else if (selectedShowItem == "Merge All With Core Prevailing")
            {
                string selShowItem = RemoveAllOccurencesChar("Merge All With Core Prevailing", ' ');
                foreach (SMTDataset.MergeRuleRow row in m_project.ProjectDS.MergeRule)
                {
                    if (selShowItem == row.SelectedRule.Trim())
                    {
                        m_listBoxShow.Items.Add(row.FormName);
                    }
                }
            }
            else // selectedShowItem is one of "Candidate_X_Wins", "MergeAllWithCandidate_X_Prevailing"
            {
                // Per-switch filter entries are already stored rule keys, so the matched array
                // entry is compared as is.
                int keyIndex = 0;
                string mergeRuleKey = null;
                if ((keyIndex = IncludedAtIndex(m_showCandXWins, selectedShowItem)) != -1)
                {
                    mergeRuleKey = m_showCandXWins[keyIndex];
                }
                else if ((keyIndex = IncludedAtIndex(m_showMergeAllCandXPrev, selectedShowItem)) != -1)
                {
                    mergeRuleKey = m_showMergeAllCandXPrev[keyIndex];
                }
                else
                {
                    // Reached only if the combo holds an entry outside both arrays and outside
                    // every fixed label above.
                    throw new Exception();
                }
                foreach (SMTDataset.MergeRuleRow row in m_project.ProjectDS.MergeRule)
                {
                    if (mergeRuleKey == row.SelectedRule.Trim())
                    {
                        m_listBoxShow.Items.Add(row.FormName);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the selected form's rule details into the selection controls; the final state
        /// matches the stored data, so Apply starts disabled.
        /// </summary>
        private void m_listBoxShow_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            char[] delimiters = new char[] {','};

            // disable inadvertant event handling
            m_radioButtonDefaultMR.CheckedChanged -= new EventHandler(m_radioButtonDefaultMR_CheckedChanged);
            // Both radio buttons share the default-rule handler, so it is removed from each of
            // them.
            m_radioButtonAlternativeMR.CheckedChanged -= new EventHandler(m_radioButtonDefaultMR_CheckedChanged);
            // Unhooked so that checking radios and filling the combo from code does not enable
            // Apply.
            m_comboBoxAlternativeMR.SelectedIndexChanged -= new EventHandler(m_comboBoxAlternativeMRSelectedIndexChanged);

            foreach (SMTDataset.MergeRuleRow row in m_project.ProjectDS.MergeRule)
            {
                if (row.FormName == m_listBoxShow.SelectedItem.ToString())
                {
                    // The first comma-separated entry is the default rule; the rest become the
                    // alternatives.
                    string defRule = row.AvailableRules.Split(delimiters, 2)[0].Trim();
                    m_textBoxDefaultMR.Text = defRule;
                    m_radioButtonDefaultMR.Checked = (row.SelectedRule.Trim() == defRule);
                    PopulateComboBox(m_comboBoxAlternativeMR, row.AvailableRules);
                    // Editing is offered only when the form has at least one alternative rule.
                    EnableEdit((m_comboBoxAlternativeMR.Items.Count > 0));
                    m_radioButtonAlternativeMR.Checked = (!m_radioButtonDefaultMR.Checked);
                    PopulateGroupBox(m_listBoxGroupedForms, m_listBoxShow.SelectedItem.ToString());
                    if (m_radioButtonAlternativeMR.Checked)
                    {
                        // Selects the combo entry equal to the stored rule; when none matches, the
                        // first alternative chosen by PopulateComboBox remains selected.
                        for (int i = m_comboBoxAlternativeMR.Items.Count, j = 0; j < i; j++)
                        {
                            if (row.SelectedRule.Trim() == (string) m_comboBoxAlternativeMR.Items[j])
                            {
                                m_comboBoxAlternativeMR.SelectedIndex = j;
                            }
                        }
                    }
                    break;
                }
            }
            m_listBoxShow.Refresh();

            // restore event handling
            m_radioButtonDefaultMR.CheckedChanged += new EventHandler(m_radioButtonDefaultMR_CheckedChanged);
            m_radioButtonAlternativeMR.CheckedChanged += new EventHandler(m_radioButtonDefaultMR_CheckedChanged);
            m_comboBoxAlternativeMR.SelectedIndexChanged += new EventHandler(m_comboBoxAlternativeMRSelectedIndexChanged);
            m_buttonApply.Enabled = false;
        }

        /// <summary>
        /// Lists the other forms that share the given form's group name; a form without a group
        /// leaves the list empty.
        /// </summary>
        private void PopulateGroupBox(ListBox lBox, string formName)
        {
            m_listBoxGroupedForms.Items.Clear();

            string groupName = null;
            foreach (SMTDataset.FormsRow frmRow in m_project.ProjectDS.Forms)
            {
                if (frmRow.FormName == formName && !frmRow.IsGroupNameNull())
                {
                    groupName = frmRow.GroupName;
                    break;
                }
            }
            if (groupName != null)
            {
                foreach (SMTDataset.FormsRow frmRow in m_project.ProjectDS.Forms)
                {
                    if (!frmRow.IsGroupNameNull() && frmRow.GroupName == groupName && frmRow.FormName != formName)
                    {
                        lBox.Items.Add(frmRow.FormName);
                    }
                }
            }
        }

        private void PopulateComboBox(ComboBox combo, string availableRules)
        {
            combo.Items.Clear();
            string[] availRules = ExtractStrings(availableRules, ',');
            // Starts at index 1 to skip the default rule; "CoreWins,IgnoreAll,ReportConflictOnly"
            // yields IgnoreAll and ReportConflictOnly, with the first one selected.
            for (int i = availRules.Length, j = 1; j < i; j++) // skip default merge rule
            {
                combo.Items.Add(availRules[j].Trim());
            }
            if (combo.Items.Count > 0) combo.SelectedIndex = 0;
        }

        /// <summary>
        /// Extracts the non-delimiter string sub-strings from target. It is assumed that
        /// no two consecutive occurrences of delimiter are encountered. 
        /// </summary>
        /// <returns>the extracted sub-strings</returns>
        private string[] ExtractStrings(string target, char delimiter)
        {
            int targLen = target.Length;
            int delims = 0;
            for (int i = 0; i < targLen; i++)
            {
                if (target[i] == delimiter) delims++;
            }
            // The limit of delims + 1 never truncates, so "A,B,C" gives three untrimmed parts;
            // callers trim them where they compare.
            return target.Split(new char[] {delimiter}, delims + 1);
        }

        private void m_buttonOK_Click(object sender, EventArgs e)
        {
            // Pending edits are applied first; if applying throws, DialogResult is never set.
            if (m_buttonApply.Enabled)
            {
                ValdateAndApply();
            }
            // Setting DialogResult closes the form when it is shown modally.
            DialogResult = DialogResult.OK;
        }

        private void m_buttonApply_Click(object sender, EventArgs e)
        {
            // Grouped forms take the change too, so the user may cancel before anything is
            // written.
            if (m_listBoxGroupedForms.Items.Count > 0)
            {
                MessageBoxButtons msgBtns = MessageBoxButtons.OKCancel;
                DialogResult msgBoxRes = MessageBox.Show(
                    "This change will be applied to all forms in\nthe group to which the selected form belongs.", "Warning",
                    msgBtns, MessageBoxIcon.Warning);
                if (msgBoxRes == DialogResult.Cancel) return;
            }
            ValdateAndApply();
            int currentItemIndex = m_listBoxShow.SelectedIndex;
            m_buttonApply.Enabled = false;
            // The rebuilt list can differ, because the changed form may no longer match the active
            // filter.
            PopulateListBox();
            if (m_listBoxShow.Items.Count > 0)
            {
                m_listBoxShow.Enabled = true;
                // Only the unfiltered list keeps its order after a change, so the old index still
                // points at the same form; setting the index reloads its details.
                if (m_comboBoxShow.SelectedItem.ToString() != "All – Alphabetical")
                {
                    // sort order has changed
                    m_listBoxShow.SelectedIndex = 0;
                }
                else
                {
                    // restore selected item
                    m_listBoxShow.SelectedIndex = currentItemIndex;
                }
            }
            else
            {
                m_listBoxShow.Enabled = false;
                m_textBoxDefaultMR.Clear();
                m_comboBoxAlternativeMR.Items.Clear();
            }
        }

        /// <summary>
        /// Sets the chosen rule on the selected form and all grouped forms, falling back to a close
        /// match for each form that lacks the exact rule.
        /// </summary>
        private void ValdateAndApply()
        {
            string currentFormName = m_listBoxShow.SelectedItem.ToString();
            string newRule = GetSelectedRule();

            // 1st one is primary selection, subsequent ones are members of group
            int forms = m_listBoxGroupedForms.Items.Count + 1;
            string[] formNames = new string[forms];

            char[] delimiter = new char[] {','};

            formNames[0] = currentFormName;
            for (int i = 1; i < forms; i++)
            {
                formNames[i] = (string) m_listBoxGroupedForms.Items[i - 1];
            }
            foreach (SMTDataset.MergeRuleRow mRow in m_project.ProjectDS.MergeRule)
            {
                // Array entries are trimmed before comparison, but the row's FormName is not.
                if (ArrayContains(formNames, mRow.FormName))
                {
                    string[] availableRules = ExtractStrings(mRow.AvailableRules, delimiter[0]);
                    if (ArrayContains(availableRules, newRule))
                    {
                        mRow.SelectedRule = newRule;
                        continue;
                    }
                    string nearestMatch = GetNearestRuleMatch(availableRules, newRule);
                    if (nearestMatch != null)
                    {
                        mRow.SelectedRule = nearestMatch.Trim();
                        continue;
                    }
                    // Rejects every pending change in the dataset, including rows already set
                    // earlier in this loop, before reporting the failure.
                    m_project.ProjectDS.RejectChanges();
                    throw new Exception(
                        String.Format("No suitable merge rule is available for form {0}.", currentFormName));
                }
            }
            if (m_project.ProjectDS.HasChanges())
            {
                // Commits only the MergeRule table and marks the project unsaved; later rejections
                // cannot undo rules committed here.
                m_project.ProjectDS.MergeRule.AcceptChanges();
                m_project.Saved = false;
            }
        }

        /// <summary>
        /// Returns the first available rule that targets the same side as selectedRule, or null
        /// when the rule names neither Core nor a candidate.
        /// </summary>
        private string GetNearestRuleMatch(string[] availableRules, string selectedRule)
        {
            if (selectedRule.IndexOf("Core") < 0)
            {
                // should be assign to candidate switch merge rule, so look for candidate rule
                if (selectedRule.IndexOf("Candidate") < 0) return null;
                char[] delimit = new char[] {'_'};
                // For "Candidate_P - S_Wins", splitting on '_' gives "P - S", so any available
                // rule mentioning that switch qualifies, including its MergeAllWithCandidate rule.
                string candNameSplit = selectedRule.Split(delimit)[1];
                foreach (string s in availableRules)
                {
                    if (s.IndexOf(candNameSplit) >= 0) return s;
                }
            }
            else
            {
                // should be assign to core switch merge rule, so look for core rule
                foreach (string s in availableRules)
                {
                    // The first available rule containing "Core" is returned untrimmed; the caller
                    // trims it.
                    if (s.IndexOf("Core") >= 0) return s;
                }
            }
            return null;
        }

        /// <summary>
        /// The default rule comes from the read-only text box; otherwise the current alternative in
        /// the combo is used.
        /// </summary>
        private string GetSelectedRule()
        {
            if (m_radioButtonDefaultMR.Checked)
            {
                return m_textBoxDefaultMR.Text;
            }
            return m_comboBoxAlternativeMR.SelectedItem.ToString();
        }

        private bool ArrayContains(string[] forms, string formName)
        {
            for (int i = forms.Length, j = 0; j < i; j++)
            {
                // Trims only the array element, so formName must already be trimmed to match.
                if (forms[j].Trim() == formName) return true;
            }
            return false;
        }

        /// <summary>
        /// Handles CheckedChanged for both radio buttons, so it runs for the button being unchecked
        /// as well as the one being checked.
        /// </summary>
        private void m_radioButtonDefaultMR_CheckedChanged(object sender, EventArgs e)
        {
            if (m_listBoxShow.Items.Count > 0)
            {
                m_buttonApply.Enabled = true;
            }
        }

        private void m_comboBoxAlternativeMRSelectedIndexChanged(object sender, EventArgs e)
        {
            // A combo change counts as an edit only while the alternative radio is checked.
            if (m_listBoxShow.Items.Count > 0 && m_radioButtonAlternativeMR.Checked)
            {
                m_buttonApply.Enabled = true;
            }
        }

        private bool IsEditEnabledForForm(string formName)
        {
            char[] delimiter = new char[] {','};

            foreach (SMTDataset.MergeRuleRow mrRow in m_project.ProjectDS.MergeRule)
            {
                if (formName == mrRow.FormName)
                {
                    // A second comma-separated entry means at least one alternative rule exists
                    // besides the default.
                    return (mrRow.AvailableRules.Split(delimiter, 2).Length > 1); // any other rule available?
                }
            }
            return false;
        }

        private void EnableEdit(bool bEdit)
        {
            // A single chained assignment keeps the text box, both radios and the combo in the
            // same enabled state.
            m_comboBoxAlternativeMR.Enabled = m_radioButtonDefaultMR.Enabled =
                                              m_radioButtonAlternativeMR.Enabled =
                                              m_textBoxDefaultMR.Enabled = m_bEdit && bEdit;
        }
        /// <summary>
        /// Open help while main thread processing continues
        /// </summary>
        protected override void m_buttonHelp_Click(object sender, EventArgs e)
        {
            // Runs on a separate thread so the dialog stays responsive while the help file is
            // open.
            Thread dispHelp = new Thread(new ThreadStart(DisplayHelp));
            dispHelp.Start();
        }
        private void DisplayHelp()
        {
            WindowHelper.DisplayHelpFile(null, SMTConfig.SMTHelpPath, HelpNavigator.Topic, "switch_merge_tool/merge_rules_dialog.htm", "SMT");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Releases designer-created components before the base form disposes its own
            // resources.
            if( disposing )
                if(components != null)
                    components.Dispose();
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.m_groupBoxMRSelection = new System.Windows.Forms.GroupBox();
			this.m_comboBoxAlternativeMR = new System.Windows.Forms.ComboBox();
			this.m_radioButtonAlternativeMR = new System.Windows.Forms.RadioButton();
			this.m_textBoxDefaultMR = new System.Windows.Forms.TextBox();
			this.m_radioButtonDefaultMR = new System.Windows.Forms.RadioButton();
			this.m_groupBoxGroupedForms = new System.Windows.Forms.GroupBox();
			this.m_listBoxGroupedForms = new System.Windows.Forms.ListBox();
			this.m_labelGroupedForms = new System.Windows.Forms.Label();
			this.m_buttonApply = new System.Windows.Forms.Button();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.m_buttonDisplay = new System.Windows.Forms.Button();
			this.m_groupBoxMRSelection.SuspendLayout();
			this.m_groupBoxGroupedForms.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_buttonClose
			// 
			this.m_buttonClose.Location = new System.Drawing.Point(496, 352);
			this.m_buttonClose.Text = "Cancel";
			this.m_buttonClose.Visible = true;
			// 
			// m_buttonHelp
			// 
			this.m_buttonHelp.Location = new System.Drawing.Point(576, 352);
			this.m_buttonHelp.Visible = true;
			this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
			// 
			// m_listBoxShow
			// 
			this.m_listBoxShow.Size = new System.Drawing.Size(168, 277);
			this.m_listBoxShow.Visible = true;
			this.m_listBoxShow.SelectedIndexChanged += new System.EventHandler(this.m_listBoxShow_SelectedIndexChanged);
			// 
			// m_comboBoxShow
			// 
			this.m_comboBoxShow.ItemHeight = 13;
			this.m_comboBoxShow.Visible = true;
			// 
			// m_groupBoxMRSelection
			// 
			this.m_groupBoxMRSelection.Controls.AddRange(new System.Windows.Forms.Control[] {
																								this.m_comboBoxAlternativeMR,
																								this.m_radioButtonAlternativeMR,
																								this.m_textBoxDefaultMR,
																								this.m_radioButtonDefaultMR});
			this.m_groupBoxMRSelection.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_groupBoxMRSelection.Location = new System.Drawing.Point(208, 64);
			this.m_groupBoxMRSelection.Name = "m_groupBoxMRSelection";
			this.m_groupBoxMRSelection.Size = new System.Drawing.Size(448, 96);
			this.m_groupBoxMRSelection.TabIndex = 6;
			this.m_groupBoxMRSelection.TabStop = false;
			this.m_groupBoxMRSelection.Text = "Merge rule selection";
			// 
			// m_comboBoxAlternativeMR
			// 
			this.m_comboBoxAlternativeMR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxAlternativeMR.Enabled = false;
			this.m_comboBoxAlternativeMR.Location = new System.Drawing.Point(176, 58);
			this.m_comboBoxAlternativeMR.Name = "m_comboBoxAlternativeMR";
			this.m_comboBoxAlternativeMR.Size = new System.Drawing.Size(264, 21);
			this.m_comboBoxAlternativeMR.TabIndex = 3;
			this.m_comboBoxAlternativeMR.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxAlternativeMRSelectedIndexChanged);
			// 
			// m_radioButtonAlternativeMR
			// 
			this.m_radioButtonAlternativeMR.Enabled = false;
			this.m_radioButtonAlternativeMR.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_radioButtonAlternativeMR.Location = new System.Drawing.Point(16, 56);
			this.m_radioButtonAlternativeMR.Name = "m_radioButtonAlternativeMR";
			this.m_radioButtonAlternativeMR.Size = new System.Drawing.Size(168, 24);
			this.m_radioButtonAlternativeMR.TabIndex = 2;
			this.m_radioButtonAlternativeMR.Text = "Use alternative Merge Rule";
			this.m_radioButtonAlternativeMR.CheckedChanged += new System.EventHandler(this.m_radioButtonDefaultMR_CheckedChanged);
			// 
			// m_textBoxDefaultMR
			// 
			this.m_textBoxDefaultMR.Enabled = false;
			this.m_textBoxDefaultMR.Location = new System.Drawing.Point(176, 26);
			this.m_textBoxDefaultMR.Multiline = true;
			this.m_textBoxDefaultMR.Name = "m_textBoxDefaultMR";
			this.m_textBoxDefaultMR.ReadOnly = true;
			this.m_textBoxDefaultMR.Size = new System.Drawing.Size(264, 21);
			this.m_textBoxDefaultMR.TabIndex = 1;
			this.m_textBoxDefaultMR.Text = "";
			// 
			// m_radioButtonDefaultMR
			// 
			this.m_radioButtonDefaultMR.Enabled = false;
			this.m_radioButtonDefaultMR.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_radioButtonDefaultMR.Location = new System.Drawing.Point(16, 24);
			this.m_radioButtonDefaultMR.Name = "m_radioButtonDefaultMR";
			this.m_radioButtonDefaultMR.Size = new System.Drawing.Size(152, 24);
			this.m_radioButtonDefaultMR.TabIndex = 0;
			this.m_radioButtonDefaultMR.Text = "Use default Merge Rule";
			this.m_radioButtonDefaultMR.CheckedChanged += new System.EventHandler(this.m_radioButtonDefaultMR_CheckedChanged);
			// 
			// m_groupBoxGroupedForms
			// 
			this.m_groupBoxGroupedForms.Controls.AddRange(new System.Windows.Forms.Control[] {
																								 this.m_listBoxGroupedForms,
																								 this.m_labelGroupedForms});
			this.m_groupBoxGroupedForms.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.m_groupBoxGroupedForms.Location = new System.Drawing.Point(208, 176);
			this.m_groupBoxGroupedForms.Name = "m_groupBoxGroupedForms";
			this.m_groupBoxGroupedForms.Size = new System.Drawing.Size(448, 152);
			this.m_groupBoxGroupedForms.TabIndex = 7;
			this.m_groupBoxGroupedForms.TabStop = false;
			this.m_groupBoxGroupedForms.Text = "Grouped forms";
			// 
			// m_listBoxGroupedForms
			// 
			this.m_listBoxGroupedForms.Location = new System.Drawing.Point(16, 56);
			this.m_listBoxGroupedForms.Name = "m_listBoxGroupedForms";
			this.m_listBoxGroupedForms.ScrollAlwaysVisible = true;
			this.m_listBoxGroupedForms.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.m_listBoxGroupedForms.Size = new System.Drawing.Size(424, 82);
			this.m_listBoxGroupedForms.TabIndex = 1;
			// 
			// m_labelGroupedForms
			// 
			this.m_labelGroupedForms.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_labelGroupedForms.Location = new System.Drawing.Point(16, 24);
			this.m_labelGroupedForms.Name = "m_labelGroupedForms";
			this.m_labelGroupedForms.Size = new System.Drawing.Size(424, 32);
			this.m_labelGroupedForms.TabIndex = 0;
			this.m_labelGroupedForms.Text = "Changing a Merge Rule in the selected form will apply the change to all forms in " +
				"the group listed below.";
			// 
			// m_buttonApply
			// 
			this.m_buttonApply.Enabled = false;
			this.m_buttonApply.Location = new System.Drawing.Point(320, 352);
			this.m_buttonApply.Name = "m_buttonApply";
			this.m_buttonApply.Size = new System.Drawing.Size(75, 24);
			this.m_buttonApply.TabIndex = 10;
			this.m_buttonApply.Text = "Apply";
			this.m_buttonApply.Click += new System.EventHandler(this.m_buttonApply_Click);
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.Location = new System.Drawing.Point(408, 352);
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size(75, 24);
			this.m_buttonOK.TabIndex = 11;
			this.m_buttonOK.Text = "OK";
			this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
			// 
			// m_buttonDisplay
			// 
			this.m_buttonDisplay.Location = new System.Drawing.Point(208, 352);
			this.m_buttonDisplay.Name = "m_buttonDisplay";
			this.m_buttonDisplay.Size = new System.Drawing.Size(75, 24);
			this.m_buttonDisplay.TabIndex = 13;
			this.m_buttonDisplay.Text = "Display";
			this.m_buttonDisplay.Click += new System.EventHandler(this.m_buttonDisplay_Click);
			// 
			// MergeRulesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(672, 392);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.m_comboBoxShow,
																		  this.m_buttonClose,
																		  this.m_buttonHelp,
																		  this.m_listBoxShow,
																		  this.m_buttonDisplay,
																		  this.m_buttonApply,
																		  this.m_buttonOK,
																		  this.m_groupBoxGroupedForms,
																		  this.m_groupBoxMRSelection});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "MergeRulesForm";
			this.Text = "Merge Rules";
			this.m_groupBoxMRSelection.ResumeLayout(false);
			this.m_groupBoxGroupedForms.ResumeLayout(false);
			this.ResumeLayout(false);

		}
        #endregion
    }
}
