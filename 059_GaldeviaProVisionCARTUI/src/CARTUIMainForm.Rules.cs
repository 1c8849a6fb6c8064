/*
 * Runs audit rules for the topics in m_gridTopics across the configurations in m_configList, then
 * shows the results in the topic grid, the step grid and the event-log tabs. In the topic grid,
 * column 0 holds the run state, column 1 marks user-defined topics with "Yes", and column 2 holds
 * the topic name. stateArrayList holds one ArrayList per configuration whose entries line up with
 * topic rows and hold int step states (0 not run, 1 ran, 2 ran with errors); ifRunArray lines up
 * with topic rows and is shared by all configurations. Run and RunAllRules switch CMTables to each
 * configuration in turn, execute through RunStep or a modal ProcessingDialog, and read outcomes
 * back from RuleExecution.Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.CART.Model;
using Galdevia.ProVision.CART.UI.Reports;
using Galdevia.ProVision.Common.CommonModel;
using Galdevia.ProVision.Common.CommonUI;
using System.Xml.Linq;
using System.Linq;

namespace Galdevia.ProVision.CART.UI
{
    public partial class CARTUIMainForm : Form
    {
        /// <summary>
        /// Change UI colors, so that topics with new user defined rules are separately highlighted on main page.
        /// </summary>
        protected void ShowNewRulesOnMainPage()
        {
            // Both user-defined columns are made visible on every call, whether or not the rule
            // file holds any new rule.
            mColUDR.Visible = true;
            mColUDS.Visible = true;
            // Rows are collected here and removed after the loop, because removing from
            // m_gridTopics.Rows while enumerating it would change the collection being iterated.
            List<DataGridViewRow> rowsToRemove = new List<DataGridViewRow>();
            List<int> stateArrayPositionsToBeRemoved = new List<int>();
            // t counts every row, so each recorded position is the row's index before any removal,
            // which is also its index in ifRunArray and in each configuration's ArrayList.
            int t = 0;
            foreach (DataGridViewRow row in m_gridTopics.Rows)
            {
                // A row is dropped when it is user-defined ("Yes" in column 1) and still has run
                // state "0" in column 0; user-defined topics that have already run keep their
                // place and their state.
                if (row.Cells[1].Value.ToString() == "Yes" && row.Cells[0].Value.ToString() == "0")
                {
                    rowsToRemove.Add(row);
                    stateArrayPositionsToBeRemoved.Add(t);
                    ++t;
                }
                else
                {
                    ++t;
                }
            }
            // Removing a row shifts the rows after it up by one, the same shift the parallel
            // arrays get below, so grid rows and array entries stay aligned.
            foreach (DataGridViewRow row in rowsToRemove)
            {
                m_gridTopics.Rows.Remove(row);
            }
            t = 0;
            // Each configuration has its own ArrayList in stateArrayList, so positions are removed
            // from every one of them, while the shared ifRunArray is trimmed only on the first
            // pass (t == 0); for example, with two configurations and positions {2, 4}, index 4
            // then index 2 is removed from both state lists and once from ifRunArray.
            foreach (object config1 in m_configList)
            {
                string config = (string)config1;
                // Positions are removed from the last one back, so each removal leaves the
                // positions still to be removed where they were.
                for (int i = stateArrayPositionsToBeRemoved.Count - 1; i >= 0; i--)
                {
                    int index = stateArrayPositionsToBeRemoved[i];
                    (stateArrayList[t] as ArrayList).RemoveAt(index);
                    if (t == 0)
                    {
                        ifRunArray.RemoveAt(index);
                    }
                }
                ++t;
            }
            Config tempConfig = new Config();
            // The rule file is reloaded on each call, so rules written to it since the last call
            // are picked up; if the load throws, the method stops before the grid is reselected.
            userFile = XDocument.Load(this.userRuleFile);
            //Check GirdTopics for existing rule name and add new Rules to bottom of list
            foreach (XAttribute attr in userFile.Elements("rules").Elements("rule").Select(elements => elements.Attribute("name")))
            {
                // ifNewTopic stays true only when no grid row's column 2 equals the rule name;
                // object Equals on string cells makes this an exact, case-sensitive match.
                bool ifNewTopic = true;

                foreach (DataGridViewRow row in m_gridTopics.Rows)
                {
                    if (row.Cells[2].Value.Equals(attr.Value))
                    {
                        // A matching row is made visible only if it is user-defined, and no new
                        // row is added for a matching name even when that row is predefined.
                        if (row.Cells[1].Value.ToString() == "Yes")
                        {
                            row.Visible = true;
                        }
                        ifNewTopic = false;
                        break;
                    }

                }

                if (ifNewTopic)
                {
                    // Rows.Add returns the new row's index; after the increment m_gridTopicRow
                    // holds one past it, so a new row at index 7 leaves m_gridTopicRow at 8.
                    m_gridTopicRow = m_gridTopics.Rows.Add();
                    // New rows start as not run ("0") and user-defined ("Yes"), which is the pair
                    // the removal pass above looks for, so a rule that still has not run is
                    // dropped and re-added at the bottom on the next call.
                    m_gridTopics.Rows[m_gridTopicRow].Cells[0].Value = "0";
                    m_gridTopics.Rows[m_gridTopicRow].Cells[1].Value = "Yes";
                    m_gridTopics.Rows[m_gridTopicRow].Cells[2].Value = attr.Value;
                    m_gridTopicRow++;
                    // numRows - 1 is the new row's index, and using it as the ifRunArray index
                    // depends on ifRunArray having exactly one entry per grid row, which the
                    // removal pass and the Add below maintain.
                    int numRows = m_gridTopics.Rows.Count;
                    t = 0;
                    foreach (object config1 in m_configList)
                    {
                        string config = (string)config1;
                        (stateArrayList[t] as ArrayList).Add(new int[25]);
                        ++t;
                    }
                    // The new topic's ifRunArray entry is a string[25], and the loop below sets
                    // all 25 slots to "yes".
                    ifRunArray.Add(new string[25]);
                    for (int j = 0; j < (ifRunArray[numRows-1] as string[]).Length; j++)
                    {
                        (ifRunArray[numRows - 1] as string[])[j] = "yes";
                    }
                }
            }
            // The click handler is called directly, with a new sender object and event args for
            // column 2 of row 0, after that row and cell are selected, so the step view refreshes
            // as if the first topic's name had been clicked; this needs at least one row in
            // m_gridTopics.
            object sender = new object();
            DataGridViewCellEventArgs e = null;
            e = new DataGridViewCellEventArgs(2, 0);
            m_gridTopics.Rows[0].Selected = true;
            m_gridTopics.CurrentCell = m_gridTopics.Rows[0].Cells[2];
            this.m_gridTopics_CellClick(sender, e);
        }

        /// <summary>
        /// Function to add a tab in event viewer based on the topic and step selected (Route-Pattern)
        /// </summary>
        /// <param name="topic">TOPIC_NAME</param>

        public void AddEventLogTabForTable(string topic, bool ifUpdateUI)
        {
            // This value is read before the ifUpdateUI test, so CurrentTopicIndex must point to an
            // existing topic row even when no UI update is asked for; the comparison ignores case.
            bool ifUserDefinedRule = m_gridTopics.Rows[CurrentTopicIndex].Cells[1].Value.ToString().ToLower() == "yes";
            // When ifUpdateUI is false, the method changes nothing.
            if (ifUpdateUI)
            {
                // After the log is cleared, a topic click since then resets both flags before the
                // tab lookup, even when no tab ends up being added.
                if (clearLogClicked)   //Add back all the tabs removed when clear log button is clicked
                {
                    if (topicGridCellClicked)
                    {
                        clearLogClicked = false;
                        topicGridCellClicked = false;
                        // A set flag lets its tab be added once: the page is added, the flag is
                        // cleared and the method returns, so a second call for the same topic,
                        // such as the one RunAllAutomated makes after Run, does not add the page
                        // again. At most one tab is added per call.
                        if (topic == "Route-Pattern" && addTabRoutePattern)
                        {
                            m_tabControlEventLog.TabPages.Add(tabRoutePattern);
                            addTabRoutePattern = false;
                            return;
                        }
                        if (topic == "Trunk Groups" && addTabTrunkGroup)
                        {
                            m_tabControlEventLog.TabPages.Add(tabTrunkGroup);
                            addTabTrunkGroup = false;
                            return;
                        }
                        if (topic == "Locations" && addTabLocations)
                        {
                            m_tabControlEventLog.TabPages.Add(tabLocations);
                            addTabLocations = false;
                            return;
                        }
                        if (topic == "Dialplan" && addTabDialPlan)
                        {
                            m_tabControlEventLog.TabPages.Add(tabDialPlan);
                            addTabDialPlan = false;
                            return;
                        }
                        if (topic == "IP Network Region" && addTabIPNetworkRegion)
                        {
                            m_tabControlEventLog.TabPages.Add(tabIPNetworkRegion);
                            addTabIPNetworkRegion = false;
                            return;
                        }
                        if (topic == "ARS-AAR" && addTabArsAar)
                        {
                            m_tabControlEventLog.TabPages.Add(tabArsAar);
                            addTabArsAar = false;
                            return;
                        }
                        if (topic == "COS Group" && addTabCosGroup)
                        {
                            m_tabControlEventLog.TabPages.Add(tabCOSGroup);
                            addTabCosGroup = false;
                            return;
                        }
                        if (topic == "COR" && addTabCOR)
                        {
                            m_tabControlEventLog.TabPages.Add(tabCOR);
                            addTabCOR = false;
                            return;
                        }
                        if (topic == "IP-Codec-Set" && addTabIPCodecSet)
                        {
                            m_tabControlEventLog.TabPages.Add(tabIPCodecSet);
                            addTabIPCodecSet = false;
                            return;
                        }
                        if (topic == "Solution Level Checks" && addTabSLC)
                        {
                            m_tabControlEventLog.TabPages.Add(tabSLC);
                            addTabSLC = false;
                            return;
                        }
                        if (topic == "Signaling Group" && addtabSignalingGroup)
                        {
                            m_tabControlEventLog.TabPages.Add(tabSignalingGroup);
                            addtabSignalingGroup = false;
                            return;
                        }
                        if (topic == "System Parameters" && addtabSystemParameters)
                        {
                            m_tabControlEventLog.TabPages.Add(tabSystemParameters);
                            addtabSystemParameters = false;
                            return;
                        }
                        if (topic == "Node Names IP" && addtabNodeNamesIP)
                        {
                            m_tabControlEventLog.TabPages.Add(tabNodeNamesIP);
                            addtabNodeNamesIP = false;
                            return;
                        }
                        if (topic == "Announcements" && addtabAnnouncements)
                        {
                            m_tabControlEventLog.TabPages.Add(tabAnnouncements);
                            addtabAnnouncements = false;
                            return;
                        }
                        if (topic == "IPserver Interface" && addtabIPserverInterface)
                        {
                            m_tabControlEventLog.TabPages.Add(tabIPserverInterface);
                            addtabIPserverInterface = false;
                            return;
                        }
                        if (topic == "Measurements" && addtabMeasurements)
                        {
                            m_tabControlEventLog.TabPages.Add(tabMeasurements);
                            addtabMeasurements = false;
                            return;
                        }
                        if (topic == "Remote Access" && addtabRemoteAccess)
                        {
                            m_tabControlEventLog.TabPages.Add(tabRemoteAccess);
                            addtabRemoteAccess = false;
                            return;
                        }
                        if (topic == "Platform Checks" && addtabPlatformChecks)
                        {
                            m_tabControlEventLog.TabPages.Add(tabPlatformChecks);
                            addtabPlatformChecks = false;
                            return;
                        }
                        // The user-defined check comes last, so a row marked user-defined whose
                        // name matches one of the named topics above gets that topic's tab; any
                        // other user-defined topic shares the single tabUDR page.
                        if (ifUserDefinedRule && addTabUDR)
                        {
                            m_tabControlEventLog.TabPages.Add(tabUDR);
                            addTabUDR = false;
                            return;
                        }
                    }
                    else
                    {
                        // After a clear with no topic click, only the Route-Pattern tab is
                        // considered, whatever topic is passed, and clearLogClicked stays set;
                        // RunStep is where that state is reset.
                        if (addTabRoutePattern)
                        {
                            m_tabControlEventLog.TabPages.Add(tabRoutePattern);
                            addTabRoutePattern = false;
                            return;
                        }
                    }
                }
                else
                {
                    // Without an earlier clear, the same topic-to-tab lookup runs, and the clear
                    // flags are left alone.
                    if (topic == "Route-Pattern" && addTabRoutePattern)
                    {
                        m_tabControlEventLog.TabPages.Add(tabRoutePattern);
                        addTabRoutePattern = false;
                        return;
                    }
                    if (topic == "Trunk Groups" && addTabTrunkGroup)
                    {
                        m_tabControlEventLog.TabPages.Add(tabTrunkGroup);
                        addTabTrunkGroup = false;
                        return;
                    }
                    if (topic == "Locations" && addTabLocations)
                    {
                        m_tabControlEventLog.TabPages.Add(tabLocations);
                        addTabLocations = false;
                        return;
                    }
                    if (topic == "Dialplan" && addTabDialPlan)
                    {
                        m_tabControlEventLog.TabPages.Add(tabDialPlan);
                        addTabDialPlan = false;
                        return;
                    }
                    if (topic == "IP Network Region" && addTabIPNetworkRegion)
                    {
                        m_tabControlEventLog.TabPages.Add(tabIPNetworkRegion);
                        addTabIPNetworkRegion = false;
                        return;
                    }
                    if (topic == "ARS-AAR" && addTabArsAar)
                    {
                        m_tabControlEventLog.TabPages.Add(tabArsAar);
                        addTabArsAar = false;
                        return;
                    }
                    if (topic == "COS Group" && addTabCosGroup)
                    {
                        m_tabControlEventLog.TabPages.Add(tabCOSGroup);
                        addTabCosGroup = false;
                        return;
                    }
                    if (topic == "COR" && addTabCOR)
                    {
                        m_tabControlEventLog.TabPages.Add(tabCOR);
                        addTabCOR = false;
                        return;
                    }
                    if (topic == "IP-Codec-Set" && addTabIPCodecSet)
                    {
                        m_tabControlEventLog.TabPages.Add(tabIPCodecSet);
                        addTabIPCodecSet = false;
                        return;
                    }
                    if (topic == "Solution Level Checks" && addTabSLC)
                    {
                        m_tabControlEventLog.TabPages.Add(tabSLC);
                        addTabSLC = false;
                        return;
                    }
                    if (topic == "Signaling Group" && addtabSignalingGroup)
                    {
                        m_tabControlEventLog.TabPages.Add(tabSignalingGroup);
                        addtabSignalingGroup = false;
                        return;
                    }
                    if (topic == "System Parameters" && addtabSystemParameters)
                    {
                        m_tabControlEventLog.TabPages.Add(tabSystemParameters);
                        addtabSystemParameters = false;
                        return;
                    }
                    if (topic == "Node Names IP" && addtabNodeNamesIP)
                    {
                        m_tabControlEventLog.TabPages.Add(tabNodeNamesIP);
                        addtabNodeNamesIP = false;
                        return;
                    }
                    if (topic == "Announcements" && addtabAnnouncements)
                    {
                        m_tabControlEventLog.TabPages.Add(tabAnnouncements);
                        addtabAnnouncements = false;
                        return;
                    }
                    if (topic == "IPserver Interface" && addtabIPserverInterface)
                    {
                        m_tabControlEventLog.TabPages.Add(tabIPserverInterface);
                        addtabIPserverInterface = false;
                        return;
                    }
                    if (topic == "Measurements" && addtabMeasurements)
                    {
                        m_tabControlEventLog.TabPages.Add(tabMeasurements);
                        addtabMeasurements = false;
                        return;
                    }
                    if (topic == "Remote Access" && addtabRemoteAccess)
                    {
                        m_tabControlEventLog.TabPages.Add(tabRemoteAccess);
                        addtabRemoteAccess = false;
                        return;
                    }
                    if (topic == "Platform Checks" && addtabPlatformChecks)
                    {
                        m_tabControlEventLog.TabPages.Add(tabPlatformChecks);
                        addtabPlatformChecks = false;
                        return;
                    }
                    if (ifUserDefinedRule && addTabUDR)
                    {
                        m_tabControlEventLog.TabPages.Add(tabUDR);
                        addTabUDR = false;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Method to intialize the datasources for the event log, summary and gridview.
        /// </summary>
        protected void InitializeDataSourcesForLog()
        {
            // The event log grid is rebound on every call, while each grid below is bound only
            // when it has no data source yet, so an existing binding is kept. Every grid reads a
            // table of m_projectDataset, which must be a CARTDataset or the cast throws.
            m_dataGridViewEventLog.DataSource = ((CARTDataset)m_projectDataset).EventLog;
            if (m_dataGridViewSummary.DataSource == null)
            {
                m_dataGridViewSummary.DataSource = ((CARTDataset)m_projectDataset).mSummary;
            }
            if (m_dataGridViewRoutePattern.DataSource == null)
            {
                m_dataGridViewRoutePattern.DataSource = ((CARTDataset)m_projectDataset).RoutePattern;
            }
            if (m_dataGridViewTrunkGroup.DataSource == null)
            {
                m_dataGridViewTrunkGroup.DataSource = ((CARTDataset)m_projectDataset).TrunkGroup;
            }
            if (m_dataGridViewLocations.DataSource == null)
            {
                m_dataGridViewLocations.DataSource = ((CARTDataset)m_projectDataset).Locations;
            }
            if (m_dataGridViewDialPlan.DataSource == null)
            {
                m_dataGridViewDialPlan.DataSource = ((CARTDataset)m_projectDataset).DialPlan;
            }
            if (m_dataGridViewIPNetworkRegion.DataSource == null)
            {
                m_dataGridViewIPNetworkRegion.DataSource = ((CARTDataset)m_projectDataset).IPNetworkRegion;
            }
            if (m_dataGridViewARSAAR.DataSource == null)
            {
                m_dataGridViewARSAAR.DataSource = ((CARTDataset)m_projectDataset).ARSAAR;
            }
            if (m_dataGridViewCOS.DataSource == null)
            {
                m_dataGridViewCOS.DataSource = ((CARTDataset)m_projectDataset).COS;
            }
            if (m_dataGridViewCOR.DataSource == null)
            {
                m_dataGridViewCOR.DataSource = ((CARTDataset)m_projectDataset).COR;
            }
            if (m_dataGridViewIPCodecSet.DataSource == null)
            {
                m_dataGridViewIPCodecSet.DataSource = ((CARTDataset)m_projectDataset).IPCodecSet;
            }
            if (m_dataGridViewSLC.DataSource == null)
            {
                m_dataGridViewSLC.DataSource = ((CARTDataset)m_projectDataset).SLC;
            }
            if (m_dataGridViewSignalingGroup.DataSource == null)
            {
                m_dataGridViewSignalingGroup.DataSource = ((CARTDataset)m_projectDataset).SignalingGroup;
            }
            if (m_dataGridViewSystemParameters.DataSource == null)
            {
                m_dataGridViewSystemParameters.DataSource = ((CARTDataset)m_projectDataset).SystemParameters;
            }
            if (m_dataGridViewAnnouncements.DataSource == null)
            {
                m_dataGridViewAnnouncements.DataSource = ((CARTDataset)m_projectDataset).Announcements;
            }
            if (m_dataGridViewNodeNamesIP.DataSource == null)
            {
                m_dataGridViewNodeNamesIP.DataSource = ((CARTDataset)m_projectDataset).NodeNamesIP;
            }
            if (m_dataGridViewIPserverInterface.DataSource == null)
            {
                m_dataGridViewIPserverInterface.DataSource = ((CARTDataset)m_projectDataset).IPServerInterface;
            }
            if (m_dataGridViewMeasurements.DataSource == null)
            {
                m_dataGridViewMeasurements.DataSource = ((CARTDataset)m_projectDataset).Measurements;
            }
            if (m_dataGridViewRemoteAccess.DataSource == null)
            {
                m_dataGridViewRemoteAccess.DataSource = ((CARTDataset)m_projectDataset).RemoteAccess;
            }
            if (m_dataGridViewPlatformChecks.DataSource == null)
            {
                m_dataGridViewPlatformChecks.DataSource = ((CARTDataset)m_projectDataset).PlatformCheck;
            }
            if (m_dataGridViewUserDefinedRules.DataSource == null)
            {
                m_dataGridViewUserDefinedRules.DataSource = ((CARTDataset)m_projectDataset).UserDefined;
            }
        }

        /// <summary>
        /// Function that applies color to the log based on the state it is in.
        /// </summary>
        /// <param name="row">Row information</param>
        protected void paintRow(DataGridViewRow row)
        {
            // Column 1 holds the severity text; the comparisons are exact and case-sensitive, and
            // any value not listed falls through to the black-on-white default at the end.
            if (row.Cells[1].Value.ToString() == "Info")
            {
                row.DefaultCellStyle.BackColor = Color.White;
                row.DefaultCellStyle.ForeColor = Color.Black;
            }
            else if (row.Cells[1].Value.ToString() == "Warning" || row.Cells[1].Value.ToString() == "Highlight")
            {
                // Warning and Highlight share one background colour, and only the background is
                // set for them.
                row.DefaultCellStyle.BackColor = Color.LemonChiffon;
            }
            else if (row.Cells[1].Value.ToString() == "Recommendation" || row.Cells[1].Value.ToString() == "Recommended")
            {
                row.DefaultCellStyle.BackColor = Color.LightCyan;
            }
            else if (row.Cells[1].Value.ToString() == "Error")
            {
                // Error is the only severity drawn with white text on a dark background.
                row.DefaultCellStyle.BackColor = Color.OrangeRed;
                row.DefaultCellStyle.ForeColor = Color.White;
            }
            else
            {
                row.DefaultCellStyle.BackColor = Color.White;
                row.DefaultCellStyle.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Run rules step by step, but if bool it is to automate the checks with no manual operations.
        /// </summary>
        /// <param name="allAutomated">true to run all steps of the topic, false to run the selected step</param>
		protected void Run(bool allAutomated, bool overrideExecution)
        {
            // The wait cursor stays on through all configurations and the result message, and is
            // restored at the end.
            Cursor.Current = Cursors.WaitCursor;

            // Binding the log grids and showing the topic's tab first means the entries written
            // during the run appear in the right grid.
            InitializeDataSourcesForLog();
            AddEventLogTabForTable(this.CurrentTopic, true);

            GenerateReport.Instance.ResetReportGeneratedFlags();
            int tempStepCount = 0;
            // Both results start as Error, which is the value that reaches the messages below if
            // m_configList is empty.
            CARTSuccess finalSuccess = CARTSuccess.Error;
            CARTSuccess success = CARTSuccess.Error;
            int configIndex = 0;
            List<CARTSuccess> mTopicOverallSuccessList = new List<CARTSuccess>();
            foreach (var config1 in m_configList)
            {
                // CMTables is switched before the steps are built and run for each configuration,
                // and configIndex selects that configuration's state list in stateArrayList.
                CMTables.SwitchToConfig((string)config1);
                string[] steps;
                // A nonzero predefined step count for the topic selects the predefined step list;
                // a count of zero selects the user-defined list.
                if (Model.XmlHelper.GetPreDefinedRuleStepsCount(this.CurrentTopic) != 0)
                    steps = this.GetPreDefinedRuleRunAllSteps(this.CurrentTopic, configIndex);
                else
                    steps = this.GetUserDefinedRuleRunAllSteps(this.CurrentTopic, configIndex);


                // Only RunAllAutomated uses the step list; a single-step run uses CurrentStepIndex
                // for every configuration.
                success = allAutomated
                              ? this.RunAllAutomated(this.CurrentTopic, steps, true, configIndex, out tempStepCount)
                              : this.RunStep(overrideExecution, this.CurrentStepIndex, true, configIndex);
                mTopicOverallSuccessList.Add(success);
                // A stop request ends the loop early, so the remaining configurations are neither
                // run nor added to the result list.
                if (RuleExecution.Instance.StopExecution)
                {
                    break;
                }
                ++configIndex;
                // Solution Level Checks runs only once, against the first configuration.
                if (this.CurrentTopic == "Solution Level Checks")
                {
                    break;
                }
            }

            // With several configurations, the result is Successful only when each configuration
            // succeeded. For example, three configurations giving Successful, Failure, Successful
            // count 2 of 3 and yield Failure, and a stop after two successes also yields Failure
            // because 2 is not 3. Otherwise the last result is used as it is.
            if ((m_configList.Count > 1) && (this.CurrentTopic != "Solution Level Checks"))
            {
                if (mTopicOverallSuccessList.FindAll(r => r == CARTSuccess.Successful).Count != m_configList.Count)
                {
                    finalSuccess = CARTSuccess.Failure;
                }
                else
                {
                    finalSuccess = CARTSuccess.Successful;
                }
            }
            else
            {
                finalSuccess = success;
            }


            // In the multi-configuration case finalSuccess can only be Successful or Failure, so
            // the "no records" and "step not selected" messages can only come from a single
            // configuration or from Solution Level Checks.
            if (finalSuccess == CARTSuccess.TableNotValidated)
            {
                WindowHelper.DisplayError("No Records present in the selected config.\n" +
                                          " Please pull the latest configuration using ProVision ");
            }
            else if (finalSuccess == CARTSuccess.StepNotSelected)
            {
                WindowHelper.DisplayInfo("Step not selected or already run.\n" +
                                         " Select step by checking the 'Run?' column or use 'UncheckStep' button to run the step again");
            }
            else if (finalSuccess == CARTSuccess.Successful)
            {
                if (allAutomated)
                {
                    WindowHelper.DisplayInfo(
                        string.Format("Congratulations! \n Successfully completed all steps for {0}.", this.CurrentTopic));
                }
                else
                {
                    // CurrentStepIndex is zero-based, so the step number shown to the user is one
                    // higher.
                    WindowHelper.DisplayInfo(string.Format("Congratulations! \n Successfully completed step {0} \n of {1}.",
                                                           this.CurrentStepIndex + 1, this.CurrentTopic));
                }
            }
            else
            {
                // The warning points to the 'User Defined Rules' tab when the current topic row is
                // marked user-defined, and to the topic's own tab otherwise.
                if (this.m_gridTopics.Rows[this.m_gridTopics.CurrentRow.Index].Cells[1].Value.ToString().ToLower() == "yes")
                {
                    WindowHelper.DisplayWarning(
                        "Rule Execution for '{0}' not completed successfully! \n" +
                        "Please check the 'User Defined Rules' tab of event log for details.", this.CurrentTopic);
                }
                else
                {
                    WindowHelper.DisplayWarning(
                        "Rule Execution for '{0}' not completed successfully! \n" +
                        "Please check the '{0}' tab of event log for details.", this.CurrentTopic);
                }
            }
            // After a single-step run, the next step is selected whatever the result was.
            if (!allAutomated)
            {
                this.SelectNextStep();
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Run all rules.
        /// </summary>
        protected CARTSuccess RunAllRules()
        {
            InitializeDataSourcesForLog();
            CARTSuccess success = CARTSuccess.Error;
            // Both stop flags are cleared before the loop, so a stop left over from an earlier run
            // does not end this one at once.
            RuleExecution.Instance.StopExecution = false;
            RuleExecution.Instance.ExecutionStopped = false;
            try
            {
                GenerateReport.Instance.ResetReportGeneratedFlags();
                int configIndex = 0;

                foreach (var config1 in m_configList)
                {
                    CMTables.SwitchToConfig((string)config1);
                    // For each configuration, both arrays are rebuilt from the topic grid with one
                    // entry per row in grid order: the name from column 2, and a step list that is
                    // user-defined when column 1 reads "yes" in any case and predefined otherwise.
                    // Unlike Run, this choice follows the grid flag rather than the predefined
                    // step count.
                    string[] topicsToExecute = new string[this.m_gridTopics.Rows.Count];
                    string[][] topicsToSteps = new string[this.m_gridTopics.Rows.Count][];

                    int t = 0;
                    foreach (DataGridViewRow row in this.m_gridTopics.Rows)
                    {
                        topicsToExecute[t] = (string)row.Cells[2].Value;
                        if (row.Cells[1].Value.ToString().ToLower() == "yes")
                        {
                            topicsToSteps[t] = this.GetUserDefinedRuleRunAllSteps(topicsToExecute[t], configIndex);
                        }
                        else
                        {
                            topicsToSteps[t] = this.GetPreDefinedRuleRunAllSteps(topicsToExecute[t], configIndex);
                        }
                        ++t;
                    }

                    // ShowDialog is modal, so the loop waits until the dialog closes before it
                    // reads the overall result and step count from RuleExecution.Instance.
                    ProcessingDialog processingDialog = new ProcessingDialog("Run All Rules", topicsToExecute, topicsToSteps, configIndex);
                    processingDialog.ShowDialog();
                    int overAllStepCount;
                    // success is overwritten for each configuration, so the message below reflects
                    // only the last configuration that ran.
                    success = RuleExecution.Instance.GetOverallSuccess(out overAllStepCount);
                    ++configIndex;

                    if (RuleExecution.Instance.StopExecution)
                    {
                        break;
                    }
                }
                // With an empty m_configList, success stays Error and the last else message is
                // shown; any other status not listed, such as Exception, also ends up there.
                if (success == CARTSuccess.TableNotValidated)
                {
                    WindowHelper.DisplayError("No Records present in the selected config. \n" +
                                              " Please pull the latest configuration using ProVision ");
                }
                else if (success == CARTSuccess.Successful)
                {
                    WindowHelper.DisplayInfo(string.Format("Congratulations! \n Audit completed for {0}.", this.m_config));
                }
                else if (success == CARTSuccess.ExecutionCancelled)
                {
                    Logger.Instance().LogEvent("", "All audit execution cancelled");
                    WindowHelper.DisplayWarning("You have cancelled the execution. \n Some steps have not been run.");
                }
                else if (success == CARTSuccess.Failure)
                {
                    WindowHelper.DisplayWarning("All audit execution not completed successfully!\n" +
                        " Please check the event log for details.");
                }
                else
                {
                    WindowHelper.DisplayWarning("All Rules Execution not completed successfully!\n" +
                        " Please check the event log for details.");
                }
            }
            catch (Exception exception)
            {
                // An exception anywhere in the loop or the messages ends the run with status
                // Exception and skips the remaining configurations.
                success = CARTSuccess.Exception;
                Logger.Instance().LogEvent("", "All audit execution not completed successfully. See logs for more details.");
                WindowHelper.DisplayWarning("All Audit execution not completed successfully!\n" +
                        " Please check the event log for details.");
            }
            // EnableButtons runs after both the normal path and the catch block, before the status
            // is returned.
            EnableButtons();
            return success;
        }

        /// <summary>
        /// Run all the steps under a topic
        /// </summary>
        /// <param name="sTopic">Name of the topic</param>
        /// <param name="ifUpdateUI">bool determine whether to call paint</param>
        protected CARTSuccess RunAllAutomated(string sTopic, string[] steps,
                                              bool ifUpdateUI, int configIndex, out int stepCount)
        {
            // success starts as Successful but is replaced by the dialog's result or by Exception;
            // stepCount stays 0 if an exception comes before the result is read.
            CARTSuccess success = CARTSuccess.Successful;
            stepCount = 0;
            try
            {
                // When Run has already added this topic's tab, this call adds nothing, because
                // that tab's flag was cleared.
                AddEventLogTabForTable(sTopic, ifUpdateUI);

                Logger.Instance().LogEvent(sTopic, "Run all steps for topic.");
                // The log grids are refreshed before and after the dialog, and in the catch block
                // too, so they show the start entry along with whatever the steps wrote.
                updateLogDataGrids(sTopic, ifUpdateUI);

                // The topic and its steps are wrapped in one-element arrays to match the
                // topic-list and step-list shape that RunAllRules passes for all topics.
                string[] temparray = new string[1];
                string[][] tempArray2 = new string[1][];
                temparray[0] = sTopic;
                tempArray2[0] = steps;


                ProcessingDialog processingDialog = new ProcessingDialog(
                    sTopic, temparray, tempArray2, configIndex);
                processingDialog.ShowDialog();
                success = RuleExecution.Instance.GetOverallSuccess(out stepCount);
                // Column 0 of the current topic row is set to 1 whenever the dialog returns, even
                // after a cancel or a failing result; this assumes the topic being run is the
                // current row.
                m_gridTopics.CurrentRow.Cells[0].Value = 1;
                if (success == CARTSuccess.ExecutionCancelled)
                {
                    Logger.Instance().LogEvent(sTopic, "Steps execution cancelled");
                }
                else
                {
                    Logger.Instance().LogEvent(sTopic, "Steps execution completed");
                }

                updateLogDataGrids(sTopic, ifUpdateUI);
            }
            catch (Exception exception)
            {
                success = CARTSuccess.Exception;
                Logger.Instance().LogEvent(sTopic, "Steps execution not completed successfully. See logs for more details.");
                updateLogDataGrids(sTopic, ifUpdateUI);
            }
            return success;
        }
        /// <summary>
        /// Run a step based on the topic that was selected in the grid.
        /// </summary>
        /// <param name="overrideExecution">Basically to avoid user defined differentiations in running topics</param>
        /// <param name="rowIndex">Index of the row to be run</param>
        /// <param name="ifUpdateUI">bool determine whether to call paint</param>
        /// <returns>success or failure</returns>
        protected CARTSuccess RunStep(bool overrideExecution, int rowIndex, bool ifUpdateUI, int configIndex)
        {
            // When the log was cleared without a topic click, the current row's column 2 (the
            // topic) is overwritten and the Route-Pattern tab flag is cleared.
            if (clearLogClicked && !topicGridCellClicked)
            {
                m_gridTopics.CurrentRow.Cells[2].Value = "Route-Pattern";
                addTabRoutePattern = false;
                clearLogClicked = false;
            }
            // hasStepRun stays Exception only if the try block throws before either branch assigns
            // a result.
            CARTSuccess hasStepRun = CARTSuccess.Exception;
            string ruleName = null;
            try
            {
                // rowIndex addresses both the step grid row and the matching slot in the topic's
                // int array for configIndex; the rule name is read first so that the error log
                // below can use it.
                int rulesRowNum = rowIndex;

                ruleName = (string)m_gridSteps.Rows[rulesRowNum].Cells[3].Value;
                // A step runs only when overrideExecution is false, its 'Run?' cell in column 1 is
                // checked, and its state for this configuration is still 0. If overrideExecution
                // is true or the state is 1 or 2, the else branch logs the step as not selected or
                // already run.
                if (!overrideExecution && (IsChecked(m_gridSteps.Rows[rowIndex].Cells[1]) &&
                     ((stateArrayList[configIndex] as ArrayList)[CurrentTopicIndex] as int[])[rowIndex] == 0))
                {
                    updateLogDataGrids(this.CurrentTopic, ifUpdateUI);

                    // Column 2 of the step row decides, ignoring case, whether the step is a
                    // user-defined rule loaded as a list of details or a predefined rule loaded as
                    // a single RuleStepDetails.
                    if (m_gridSteps.Rows[rowIndex].Cells[2].Value.ToString().ToLower() == "yes")
                    {
                        ArrayList steps = XmlHelper.GetUserDefinedRuleStepDetails(CurrentTopic, ruleName);
                        hasStepRun = RuleExecution.Instance.RunUserDefinedStep(steps);

                    }
                    else
                    {
                        RuleStepDetails step = new RuleStepDetails();
                        step = XmlHelper.GetRuleStepDetails(CurrentTopic, ruleName);
                        hasStepRun = RuleExecution.Instance.RunPreDefinedStep(step);
                    }

                    // A successful run records state 1 through ShowStepState; any other result
                    // writes 2 to column 0 and to the state array. Either nonzero state stops the
                    // step from running again until its state goes back to 0.
                    if (hasStepRun == CARTSuccess.Successful)
                    {
                        ShowStepState(rowIndex, 1); //Ran
                        ((stateArrayList[configIndex] as ArrayList)[CurrentTopicIndex] as int[])[rowIndex] = 1;
                    }
                    else if (hasStepRun == CARTSuccess.TableNotValidated)
                    {
                        m_gridSteps.Rows[rowIndex].Cells[0].Value = 2; //Ran With Errors
                        ((stateArrayList[configIndex] as ArrayList)[CurrentTopicIndex] as int[])[rowIndex] = 2;
                    }
                    else
                    {
                        m_gridSteps.Rows[rowIndex].Cells[0].Value = 2;
                        ((stateArrayList[configIndex] as ArrayList)[CurrentTopicIndex] as int[])[rowIndex] = 2;
                    }

                    updateLogDataGrids(this.CurrentTopic, ifUpdateUI);
                }
                else
                {
                    Logger.Instance().LogEvent(CARTSeverity.Info, CurrentTopic, ruleName,
                                               "Step not selected or already run. " +
                                               "Select step by checking the 'Run?' column or use 'UncheckStep' button to run the step again");
                    hasStepRun = CARTSuccess.StepNotSelected;
                    updateLogDataGrids(this.CurrentTopic, ifUpdateUI);
                }
            }
            catch (Exception e)
            {
                // The exception is logged with Error severity under the rule name, or an empty
                // name if none was read. A step whose run threw before its state was written stays
                // at 0 and can be run again.
                Logger.Instance().LogEvent(CARTSeverity.Error, CurrentTopic, String.IsNullOrEmpty(ruleName) ? "" : ruleName, e.Message);
                hasStepRun = CARTSuccess.Exception;
            }

            //To chekc whether all steps are run
            bool allStepsRun = true;
            // This completion check runs whatever happened above and reads one state for each step
            // grid row. For example, states {1, 2, 1} mark the topic row as run, while {1, 0, 2}
            // stop at the 0 and leave the row unmarked.
            for (int i = 0; i < m_gridSteps.RowCount; ++i)
            {
                if (((stateArrayList[configIndex] as ArrayList)[CurrentTopicIndex] as int[])[i] == 0)
                {
                    allStepsRun = false;
                    break;
                }
            }
            if (allStepsRun)
            {
                // Ran-with-errors counts as run here, since only a 0 state blocks completion.
                m_gridTopics.CurrentRow.Cells[0].Value = 1;
            }
            return hasStepRun;
        }
    }
}
