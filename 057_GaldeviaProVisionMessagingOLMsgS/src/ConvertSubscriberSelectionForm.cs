/*
 * Lets the user pick which subscribers of a config a job works on. The constructor fills a target
 * drop-down from the system set and a checked list with every subscriber of the config, all
 * ticked. The radio buttons decide which subscribers count, and only the control that goes with
 * the chosen button is enabled. On OK each listed subscriber is tested against the chosen rule,
 * using the target the source system maps it to; the matches go into SubscriberList. The dialog
 * closes only when at least one subscriber is chosen, and subclasses can change the help page and
 * the job word through HelpLink and Topic.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Messaging.MmsMessaging;

namespace Galdevia.ProVision.Messaging.OLMsgSender.UI
{
    /// <summary>
    /// Chooses the subscribers of a config (its "&lt;mailbox&gt;@&lt;machine&gt;" folders) that a job
    /// works on: those the source system's subscriber map sends to one target, those it maps to
    /// any target, all of them, or those ticked in the list.
    /// </summary>
    public class ConvertSubscriberSelectionForm : Form
    {
        private const string HELP_LINK_CONVERT = "Select_Subscribers_for_Convert.htm";

        protected RadioButton m_radioButtonConvTarg;
        protected RadioButton m_radioButtonConvMapped;
        protected RadioButton m_radioButtonConvAll;
        protected RadioButton m_radioButtonFilter;
        private ComboBox m_comboBoxTarget;
        private CheckedListBox m_checkedListBoxSubscribers;

        /// <summary>
        /// Source system of the config's machine as the set hands it back; when it is null, OK
        /// treats every subscriber as mapped to no target.
        /// </summary>
        private SourceSystemIf m_source;
        /// <summary>
        /// Cleared at the start of each OK click, so a second try does not keep the picks of the
        /// first.
        /// </summary>
        private LinkedList<string> m_subscriberList = new LinkedList<string>();

        protected ConvertSubscriberSelectionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lists the config's subscribers and the set's targets; throws when the folder is not a
        /// config.
        /// </summary>
        public ConvertSubscriberSelectionForm(OLSystemSet mss, string configPath)
            : this()
        {
            string machine = ConfigUtility.GetSourceMachine(configPath);
            // The found flag is not used; the OK handler copes with a null m_source.
            mss.GetSourceSystem(machine, out m_source);
            foreach (string target in mss.GetTargetList())
            {
                m_comboBoxTarget.Items.Add(target);
            }
            if (m_comboBoxTarget.Items.Count > 0)
            {
                m_comboBoxTarget.SelectedIndex = 0;
            }
            foreach (string subscriber in ConfigUtility.GenerateSubListFromConfig(machine, configPath))
            {
                // Every subscriber starts ticked, so choosing Filter without unticking any selects
                // them all.
                m_checkedListBoxSubscribers.Items.Add(subscriber, true);
            }
        }

        /// <summary>
        /// The subscribers chosen, once the form is closed with OK.
        /// </summary>
        public LinkedList<string> SubscriberList
        {
            get
            {
                return m_subscriberList;
            }
        }

        protected virtual string HelpLink
        {
            get
            {
                return HELP_LINK_CONVERT;
            }
        }

        /// <summary>
        /// Lower-cased into the error shown when nothing is chosen, e.g. "Convert" gives "...is
        /// selected to convert."
        /// </summary>
        protected virtual string Topic
        {
            get
            {
                return "Convert";
            }
        }

        private void m_buttonOK_Click(object sender, EventArgs e)
        {
            m_subscriberList.Clear();
            for (int i = 0; i < m_checkedListBoxSubscribers.Items.Count; i++)
            {
                string subscriber = (string)m_checkedListBoxSubscribers.Items[i];
                string target = m_source == null ? null : m_source.GetOLTargetMachine(subscriber);
                // Only one radio is checked at a time, so one clause decides. E.g. with the target
                // choice and "OL1" in the box, a subscriber mapped to "OL1" is added, while one
                // mapped to "OL2" or unmapped is not. Ticks count only under Filter.
                if (m_radioButtonConvAll.Checked || (m_radioButtonFilter.Checked && m_checkedListBoxSubscribers.GetItemChecked(i))
                    || (m_radioButtonConvMapped.Checked && target != null)
                    || (m_radioButtonConvTarg.Checked && target != null && target == (string)m_comboBoxTarget.SelectedItem))
                {
                    m_subscriberList.AddLast(subscriber);
                }
            }
            // Keeps the dialog open; DialogResult stays unset, so the caller sees no OK.
            if (m_subscriberList.Count == 0)
            {
                WindowHelper.DisplayError("No subscriber of the config is selected to {0}.", Topic.ToLower());
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            WindowHelper.DisplayHelpFile(this, Config.HelpPath, HelpNavigator.Topic, Config.HelpMainSection + "/" + HelpLink, Config.ToolName);
        }

        /// <summary>
        /// Shared by all four radios: the combo is usable only for the target choice and the list
        /// only for Filter.
        /// </summary>
        private void m_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            m_comboBoxTarget.Enabled = m_radioButtonConvTarg.Checked;
            m_checkedListBoxSubscribers.Enabled = m_radioButtonFilter.Checked;
        }

        /// <summary>
        /// The first radio starts checked and the list disabled, matching what the CheckedChanged
        /// handler sets. Cancel closes through its DialogResult, while OK goes through the click
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            m_radioButtonConvTarg = new RadioButton { Location = new Point(12, 12), Size = new Size(230, 17), Text = "Convert only subscribers mapped to target:", Checked = true };
            m_radioButtonConvMapped = new RadioButton { Location = new Point(12, 38), Size = new Size(300, 17), Text = "Convert all subscribers mapped to a target" };
            m_radioButtonConvAll = new RadioButton { Location = new Point(12, 64), Size = new Size(300, 17), Text = "Convert all subscribers present in the config" };
            m_radioButtonFilter = new RadioButton { Location = new Point(12, 90), Size = new Size(300, 17), Text = "Filter subscribers present in the config" };
            m_comboBoxTarget = new ComboBox { Location = new Point(320, 10), Size = new Size(260, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            m_checkedListBoxSubscribers = new CheckedListBox { Location = new Point(30, 114), Size = new Size(550, 170), Enabled = false, CheckOnClick = true };
            Button buttonOK = new Button { Location = new Point(343, 296), Size = new Size(75, 23), Text = "OK" };
            Button buttonCancel = new Button { Location = new Point(424, 296), Size = new Size(75, 23), Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button buttonHelp = new Button { Location = new Point(505, 296), Size = new Size(75, 23), Text = "&Help" };
            foreach (RadioButton radio in new RadioButton[] { m_radioButtonConvTarg, m_radioButtonConvMapped, m_radioButtonConvAll, m_radioButtonFilter })
            {
                radio.CheckedChanged += new EventHandler(m_radioButton_CheckedChanged);
            }
            buttonOK.Click += new EventHandler(m_buttonOK_Click);
            buttonHelp.Click += new EventHandler(m_buttonHelp_Click);
            this.Controls.AddRange(new Control[] { m_radioButtonConvTarg, m_radioButtonConvMapped, m_radioButtonConvAll, m_radioButtonFilter,
                m_comboBoxTarget, m_checkedListBoxSubscribers, buttonOK, buttonCancel, buttonHelp });
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            this.ClientSize = new Size(594, 331);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConvertSubscriberSelectionForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Subscribers for Convert";
            this.ResumeLayout(false);
        }
    }
}
