/*
 * Lets the user choose report tables by moving entries between an Available list and an ordered
 * Selected list. On load it finds the project's table files and keeps only those that PVN's
 * TableClass.IsExcel accepts for the project's device type and family. The move, Up and Down
 * buttons change the two lists, and EnableButtons recomputes which buttons apply after each
 * change. OK calls ReportRunner.StartReport; GetTables returns the Selected list in display order
 * and can be called from any thread, because each read is marshalled onto the UI thread with
 * Invoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Threading;

using Galdevia.ProVision.ReportHub.Model;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonUI;
using Form = System.Windows.Forms.Form;

using PVN;

namespace Galdevia.ProVision.ReportHub
{
    public partial class GridSelectForm : Form
    {
        /// <summary>
        /// Both delegates let GetSelectedItem and GetSelectedItemCnt call themselves again through
        /// Control.Invoke.
        /// </summary>
        public delegate string GetSelectedItemCallback(int iIndex);
        public delegate int GetSelectedItemCallbackCnt();

        private DetailsData     m_detailsData = null;
        private ReportRunner    m_repRunner = null;
        private Config          mConfig = null;

        public GridSelectForm(DetailsData detailsData, Config config, ReportRunner repRunner)
        {
            m_repRunner = repRunner;
            mConfig = config;
            m_detailsData = detailsData;
            InitializeComponent();
        }

        /// <summary>
        /// Leaves all three fields null, yet GridSelectForm_Load reads m_detailsData.Config and
        /// DisplayHelp reads mConfig.
        /// </summary>
        protected GridSelectForm()
        {
            InitializeComponent();
        }

        #region Event handler methods

        private void GridSelectForm_Load(object sender, EventArgs e)
        {
            // Populate tables into the Available Tables list
            string hidsConfigPath = Path.Combine(BaseConfig.PVProjectsPath, this.m_detailsData.Config);
            // Splits on either slash: the parent folder of the config path is the project
            // folder, and that folder's name is the project name. For example
            // "...\Projects\Plant1\cfg" gives "...\Projects\Plant1" and "Plant1", so the data file
            // becomes "...\Plant1\Plant1.hid".
            int slash = hidsConfigPath.LastIndexOfAny(new char[] { '\\', '/' });
            // If the path has no slash, slash is -1 and Substring(0, -1) throws
            // ArgumentOutOfRangeException.
            string projectPath = hidsConfigPath.Substring(0, slash);
            slash = projectPath.LastIndexOfAny(new char[] { '\\', '/' });
            string projName = projectPath.Substring(slash + 1);

            // Get the switch device type and family
            string pvDataPath = Path.Combine(projectPath, projName + ".hid");
            PVN.SwitchClass pvSwitch = new PVN.SwitchClass();
            // The family string and deviceType are both passed to IsExcel for every table file.
            string family = pvSwitch.GetType(pvDataPath);

            int deviceType = -1;
            // deviceType stays -1 unless GetDeviceType sets it through the ref parameter.
            pvSwitch.GetDeviceType(projectPath, ref deviceType);

            // Directory.GetFiles searches only the top level of the config folder and throws if
            // the folder does not exist.
            string[] tables = Directory.GetFiles(hidsConfigPath, "*.tbl");
            PVN.TableClass pvTable = new PVN.TableClass();
            foreach (string table in tables)
            {
                slash = table.LastIndexOfAny(new char[] { '\\', '/' });
                // Drops the folder and the four-character ".tbl" extension: for
                // "C:\cfg\Alarms.tbl" (length 17, last slash at 6) it takes Substring(7, 17 - 6 -
                // 1 - 4 = 6), which is "Alarms".
                string tableName = table.Substring(slash + 1, table.Length - slash -1 - ".tbl".Length);
                if (pvTable.IsExcel(tableName, deviceType, family))
                {
                    // Image index 0 is the grid icon, and this list sorts ascending, so tables
                    // appear alphabetically.
                    m_listViewAvailableGrid.Items.Add(tableName, 0);
                }
            }

            // Unlike EnableButtons, this leaves AllToSelected enabled even when no table passed
            // the filter.
            m_buttonOk.Enabled = false;
            m_buttonAllToSelected.Enabled = true;
            m_buttonOneToSelected.Enabled = false;
            m_buttonAllToAvailable.Enabled = false;
            m_buttonOneToAvailable.Enabled = false;
            m_buttonUp.Enabled = false;
            m_buttonDown.Enabled = false;
        }

        private void m_buttonOk_Click(object sender, EventArgs e)
        {
            // The button also has DialogResult.OK, so a modal display of the form closes after
            // this handler returns.
            m_repRunner.StartReport();
        }

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            // DisplayHelp runs on a new thread instead of the UI thread; F1 in ProcessCmdKey takes
            // the same path.
            Thread oThread = new Thread(new ThreadStart(this.DisplayHelp));
            oThread.Start();
        }

        private void m_listViewGrid_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only this one button depends on the Available selection, so the full EnableButtons
            // is not needed here.
            m_buttonOneToSelected.Enabled = m_listViewAvailableGrid.SelectedItems.Count >= 1;
        }

        private void m_listViewSelectedGrid_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableButtons();
        }

        private void m_buttonAllToSelected_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in m_listViewAvailableGrid.Items)
            {
                // Items are rebuilt from their text with icon 0; the Selected list has no sorting,
                // so they keep the order in which they are added.
                m_listViewSelectedGrid.Items.Add(item.Text, 0);
            }
            // The source list is cleared after the loop, because removing items from a collection
            // while a foreach walks it throws.
            m_listViewAvailableGrid.Items.Clear();
            m_listViewSelectedGrid.SelectedItems.Clear();
            EnableButtons();
        }

        private void m_buttonOneToSelected_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in m_listViewAvailableGrid.SelectedItems)
            {
                m_listViewSelectedGrid.Items.Add(item.Text, 0);
                m_listViewAvailableGrid.Items.Remove(item);
            }
            // Clearing the selection leaves Up, Down and OneToAvailable disabled until the user
            // picks an item again.
            m_listViewSelectedGrid.SelectedItems.Clear();
            EnableButtons();
        }

        private void m_buttonAllToAvailable_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in m_listViewSelectedGrid.Items)
            {
                // The Available list sorts ascending, so returned tables drop back into
                // alphabetical place and lose their Selected order.
                m_listViewAvailableGrid.Items.Add(item.Text, 0);
            }
            m_listViewSelectedGrid.Items.Clear();
            m_listViewAvailableGrid.SelectedItems.Clear();
            EnableButtons();
        }

        private void m_buttonOneToAvailable_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in m_listViewSelectedGrid.SelectedItems)
            {
                m_listViewAvailableGrid.Items.Add(item.Text, 0);
                m_listViewSelectedGrid.Items.Remove(item);
            }
            m_listViewAvailableGrid.SelectedItems.Clear();
            EnableButtons();
        }

        private void m_buttonUp_Click(object sender, EventArgs e)
        {
            // Up is enabled only for a single selected item with index above 0, so preIndex - 1 is
            // never negative. Example: the item at 2 is removed, reinserted at 1 and reselected.
            string item = m_listViewSelectedGrid.SelectedItems[0].Text;
            int preIndex = m_listViewSelectedGrid.SelectedItems[0].Index;
            m_listViewSelectedGrid.Items.RemoveAt(preIndex);
            m_listViewSelectedGrid.Items.Insert(preIndex - 1, item, 0);
            m_listViewSelectedGrid.Items[preIndex - 1].Selected = true;
            EnableButtons();
        }

        private void m_buttonDown_Click(object sender, EventArgs e)
        {
            // Down requires index < Count - 1, and after RemoveAt the count falls by one, so
            // preIndex + 1 is at most the new count. Example: with three items, the one at 1 is
            // reinserted at 2, which is the end.
            string item = m_listViewSelectedGrid.SelectedItems[0].Text;
            int preIndex = m_listViewSelectedGrid.SelectedItems[0].Index;
            m_listViewSelectedGrid.Items.RemoveAt(preIndex);
            m_listViewSelectedGrid.Items.Insert(preIndex + 1, item, 0);
            m_listViewSelectedGrid.Items[preIndex + 1].Selected = true;
            EnableButtons();
        }

        #endregion

        public int GetSelectedItemCnt()
        {
            // True when called off the UI thread; Invoke then runs this same method synchronously
            // on the UI thread, where it takes the else branch.
            if (m_listViewSelectedGrid.InvokeRequired)
            {
                GetSelectedItemCallbackCnt d = new GetSelectedItemCallbackCnt(GetSelectedItemCnt);
                return (int)Invoke(d, new object[] { });
            }
            else
            {
                return m_listViewSelectedGrid.Items.Count;
            }
        }

        public string GetSelectedItem(int iIndex)
        {
            if (m_listViewSelectedGrid.InvokeRequired)
            {
                GetSelectedItemCallback d = new GetSelectedItemCallback(GetSelectedItem);
                return (string)Invoke(d, new object[] { iIndex });
            }
            else
            {
                // iIndex is not checked, so an index outside 0..Count-1 throws.
                return m_listViewSelectedGrid.Items[iIndex].Text;
            }
        }

        public List<string> GetTables()
        {
            // Reads the count once, then fetches each name with its own marshalled call; the order
            // matches the Selected list as arranged with Up and Down.
            int iCnt = GetSelectedItemCnt();
            List<string> tables = new List<string>();
            for (int i = 0; i < iCnt; ++i)
            {
                tables.Add(GetSelectedItem(i));
            }
            return tables;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Returning true marks F1 as handled, so the focused control never receives it.
            if (keyData == Keys.F1)
            {
                Thread oThread = new Thread(new ThreadStart(this.DisplayHelp));
                oThread.Start();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void EnableButtons()
        {
            // Recomputes every button from both lists; Up and Down need exactly one selected item
            // that is not already at that end of the list.
            m_buttonOk.Enabled = (m_listViewSelectedGrid.Items.Count >= 1);
            m_buttonAllToSelected.Enabled = (m_listViewAvailableGrid.Items.Count >= 1);
            m_buttonOneToSelected.Enabled = (m_listViewAvailableGrid.SelectedItems.Count >= 1);
            m_buttonAllToAvailable.Enabled = (m_listViewSelectedGrid.Items.Count >= 1);
            m_buttonOneToAvailable.Enabled = (m_listViewSelectedGrid.SelectedItems.Count >= 1);
            m_buttonUp.Enabled = (m_listViewSelectedGrid.SelectedItems.Count == 1 &&
                m_listViewSelectedGrid.SelectedItems[0].Index > 0);
            m_buttonDown.Enabled = (m_listViewSelectedGrid.SelectedItems.Count == 1 &&
                m_listViewSelectedGrid.SelectedItems[0].Index < (m_listViewSelectedGrid.Items.Count - 1));
        }

        private void DisplayHelp()
        {
            // Called on a worker thread; the topic is built as HelpMainSection + "/" +
            // HelpSelectTopic.
            WindowHelper.DisplayHelpFile(null, mConfig.HelpPath, HelpNavigator.Topic,
                mConfig.HelpMainSection + "/" + mConfig.HelpSelectTopic, mConfig.ToolName);
        }
    }
}
