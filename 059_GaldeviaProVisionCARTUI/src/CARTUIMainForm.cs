/*
 * Drives the topic and step audit screen of the main form and its per-topic event logs.
 * populateSteps fills the steps grid for one topic from XmlHelper.Steps. It reads two shared
 * structures: stateArrayList, a list per config of int[25] arrays per topic, and ifRunArray, one
 * string[25] per topic. ClearAllLogTables rebuilds both structures, so it must run before
 * populateSteps indexes them. It also resets the topic grid, re-runs the topic click handler on
 * the first row, empties every log table and grid, and removes all log tabs. updateLogDataGrids
 * brings the tab for a topic name forward, and EnableDisableUIButtons switches the audit menu and
 * toolbar items with one flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using Galdevia.ProVision.CART.UI;
using Galdevia.ProVision.CART.Data;
using Galdevia.ProVision.CART.UI.Reports;
using Galdevia.ProVision.CART.Model;
using Microsoft.Win32;
using Galdevia.ProVision.Common.CommonUI;
using Galdevia.ProVision.Common.CommonModel;


namespace Galdevia.ProVision.CART.UI 
{
	public partial class CARTUIMainForm : System.Windows.Forms.Form
	{

		/// <summary>
		/// This method populates the steps for all configs for the user selected topic
		/// </summary>
		/// <param name="topicIndex">The currently selected topic index</param>
		protected void populateSteps( int topicIndex )
		{
			// Get the UserDefined flag.  If its "Yes" read the User Defined Rules steps, else
			// read the steps as usual.
			string strUserDefined = m_gridTopics.Rows[topicIndex].Cells[1].Value.ToString();
			// The text is lowercased before the compare, so "Yes", "YES" and "yes" all select
			// user-defined rule steps. Any other value, "No" included, reads the normal steps for
			// the topic.
			bool userDefined = ( ( strUserDefined.ToLower() == "yes" ) ? true : false );
			// Both grids are emptied first so the rows added below start at index 0 and match the
			// step positions used as array indexes.
			m_gridSteps.Rows.Clear();
			m_textDescription.Clear();

			// Cell 2 of the topic row supplies the key passed to either reader. The loop that
			// follows enumerates XmlHelper.Steps after this call.
			if ( userDefined == true )
				XmlHelper.ReadUserDefinedRuleSteps( m_gridTopics.Rows[topicIndex].Cells[2].Value.ToString() );
			else
				XmlHelper.ReadStepsForTopic( m_gridTopics.Rows[topicIndex].Cells[2].Value.ToString() );

			// i takes the index returned by Rows.Add. Because the grid was just cleared, this is
			// the step's position (0, 1, 2 …), and it doubles as the step index into the state and
			// if-run arrays.
			int i = 0;
			foreach( object stepName in XmlHelper.Steps )
			{
				i = m_gridSteps.Rows.Add();
				
				int j = 0;
				// j walks the configs in m_configList order, which is the order ClearAllLogTables
				// used to build stateArrayList. For example, with two configs, topic 3 and step 1,
				// ShowStepState receives stateArrayList[0][3][1] and then stateArrayList[1][3][1]
				// for the same row.
				foreach(string prodIdConfig in m_configList )
				{
					// Cell 0 shows the highest state of the configs for this topic and step. Each
					// config's array has 25 slots, so there must be fewer than 26 steps.
					ShowStepState( i, ( ( int [ ] ) ( ( ArrayList )this.stateArrayList[ j ] )[ topicIndex ] )[ i ] );
					j++;
				}

				// The if-run text is read using the topic grid's current row rather than
				// topicIndex, so the current row needs to be the topic being shown.
				// ClearAllLogTables sets CurrentCell to row 0 before it triggers the click
				// handler.
				m_gridSteps.Rows[i].Cells[1].Value = ( ( string [ ] ) this.ifRunArray[ m_gridTopics.CurrentRow.Index ] )[ i ];
				m_gridSteps.Rows[i].Cells[2].Value = ( ( userDefined == true ) ? "Yes" : "No" );
				m_gridSteps.Rows[i].Cells[3].Value = stepName.ToString();
				
			}
			// This assumes the topic produced at least one step; with no rows, Rows[0] is out of
			// range.
			m_gridSteps.Rows[0].Selected = true;

			string description = m_gridSteps.Rows[0].Cells[3].Value.ToString();
			string udrStep = m_gridSteps.Rows[0].Cells[2].Value.ToString();
			// Shows the description and parameters of the first step, paired with that step's
			// user-defined flag, so the panel matches the row selected above.
			DisplayDespAndParams( description, udrStep );

			// Enable / Disable the Buttons as per the TopicsAndSteps Grid status
			EnableButtons();
		}

		/// <summary>
		/// This function updates the log data grids.
		/// </summary>
		public void updateLogDataGrids( string strTopic, bool ifUpdateUI )
		{
			//IF False (In case where of User Defined Steps) don't update UI for the Data Grids!
			if ( ifUpdateUI == true )
			{
				// Topic names are compared exactly and case-sensitively. The first match selects
				// its tab, refreshes that tab's grid and returns. For example, "Trunk Groups"
				// selects tabTrunkGroup, but "trunk groups" matches nothing and ends on the UDR
				// tab.
				if( strTopic == "Route-Pattern" )
				{
					m_tabControlEventLog.SelectedTab = tabRoutePattern;
					m_dataGridViewRoutePattern.Refresh();
					return ;
				}
				if( strTopic == "Trunk Groups" )
				{
					m_tabControlEventLog.SelectedTab = tabTrunkGroup; 
					m_dataGridViewTrunkGroup.Refresh();
					return ;
				}
				if( strTopic == "Locations" )
				{
					m_tabControlEventLog.SelectedTab = tabLocations;	
					m_dataGridViewLocations.Refresh();
					return ;
				}
				if( strTopic == "Dialplan" )
				{
					m_tabControlEventLog.SelectedTab = tabDialPlan;
					m_dataGridViewDialPlan.Refresh();
					return ;
				}
				if( strTopic == "IP Network Region" )
				{
					m_tabControlEventLog.SelectedTab = tabIPNetworkRegion;
					m_dataGridViewIPNetworkRegion.Refresh();
					return ;
				}
				if( strTopic == "ARS-AAR" )
				{
					m_tabControlEventLog.SelectedTab = tabArsAar;	
					m_dataGridViewARSAAR.Refresh();
					return ;
				}
				if( strTopic == "COS Group" )
				{
					m_tabControlEventLog.SelectedTab = tabCOSGroup	;	
					m_dataGridViewCOS.Refresh();
					return ;
				}
				if( strTopic == "COR" )
				{
					m_tabControlEventLog.SelectedTab = tabCOR	;	
					m_dataGridViewCOR.Refresh();
					return ;
				}
				if( strTopic == "IP-Codec-Set" )
				{
					m_tabControlEventLog.SelectedTab = tabIPCodecSet;
					m_dataGridViewIPCodecSet.Refresh();
					return ;
				}
				if( strTopic == "Solution Level Checks" )
				{
					m_tabControlEventLog.SelectedTab = tabSLC;
					m_dataGridViewSLC.Refresh();
					return ;
				}
				if( strTopic == "Signaling Group" )
				{
					m_tabControlEventLog.SelectedTab = tabSignalingGroup;
					m_dataGridViewSignalingGroup.Refresh();
					return ;
				}
				if( strTopic == "System Parameters" )
				{
					m_tabControlEventLog.SelectedTab = tabSystemParameters;
					m_dataGridViewSystemParameters.Refresh();
					return ;
				}
				if( strTopic == "Announcements" )
				{
					m_tabControlEventLog.SelectedTab = tabAnnouncements;
					m_dataGridViewAnnouncements.Refresh();
					return ;
				}
				if( strTopic == "Measurements" )
				{
					m_tabControlEventLog.SelectedTab = tabMeasurements;
					m_dataGridViewMeasurements.Refresh();
					return ;
				}
				if( strTopic == "Node Names IP" )
				{
					m_tabControlEventLog.SelectedTab = tabNodeNamesIP;	
					m_dataGridViewNodeNamesIP.Refresh();
					return ;
				}
				if( strTopic == "Remote Access" )
				{
					m_tabControlEventLog.SelectedTab = tabRemoteAccess	;	
					m_dataGridViewRemoteAccess.Refresh();
					return ;
				}
				if( strTopic == "Platform Checks" )
				{
					m_tabControlEventLog.SelectedTab = tabPlatformChecks;	
					m_dataGridViewPlatformChecks.Refresh();
					return ;
				}
				if( strTopic == "IPserver Interface" )
				{
					m_tabControlEventLog.SelectedTab = tabIPserverInterface;
					m_dataGridViewIPserverInterface.Refresh();
					return ;
				}

				//All other action should result in default tab = UDR Tab
				m_tabControlEventLog.SelectedTab = tabUDR;
				m_dataGridViewUserDefinedRules.Refresh();
			}
		}
		
		protected void ClearAllLogTables()
		{
			{
				this.clearLogClicked = true;

				m_dataGridViewEventLog.BringToFront(); // Bring the Event Log grid up

				// Initialize all the array lists for every Product ID
				this.stateArrayList = null;
				// One entry is built per config, and each entry holds one zeroed int[25] per topic
				// row. For example, 2 configs and 10 topics give 2 lists of 10 arrays, 500 ints in
				// all. populateSteps indexes them as [config][topic][step].
				this.stateArrayList = new ArrayList( m_configList.Count );
				
				this.ifRunArray = null;
				// ifRunArray is indexed by topic only, shared by all configs, with 25 step slots
				// per topic to match the state arrays.
				this.ifRunArray = new ArrayList( m_gridTopics.Rows.Count );
		
				foreach ( string strProdID in m_configList )
				{
					ArrayList tempStatesArray = new ArrayList( m_gridTopics.Rows.Count );

					for ( int i = 0; i < m_gridTopics.Rows.Count; i++ )
						tempStatesArray.Add( new int[ 25 ] );									

					this.stateArrayList.Add( tempStatesArray );
				}

				// Initialize the array List
				for ( int i = 0; i < m_gridTopics.Rows.Count; i++ )
				{
					// The new string[25] starts with null slots. The inner loop fills every slot
					// with "yes" so populateSteps never writes a null into the if-run cell.
					this.ifRunArray.Add( new string[ 25 ] );

					for ( int j = 0; j < ( ( string [ ] ) this.ifRunArray[ i ] ).Length; j++ )
					{								
						( ( string [ ] ) this.ifRunArray[ i ] )[ j ] = "yes";
					}
				}

				// Reset the Status and select the first one.
				if ( m_gridTopics.Rows.Count > 0 )
				{
					for ( int i = 0; i < m_gridTopics.Rows.Count; i++ )
					{
						// Each topic's status cell goes back to "0" to match the zeroed state
						// arrays built above.
						m_gridTopics.Rows[i].Cells[0].Value = "0";
					}
					
					m_gridTopics.ClearSelection();
					m_gridTopics.Rows[0].Selected = true;	
		
					// The steps grid is emptied before the click handler refills it. Row 0 of the
					// topics grid is selected again afterwards so it stays selected through the
					// clear.
					m_gridSteps.ClearSelection();
					m_gridSteps.Rows.Clear();
					m_gridTopics.Rows[0].Selected = true;				
					
					// The topic click handler is run directly, as if the user clicked cell 2 of
					// the first topic. The sender is a plain placeholder object and the args name
					// column 2, row 0. CurrentCell is set first so CurrentRow is row 0 when
					// populateSteps reads it.
					object objSender = new Object();
					DataGridViewCellEventArgs eventArgs = null;
					
					eventArgs = new DataGridViewCellEventArgs( 2 , 0 );
					m_gridTopics.CurrentCell = this.m_gridTopics.Rows[0].Cells[2];
					m_gridTopics_CellClick( objSender, eventArgs );

					// This relies on the click handler having left at least one step row in the
					// grid.
					m_gridSteps.Rows[0].Selected = true;
				}
			}
			// Clear Summary DataGrid
			m_projectDataset.mSummary.Rows.Clear();	//delete rows from table

			// DataSource is cleared before Rows.Clear because a DataGridView throws
			// InvalidOperationException when Rows.Clear is called while it is data-bound.
			m_dataGridViewSummary.DataSource=null; 
			m_dataGridViewSummary.Rows.Clear(); //delete rows from logDataGrid
	
			
			// Clear RoutePattern log
			m_projectDataset.RoutePattern.Rows.Clear();

			// Reset counter back to 1, to ensure indices are unique
			m_projectDataset.RoutePattern.Columns[0].AutoIncrementSeed = -1;
			// AutoIncrementSeed only restarts the column's counter when the assigned value differs
			// from the current one. Setting 1 directly on a column already seeded with 1 would
			// leave the counter where it was. The detour through -1 forces a restart, so the next
			// row added gets key 1 again.
			m_projectDataset.RoutePattern.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.RoutePattern.Columns[0].AutoIncrementSeed = 1;
			m_projectDataset.RoutePattern.Columns[0].AutoIncrementStep = 1;
			
			m_dataGridViewRoutePattern.DataSource=null; 
			m_dataGridViewRoutePattern.Rows.Clear(); //delete rows from logDataGrid

			// Clear Trunk Group log
			m_projectDataset.TrunkGroup.Rows.Clear();
			// The same sequence runs for every log table below: empty the rows, force the key
			// counter back to 1, unbind the grid, then clear its rows.
			m_projectDataset.TrunkGroup.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.TrunkGroup.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.TrunkGroup.Columns[0].AutoIncrementSeed = 1;
			m_projectDataset.TrunkGroup.Columns[0].AutoIncrementStep = 1;
			m_dataGridViewTrunkGroup.DataSource=null; 
			m_dataGridViewTrunkGroup.Rows.Clear(); //delete rows from logDataGrid

			// Clear Locations log
			m_projectDataset.Locations.Rows.Clear();
			m_projectDataset.Locations.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.Locations.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.Locations.Columns[0].AutoIncrementSeed = 1;
			m_projectDataset.Locations.Columns[0].AutoIncrementStep = 1;
			m_dataGridViewLocations.DataSource=null; 
			m_dataGridViewLocations.Rows.Clear(); //delete rows from logDataGrid

			// Clear DialPlan log
			m_projectDataset.DialPlan.Rows.Clear();
			m_projectDataset.DialPlan.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.DialPlan.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.DialPlan.Columns[0].AutoIncrementSeed = 1;
			m_projectDataset.DialPlan.Columns[0].AutoIncrementStep = 1;
			m_dataGridViewDialPlan.DataSource=null; 
			m_dataGridViewDialPlan.Rows.Clear(); //delete rows from logDataGrid

			// Clear IPNetworkRegion log
			m_projectDataset.IPNetworkRegion.Rows.Clear(); 
			m_projectDataset.IPNetworkRegion.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.IPNetworkRegion.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.IPNetworkRegion.Columns[0].AutoIncrementSeed = 1;
			m_projectDataset.IPNetworkRegion.Columns[0].AutoIncrementStep = 1;
			m_dataGridViewIPNetworkRegion.DataSource=null; 
			m_dataGridViewIPNetworkRegion.Rows.Clear(); //delete rows from logDataGrid

			// Clear ARSAAR log
			m_projectDataset.ARSAAR.Rows.Clear(); 
			m_projectDataset.ARSAAR.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.ARSAAR.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.ARSAAR.Columns[0].AutoIncrementSeed = 1;
			m_projectDataset.ARSAAR.Columns[0].AutoIncrementStep = 1;
			m_dataGridViewARSAAR.DataSource=null; 
			m_dataGridViewARSAAR.Rows.Clear(); //delete rows from logDataGrid

			// Clear COS log
			m_projectDataset.COS.Rows.Clear();
			// From here on, Step is assigned before Seed. The column still ends with seed 1 and
			// step 1, and the seed still changes from -1 to 1, so the counter restarts the same
			// way.
			m_projectDataset.COS.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.COS.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.COS.Columns[0].AutoIncrementStep = 1;
			m_projectDataset.COS.Columns[0].AutoIncrementSeed = 1;
			m_dataGridViewCOS.DataSource=null; 
			m_dataGridViewCOS.Rows.Clear(); //delete rows from logDataGrid

			// Clear COR log
			m_projectDataset.COR.Rows.Clear();
			// COR follows the same order as COS, Step before Seed, with the same final values of 1
			// and 1.
			m_projectDataset.COR.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.COR.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.COR.Columns[0].AutoIncrementStep = 1;
			m_projectDataset.COR.Columns[0].AutoIncrementSeed = 1;

			m_dataGridViewCOR.DataSource=null; 
			m_dataGridViewCOR.Rows.Clear(); //delete rows from logDataGrid

			// Clear IPCodecSet log
			m_projectDataset.IPCodecSet.Rows.Clear();
			m_projectDataset.IPCodecSet.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.IPCodecSet.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.IPCodecSet.Columns[0].AutoIncrementStep = 1;
			m_projectDataset.IPCodecSet.Columns[0].AutoIncrementSeed = 1;
			m_dataGridViewIPCodecSet.DataSource=null; 
			m_dataGridViewIPCodecSet.Rows.Clear(); //delete rows from logDataGrid

			// Clear SLC log
			m_projectDataset.SLC.Rows.Clear();
			// SLC is reset the same way. Its grid is unbound right after, before Rows.Clear.
			m_projectDataset.SLC.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.SLC.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.SLC.Columns[0].AutoIncrementStep = 1;
			m_projectDataset.SLC.Columns[0].AutoIncrementSeed = 1;
			m_dataGridViewSLC.DataSource=null;
			m_dataGridViewSLC.Rows.Clear(); //delete rows from logDataGrid
			
			// Clear SignalingGroup Log
			m_projectDataset.SignalingGroup.Rows.Clear();
			// Signaling Group is reset like the other logs, leaving its grid unbound and empty.
			m_projectDataset.SignalingGroup.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.SignalingGroup.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.SignalingGroup.Columns[0].AutoIncrementStep = 1;
			m_projectDataset.SignalingGroup.Columns[0].AutoIncrementSeed = 1;
			m_dataGridViewSignalingGroup.DataSource=null;
			m_dataGridViewSignalingGroup.Rows.Clear();
			
			// Clear SystemParameter log
			m_projectDataset.SystemParameters.Rows.Clear();
			// System Parameters is reset like the others; after this block the next row logged
			// gets key 1.
			m_projectDataset.SystemParameters.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.SystemParameters.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.SystemParameters.Columns[0].AutoIncrementStep = 1;
			m_projectDataset.SystemParameters.Columns[0].AutoIncrementSeed = 1;
			m_dataGridViewSystemParameters.DataSource=null;
			m_dataGridViewSystemParameters.Rows.Clear();

			// Clear Announcements Log
			m_projectDataset.Announcements.Rows.Clear();
			m_projectDataset.Announcements.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.Announcements.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.Announcements.Columns[0].AutoIncrementStep = 1;
			m_projectDataset.Announcements.Columns[0].AutoIncrementSeed = 1;
			m_dataGridViewAnnouncements.DataSource=null;
			m_dataGridViewAnnouncements.Rows.Clear();
			
			// Clear NodeNamesIP Log
			m_projectDataset.NodeNamesIP.Rows.Clear();
			// Node Names IP is reset in the same Step-then-Seed order as the other logs from COS
			// onward.
			m_projectDataset.NodeNamesIP.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.NodeNamesIP.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.NodeNamesIP.Columns[0].AutoIncrementStep = 1;
			m_projectDataset.NodeNamesIP.Columns[0].AutoIncrementSeed = 1;
			m_dataGridViewNodeNamesIP.DataSource=null;
			m_dataGridViewNodeNamesIP.Rows.Clear();

			// Clear IPServerInterface Log
			m_projectDataset.IPServerInterface.Rows.Clear();
			// The dataset table is named IPServerInterface, while its grid and tab use "IPserver"
			// casing.
			m_projectDataset.IPServerInterface.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.IPServerInterface.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.IPServerInterface.Columns[0].AutoIncrementStep = 1;
			m_projectDataset.IPServerInterface.Columns[0].AutoIncrementSeed = 1;
			m_dataGridViewIPserverInterface.DataSource=null;
			m_dataGridViewIPserverInterface.Rows.Clear();
			
			// Clear measurements log
			m_projectDataset.Measurements.Rows.Clear();
			// Measurements is reset with the same unbind-then-clear order as the other logs.
			m_projectDataset.Measurements.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.Measurements.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.Measurements.Columns[0].AutoIncrementStep = 1;
			m_projectDataset.Measurements.Columns[0].AutoIncrementSeed = 1;
			m_dataGridViewMeasurements.DataSource=null;
			m_dataGridViewMeasurements.Rows.Clear();
			
			// Clear RemoteAccess log
			m_projectDataset.RemoteAccess.Rows.Clear();
			// Remote Access gets the same counter reset and grid unbinding as the other logs.
			m_projectDataset.RemoteAccess.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.RemoteAccess.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.RemoteAccess.Columns[0].AutoIncrementStep = 1;
			m_projectDataset.RemoteAccess.Columns[0].AutoIncrementSeed = 1;
			m_dataGridViewRemoteAccess.DataSource=null;
			m_dataGridViewRemoteAccess.Rows.Clear();
			
			// Clear PlatformChecks log
			m_projectDataset.PlatformCheck.Rows.Clear();
			// The dataset table is PlatformCheck, singular, while its grid and tab use the plural
			// PlatformChecks.
			m_projectDataset.PlatformCheck.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.PlatformCheck.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.PlatformCheck.Columns[0].AutoIncrementStep = 1;
			m_projectDataset.PlatformCheck.Columns[0].AutoIncrementSeed = 1;
			m_dataGridViewPlatformChecks.DataSource=null;
			m_dataGridViewPlatformChecks.Rows.Clear();

			// Clear User Define Rules log
			m_projectDataset.UserDefined.Rows.Clear();
			// The user-defined rules table is reset Seed-first, like RoutePattern through ARSAAR,
			// and ends at seed 1, step 1.
			m_projectDataset.UserDefined.Columns[0].AutoIncrementSeed = -1;
			m_projectDataset.UserDefined.Columns[0].AutoIncrementStep = -1;
			m_projectDataset.UserDefined.Columns[0].AutoIncrementSeed = 1;
			m_projectDataset.UserDefined.Columns[0].AutoIncrementStep = 1;
			m_dataGridViewUserDefinedRules.DataSource = null;
			m_dataGridViewUserDefinedRules.Rows.Clear();

			//Reset Report Generated flag
			GenerateReport.Instance.ResetReportGeneratedFlags();

			//Remove all tabs
			m_tabControlEventLog.TabPages.Remove(tabRoutePattern);
			// Every log tab, the UDR tab included, is taken out of the tab control. Only the Event
			// Log grid, brought to the front earlier, remains for the next run.
			m_tabControlEventLog.TabPages.Remove(tabTrunkGroup);
			m_tabControlEventLog.TabPages.Remove(tabLocations);
			m_tabControlEventLog.TabPages.Remove(tabDialPlan);
			m_tabControlEventLog.TabPages.Remove(tabIPNetworkRegion);
			m_tabControlEventLog.TabPages.Remove(tabArsAar);
			m_tabControlEventLog.TabPages.Remove(tabCOSGroup);
			m_tabControlEventLog.TabPages.Remove(tabCOR);
			m_tabControlEventLog.TabPages.Remove(tabIPCodecSet);
			m_tabControlEventLog.TabPages.Remove(tabSLC);
			m_tabControlEventLog.TabPages.Remove(tabSignalingGroup);
			m_tabControlEventLog.TabPages.Remove(tabSystemParameters);
			m_tabControlEventLog.TabPages.Remove(tabNodeNamesIP);
			m_tabControlEventLog.TabPages.Remove(tabAnnouncements);
			m_tabControlEventLog.TabPages.Remove(tabMeasurements);
			m_tabControlEventLog.TabPages.Remove(tabIPserverInterface);
			m_tabControlEventLog.TabPages.Remove(tabRemoteAccess);
			m_tabControlEventLog.TabPages.Remove(tabPlatformChecks);
			m_tabControlEventLog.TabPages.Remove(tabUDR);
			
			// Reset all the internal tabs
			addTabRoutePattern = true;
			addTabTrunkGroup = true;
			addTabLocations = true;
			addTabDialPlan = true;
			addTabIPNetworkRegion = true;
			addTabArsAar = true;
			addTabCosGroup = true;
			addTabCOR = true;
			addTabIPCodecSet = true;
			addTabSLC = true;
			addtabSignalingGroup = true;
			addtabSystemParameters = true;
			addtabAnnouncements = true;
			addtabNodeNamesIP = true;
			addtabIPserverInterface = true;
			addtabMeasurements = true;
			addtabRemoteAccess = true;
			addtabPlatformChecks = true;
			addTabUDR = true;
			
			// Clear up the datagrid.
			InitializeDataSourcesForLog();		
		}
		/// <summary>
		/// One flag switches all run, override, uncheck, cancel, clear-log, export, previous-report
		/// and import-rule items on both the menus and the toolbar. No other state changes here,
		/// unlike EnableButtons, which populateSteps calls.
		/// </summary>
		protected void EnableDisableUIButtons( bool enable )
		{
			this.m_mainAuditUncheckStep.Enabled = enable;
			m_mainAuditOverride.Enabled = enable;
			m_mainAuditRunStep.Enabled = enable;

			// Tools Menu Items
			m_menuImportRule.Enabled = enable;
			m_mainAuditRunAll.Enabled = enable;
			m_toolButtonRunNext.Enabled = enable;
			m_toolButtonRunAll.Enabled = enable;
			m_toolButtonOverride.Enabled = enable;
			m_toolButtonUncheckLast.Enabled = enable;
			m_toolButtonCancel.Enabled = enable;
			m_toolButtonClearEventLog.Enabled = enable;
			m_toolButtonExportToExcel.Enabled = enable;
			m_toolButtonRunAllRules.Enabled = enable;

			// Export Reports menu items
			m_mainToolsExportToExcel.Enabled = enable;
			m_MenuToolsPreviousReports.Enabled = enable;
			m_menuToolsClearEventLog.Enabled = enable;
		}
	}
}
