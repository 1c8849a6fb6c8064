/*
 * Lets the user give the loaded sets a CM model and domain and map their TN slots, writing the
 * results into the NMTDataSet and CS1kTNReplacement passed in. The constructor binds the set grid
 * and model list and loads the target's stations. It then fills a slot table in which each slot
 * starts mapped to itself. Assign and Replace only edit bound rows. Next checks them, stamps each
 * set's NewTN, rebuilds TNsReplaced and sets DialogResult, which closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.NMT.Data;
using Form = System.Windows.Forms.Form;

namespace Galdevia.ProVision.NMT.UI
{
    /// <summary>
    /// The mapping step: a CM model (and the SIP domain) for the selected sets, and the TN
    /// replacement. The TNs of the sets are grouped by slot (loop and shelf on a CS1000E, the loop
    /// on a CS1000M); a slot given a replacement moves its sets there, e.g. "096 0 01 00" with
    /// slot "096 0" replaced by "100 1" becomes "100 1 01 00". The slots in use by the stations of
    /// the target CM are shown, and a replacement may not take one of them.
    /// </summary>
    public class MapDialog : Form
    {
        private const string MODEL_NAME_COL = "Name";
        private readonly NMTDataSet mData;
        private readonly CS1kTNReplacement mTNMap;
        /// <summary>
        /// One row per distinct slot; Replacement starts equal to TN, which means the slot is kept.
        /// </summary>
        private readonly DataTable mSlots = new DataTable("TNs");

        public MapDialog(NMTDataSet data, CS1kTNReplacement tnMap)
        {
            InitializeComponent();
            mData = data;
            mTNMap = tnMap;
            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);

            m_comboBoxModel.DataSource = mData.Model;
            m_comboBoxModel.DisplayMember = MODEL_NAME_COL;
            m_comboBoxModel.ValueMember = MODEL_NAME_COL;
            m_dataGridView.DataSource = mData.Set;

            // The target's CS1K stations give the slots in use and the system id the new stations
            // take.
            mTNMap.GetStationData(mTNMap.SystemType);
            mData.ReplacedSystemId = mTNMap.ReplacedSystemId;
            m_labelInUse.Text = "TNs in use in the target CM: " + string.Join(", ", mTNMap.TNsInUse);
            mSlots.Columns.Add("TN");
            mSlots.Columns.Add("Replacement");
            // Sets without a TN are left out, and Distinct folds sets that share a slot into one
            // row.
            foreach (string slot in mData.Set.Where(r => !string.IsNullOrEmpty(TN(r))).Select(r => Slot(TN(r))).Distinct())
            {
                mSlots.Rows.Add(slot, slot);
            }
            m_dataGridViewTN.DataSource = mSlots;
        }

        private static string TN(DataRow row)
        {
            // A DBNull TN reads as an empty string.
            return row["TN"].ToString();
        }

        private string Slot(string tn)
        {
            // CS1KM keeps the first space-separated field, other types the first two: "012 3 04
            // 05" gives "012" or "012 3". A TN with fewer fields gives all it has.
            int parts = mTNMap.SystemType == CS1kTNReplacement.eSystemTypes.CS1KM ? 1 : 2;
            return string.Join(" ", tn.Split(' ').Take(parts));
        }

        private void DisplayHelp()
        {
            NMTConfig config = NMTConfig.Instance;
            WindowHelper.DisplayHelpFile(null, config.HelpPath, HelpNavigator.Topic, config.HelpMainSection + "/" + config.HelpSelectionTopic, config.ToolName);
        }

        /// <summary>
        /// The selected sets take the model chosen, and the domain when one is given.
        /// </summary>
        private void m_buttonAssign_Click(object sender, EventArgs e)
        {
            if (m_dataGridView.SelectedRows.Count == 0)
            {
                MessageBox.Show("Cannot Assign.\nNo rows selected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            foreach (DataGridViewRow row in m_dataGridView.SelectedRows)
            {
                DataRowView set = (DataRowView)row.DataBoundItem;
                // The value is the model's Name, through ValueMember. EndEdit commits each row so
                // the grid shows the change.
                set["Model"] = m_comboBoxModel.SelectedValue;
                // An empty domain box leaves each set's domain as it was.
                if (m_textBoxDomain.Text.Length > 0)
                {
                    set["Domain"] = m_textBoxDomain.Text;
                }
                set.EndEdit();
            }
        }

        private void m_buttonReplace_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in m_dataGridViewTN.SelectedRows)
            {
                DataRowView slot = (DataRowView)row.DataBoundItem;
                // Only trimmed here; an empty or wrongly shaped text is caught by Next.
                slot["Replacement"] = m_textBoxReplacement.Text.Trim();
                slot.EndEdit();
            }
        }

        /// <summary>
        /// At least one set needs a model; a replaced slot needs as many parts as the slot and may
        /// not be in use. The sets then take their new TNs, and the replaced ones are kept for the
        /// report and the replacement file.
        /// </summary>
        private void m_buttonNext_Click(object sender, EventArgs e)
        {
            // One set with a model is enough; the other sets may stay without one.
            if (!mData.Set.Any(r => !r.IsModelNull() && r.Model.Length > 0))
            {
                MessageBox.Show("Cannot continue.\nNo model has been assigned.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            Dictionary<string, string> slots = new Dictionary<string, string>();
            foreach (DataRow row in mSlots.Rows)
            {
                string slot = (string)row["TN"];
                string replacement = row["Replacement"].ToString();
                // Unchanged slots skip the check. Parts are counted by splitting on single spaces:
                // replacing "096 0" with "100" gives 1 part against 2 and is refused. Any
                // replacement listed in TNsInUse is refused too.
                if (replacement != slot && (replacement.Split(' ').Length != slot.Split(' ').Length || mTNMap.TNsInUse.Contains(replacement)))
                {
                    MessageBox.Show("Cannot replace TN " + slot + " with '" + replacement + "'.\nIt is not a TN of that form, or it is in use in the target CM.",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                slots[slot] = replacement;
            }

            // Cleared only after every slot has passed, so a refused Next leaves the previous map
            // in place.
            mTNMap.TNsReplaced.Clear();
            foreach (NMTDataSet.SetRow set in mData.Set)
            {
                string tn = TN(set);
                if (tn.Length > 0)
                {
                    // The slots map holds every slot built in the constructor from these TNs. On a
                    // CS1KM, "012 3 04 05" with "012" replaced by "020" becomes "020 3 04 05".
                    string newTN = slots[Slot(tn)] + tn.Substring(Slot(tn).Length);
                    set["NewTN"] = newTN;
                    // Every set with a TN gets a NewTN, but only changed TNs go into TNsReplaced.
                    if (newTN != tn)
                    {
                        mTNMap.TNsReplaced[tn] = newTN;
                    }
                }
            }
            // The node ids are taken as typed, without any check.
            mTNMap.OriginalNodeId = m_textBoxOrigNode.Text;
            mTNMap.ReplacedNodeId = m_textBoxNewNode.Text;
            // Setting DialogResult on the modal form closes it with OK.
            DialogResult = DialogResult.OK;
        }

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            new Thread(DisplayHelp).Start();
        }

        #region Designer Code
        private DataGridView m_dataGridView;
        private Panel m_modelPanel;
        private ComboBox m_comboBoxModel;
        private TextBox m_textBoxDomain;
        private Button m_buttonAssign;
        private Panel m_tnPanel;
        private Label m_labelInUse;
        private DataGridView m_dataGridViewTN;
        private TextBox m_textBoxReplacement;
        private Button m_buttonReplace;
        private TextBox m_textBoxOrigNode;
        private TextBox m_textBoxNewNode;
        private Panel m_buttonPanel;
        private Button m_buttonNext;
        private Button m_buttonCancel;
        private Button m_buttonHelp;

        private static Label NewLabel(string text, int x, int y)
        {
            // Places the label 3 pixels below the y of the control row it labels.
            return new Label { Text = text, Location = new Point(x, y + 3), AutoSize = true };
        }

        /// <summary>
        /// Docking runs from the last control added back to the first. So the button panel takes
        /// the bottom edge, the TN panel sits above it, then the model panel, and the set grid
        /// fills the rest. AutoGenerateColumns is off, so only the seven listed columns show. Both
        /// grids are read-only, so edits go only through Assign and Replace.
        /// </summary>
        private void InitializeComponent()
        {
            m_dataGridView = new DataGridView();
            m_modelPanel = new Panel();
            m_comboBoxModel = new ComboBox();
            m_textBoxDomain = new TextBox();
            m_buttonAssign = new Button();
            m_tnPanel = new Panel();
            m_labelInUse = new Label();
            m_dataGridViewTN = new DataGridView();
            m_textBoxReplacement = new TextBox();
            m_buttonReplace = new Button();
            m_textBoxOrigNode = new TextBox();
            m_textBoxNewNode = new TextBox();
            m_buttonPanel = new Panel();
            m_buttonNext = new Button();
            m_buttonCancel = new Button();
            m_buttonHelp = new Button();
            SuspendLayout();
            //
            // m_dataGridView: the sets
            //
            m_dataGridView.AllowUserToAddRows = false;
            m_dataGridView.AllowUserToDeleteRows = false;
            m_dataGridView.AutoGenerateColumns = false;
            foreach (string column in new string[] { "Extension", "OldSet", "Name1", "Name2", "TN", "Model", "Domain" })
            {
                DataGridViewTextBoxColumn text = new DataGridViewTextBoxColumn();
                text.DataPropertyName = column;
                text.HeaderText = column;
                text.Name = "m_col" + column;
                m_dataGridView.Columns.Add(text);
            }
            m_dataGridView.Dock = DockStyle.Fill;
            m_dataGridView.Name = "m_dataGridView";
            m_dataGridView.ReadOnly = true;
            m_dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            //
            // m_modelPanel: model and domain of the selected sets
            //
            m_modelPanel.Controls.AddRange(new Control[] { NewLabel("&Model:", 6, 6), m_comboBoxModel, NewLabel("&Domain:", 250, 6), m_textBoxDomain, m_buttonAssign });
            m_modelPanel.Dock = DockStyle.Bottom;
            m_modelPanel.Size = new Size(760, 36);
            m_comboBoxModel.DropDownStyle = ComboBoxStyle.DropDownList;
            m_comboBoxModel.Location = new Point(60, 6);
            m_comboBoxModel.Size = new Size(180, 21);
            m_textBoxDomain.Location = new Point(310, 6);
            m_textBoxDomain.Size = new Size(180, 20);
            m_buttonAssign.Location = new Point(500, 5);
            m_buttonAssign.Size = new Size(80, 23);
            m_buttonAssign.Text = "&Assign";
            m_buttonAssign.Click += m_buttonAssign_Click;
            //
            // m_tnPanel: the TN replacement
            //
            m_dataGridViewTN.AllowUserToAddRows = false;
            m_dataGridViewTN.AllowUserToDeleteRows = false;
            m_dataGridViewTN.Location = new Point(6, 24);
            m_dataGridViewTN.Name = "m_dataGridViewTN";
            m_dataGridViewTN.ReadOnly = true;
            m_dataGridViewTN.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_dataGridViewTN.Size = new Size(300, 110);
            m_labelInUse.Location = new Point(6, 4);
            m_labelInUse.Size = new Size(740, 18);
            m_textBoxReplacement.Location = new Point(316, 24);
            m_textBoxReplacement.Size = new Size(100, 20);
            m_buttonReplace.Location = new Point(426, 23);
            m_buttonReplace.Size = new Size(80, 23);
            m_buttonReplace.Text = "&Replace";
            m_buttonReplace.Click += m_buttonReplace_Click;
            m_textBoxOrigNode.Location = new Point(436, 60);
            m_textBoxOrigNode.Size = new Size(100, 20);
            m_textBoxNewNode.Location = new Point(436, 90);
            m_textBoxNewNode.Size = new Size(100, 20);
            m_tnPanel.Controls.AddRange(new Control[] { m_labelInUse, m_dataGridViewTN, m_textBoxReplacement, m_buttonReplace,
                NewLabel("&Original node ID:", 316, 60), m_textBoxOrigNode, NewLabel("New &node ID:", 316, 90), m_textBoxNewNode });
            m_tnPanel.Dock = DockStyle.Bottom;
            m_tnPanel.Size = new Size(760, 140);
            //
            // m_buttonPanel
            //
            m_buttonPanel.Controls.AddRange(new Control[] { m_buttonNext, m_buttonCancel, m_buttonHelp });
            m_buttonPanel.Dock = DockStyle.Bottom;
            m_buttonPanel.Size = new Size(760, 36);
            m_buttonNext.Location = new Point(526, 6);
            m_buttonNext.Size = new Size(68, 23);
            m_buttonNext.Text = "&Next";
            m_buttonNext.Click += m_buttonNext_Click;
            m_buttonCancel.DialogResult = DialogResult.Cancel;
            m_buttonCancel.Location = new Point(604, 6);
            m_buttonCancel.Size = new Size(68, 23);
            m_buttonCancel.Text = "&Cancel";
            m_buttonHelp.Location = new Point(682, 6);
            m_buttonHelp.Size = new Size(68, 23);
            m_buttonHelp.Text = "&Help";
            m_buttonHelp.Click += m_buttonHelp_Click;
            //
            // MapDialog
            //
            AcceptButton = m_buttonNext;
            CancelButton = m_buttonCancel;
            ClientSize = new Size(760, 500);
            Controls.Add(m_dataGridView);
            Controls.Add(m_modelPanel);
            Controls.Add(m_tnPanel);
            Controls.Add(m_buttonPanel);
            Name = "MapDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select Models and TNs";
            ResumeLayout(false);
        }
        #endregion
    }
}
