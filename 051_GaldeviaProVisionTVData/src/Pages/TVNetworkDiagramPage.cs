using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Visio;

namespace Galdevia.ProVision.TV.Data.Pages
{
	internal class TVNetworkDiagramPage : TVDiagramPage<TVNetworkDiagramPage>
	{
		#region Fields

		private const int TWO_CIRCLE_THRESHOLD = 5;
		private const string STATUS_MESSAGE = "Drawing trunk network diagram...";
		private const double CONSTRUCTION_PROGRESS_INCR = 5.0;
		private const double DRAWING_CONNECTIONS_PROGRESS_INCR = 75.0;
		private const double DRAWING_MACHINES_PROGRESS_INCR = 20.0;

		protected bool m_bUseTwoCircles;
		protected Dictionary<string, Machine> m_machineMap = new Dictionary<string, Machine>();
		//true if more than the 2circlethreshold - false if not....
		protected double m_innerAngleIncrement;
		protected double m_innerCircleRadius;
		protected List<Machine> m_hubMachines = new List<Machine>();
		protected List<Machine> m_leafMachines = new List<Machine>();
		protected double m_outerAngleIncrement;
		protected double m_outerCircleRadius;

		#endregion


		#region Construction

		protected TVNetworkDiagramPage ( TVDiagramDrawer diagramDrawer ) : base( diagramDrawer )
		{
			m_diagramDrawer.ReportProgress( 0, STATUS_MESSAGE );

			if ( DrawUnmatchedTrunks )
			{
				// The placeholder is added before the scan, so it is in the map whether or not a
				// row is unmatched. It also counts toward the two-circle threshold.
				m_machineMap.Add( "<unmatched>", new Machine( "<unmatched>" ) );
			}

			double iNumConnections = diagramDrawer.TVDataset.TVTables.Connection.Count;
			double iProgressIncr = 0;
			// With no rows the loop never reports, so the whole construction share is reported
			// once here. Otherwise each row reports an equal slice, for example 5/50 = 0.1 each
			// for 50 rows.
			if ( iNumConnections == 0 )
			{
				iProgressIncr = CONSTRUCTION_PROGRESS_INCR;
				ReportProgress( STATUS_MESSAGE, iProgressIncr );
			}
			else
			{
				iProgressIncr = CONSTRUCTION_PROGRESS_INCR / iNumConnections;
			}

			//Build list of connections and machines...
			foreach ( TVTables.ConnectionRow rConnectionRow in diagramDrawer.TVDataset.TVTables.Connection )
			{
				// Progress is reported before the skip checks, so skipped rows still use up their
				// share.
				ReportProgress( STATUS_MESSAGE, iProgressIncr );

				//Skip explicity ignored to and from's and unsupported trunk types....
				if ( ( rConnectionRow.TGB_SwitchName == "<adjunct>" ) ||
					 ( rConnectionRow.TGB_SwitchName == "<ignore>" ) ||
					 ( !IsSupportedTrunkType( rConnectionRow ) ) )
				{
					continue;
				}

				//Trunk-groups will only show for connections (not dependecies) - so we'll never get a connection between a trunk-group and itself i.e. a
				//lonely radio button trunk.  But within a machine they will be trunk-groups on the same machine - we'll skip these...
				if ( rConnectionRow.TGA_SwitchName == rConnectionRow.TGB_SwitchName )
				{
					Log.Instance.LogEvent( Severity.Info, "trunk-group {0} of machine {1} matched with a trunk-group on the same machine - trunk will not be drawn.", rConnectionRow.TGA_GroupNumber, rConnectionRow.TGA_SwitchName );
					continue;
				}

				//Get the "from" machine.
				Machine rMachineFrom = null;
				if ( !m_machineMap.TryGetValue( rConnectionRow.TGA_SwitchName, out rMachineFrom ) )
				{
					rMachineFrom = new Machine( rConnectionRow.TGA_SwitchName );
					m_machineMap.Add( rConnectionRow.TGA_SwitchName, rMachineFrom );
				}

				Machine rMachineTo = null;

				//If its a pstn trunk save it with the cloud included in its name - like pstnACN for drawing, we'll replace it during collection listing...
				if ( rConnectionRow.TGB_SwitchName == "<pstn>" )
				{
					//Add this here - not while scanning the table the two compound trunk machines...
					if ( DrawPSTNTrunks )
					{
						// With no cloud name, the key would be just "<pstn>". The row is logged
						// and skipped instead, so no unnamed cloud machine is created.
						if ( rConnectionRow.PSTNCloud == string.Empty )
						{
							Log.Instance.LogEvent( Severity.Warning, "PSTN provider not specified for trunk-group {0} of machine {1}.", rConnectionRow.TGA_GroupNumber, rConnectionRow.TGA_SwitchName );
						}
						else
						{
							// The key is "<pstn>" followed by the cloud name, one machine per
							// cloud. DrawConnections and DrawMachines rebuild the same key as
							// TGB_SwitchName + PSTNCloud, so both sides must concatenate in this
							// order.
							string sPstnConnectionName = rConnectionRow.TGB_SwitchName + rConnectionRow.PSTNCloud;
							if ( !m_machineMap.TryGetValue( sPstnConnectionName, out rMachineTo ) )
							{
								rMachineTo = new Machine( sPstnConnectionName );
								m_machineMap.Add( sPstnConnectionName, rMachineTo );
							}

							//We need this count for drawing - 2 circles drawing...
							rMachineFrom.AddConnection( rConnectionRow );
							// The overload with no row only raises the connection count, which
							// decides hub or leaf placement. Only the A end keeps the row, so each
							// trunk is drawn once.
							rMachineTo.AddConnection();
						}
					}
				}
				//If the from connection has the tg number of 0, it is an unmatched trunk...
				//Or the to pbx name is <unmatched>...
				else if ( rConnectionRow.TGB_SwitchName == "<unmatched>" ||
						  rConnectionRow.TGB_GroupNumber == 0 )
				{
					if ( DrawUnmatchedTrunks )
					{
						//A far switch given with no trunk-group may not have been met yet; DrawConnections draws the trunk to it...
						if ( !m_machineMap.TryGetValue( rConnectionRow.TGB_SwitchName, out rMachineTo ) )
						{
							rMachineTo = new Machine( rConnectionRow.TGB_SwitchName );
							m_machineMap.Add( rConnectionRow.TGB_SwitchName, rMachineTo );
						}

						//We need this count for drawing - 2 circles drawing...
						rMachineFrom.AddConnection( rConnectionRow );
						rMachineTo.AddConnection();
					}
				}
				else
				{
					//All other connections...
					if ( !m_machineMap.TryGetValue( rConnectionRow.TGB_SwitchName, out rMachineTo ) )
					{
						rMachineTo = new Machine( rConnectionRow.TGB_SwitchName );
						m_machineMap.Add( rConnectionRow.TGB_SwitchName, rMachineTo );
					}

					//Only add the unmatched from-side connection...
					//As me must be careful drawing matched connections - they appear in the network table twice with
					//the from-tg in the to-column and vice versa - and on that condition we must only draw it from one tg.
					if ( rMachineTo.HasMatchedConnectionBeenAdded( rConnectionRow ) )
					{
						//We need this count for drawing - 2 circles drawing...
						rMachineFrom.AddConnection();
					}
					else
					{
						//We need this count for drawing - 2 circles drawing...
						rMachineFrom.AddConnection( rConnectionRow );
					}
				}
			}


			//Check if it should be a simple one circle drawing or a two circle drawing...
			m_bUseTwoCircles = ( m_machineMap.Count > TWO_CIRCLE_THRESHOLD );

			//In a two circle drawing, machines with only one connection will be part of the outer drawing circle...
			foreach ( Machine machine in m_machineMap.Values )
			{
				// The leaf test needs m_bUseTwoCircles to be set first. With one circle, every
				// machine, including those with no connections, is a hub.
				if ( m_bUseTwoCircles && machine.ConnectionCount < 2 )
				{
					m_leafMachines.Add( machine );
				}
				else
				{
					m_hubMachines.Add( machine );
				}
			}


			//Inner circle calculations...
			//Circle circumference formulae is 2*pi*r
			//rho = theta * r (arc length theta * r)
			//Solving for r we get: r = rho / theta
			//Thus the formula below...
			double constrDiagramMachineWidth = GetMaster( MASTER_TRUNK_L ).Shapes[1].Width;
			// An empty hub list gives 2*pi/0, which is positive infinity rather than an exception,
			// since these are doubles.
			m_innerAngleIncrement = ( 2 * Math.PI ) / m_hubMachines.Count;
			// This is the chord formula solved for r: a chord of length c across angle a has c =
			// r*sqrt(2(1-cos a)). With 4 hubs, a = pi/2, the divisor is sqrt(2), so a machine
			// width of 1 gives r = 2/1.414 = 1.41, and the floor of 5 wins.
			m_innerCircleRadius = ( m_hubMachines.Count > 1 ) ? Math.Max( 5.0, ( constrDiagramMachineWidth * 2 ) / Math.Sqrt( 2 * ( 1 - Math.Cos( m_innerAngleIncrement ) ) ) ) : 5.0;

			//Two circles - the outer machines....
			if ( m_bUseTwoCircles && m_leafMachines.Count > 0 )
			{
				//Same circumference formulae...
				m_outerAngleIncrement = ( 2 * Math.PI ) / ( 3 * m_leafMachines.Count );
				//Outter circle should be big enough for all outter machines to hang on it - but also make it at least 2 times the inner circle radius...
				m_outerCircleRadius = Math.Max( 2 * m_innerCircleRadius, ( constrDiagramMachineWidth * 2 ) / Math.Sqrt( 2 * ( 1 - Math.Cos( m_outerAngleIncrement ) ) ) );
			}
			else
			{
				//For one circle drawing we only use the inner circle radius...
				m_outerCircleRadius = m_innerCircleRadius;
			}
		}

		#endregion


		#region Properties

		protected bool DrawPSTNTrunks
		{
			get
			{
				return DiagramOptions.DrawPSTN;
			}
		}


		protected bool DrawUnmatchedTrunks
		{
			get
			{
				return DiagramOptions.DrawUnmatched;
			}
		}


		protected override string PageName
		{
			get
			{
				return "Trunk View";
			}
		}


		protected override string[] SupportedTrunkTypes
		{
			get
			{
				return DiagramOptions.GetTrunkTypes( "Direct-connected trunk" );
			}
		}

		#endregion


		#region Instance Methods

		protected override void DrawConnections()
		{
			Master constrDiagramMachine = GetMaster( MASTER_MACHINE );
			double constrDiagramMachineHeight = constrDiagramMachine.Shapes[ 1 ].Height;
			double constrDiagramMachineWidth = constrDiagramMachine.Shapes[ 1 ].Width;

			//We will already be cancelled from loading....
			if ( m_diagramDrawer.Cancelled )
			{
				return;
			}


			//If there are no machine - no connections - then we are finished...
			if ( m_machineMap.Values.Count == 0 )
			{
				ReportProgress( STATUS_MESSAGE, DRAWING_CONNECTIONS_PROGRESS_INCR );
				return;
			}

			double iNumMachines = m_machineMap.Values.Count;
			// Each machine gets an equal share of the 75. A machine with no rows still reports its
			// share, so the total reaches 75.
			double iProgressIncr = DRAWING_CONNECTIONS_PROGRESS_INCR / iNumMachines;

			foreach ( Machine machineA in m_machineMap.Values )
			{
				//So we draw connections from machine x to machine y in a consistent fashion - the "from" machine is drawn at the x,y of machineA minus the drawing circle...
				double x1 = machineA.XCoordinate - m_outerCircleRadius;
				double y1 = machineA.YCoordinate - m_outerCircleRadius;
				// The returned angle is unused here.
				AngularPosition( x1, y1 );


				if ( m_diagramDrawer.Cancelled )
				{
					return;
				}

				if ( machineA.ConnectionsMap.Values.Count == 0 )
				{
					//Skip just this part, but we report so console updates remaining time...
					ReportProgress( STATUS_MESSAGE, iProgressIncr );
					continue;
				}

				double iMachineIncr = iProgressIncr / machineA.ConnectionsMap.Values.Count;

				foreach ( List<TVTables.ConnectionRow> connectionList in machineA.ConnectionsMap.Values )
				{
					if ( m_diagramDrawer.Cancelled )
					{
						return;
					}

					ReportProgress( STATUS_MESSAGE, iMachineIncr );

					Machine machineB = null;
					//Machine b must be in the machine map...
					//We do not add machine b - as we might have up to 3 machines per b depending upon the trunk type (radio button switches will use a radio button switch symbol)...
					if ( !m_machineMap.TryGetValue( connectionList[ 0 ].TGB_SwitchName + connectionList[ 0 ].PSTNCloud, out machineB ) )
					{
						throw new Exception( string.Format( "Machine {0} not found", connectionList[ 0 ].TGB_SwitchName + connectionList[ 0 ].PSTNCloud ) );
					}

					double x2 = machineB.XCoordinate - m_outerCircleRadius;
					double y2 = machineB.YCoordinate - m_outerCircleRadius;

					//We can now calculate where the machines intercept the drawing circle...
					double gradient = 0;
					double xIntercept = 0;
					double yIntercept = 0;
					LineEquation( x1, y1, x2, y2, out gradient, out xIntercept, out yIntercept );


					//If there are 4 or more connections we draw a compound trunk...
					if ( connectionList.Count > CompoundThreshold )
					{
						//This function will scale the x,y intercepts into 0 to 1 glue position values for the trunk shape...
						DrawCompoundTrunk( machineA, machineB, connectionList, x1, y1, x2, y2, constrDiagramMachineWidth, constrDiagramMachineHeight, gradient, xIntercept, yIntercept );
					}
					else if ( connectionList.Count > 1 )
					{
						//Else draw indivdual lines - but they must be drawn side by side in parrelel...
						int iTrunksDrawnThisFarIdx;
						TVTables.ConnectionRow lastTrunkRow = connectionList[ 0 ];
						TVTables.ConnectionRow twinTrunkRow = null;

						//Number of trunks we will draw is an iterator...
						int connectionIterator = 0;

						//-----------------------------------
						//Draw trunks spanning centre...
						//-----------------------------------
						if ( double.IsInfinity( gradient ) )
						{
							//Place shapes along the y axis from displacements -X<=y<=+X, where 2X = diagram width.

							//If the number of trunks is an odd number - we have one through the centre...
							int iSpareTrunks = Math.DivRem( connectionList.Count, 2, out iTrunksDrawnThisFarIdx );

							double xC1 = 0;
							double yC1 = 0;
							double xC2 = 0;
							double yC2 = 0;

							//Space in y axis for the trunks to fit in...
							double yIncrement = Math.Min( constrDiagramMachineWidth / ( connectionList.Count - 1 ), 0.2 );

							//If there is a spare trunk - start with it...
							if ( iTrunksDrawnThisFarIdx == 1 )
							{
								DrawTrunk( machineA, machineB, lastTrunkRow, x1, y1, x2, y2, constrDiagramMachineWidth, constrDiagramMachineHeight, gradient, xIntercept, yIntercept );
								// With an odd count the middle trunk takes index 0, and the pairs
								// then step outward from the centre line.
								yC1 = yC2 = xIntercept;
								connectionIterator++;
							}
							else
							{
								//If no spare - widen the spaces between left and right trunks...
								yC1 = xIntercept - ( yIncrement / 2 );
								yC2 = xIntercept + ( yIncrement / 2 );
							}

							for ( int iTrunkPairIdx = 1; iTrunkPairIdx <= iSpareTrunks; iTrunkPairIdx++ )
							{
								//Exend horizontal displacement (y) of both trunks and draw
								yC1 += yIncrement;
								yC2 -= yIncrement;

								lastTrunkRow = connectionList[ connectionIterator++ ];
								twinTrunkRow = connectionList[ connectionIterator++ ];

								//Draw on a staggered y displacement so they appear side by side when joining the machine...
								DrawTrunk( machineA, machineB, lastTrunkRow, x1, y1, x2, y2, constrDiagramMachineWidth, constrDiagramMachineHeight, gradient, yC1, yIntercept );
								DrawTrunk( machineA, machineB, twinTrunkRow, x1, y1, x2, y2, constrDiagramMachineWidth, constrDiagramMachineHeight, gradient, yC2, yIntercept );
							}
						}
						else
						{
							double ubIntercepts = 0;
							double lbIntercepts = 0;
							double angle = Math.Atan( gradient );

							//Calculate the distance from the centre to the upper and lower intercepts of the machine...
							if ( gradient == 0 )
							{
								//Special case where the gradient is zero (either horizontal or vertical)...
								ubIntercepts = y1 + ( constrDiagramMachineHeight / 2 );
								lbIntercepts = y1 - ( constrDiagramMachineHeight / 2 );
							}
							else if ( gradient > 0 )
							{
								ubIntercepts = y1 + ( constrDiagramMachineHeight / 2 ) - ( gradient * ( x1 - ( constrDiagramMachineWidth / 2 ) ) );
								lbIntercepts = y1 - ( constrDiagramMachineHeight / 2 ) - ( gradient * ( x1 + ( constrDiagramMachineWidth / 2 ) ) );
							}
							else
							{
								ubIntercepts = y1 + ( constrDiagramMachineHeight / 2 ) - ( gradient * ( x1 + ( constrDiagramMachineWidth / 2 ) ) );
								lbIntercepts = y1 - ( constrDiagramMachineHeight / 2 ) - ( gradient * ( x1 - ( constrDiagramMachineWidth / 2 ) ) );
							}

							//The side with the shortest distance to the centre constricts how tightly we pack the lines...
							double availableLength = Math.Min( ubIntercepts - yIntercept, yIntercept - lbIntercepts );

							// Spacing along the perpendicular is converted to a shift in intercept
							// by dividing by cos(angle) further down. It is capped at 0.2.
							double increment = Math.Min( Math.Abs( ( 2 * availableLength * Math.Cos( angle ) ) / ( connectionList.Count - 1 ) ), 0.2 );
							double diffUp = 0;
							double diffDown = 0;

							//If the trunk count is odd number - there will be one trunk through the center
							//So the up and down displacements for each following trunk must start higher / lower by a half increment...
							int remainder;
							int pairs = Math.DivRem( connectionList.Count, 2, out remainder );
							if ( remainder == 1 )
							{
								//Draw the trunk that goes through the center of the machine...
								DrawTrunk( machineA, machineB, lastTrunkRow, x1, y1, x2, y2, constrDiagramMachineWidth, constrDiagramMachineHeight, gradient, xIntercept, yIntercept );
								connectionIterator++;
							}
							else
							{
								//Else we need to move it up and down half a step size...
								diffUp -= increment / 2;
								diffDown += increment / 2;
							}

							//Side trunks...
							double cosa = Math.Cos( angle );
							for ( int i = 1; i <= pairs; i++ )
							{
								diffUp += increment;
								diffDown -= increment;

								double xIntercept2 = yIntercept + diffUp / cosa;
								double xIntercept3 = yIntercept + diffDown / cosa;

								lastTrunkRow = connectionList[ connectionIterator++ ];
								twinTrunkRow = connectionList[ connectionIterator++ ];

								DrawTrunk( machineA, machineB, lastTrunkRow, x1, y1, x2, y2, constrDiagramMachineWidth, constrDiagramMachineHeight, gradient, xIntercept, xIntercept2 );
								DrawTrunk( machineA, machineB, twinTrunkRow, x1, y1, x2, y2, constrDiagramMachineWidth, constrDiagramMachineHeight, gradient, xIntercept, xIntercept3 );
							}
						}
					}
					else
					{
						DrawTrunk( machineA, machineB, connectionList[ 0 ], x1, y1, x2, y2, constrDiagramMachineWidth, constrDiagramMachineHeight, gradient, xIntercept, yIntercept );
					}
				}
			}
		}


		protected override void DrawMachines()
		{

			if ( m_diagramDrawer.Cancelled )
			{
				return;
			}

			if ( m_machineMap.Count == 0 )
			{
				ReportProgress( STATUS_MESSAGE, DRAWING_MACHINES_PROGRESS_INCR );
				return;
			}

			//Do both circles at once when one circle drawing...
			double factor = ( double )m_hubMachines.Count / m_machineMap.Count;
			DrawMachineCircle( m_hubMachines, m_innerCircleRadius, m_outerCircleRadius, m_innerAngleIncrement );

			if ( m_diagramDrawer.Cancelled )
			{
				return;
			}

			ReportProgress( STATUS_MESSAGE, DRAWING_MACHINES_PROGRESS_INCR * factor );


			//Two circles - the outer machines....
			if ( m_bUseTwoCircles )
			{
				foreach ( Machine machine in m_leafMachines )
				{
					Machine machineB = null;
					TVTables.ConnectionRow rConnectionRow = null;
					// A leaf with no connections is never given a shape or coordinates.
					if ( machine.ConnectionCount == 0 )
					{
						continue;
					}

					//B-end machine will be the first row...
					if ( machine.Connections.Count >= 1 )
					{
						rConnectionRow = machine.Connections[ 0 ];
						//Same condition as in DrawConnections...
						//Connections on a machine will be together in one group...
						if ( !m_machineMap.TryGetValue( rConnectionRow.TGB_SwitchName + rConnectionRow.PSTNCloud, out machineB ) )
						{
							// A leaf whose anchor cannot be found is skipped and is left without a
							// shape.
							continue;
						}
					}
					else
					{
						foreach ( Machine hubMachine in m_hubMachines.Concat( m_leafMachines ) )
						{
							foreach ( TVTables.ConnectionRow localConnectionRow in hubMachine.Connections )
							{
								if ( ( localConnectionRow.TGB_SwitchName == machine.SwitchName ) ||
									 ( ( localConnectionRow.TGB_SwitchName == "<pstn>" ) && ( machine.SwitchName.Contains( localConnectionRow.PSTNCloud ) ) ) )
								{
									rConnectionRow = localConnectionRow;
									machineB = hubMachine;
									break;
								}
							}

							if ( rConnectionRow != null )
							{
								break;
							}
						}
					}

					double xA = Math.Round( machineB.XCoordinate - m_outerCircleRadius, 10 );
					double yA = Math.Round( machineB.YCoordinate - m_outerCircleRadius, 10 );

					// A leaf is first placed at the same angle as its anchor hub, then pushed
					// outward onto the leaf circle.
					double theta = AngularPosition( xA, yA );

					//If this position is taken - we need to move right or left...to find a free spot...
					if ( IsLeafPositionOccupied( theta ) )
					{
						// The search tries alternate sides, one slot at a time, for up to half a
						// turn. If every slot is taken, the leaf keeps its original angle and
						// overlaps.
						int count = (int)(Math.PI / m_outerAngleIncrement);
						double dplus = theta;
						double dminus = theta;
						for ( int i = 1; i < count; i++ )
						{
							dplus -= m_outerAngleIncrement;
							dminus += m_outerAngleIncrement;

							if ( !IsLeafPositionOccupied( dminus ) )
							{
								theta = dminus;
								break;
							}
							else if ( !IsLeafPositionOccupied( dplus ) )
							{
								theta = dplus;
								break;
							}
						}
					}

					// Rounding to 10 places keeps the stored coordinates stable when they are fed
					// back into AngularPosition.
					double x = Math.Round( m_outerCircleRadius + ( m_outerCircleRadius * Math.Cos( theta ) ), 10 );
					double y = Math.Round( m_outerCircleRadius + ( m_outerCircleRadius * Math.Sin( theta ) ), 10 );

					if ( machine.SwitchName.Contains( "<pstn>" ) )
					{
						machine.Shape = DrawPSTNCloud( x, y );
						// The "<pstn>" prefix is removed, leaving only the cloud name as the
						// label.
						string sPstnName = machine.SwitchName.Substring( "<pstn>".Length, machine.SwitchName.Length - "<pstn>".Length );
						machine.Shape.Text = sPstnName;
						machine.Shape.ScreenTip = string.Format( "\"{0}\"", sPstnName );
					}
					else if ( machine.SwitchName == "<unmatched>" )
					{
						machine.Shape = DrawPSTNCloud( x, y );
						machine.Shape.Text = "Unmatched";
						machine.Shape.ScreenTip = "\"Unmatched\"";
					}
					else
					{
						//Find this PVN Switch Status by name - always use the first one (there may be more for connections to a radio button switch i.e. Meridian 1 switch "Alpha" and "Alpha Radio Button Switch1" connections)...
						TVTables.SwitchRow drivingSwitchRow;
						drivingSwitchRow = drivingSwitchRow = m_diagramDrawer.TVDataset.TVTables.Switch.FindByName( machine.SwitchName );
						machine.Shape = DrawMachine( drivingSwitchRow, x, y );
					}

					machine.XCoordinate = x;
					machine.YCoordinate = y;
				}
			}


			if ( m_diagramDrawer.Cancelled )
			{
				return;
			}

			ReportProgress( STATUS_MESSAGE, DRAWING_MACHINES_PROGRESS_INCR * ( 1 - factor ) );
		}


		protected override void DrawPanels()
		{
			if ( !m_diagramDrawer.Cancelled )
			{
				double xMin = 0;
				double yMin = 0;
				double xMax = 0;
				double yMax = 0;
				mPage.BoundingBox( VisBoundingBoxArgs.visBBoxExtents, out xMin, out yMin, out xMax, out yMax );
				// A half-unit margin keeps the panels off the drawn shapes.
				xMin -= 0.5;
				yMin -= 0.5;
				xMax += 0.5;
				yMax += 0.5;

				Master constrPanelLeft = GetMaster( "Left Panel" );
				Master constrPanelRight = GetMaster( MASTER_RIGHT_PANEL_TRUNK );
				Master constrPanelBottom = GetMaster( "Bottom Panel" );
				Master constrPanelTop = GetMaster( "Top Panel" );
				Master constrCornerPanelBottomLeft = GetMaster( "Bottom Left Panel" );
				Master constrCornerPanelBottomRight = GetMaster( "Bottom Right Panel" );
				Master constrCornerPanelTopLeft = GetMaster( "Top Left Panel" );
				Master constrCornerPanelTopRight = GetMaster( "Top Right Panel" );

				double constrPanelLeftWidth = constrPanelLeft.Shapes[ 1 ].Width;
				double constrPanelBottomWidth = constrPanelBottom.Shapes[ 1 ].Width;
				double constrPanelRightWidth = constrPanelRight.Shapes[ 1 ].Width;
				double constrPanelTopWidth = constrPanelTop.Shapes[ 1 ].Width;
				double constrPanelCornerBottomLeftWidth = constrCornerPanelBottomLeft.Shapes[ 1 ].Width;
				double constrPanelCornerBottomRightWidth = constrCornerPanelBottomRight.Shapes[ 1 ].Width;
				double constrPanelCornerTopLeftWidth = constrCornerPanelTopLeft.Shapes[ 1 ].Width;
				double constrPanelCornerTopRightWidth = constrCornerPanelTopRight.Shapes[ 1 ].Width;
				double constrPanelLeftHeight = constrPanelLeft.Shapes[ 1 ].Height;
				double constrPanelBottomHeight = constrPanelBottom.Shapes[ 1 ].Height;
				double constrPanelRightHeight = constrPanelRight.Shapes[ 1 ].Height;
				double constrPanelTopHeight = constrPanelTop.Shapes[ 1 ].Height;

				//This depends upon the left of the driving machine and the right of the disabled machine
				//which will be separated if we have to accomodate large panels....

				//Make sure we will fit....
				yMax = Math.Max( yMax, Math.Max( constrPanelLeftHeight, constrPanelRightHeight ) + yMin );
				xMax = Math.Max( xMax, Math.Max( constrPanelBottomWidth, constrPanelTopWidth ) + xMin );

				//We position the top and bottom panels over the left and right panels by half the machine width...
				double constrTitleOffset = ( ( xMax + xMin + constrPanelRightWidth - constrPanelLeftWidth ) / 2 );
				double constrYCentre = ( yMax + yMin ) / 2;

				int panelCount = 0;
				//Mid left...
				DrawPanel( constrPanelLeft, xMin - ( constrPanelLeftWidth / 2 ), constrYCentre, panelCount++ );
				//Mid right...
				DrawPanel( constrPanelRight, xMax + ( constrPanelRightWidth / 2 ), constrYCentre, panelCount++ );
				//Bottom middle...
				DrawPanel( constrPanelBottom, constrTitleOffset, yMin - ( constrPanelBottomHeight / 2 ), panelCount++ );
				//Top middle...
				Shape rTopPanel = mPage.Drop( constrPanelTop, constrTitleOffset, yMax + ( constrPanelTopHeight / 2 ) );
				DisplayPanelData( rTopPanel, panelCount++ );
				// The top panel is dropped directly instead of through DrawPanel, because its
				// second sub-shape carries the page title.
				rTopPanel.Shapes[ 2 ].Text = PageName;
				//Bottom Left...
				DrawPanel( constrCornerPanelBottomLeft, xMin - ( constrPanelLeftWidth - ( constrPanelCornerBottomLeftWidth / 2 ) ), yMin, panelCount++ );
				//Bottom right...
				DrawPanel( constrCornerPanelBottomRight, xMax + ( constrPanelRightWidth - ( constrPanelCornerBottomRightWidth / 2 ) ), yMin, panelCount++ );
				//Top Left...
				DrawPanel( constrCornerPanelTopLeft, xMin - ( constrPanelLeftWidth - ( constrPanelCornerTopLeftWidth / 2 ) ), yMax, panelCount++ );
				//Top right...
				DrawPanel( constrCornerPanelTopRight, xMax + ( constrPanelRightWidth - ( constrPanelCornerTopRightWidth / 2 ) ), yMax, panelCount++ );
			}
		}


		#region Algorithms

		/// <summary>
		/// This returns the angle of (x, y) from the origin in the range 0 to 2*pi, built from asin
		/// of |y|/r and the quadrant. For example, (-1, -1) gives pi + pi/4.
		/// </summary>
		double AngularPosition( double xCoord, double yCoord )
		{
			//Find the Hypotenuse using pythagoras - c = sqrt(a^2+b^2)
			double hyp = Hyp( xCoord, yCoord );

			//Asin returns the angle that has this sin - we return it as radians...
			double theta = Math.Asin( Math.Abs( yCoord ) / hyp );
			if ( xCoord >= 0 )
			{
				if ( yCoord >= 0 )
				{
					return theta;
				}
				else
				{
					return ( ( Math.PI * 2 ) - theta );
				}
			}
			else
			{
				if ( yCoord >= 0 )
				{
					return ( Math.PI - theta );
				}
				else
				{
					return ( Math.PI + theta );
				}
			}
		}


		void DrawCompoundTrunk( Machine machineA, Machine machineB, List<TVTables.ConnectionRow> connectionList, double xA, double yA, double xB, double yB, double rectWidth, double rectHeight, double gradient, double xIntercept, double yIntercept )
		{
			//Calculate glue positions x and y...
			double gluePosAX, gluePosAY, gluePosBX, gluePosBY;
			RectangleIntercepts( xA, yA, xB, yB, rectWidth, rectHeight, gradient, xIntercept, yIntercept, out gluePosAX, out gluePosAY, out gluePosBX, out gluePosBY );

			//Compound trunks are drawn with a single master, and will not display compounds connected to radio-button switches any differently...
			Master constrCompoundTrunkL = GetMaster( MASTER_COMPOUND_TRUNK );


			//Draw the trunk on the page...
			Shape rCompoundTrunk = mPage.Drop( constrCompoundTrunkL, machineA.XCoordinate, machineA.YCoordinate );


			//Beginx and endx in visio refer to c,c - the begin-shape-id and end-shape-id cells of the connector glue row...
			//credit to;
			//"http://social.msdn.microsoft.com/Forums/en/vsto/thread/b04fec30-14fa-48ed-ae31-1a2655f257f2"
			if ( xA < xB )
			{
				rCompoundTrunk.BeginX.GlueToPos( machineA.Shape, gluePosAX, gluePosAY );
				rCompoundTrunk.EndX.GlueToPos( machineB.Shape, gluePosBX, gluePosBY );
			}
			else
			{
				rCompoundTrunk.BeginX.GlueToPos( machineB.Shape, gluePosBX, gluePosBY );
				rCompoundTrunk.EndX.GlueToPos( machineA.Shape, gluePosAX, gluePosAY );
			}

			//Add a box in the center of a compound trunk with the number of trunks in it...
			rCompoundTrunk.Text = connectionList.Count.ToString();


			//Now display a tool tip with all the trunk records...
			string sToolTipAll;
			if ( machineB.SwitchName == "<unmatched>" )
			{
				sToolTipAll = string.Format( "{0}<---->Unmatched", machineA.SwitchName );
			}
			else if ( machineB.SwitchName.Contains( "<pstn>" ) )
			{
				string sPstnName2 = machineB.SwitchName.Substring( "<pstn>".Length, machineB.SwitchName.Length - "<pstn>".Length );
				sToolTipAll = string.Format( "{0}<---->{1}", machineA.SwitchName, sPstnName2 );
			}
			else
			{
				sToolTipAll = string.Format( "{0}<---->{1}", machineA.SwitchName, machineB.SwitchName );
			}

			//Track dthe consolidated err - to assign the colour...
			double iTrunkErr = 0;

			foreach ( TVTables.ConnectionRow connectionRow in connectionList )
			{
				//Add this trunk error to consolidated for colour of trunk...
				iTrunkErr += connectionRow.Utilisation;

				// sToolTipAll is never empty at this point, so every row starts on a new line.
				if ( sToolTipAll != string.Empty )
				{
					sToolTipAll += "\n";
				}
				if ( machineB.SwitchName == "<unmatched>" )
				{
					sToolTipAll += string.Format( "TG{0}<----{1}---->?", connectionRow.TGA_GroupNumber, connectionRow.Type );
				}
				else if ( machineB.SwitchName.Contains( "<pstn>" ) )
				{
					sToolTipAll += string.Format( "TG{0}<----{1}---->{2}", connectionRow.TGA_GroupNumber, connectionRow.Type, connectionRow.PSTNCloud );
				}
				else
				{
					sToolTipAll += string.Format( "TG{0}<----{1}---->TG{2}", connectionRow.TGA_GroupNumber, connectionRow.Type, connectionRow.TGB_GroupNumber );
				}
			}

			//Assign error colour to this connection...
			rCompoundTrunk.ShapeLineColor = GetTrunkColour( iTrunkErr / connectionList.Count );
			rCompoundTrunk.ScreenTip = string.Format( "\"{0}\"", sToolTipAll );
			rCompoundTrunk.GotoPageOnDblClick( "Trunk Listing" );
		}


		void DrawTrunk( Machine machineA, Machine machineB, TVTables.ConnectionRow connection, double xA, double yA, double xB, double yB, double rectWidth, double rectHeight, double gradient, double xIntercept, double yIntercept )
		{
			//Calculate glue positions x and y...
			double gluePosAX, gluePosAY, gluePosBX, gluePosBY;
			RectangleIntercepts( xA, yA, xB, yB, rectWidth, rectHeight, gradient, xIntercept, yIntercept, out gluePosAX, out gluePosAY, out gluePosBX, out gluePosBY );

			//Trunks are drawn a different masters - we'll use the same master for L and R trunks...
			if ( xA < xB )
			{
				Shape rTrunkL = DrawNetworkTrunkL( connection, machineA.XCoordinate, machineA.YCoordinate );


				//Beginx and endx in visio refer to c,c - the begin-shape-id and end-shape-id cells of the connector glue row...
				//credit to;
				//"http://social.msdn.microsoft.com/Forums/en/vsto/thread/b04fec30-14fa-48ed-ae31-1a2655f257f2"
				rTrunkL.BeginX.GlueToPos( machineA.Shape, gluePosAX, gluePosAY );
				rTrunkL.EndX.GlueToPos( machineB.Shape, gluePosBX, gluePosBY );
			}
			else
			{
				Shape rTrunkR = DrawNetworkTrunkR( connection, machineA.XCoordinate, machineA.YCoordinate );
				//Beginx and endx in visio refer to c,c - the begin-shape-id and end-shape-id cells of the connector glue row...
				//credit to;
				//"http://social.msdn.microsoft.com/Forums/en/vsto/thread/b04fec30-14fa-48ed-ae31-1a2655f257f2"
				rTrunkR.BeginX.GlueToPos( machineB.Shape, gluePosBX, gluePosBY );
				rTrunkR.EndX.GlueToPos( machineA.Shape, gluePosAX, gluePosAY );
			}
		}


		double Gradient( double x1, double y1, double x2, double y2 )
		{
			// Equal x values give infinity. Callers check for that with double.IsInfinity, not by
			// comparing the inputs.
			return ( ( y2 - y1 ) / ( x2 - x1 ) );
		}


		bool IsHubMachine( string switchName )
		{
			foreach ( Machine machine in m_hubMachines )
			{
				if ( machine.SwitchName == switchName )
				{
					return true;
				}
			}

			return false;
		}


		bool IsLeafPositionOccupied( double angularPosition )
		{
			foreach ( Machine machine in m_leafMachines )
			{
				//This machine must be already positioned - that will be the case for first connection added - and subsequents without it...
				if ( machine.Shape != null )
				{
					double aPos;
					aPos = AngularPosition( machine.XCoordinate - m_outerCircleRadius, machine.YCoordinate - m_outerCircleRadius );

					//Check if the machine is within half the size of an arc...
					double diff = Math.Abs( aPos - angularPosition ) % ( 2 * Math.PI );
					if ( Math.Min( diff, ( 2 * Math.PI ) - diff ) < ( m_outerAngleIncrement / 2 ) )
					{
						return true;
					}
				}
			}

			return false;
		}


		void LineEquation( double x1, double y1, double x2, double y2, out double gradient, out double xInt, out double yInt )
		{
			gradient = Gradient( x1, y1, x2, y2 );

			if ( double.IsInfinity( gradient ) )
			{
				//Return infiinity and the x value of the vertical line....
				xInt = x1;
				// For a vertical line xInt holds the line's x value and yInt is NaN. Callers must
				// test the gradient before using yInt.
				yInt = double.NaN;
				return;
			}

			yInt = y1 - ( gradient * x1 );

			// A gradient of 0 makes this division give infinity or NaN. The zero-gradient branch
			// in DrawConnections does not use xIntercept for the side trunks.
			xInt = ( -1 * yInt ) / gradient;
		}


		//Remember you cannot use the centre x,y of the shape as it will not match the trunk dependency to find it...
		void RectangleIntercepts( double xA, double yA, double xB, double yB, double rectWidth, double rectHeight, double gradient, double xIntercept, double yIntercept, out double gluePosAX, out double gluePosAY, out double gluePosBX, out double gluePosBY )
		{
			double hw = rectWidth / 2;
			double hh = rectHeight / 2;

			double interceptX = 0;
			double interceptY = 0;


			// A vertical line meets the boxes at the top and bottom edges: the upper machine is
			// glued at its bottom (0) and the lower one at its top (1).
			if ( double.IsInfinity( gradient ) )
			{
				gluePosAX = ( xIntercept - ( xA - hw ) ) / rectWidth;

				gluePosBX = gluePosAX;

				if ( yA > yB )
				{
					gluePosAY = 0;
					gluePosBY = 1;
				}
				else
				{
					gluePosAY = 1;
					gluePosBY = 0;
				}

				return;
			}


			//First set...
			double xd;
			double xu;
			double yr;
			double yl;


			xd = xA - hw;
			xu = xA + hw;
			yr = yA + hh;
			yl = yA - hh;


			// The vertical side nearer the other machine is tried first. If the line leaves that
			// side outside the box height, it must cross the top or bottom edge.
			if ( Math.Abs( xu - xB ) < Math.Abs( xd - xB ) )
			{
				//Dependency is on the near outside edge....

				interceptY = ( gradient * xu ) + yIntercept;
				interceptX = xu;
			}
			else
			{
				//Dependency is on the far outside edge....

				interceptY = ( gradient * xd ) + yIntercept;
				interceptX = xd;
			}

			if ( ( ( interceptY >= yl ) & ( interceptY <= yr ) ) )
			{
				//Return x and y-intercepts....
				interceptX = interceptX;
				interceptY = interceptY;
			}
			else
			{
				//Outside top or bottom....

				if ( Math.Abs( yr - yB ) < Math.Abs( yl - yB ) )
				{
					//Dependency is on the near edge.....
					interceptX = ( yr - yIntercept ) / gradient;
					interceptY = yr;
				}
				else
				{
					//Dependency is on the far edge....
					interceptX = ( yl - yIntercept ) / gradient;
					interceptY = yl;
				}

				if ( interceptX >= xd & interceptX <= xu )
				{
					//Return x and y-intercepts....
					interceptX = interceptX;
					interceptY = interceptY;
				}
				else
				{
					// This throws when the line misses the box, which happens when an offset trunk
					// is pushed beyond the machine's edge.
					throw new Exception();
				}
			}


			//Glue is fed with x,y displacement from the bottom left corner of a shape, as a proportion of visShapeWidth / visShapeHeight...
			//which is both x and y's own cell - so we pass rectWidth, rectHeight as w and h...
			gluePosAX = ( interceptX - ( xA - hw ) ) / rectWidth;
			gluePosAY = ( interceptY - ( yA - hh ) ) / rectHeight;


			//Now do para all over again for B...
			//Second set...
			double xdb = 0;
			double xub = 0;
			double yrb = 0;
			double ylb = 0;
			double interceptXb;
			double interceptYb;


			xdb = xB - hw;
			xub = xB + hw;
			yrb = yB + hh;
			ylb = yB - hh;


			if ( Math.Abs( xub - xA ) < Math.Abs( xdb - xA ) )
			{
				//Dependency is on the near outside edge....

				interceptYb = ( gradient * xub ) + yIntercept;
				interceptXb = xub;
			}
			else
			{
				//Dependency is on the far outside edge....

				interceptYb = ( gradient * xdb ) + yIntercept;
				interceptXb = xdb;
			}

			if ( ( ( interceptYb >= ylb ) & ( interceptYb <= yrb ) ) )
			{
				//Return x and y-intercepts....
				interceptXb = interceptXb;
				interceptYb = interceptYb;
			}
			else
			{
				//Outside top or bottom....

				if ( Math.Abs( yrb - yA ) < Math.Abs( ylb - yA ) )
				{
					//Dependency is on the near edge.....
					interceptXb = ( yrb - yIntercept ) / gradient;
					interceptYb = yrb;
				}
				else
				{
					//Dependency is on the far edge....
					interceptXb = ( ylb - yIntercept ) / gradient;
					interceptYb = ylb;
				}

				if ( interceptXb >= xdb & interceptXb <= xub )
				{
					//Return x and y-intercepts....
					interceptXb = interceptXb;
					interceptYb = interceptYb;
				}
				else
				{
					throw new Exception();
				}
			}


			gluePosBX = ( interceptXb - ( xB - hw ) ) / rectWidth;
			gluePosBY = ( interceptYb - ( yB - hh ) ) / rectHeight;
		}
		#endregion


		#endregion
	}
}
