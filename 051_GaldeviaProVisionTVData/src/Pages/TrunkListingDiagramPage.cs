using System;
using System.Collections.Generic;

namespace Galdevia.ProVision.TV.Data.Pages
{
	using Galdevia.ProVision.Common.CommonData;
	using Galdevia.ProVision.Common.CommonDiagramData.Pages;
	using Galdevia.ProVision.Visio;

	/// <summary>
	/// Sorts every connection row into one of four groups and lists them as text sections on a
	/// single page, without drawing machines or links.
	/// </summary>
	internal class TrunkListingDiagramPage : TVDiagramPage<TrunkListingDiagramPage>
	{
		public const String TRUNK_LISTING_PAGE_NAME = "Trunk Listing";

		private const String STATUS_MESSAGE = "Listing network trunks...";

		/// <summary>
		/// Construction takes 5 of the 100 progress units and drawing the sections the other 95,
		/// split as four steps of 23.75.
		/// </summary>
		private const Double CONSTRUCTION_PROGRESS_INCR = 5.00;
		private const Double DRAWING_CONNECTIONS_PROGRESS_INCR = 95;

		private Dictionary<String, Machine> m_adjunctMachineMap = new Dictionary<string, Machine>();
		private Dictionary<String, Machine> m_pstnMachineMap = new Dictionary<string, Machine>();
		private Dictionary<String, Machine> m_unmatchedMachineMap = new Dictionary<string, Machine>();
		private Dictionary<String, Machine> m_matchedMachineMap = new Dictionary<string, Machine>();

		protected TrunkListingDiagramPage(TVDiagramDrawer diagramDrawer) : base(diagramDrawer)
		{
			ReportProgress(STATUS_MESSAGE, 0);

			// With 200 rows each row reports 5/200 = 0.025, so the rows together report 5; with no
			// rows the 5 is reported at once.
			Double totalRows = diagramDrawer.TVDataset.TVTables.Connection.Count;
			Double incr = 0;

			if (totalRows == 0)
			{
				incr = CONSTRUCTION_PROGRESS_INCR;
				ReportProgress(STATUS_MESSAGE, incr);
			}
			else
				incr = (CONSTRUCTION_PROGRESS_INCR / totalRows);

			foreach (TVTables.ConnectionRow connRow in diagramDrawer.TVDataset.TVTables.Connection)
			{
				ReportProgress(STATUS_MESSAGE, incr);

				Machine machine = null;

				// The B switch name holds either a real switch or one of the markers
				// "<unmatched>", "<pstn>", "<adjunct>" or "<ignore>".
				if (connRow.TGB_SwitchName == "<unmatched>")
				{
					// This is a connection to a machine on the other side that has not yet been discovered

					if (!m_unmatchedMachineMap.TryGetValue(connRow.TGA_SwitchName, out machine))
					{
						machine = new Machine(connRow.TGA_SwitchName);
						m_unmatchedMachineMap.Add(connRow.TGA_SwitchName, machine);
					}

					machine.AddConnection(connRow);
				}
				else if (connRow.TGB_SwitchName == "<pstn>")
				{
					//This is a connection to the PSTN

					//All PSTN connections must have a PSTN provider name discovered from the TGrp pages.

					if (connRow.PSTNCloud == String.Empty)
						Log.Instance.LogEvent(Severity.Warning, "PSTN provider not specified for trunk-group {0} of machine {1}.", connRow.TGA_GroupNumber, connRow.TGA_SwitchName);
					else
					{
						if (!m_pstnMachineMap.TryGetValue(connRow.TGA_SwitchName, out machine))
						{
							machine = new Machine(connRow.TGA_SwitchName);
							m_pstnMachineMap.Add(connRow.TGA_SwitchName, machine);
						}

						machine.AddConnection(connRow);
					}
				}
				else if (connRow.TGB_SwitchName == "<adjunct>")
				{
					//This is a connection to an adjunct device/machine

					if (!m_adjunctMachineMap.TryGetValue(connRow.TGA_SwitchName, out machine))
					{
						machine = new Machine(connRow.TGA_SwitchName);
						m_adjunctMachineMap.Add(connRow.TGA_SwitchName, machine);
					}

					machine.AddConnection(connRow);
				}
				else if (connRow.TGB_SwitchName == "<ignore>")
				{
					// Ignore.
				}
				else
				{
					//This is a matched connection between two machines in the network
					Machine otherMachine = null;

					// Both ends get a machine in the matched map, so the far switch exists before
					// its reverse-direction check.
					if (!m_matchedMachineMap.TryGetValue(connRow.TGA_SwitchName, out machine))
					{
						machine = new Machine(connRow.TGA_SwitchName);
						m_matchedMachineMap.Add(connRow.TGA_SwitchName, machine);
					}

					if (!m_matchedMachineMap.TryGetValue(connRow.TGB_SwitchName, out otherMachine))
					{
						otherMachine = new Machine(connRow.TGB_SwitchName);
						m_matchedMachineMap.Add(connRow.TGB_SwitchName, otherMachine);
					}

					//check if this connection is the match for an already added connection, so we don't add it twice
					if (otherMachine.HasMatchedConnectionBeenAdded(connRow))
					{
						//Just increment the count
						machine.AddConnection();
					}
					else
					{
						//A connection has not yet been added from the other machine to this one, so add this connection
						machine.AddConnection(connRow);
					}
				}
			}
		}

		protected override String PageName
		{
			get { return TRUNK_LISTING_PAGE_NAME; }
		}

		/// <summary>
		/// Every trunk type is listed.
		/// </summary>
		protected override String[] SupportedTrunkTypes
		{
			get { return null; }
		}

		protected override void DrawConnections()
		{
			Double xCoord = 0;
			Double yCoord = 0;

			Double progressReportIncr = DRAWING_CONNECTIONS_PROGRESS_INCR / 4;

			if (m_diagramDrawer.Cancelled)
				return;

			// Sections are stacked top to bottom in this order; each moves yCoord down by the
			// height it used.
			DrawMatchedSection(ref xCoord, ref yCoord);

			if (m_diagramDrawer.Cancelled)
				return;

			ReportProgress(STATUS_MESSAGE, progressReportIncr);
			DrawPSTNSection(ref xCoord, ref yCoord);

			if (m_diagramDrawer.Cancelled)
				return;

			ReportProgress(STATUS_MESSAGE, progressReportIncr);
			DrawAdjunctSection(ref xCoord, ref yCoord);

			if (m_diagramDrawer.Cancelled)
				return;

			ReportProgress(STATUS_MESSAGE, progressReportIncr);
			DrawUnmatchedSection(ref xCoord, ref yCoord);

			if (m_diagramDrawer.Cancelled)
				return;

			ReportProgress(STATUS_MESSAGE, progressReportIncr);
		}

		protected override void DrawMachines()
		{
		}

		protected override void DrawPanels()
		{
			if (m_diagramDrawer.Cancelled)
				return;

			Double xMin = 0;
			Double yMin = 0;
			Double xMax = 0;
			Double yMax = 0;
			
			//Get the bounding box of all shapes on this page
			mPage.BoundingBox(VisBoundingBoxArgs.visBBoxExtents, out xMin, out yMin, out xMax, out yMax);

			//Add a half inch buffer on each side of the bounding box, so that the panels will be draw outside the outer
			// edges of the shapes on this page
			xMin -= .5;
			// Half an inch of clearance on each side between the shapes and the surrounding
			// panels.
			yMin -= .5;
			xMax += .5;
			yMax += .5;

			//Get the master shapes for all seven panels: left, bottom, top, bottom left, bottom right, top left, top right.
			Master leftPanel = GetMaster("Left Panel");
			Master bottomPanel = GetMaster("Bottom Panel");
			Master topPanel = GetMaster("Top Panel");
			Master bottomLeftPanel = GetMaster("Bottom Left Panel");
			Master bottomRightPanel = GetMaster("Bottom Right Panel");
			Master topLeftPanel = GetMaster("Top Left Panel");
			Master topRightPanel = GetMaster("Top Right Panel");

			//Get the width of the panels, since we'll need these to do the placement on the drawing surface
			Double leftPanelWidth = leftPanel.Shapes[1].Width;
			Double bottomPanelWidth = bottomPanel.Shapes[1].Width;
			// There is no right panel; zero here keeps the right side flush with the shapes' edge.
			Double rightPanelWidth = 0;
			Double topPanelWidth = topPanel.Shapes[1].Width;
			Double bottomLeftPanelWidth = bottomLeftPanel.Shapes[1].Width;
			Double bottomRightPanelWidth = bottomRightPanel.Shapes[1].Width;
			Double topLeftPanelWidth = topLeftPanel.Shapes[1].Width;
			Double topRightPanelWidth = topRightPanel.Shapes[1].Width;

			// Get the height of the panels, since we'll need these to do the placement on the drawing surface
			Double leftPanelHeight = leftPanel.Shapes[1].Height;
			Double bottomPanelHeight = bottomPanel.Shapes[1].Height;
			Double rightPanelHeight = 0;
			Double topPanelHeight = topPanel.Shapes[1].Height;

			// The Y (top) must leave room for the side panels
			yMax = System.Math.Max(yMax, System.Math.Max(leftPanelHeight, rightPanelHeight) + yMin);

			// The X (right) must leave room for the bottom and top panels
			xMax = System.Math.Max(xMax, System.Math.Max(bottomPanelWidth, topPanelWidth) + xMin);

			// Shifted left by half the left panel width, so bottom and top panels centre over the
			// left panel and the shapes together.
			Double xMiddle = (xMax + xMin + rightPanelWidth - leftPanelWidth) / 2;
			Double yMiddle = (yMax + yMin) / 2;

			// We want to do the placement from left to right and top to bottom starting down and to the left
			int z = 0;

			// left panel is vertically centered alongside shapes, so treat as a shape that's not of the outer edges and it's Y coordinate is the yMiddle
			DrawPanel(leftPanel, xMin - (leftPanelWidth / 2), yMiddle, z++);

			// bottom panel is horizontally centered under the shapes, so treat as a shape that's not on the left-most column and it's X coordinate is the xMiddle
			DrawPanel(bottomPanel, xMiddle, yMin - (bottomPanelHeight / 2), z++);
			
			// top panel is horizontally centered over shapes and works as a title, it's Y coordinate is the yMax plus half it's height
			Shape topShape = mPage.Drop(topPanel, xMiddle, yMax + (topPanelHeight / 2));
			// The top panel is dropped directly rather than through DrawPanel so its second
			// sub-shape can be given the page name.
			DisplayPanelData(topShape, z++);

			// Replace the PAGE_NAME, in the title, with the title string
			topShape.Shapes[2].Text = PageName;

			// bottom left panel aligned at left-edge under the left panel and on the same row as the bottom panel
			DrawPanel(bottomLeftPanel, xMin - (leftPanelWidth - (bottomLeftPanelWidth / 2)), yMin, z++);

			// bottom right panel aligned at right-edge (or right-column of shapes + half of it's width) on the same row as the bottom panel
			DrawPanel(bottomRightPanel, xMax + (rightPanelWidth - (bottomRightPanelWidth / 2)), yMin, z++);

			// top left panel aligned at left-edge over the left panel and on the same row as the top panel
			DrawPanel(topLeftPanel, xMin - (leftPanelWidth - (topLeftPanelWidth / 2)), yMax, z++);

			// top right panel aligned at right-edge (or right-column of shapes + half of it's width) on the same row as the top panel
			DrawPanel(topRightPanel, xMax + (rightPanelWidth - (topRightPanelWidth / 2)), yMax, z++);
		}

		private void DrawMatchedSection(ref Double xCoord, ref Double yCoord)
		{
			DrawSection(ref xCoord, ref yCoord, MASTER_MATCHED_SECTION_HEADING, MASTER_MATCHED_ENTRY_HEADING, MASTER_MATCHED_ENTRY, m_matchedMachineMap, CompoundThreshold);
		}

		private void DrawUnmatchedSection(ref Double xCoord, ref Double yCoord)
		{
			// A threshold of zero lists every group; the threshold only hides groups with that
			// many rows or fewer when the option is on.
			DrawSection(ref xCoord, ref yCoord, MASTER_UNMATCHED_SECTION_HEADING, MASTER_UNMATCHED_ENTRY_HEADING, MASTER_UNMATCHED_ENTRY, m_unmatchedMachineMap, DiagramOptions.DrawUnmatched ? CompoundThreshold : 0);
		}

		private void DrawPSTNSection(ref Double xCoord, ref Double yCoord)
		{
			DrawSection(ref xCoord, ref yCoord, MASTER_PSTN_SECTION_HEADING, MASTER_PSTN_ENTRY_HEADING, MASTER_PSTN_ENTRY, m_pstnMachineMap, DiagramOptions.DrawPSTN ? CompoundThreshold : 0);
		}

		private void DrawAdjunctSection(ref Double xCoord, ref Double yCoord)
		{
			// Adjunct groups are always listed regardless of size.
			DrawSection(ref xCoord, ref yCoord, MASTER_ADJUNCT_SECTION_HEADING, MASTER_ADJUNCT_ENTRY_HEADING, MASTER_ADJUNCT_ENTRY, m_adjunctMachineMap, 0);
		}

		private void DrawSection(ref Double xCoord, ref Double yCoord, String visioTemplateSectionHeadingName, String visioTemplateEntryHeadingName, String visioTemplateEntryName, Dictionary<String, Machine> machineMap, Int32 displayThreshold)
		{
			Master masterSection = GetMaster(visioTemplateSectionHeadingName);

			// yCoord is the top of the next shape, moved down past each dropped shape plus small
			// gaps between them.
			yCoord -= .1;
			Shape shape = mPage.Drop(masterSection, xCoord, yCoord);
			yCoord -= shape.Height + .2;

			Master masterEntryHeading = GetMaster(visioTemplateEntryHeadingName);
			Master masterEntry = GetMaster(visioTemplateEntryName);

			foreach (Machine machine in machineMap.Values)
			{
				foreach (List<TVTables.ConnectionRow> connections in machine.ConnectionsMap.Values)
				{
					if (connections.Count > displayThreshold)
					{
						//This shape-box hold the entry heading that lists the machine that contains the connection(s)
						Shape shapeEntryHeading = mPage.Drop(masterEntryHeading, xCoord, yCoord);

						// The heading takes its fields from the first row; every row in a group
						// shares the same far switch and provider.
						DisplayDataRow(shapeEntryHeading, connections[0]);

						yCoord -= (shapeEntryHeading.Height + .1);

						//Now do all the connection(s) for this machine.  NOTE:  there can be many more  
						//connection(s) in this list than the display threshold
						foreach (TVTables.ConnectionRow connRow in connections)
						{
							//This shape-box holds the entry that lists the connection from this machine to a connected machine.
							Shape shapeEntry = mPage.Drop(masterEntry, xCoord, yCoord);

							yCoord -= shapeEntry.Height;

							DisplayDataRow(shapeEntry, connRow);

							// Assumes every connection has an A-side trunk group; indexing throws
							// if there is none, while the B side may be missing.
							TVTables.TrunkGroupRow trunkRowA = connRow.GetTrunkGroupRowsByFK_Connection_TrunkGroupA()[0];
							TVTables.TrunkGroupRow[] trunkRowB = connRow.GetTrunkGroupRowsByFK_Connection_TrunkGroupB();
							TVTables.TrunkGroupRow trunkRowB0 = trunkRowB.Length == 0 ? null : trunkRowB[0];

							string tac = trunkRowA.TAC;
							string tac2 = null;
							string signalingGroup = null;
							string signalingGroup2 = null;

							Int32 numMembers = trunkRowA.NumberOfMembers;
							// -1 stays only when there is no B-side trunk group, and then the B
							// placeholders are never filled.
							Int32 numMembers2 = -1;

							// Only these four types have a signalling group; for the rest it stays
							// null and the " Sig Grp" text is removed from the entry.
							if (connRow.Type == "ISDN")
								signalingGroup = trunkRowA.GetISDNRows()[0].SignalingGroup.ToString();
							else if (connRow.Type == "ATM")
								signalingGroup = trunkRowA.GetATMRows()[0].SignalingGroup.ToString();
							else if (connRow.Type == "H.323")
								signalingGroup = trunkRowA._GetH_323Rows()[0].SignalingGroup.ToString();
							else if (connRow.Type == "SIP")
								signalingGroup = trunkRowA.GetSIPRows()[0].SignalingGroup.ToString();						

							if (trunkRowB0 != null)
							{
								tac2 = trunkRowB0.TAC;
								numMembers2 = trunkRowB0.NumberOfMembers;

								if (connRow.Type == "ISDN")
									signalingGroup2 = trunkRowB0.GetISDNRows()[0].SignalingGroup.ToString();
								else if (connRow.Type == "ATM")
									signalingGroup2 = trunkRowB0.GetATMRows()[0].SignalingGroup.ToString();
								else if (connRow.Type == "H.323")
									signalingGroup2 = trunkRowB0._GetH_323Rows()[0].SignalingGroup.ToString();
								else if (connRow.Type == "SIP")
									signalingGroup2 = trunkRowB0.GetSIPRows()[0].SignalingGroup.ToString();								
							}

							string entryText = shapeEntry.Text;

							if (trunkRowB0 != null)
							{
								// Two-sided entries use the A and B placeholders; one-sided
								// entries use the unsuffixed ones, so the entry master must
								// contain the matching set.
								entryText = entryText.Replace("[TACA]", tac);

								if (signalingGroup == null)
									entryText = entryText.Replace(" Sig Grp [SignalingGroupA]", String.Empty);
								else
									entryText = entryText.Replace("[SignalingGroupA]", signalingGroup);

								entryText = entryText.Replace("[TACB]", tac2);

								if (signalingGroup2 == null)
									entryText = entryText.Replace(" Sig Grp [SignalingGroupB]", String.Empty);
								else
									entryText = entryText.Replace("[SignalingGroupB]", signalingGroup2);

								entryText = entryText.Replace("[NumberOfMembersB]", numMembers2.ToString());
								entryText = entryText.Replace("[NumberOfMembersA]", numMembers.ToString());
							}
							else
							{
								entryText = entryText.Replace("[TAC]", tac);

								if (signalingGroup == null)
									entryText = entryText.Replace(" Sig Grp [SignalingGroup]", String.Empty);
								else
									entryText = entryText.Replace("[SignalingGroup]", signalingGroup);

								entryText = entryText.Replace("[NumberOfMembers]", numMembers.ToString());
							}

							shapeEntry.Text = entryText;
						}

						yCoord -= .1;
					}
				}
			}
		}
	}
}
