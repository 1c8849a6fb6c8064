/*
 * Runs on the UI thread the events that the RuleExecution singleton raises (log entries, step
 * results, topic start and topic end), and handles the data-binding completions of the per-table
 * result grids. Each grid handler moves itself onto the form's thread if needed, paints every row
 * through paintRow, then scrolls so the row with the largest first-cell value is at the top.
 * StepRun records each step's outcome in stateArrayList, which is indexed by configuration, then
 * topic, then step. It redraws the step view only when the step belongs to the topic on screen. On
 * close, the form detaches its stored handlers from the singleton. The rule-import menu loads user
 * rules only after the import dialog succeeds.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.CART.Model;
using static Galdevia.ProVision.CART.Model.RuleExecution;
using Galdevia.ProVision.CART.UI;
using System.IO;
using Galdevia.ProVision.Common.CommonUI;

namespace Galdevia.ProVision.CART.UI
{
    /// <summary>
    /// Main UI Form for CART tool
    /// </summary>
    public partial class CARTUIMainForm : Form
    {
        #region Model Delegates

        #region DataGridFillEvents
        /// <summary>
        /// Binding can finish on a worker thread. In that case the handler calls itself again
        /// through Invoke with the same sender and arguments, then returns, so the grid is only
        /// touched on the thread that owns the form. Invoke is synchronous, so the raising thread
        /// waits for the repaint.
        /// </summary>
        private void m_dataGridViewTrunkGroup_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewTrunkGroup_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewTrunkGroup.Rows)
            {
                paintRow(row);
            }

            // The guard is needed because setting FirstDisplayedScrollingRowIndex on a grid with
            // no rows would be out of range. GetLastIndex picks the row to bring into view.
            if (m_dataGridViewTrunkGroup.Rows.Count > 0)
            {
                m_dataGridViewTrunkGroup.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewTrunkGroup);
            }
        }
        /// <summary>
        /// Same marshal, paint and scroll steps as the trunk group handler, applied to the
        /// locations grid.
        /// </summary>
        private void m_dataGridViewLocations_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewLocations_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewLocations.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewLocations.Rows.Count > 0)
            {
                m_dataGridViewLocations.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewLocations);
            }
        }

        /// <summary>
        /// Same pattern for the dial plan grid: marshal to the UI thread, paint each row, scroll to
        /// the row with the highest first-cell value.
        /// </summary>
        private void m_dataGridViewDialPlan_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewDialPlan_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewDialPlan.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewDialPlan.Rows.Count > 0)
            {
                m_dataGridViewDialPlan.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewDialPlan);
            }
        }
        /// <summary>
        /// Same pattern for the IP network region grid.
        /// </summary>
        private void m_dataGridViewIPNetworkRegion_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewIPNetworkRegion_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewIPNetworkRegion.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewIPNetworkRegion.Rows.Count > 0)
            {
                m_dataGridViewIPNetworkRegion.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewIPNetworkRegion);
            }
        }
        /// <summary>
        /// Same pattern for the ARSAAR grid.
        /// </summary>
        private void m_dataGridViewARSAAR_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewARSAAR_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewARSAAR.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewARSAAR.Rows.Count > 0)
            {
                m_dataGridViewARSAAR.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewARSAAR);
            }
        }
        /// <summary>
        /// Same pattern for the COS grid.
        /// </summary>
        private void m_dataGridViewCOS_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewCOS_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewCOS.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewCOS.Rows.Count > 0)
            {
                m_dataGridViewCOS.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewCOS);
            }
        }
        /// <summary>
        /// Same pattern for the COR grid.
        /// </summary>
        private void m_dataGridViewCOR_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewCOR_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewCOR.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewCOR.Rows.Count > 0)
            {
                m_dataGridViewCOR.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewCOR);
            }
        }

        /// <summary>
        /// Same pattern for the user-defined rules grid.
        /// </summary>
        private void m_dataGridViewUserDefinedRules_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewUserDefinedRules_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewUserDefinedRules.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewUserDefinedRules.Rows.Count > 0)
            {
                m_dataGridViewUserDefinedRules.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewUserDefinedRules);
            }
        }

        /// <summary>
        /// Same pattern for the event log grid. The tab-selected handler below repeats its paint
        /// and scroll steps.
        /// </summary>
        private void m_dataGridViewEventLog_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewEventLog_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewEventLog.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewEventLog.Rows.Count > 0)
            {
                m_dataGridViewEventLog.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewEventLog);
            }
        }

        /// <summary>
        /// Raised by the tab control on the UI thread, so there is no Invoke check. It repaints and
        /// rescrolls the event log grid whichever tab was chosen, because the event arguments are
        /// not read.
        /// </summary>
        private void m_tabControlEventLog_Selected(object sender, TabControlEventArgs e)
        {           
            foreach (DataGridViewRow row in m_dataGridViewEventLog.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewEventLog.Rows.Count > 0)
            {
                m_dataGridViewEventLog.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewEventLog);
            }
        }

        /// <summary>
        /// Returns the row index holding the largest value in column 0. Every row's first cell must
        /// hold a boxed int, because the cast unboxes it directly. For first cells 3, 7, 5, iMax
        /// becomes 3 and then 7, so the result is row 1.
        /// </summary>
        int GetLastIndex(DataGridView grid)
        {
            // The test uses a strict greater-than, so on a tie the earliest row wins. Starting at
            // -1 means any value of 0 or more replaces it. If every value is below -1, for example
            // -5 and -3, nothing matches and row 0 is returned.
            int iMax = -1;
            int iRes = 0;
            foreach (DataGridViewRow row in grid.Rows)
            {
                if ((int)row.Cells[0].Value > iMax)
                {
                    iMax = (int)row.Cells[0].Value;
                    iRes = row.Index;
                }
            }

            return iRes;
        }

        
        #endregion

        /// <summary>
        /// Moves the call to the UI thread, then forwards all five values unchanged to the Logger
        /// singleton.
        /// </summary>
        private void LogAdded(CARTSeverity severity, string config, string sTopic, string sStep, string sDesc)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new LogEventDelegate(LogAdded), new object[] { severity, config, sTopic, sStep, sDesc });
                return;
            }

            Logger.Instance().LogEvent(severity, config, sTopic, sStep, sDesc);
        }

        /// <summary>
        /// Invoked for each finished step. The topic and step names are turned into indices into
        /// the per-configuration state arrays, and the outcome is stored as a small code.
        /// </summary>
        private void StepRun(string sTopic, string sStep, CARTSuccess success, int configIndex)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new StepRunDelegate(StepRun), new object[] { sTopic, sStep, success, configIndex });
                return;
            }
            
            int iTopicIndex = GetTopicIndex(sTopic);
            int iStepIndex = GetStepIndex(sTopic, sStep);

            // State codes are 1 for pass and 2 for every other outcome. An empty result is also
            // written to the log. That log entry takes its configuration from
            // CMTables.GetConfig(), not from configIndex.
            int state = 0;
            if (success == CARTSuccess.pass)
                state = 1;
            else if (success == CARTSuccess.empty)
            {
                state = 2;
                Logger.Instance().LogEvent(CARTSeverity.Error, CMTables.GetConfig(), sTopic, sStep, "Step not run as required table is empty.");
            }
            else
                state = 2;



            // A step of this topic is written into every configuration's state list, at the same
            // topic and step indices. With three configurations, all three int[] arrays receive
            // the same state. The counter configIndexSL supplies the index for each entry.
            if (sTopic == "Solution Level Checks")
            {
                int configIndexSL = 0;
                foreach (ArrayList allConfigTopics in stateArrayList)
                {
                    ArrayList topic = (ArrayList)stateArrayList[configIndexSL];
                    int[] steps = (int[])topic[iTopicIndex];
                    steps[iStepIndex] = state;
                    configIndexSL++;
                }
            }
            else 
            {
                // stateArrayList[configIndex] is an ArrayList of int[], one per topic. The topic
                // and step indices from GetTopicIndex and GetStepIndex must fall inside those
                // arrays, or the indexer throws.
                ArrayList alStates = (ArrayList)stateArrayList[configIndex];
                int[] steps = (int[])alStates[iTopicIndex];
                steps[iStepIndex] = state;
            }
                       

            // Only the topic currently shown gets its step row redrawn. For other topics, only the
            // stored array changes.
            if (sTopic == CurrentTopic)
                ShowStepState(iStepIndex, state);
        }

        /// <summary>
        /// Invoked when a topic is about to run. It adds an event log tab for the topic, moves the
        /// topic grid's selection to it when it is not already current, then refreshes the log
        /// grids.
        /// </summary>
        private void TopicToRun(string sTopic)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new TopicToRunDelegate(TopicToRun), new object[] { sTopic });
                return;
            }

            AddEventLogTabForTable(sTopic, true); //add new Event log tab when Topic with new name starts to run

            if (CurrentTopic != sTopic)
            {
                // Matches the topic name in column 2 and stops at the first matching row.
                foreach (DataGridViewRow row in m_gridTopics.Rows)
                {
                    // Matches on column 2 and stops at the first row with that topic name.
                    if (sTopic == (string)row.Cells[2].Value)
                    {
                        row.Selected = true;
                        // Setting CurrentCell moves the grid's current row to the matched row.
                        // populateSteps then fills the step grid for that row index.
                        m_gridTopics.CurrentCell = row.Cells[1];
                        populateSteps(row.Index);
                        break;
                    }
                }
            }

            updateLogDataGrids(sTopic, true); //For the new selected tab
        }

        /// <summary>
        /// Marks a finished topic by setting the column 0 cell of the first row whose column 2
        /// matches the name to the state column's TrueValue. The success argument is not read, so
        /// any outcome sets that value.
        /// </summary>
        private void TopicRun(string sTopic, CARTSuccess success)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new TopicRunDelegate(TopicRun), new object[] { sTopic, success });
                return;
            }

            foreach (DataGridViewRow row in m_gridTopics.Rows)
            {
                if (sTopic == (string)row.Cells[2].Value)
                {
                    row.Cells[0].Value = mColState.TrueValue;
                    break;
                }
            }
        }

        /// <summary>
        /// RuleExecution.Instance is a singleton that outlives this form. Removing the stored
        /// handlers stops later events from reaching a closed form and frees the form from the
        /// singleton's delegate lists. The null checks skip handlers that were never created.
        /// </summary>
        private void CARTUIMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (evLog != null)
            {
                RuleExecution.Instance.LogEvent -= evLog;
            }

            if (evStepRun != null)
            {
                RuleExecution.Instance.StepRun -= evStepRun;
            }

            if (evTopicToRun != null)
            {
                RuleExecution.Instance.TopicToRun -= evTopicToRun;
            }

            if (evTopicRun != null)
            {
                RuleExecution.Instance.TopicRun -= evTopicRun;
            }
        }
        #endregion

        private void m_gridSteps_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks are ignored until bInit is set, and whenever the step grid is empty.
            if (bInit == false || m_gridSteps.Rows.Count == 0)
                return;

            // Only clicks in the step check column (index 1) change button state.
            if (e.ColumnIndex == 1)//Step column
            {


                // The old value comes from the current row's cell, compared with the step column's
                // TrueValue. The new value is read from the clicked row through IsChecked.
                bool bOldValue = (m_gridSteps.CurrentRow.Cells[e.ColumnIndex].Value == mColStepRun.TrueValue);

                // A RowIndex of -1 means the header was clicked, so no row is read. EnableButtons
                // runs only when the checked state actually changed.
                if (e.RowIndex != -1)
                {
                    bool bValue = IsChecked(m_gridSteps.Rows[e.RowIndex].Cells[e.ColumnIndex]);
                    if (bOldValue != bValue)
                    {
                        EnableButtons(bValue, e.RowIndex, CurrentTopicIndex);
                    }
                }
            }
        }

        /// <summary>
        /// When the import dialog succeeds, the new rules are shown on the main page. The
        /// user-defined rule file is then loaded from the configured data folder.
        /// </summary>
        private void m_menuImportRule_Click(object sender, EventArgs e)
        {
            if (getFileAndValidate())
            {
                
                ShowNewRulesOnMainPage();
                XmlHelper.LoadXMLData(Path.Combine(Config.ConfigDataPath, Config.CARTUserDefinedRuleFile));
            }
        }

        /// <summary>
        /// Imports XML File with User Defined Rules
        /// </summary>
        protected bool getFileAndValidate()
        {
            // Returns false when the dialog is cancelled, when CancelClicked is set, or when the
            // file named by the userRuleFile field does not exist. Any exception shows its message
            // and also returns false, so callers only need to check the bool.
            try
            {
                ImportRulesForm rulesForm = new ImportRulesForm();
                if (rulesForm.ShowDialog() == DialogResult.Cancel || File.Exists(userRuleFile) == false)
                {
                    return false;
                }

                if (rulesForm.CancelClicked)
                {
                    return false;
                }

                // The status text is set only on the success path, just before returning true.
                m_panelStatusText.Text = "Import XML file with more rules defined";
                return true;
            }

            catch (Exception ex)
            {
                WindowHelper.DisplayError(ex.Message);
                return false;
            }

        }

        /// <summary>
        /// Same marshal, paint and scroll steps as the other result grids, here for the IP codec
        /// set grid.
        /// </summary>
        private void m_dataGridViewIPCodecSet_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewIPCodecSet_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewIPCodecSet.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewIPCodecSet.Rows.Count > 0)
            {
                m_dataGridViewIPCodecSet.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewIPCodecSet);
            }
        }

        /// <summary>
        /// Same pattern for the SLC grid.
        /// </summary>
        private void m_dataGridViewSLC_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewSLC_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewSLC.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewSLC.Rows.Count > 0)
            {
                m_dataGridViewSLC.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewSLC);
            }
        }

        /// <summary>
        /// Same pattern for the platform checks grid.
        /// </summary>
        private void m_dataGridViewPlatformChecks_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewPlatformChecks_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewPlatformChecks.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewPlatformChecks.Rows.Count > 0)
            {
                m_dataGridViewPlatformChecks.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewPlatformChecks);
            }
        }

        /// <summary>
        /// Same pattern for the remote access grid.
        /// </summary>
        private void m_dataGridViewRemoteAccess_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewRemoteAccess_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewRemoteAccess.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewRemoteAccess.Rows.Count > 0)
            {
                m_dataGridViewRemoteAccess.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewRemoteAccess);
            }
        }

        /// <summary>
        /// Same pattern for the measurements grid.
        /// </summary>
        private void m_dataGridViewMeasurements_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewMeasurements_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewMeasurements.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewMeasurements.Rows.Count > 0)
            {
                m_dataGridViewMeasurements.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewMeasurements);
            }
        }

        /// <summary>
        /// Same pattern for the IP server interface grid.
        /// </summary>
        private void m_dataGridViewIPserverInterface_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewIPserverInterface_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewIPserverInterface.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewIPserverInterface.Rows.Count > 0)
            {
                m_dataGridViewIPserverInterface.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewIPserverInterface);
            }
        }

        /// <summary>
        /// Same pattern for the node names IP grid.
        /// </summary>
        private void m_dataGridViewNodeNamesIP_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewNodeNamesIP_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewNodeNamesIP.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewNodeNamesIP.Rows.Count > 0)
            {
                m_dataGridViewNodeNamesIP.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewNodeNamesIP);
            }
        }

        /// <summary>
        /// Same pattern for the announcements grid.
        /// </summary>
        private void m_dataGridViewAnnouncements_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewAnnouncements_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewAnnouncements.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewAnnouncements.Rows.Count > 0)
            {
                m_dataGridViewAnnouncements.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewAnnouncements);
            }
        }

        /// <summary>
        /// Same pattern for the system parameters grid.
        /// </summary>
        private void m_dataGridViewSystemParameters_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewSystemParameters_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewSystemParameters.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewSystemParameters.Rows.Count > 0)
            {
                m_dataGridViewSystemParameters.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewSystemParameters);
            }
        }

        /// <summary>
        /// Same pattern for the signaling group grid.
        /// </summary>
        private void m_dataGridViewSignalingGroup_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new DataGridViewBindingCompleteEventHandler(m_dataGridViewSignalingGroup_DataBindingComplete), new object[] { sender, e });
                return;
            }

            foreach (DataGridViewRow row in m_dataGridViewSignalingGroup.Rows)
            {
                paintRow(row);
            }

            if (m_dataGridViewSignalingGroup.Rows.Count > 0)
            {
                m_dataGridViewSignalingGroup.FirstDisplayedScrollingRowIndex = GetLastIndex(m_dataGridViewSignalingGroup);
            }
        }

        /// <summary>
        /// The components container is disposed only when disposing is true, meaning the call came
        /// from Dispose() and not from finalization. Base disposal always runs afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
