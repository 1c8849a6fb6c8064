/*
 * Shared base for the TV diagram pages. It fixes the draw order, accumulates progress, places
 * machines on a circle, and drops and fills Visio shapes for machines, clouds and trunks.
 * Subclasses supply DrawMachines, DrawConnections and SupportedTrunkTypes. Public-facing helpers
 * such as DrawCloudTrunkR or DrawNetworkTrunkL only pick a master name and delegate to private
 * core methods. Those core methods drop the master through GetMaster and mPage, copy row data onto
 * the shape, colour the trunk by utilisation and replace bracketed placeholders in sub-shape text
 * with trunk-group details. Both trunk builders expect the connection to have at least one A-side
 * trunk group.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galdevia.ProVision.Visio;
using Galdevia.ProVision.Common.CommonDiagramData.Pages;

namespace Galdevia.ProVision.TV.Data.Pages
{
    /// <summary>
    /// Holds the drawer and the running progress total shared by all helpers.
    /// </summary>
    abstract class TVDiagramPage<T> : BaseDiagramPage<T>
    {
        #region Visio Master Names

        //Machines and Clouds
        protected const string MASTER_RIGHT_PANEL_TRUNK = "Right Panel Trunk";
        /// <summary>
        /// Master names are passed to GetMaster as given, so they must match the masters' names
        /// exactly.
        /// </summary>
        protected const string MASTER_IP_TRUNK_L = "IP Trunk L";

        protected const string MASTER_IP_TRUNK_R = "IP Trunk R";

        protected const string MASTER_TRUNK_L = "Trunk L";
        protected const string MASTER_TRUNK_R = "Trunk R";

        protected const string MASTER_IP_CLOUD = "IP Cloud";
        protected const string MASTER_PSTN_CLOUD = "PSTN Cloud";
        protected const string MASTER_MACHINE = "Machine";
        protected const string MASTER_COMPOUND_TRUNK = "Compound Trunk";

        //Headers
        protected const string MASTER_MATCHED_SECTION_HEADING = "Matched Section Heading";
        protected const string MASTER_MATCHED_ENTRY_HEADING = "Matched Entry Heading";
        protected const string MASTER_MATCHED_ENTRY = "Matched Entry";

        //Unmatched Trunk headers
        protected const string MASTER_UNMATCHED_SECTION_HEADING = "Unmatched Section Heading";
        protected const string MASTER_UNMATCHED_ENTRY_HEADING = "Unmatched Entry Heading";
        protected const string MASTER_UNMATCHED_ENTRY = "Unmatched Entry";

        //Adjunct headers
        protected const string MASTER_ADJUNCT_SECTION_HEADING = "Adjunct Section Heading";
        protected const string MASTER_ADJUNCT_ENTRY_HEADING = "Adjunct Entry Heading";
        protected const string MASTER_ADJUNCT_ENTRY = "Adjunct Entry";

        //PSTN Detail headers
        protected const string MASTER_PSTN_SECTION_HEADING = "PSTN Section Heading";
        protected const string MASTER_PSTN_ENTRY_HEADING = "PSTN Entry Heading";
        protected const string MASTER_PSTN_ENTRY = "PSTN Entry";

        #endregion

        #region Trunk Colours
        /// <summary>
        /// Visio RGB colour formulas that GetTrunkColour assigns to a trunk line.
        /// </summary>
        private const string TRUNK_COLOUR_GREEN = "RGB(0,176,80)";
        private const string TRUNK_COLOUR_RED = "RGB(255,0,0)";
        private const string TRUNK_COLOUR_ORANGE = "RGB(255,192,0)";
        #endregion

        /// <summary>
        /// Drawer that supplies the dataset, the cancellation flag and the progress sink.
        /// </summary>
        protected TVDiagramDrawer m_diagramDrawer;
        /// <summary>
        /// Running total kept as a double so fractional shares accumulate before being reported as
        /// a whole number.
        /// </summary>
        protected double m_diagramProgress = 0;

        /// <summary>
        /// Fixed at 5 here and readable only through CompoundThreshold.
        /// </summary>
        private int m_compoundThreshold = 5;

        protected int CompoundThreshold { get { return m_compoundThreshold; } }
        /// <summary>
        /// Null means no filtering; an empty array means no type is supported.
        /// </summary>
        protected abstract string[] SupportedTrunkTypes { get; }


        protected TVDiagramPage(TVDiagramDrawer diagramDrawer) : 
            base(diagramDrawer)
        {
            m_diagramDrawer = diagramDrawer;
        }

        #region Base Class Parameterisation

        /// <summary>
        /// Draw order every page follows: machines first, so their positions and shapes exist when
        /// connections are drawn and glued, then panels around the result.
        /// </summary>
        protected override void OnDraw()
        {
            DrawMachines();
            DrawConnections();
            DrawPanels();
        }

        protected abstract void DrawMachines();

        protected abstract void DrawConnections();

        #endregion

        #region Utility Methods

        /// <summary>
        /// Maps utilisation to a line colour: above 66 red, above 33 orange, otherwise green. Both
        /// bounds are exclusive, so 33 is green, 50 and 66 are orange, and 66.1 is red.
        /// </summary>
        protected string GetTrunkColour(double trunkUtilisation)
        {
            string trunkColour = TRUNK_COLOUR_GREEN;

            if (trunkUtilisation > 66)
            {
                trunkColour = TRUNK_COLOUR_RED;
            }
            else if (trunkUtilisation > 33)
            {
                trunkColour = TRUNK_COLOUR_ORANGE;
            }
            return trunkColour;
        }

        protected string GetTrunkColour(TVTables.ConnectionRow connectionRow)
        {
            return GetTrunkColour(connectionRow.Utilisation);
        }

        /// <summary>
        /// Exact, case-sensitive match of the row's Type against each supported entry; the property
        /// is read again on each access.
        /// </summary>
        protected bool IsSupportedTrunkType(TVTables.ConnectionRow connectionRow)
        {
            if (SupportedTrunkTypes == null)
            {
                return true;
            }

            foreach (string type in SupportedTrunkTypes)
            {
                if (connectionRow.Type == type)
                    return true;
            }

            return false;
        }

        #endregion

        #region Diagram Construction Methods

        /// <summary>
        /// Adds the increment to the running total and reports it truncated to an int; e.g. three
        /// 0.5 steps report 0, 1 and 1.
        /// </summary>
        protected void ReportProgress(string message, double progressIncrement, params object[] args)
        {
            m_diagramProgress += progressIncrement;
            m_diagramDrawer.ReportProgress((int)m_diagramProgress, message, args);
        }

        /// <summary>
        /// Places machines on a circle of radius circleRadius around (diagramRadius,
        /// diagramRadius), starting at angle 0 and stepping by angularIncrement in collection
        /// order. Each machine receives a shape and stored coordinates for later connection
        /// drawing.
        /// </summary>
        protected void DrawMachineCircle(ICollection< Machine > machineList, double circleRadius, double diagramRadius, double angularIncrement)
        {
            double currentAngle = 0;
            foreach (Machine machine in machineList)
            {
                // Rounding to 10 decimals removes the tiny residue cos and sin leave at multiples
                // of π/2 (cos(π/2) ≈ 6.1e-17), so machines on the axes get exact coordinates.
                double machineXPos = Math.Round(diagramRadius + circleRadius * Math.Cos(currentAngle), 10);
                double machineYPos = Math.Round(diagramRadius + circleRadius * Math.Sin(currentAngle), 10);

                // A name containing "<pstn>" becomes a PSTN cloud labelled with the text after the
                // tag's length, so "<pstn>Local" is labelled "Local".
                if (machine.SwitchName.Contains("<pstn>"))
                {
                    machine.Shape = DrawPSTNCloud(machineXPos, machineYPos);
                    string CloudName = machine.SwitchName.Substring("<pstn>".Length, (machine.SwitchName.Length - "<pstn>".Length));
                    machine.Shape.Text = CloudName;
                    machine.Shape.ScreenTip = string.Format("\"{0}\"", CloudName);
                }
                else if (machine.SwitchName == "<unmatched>")
                {
                    // "<unmatched>" is also drawn with the PSTN cloud master, with a fixed label.
                    machine.Shape = DrawPSTNCloud(machineXPos, machineYPos);
                    machine.Shape.Text = "Unmatched";
                    machine.Shape.ScreenTip = "\"Unmatched\"";
                }
                else
                {
                    // Any other name is looked up in the Switch table by name and drawn with the
                    // machine master.
                    Galdevia.ProVision.TV.Data.TVTables.SwitchRow machineRow = m_diagramDrawer.TVDataset.TVTables.Switch.FindByName(machine.SwitchName);
                    machine.Shape = DrawMachine(machineRow, machineXPos, machineYPos);
                }
                // Coordinates are stored for later use by connection drawing.
                machine.XCoordinate = machineXPos;
                machine.YCoordinate = machineYPos;
                currentAngle += angularIncrement;
            }
        }
         

        /// <summary>
        /// Length of the hypotenuse for legs op and adj; used to compare distances to edge
        /// crossings.
        /// </summary>
        protected double Hyp(double op, double adj)
        {
            return Math.Sqrt(op * op + adj * adj);
        }


        #endregion

        #region Low level drawing methods

        /// <summary>
        /// Thin wrappers that only choose the master name; the core methods they call do the
        /// dropping and filling.
        /// </summary>
        protected Shape DrawPSTNCloud(double xPos, double yPos)
        {
            return DrawCloud(MASTER_PSTN_CLOUD, xPos, yPos);
        }

        protected Shape DrawIPCloud(double xPos, double yPos)
        {
            return DrawCloud(MASTER_IP_CLOUD, xPos, yPos);
        }

        protected Shape DrawNetworkTrunkL(Galdevia.ProVision.TV.Data.TVTables.ConnectionRow connection, double xPos, double yPos)
        {
            return DrawNetworkTrunk(connection, MASTER_TRUNK_L, xPos, yPos);
        }

        protected Shape DrawNetworkTrunkR(Galdevia.ProVision.TV.Data.TVTables.ConnectionRow connection, double xPos, double yPos)
        {
            return DrawNetworkTrunk(connection, MASTER_TRUNK_R, xPos, yPos);
        }

        /// <summary>
        /// Cloud trunks differ from network trunks in the sub-shape text they fill and in their
        /// one-line tooltip.
        /// </summary>
        protected Shape DrawCloudTrunkR(Galdevia.ProVision.TV.Data.TVTables.ConnectionRow connection, double xPos, double yPos)
        {
            return DrawCloudTrunk(connection, MASTER_IP_TRUNK_R, xPos, yPos);
        }

        protected Shape DrawCloudTrunkL(Galdevia.ProVision.TV.Data.TVTables.ConnectionRow connection, double xPos, double yPos)
        {
            return DrawCloudTrunk(connection, MASTER_IP_TRUNK_L, xPos, yPos);
        }

        /// <summary>
        /// Drops the machine master at the given position, copies the switch row's data onto it and
        /// sets a three-line tooltip of name, platform and version.
        /// </summary>
        protected Shape DrawMachine(Galdevia.ProVision.TV.Data.TVTables.SwitchRow machine, double xPos, double yPos)
        {
            //Draw the machine.
            Master machineMaster = GetMaster(MASTER_MACHINE);
            Shape machineShape = mPage.Drop(machineMaster, xPos, yPos);

            DisplayDataRow(machineShape, machine);

            // The tooltip text is wrapped in double quotes, as every ScreenTip and line pattern
            // value set in this code is.
            machineShape.ScreenTip = string.Format("\"{0}\n{1}\nG3 Version: {2}\"", machine.Name, machine.Platform, machine.CMVersion);
            return machineShape;
        }

        #endregion

        #region High level Visio object display methods

        /// <summary>
        /// Typed overloads that forward to the base class's DisplayDataRow for switch and
        /// connection rows.
        /// </summary>
        private void DisplayDataRow(Shape shape, Galdevia.ProVision.TV.Data.TVTables.SwitchRow machine)
        {
            base.DisplayDataRow(shape, machine);
        }

        private void DisplayDataRow(Shape shape, Galdevia.ProVision.TV.Data.TVTables.ConnectionRow connection)
        {
            base.DisplayDataRow(shape, connection);
        }

        #endregion

        #region "Core" drawing methods - must only be called from high-level drawing methods

        //Cloud drawing
        private Shape DrawCloud(string cloudType, double xPos, double yPos)
        {
            // Drops the named cloud master at the position and returns the new shape.
            Master cloudMaster = GetMaster(cloudType);
            return mPage.Drop(cloudMaster, xPos, yPos);
        }

        /// <summary>
        /// Common first step for both trunk kinds: it rejects a null row with
        /// ArgumentNullException, drops the master and copies the row's data onto the shape.
        /// </summary>
        private Shape DrawConnection(TVTables.ConnectionRow connection, string connectionType, double xPos, double yPos)
        { 
            if (connection == null)
            {
                throw new ArgumentNullException("Undefined connection");
            }
            else
            {
                Master connectionMaster = GetMaster(connectionType);
                Shape connectionShape = mPage.Drop(connectionMaster, xPos, yPos);
                DisplayDataRow(connectionShape, connection);
                return connectionShape;
            }
        }

        /// <summary>
        /// Builds a trunk to a cloud: it colours the trunk, fills placeholders from the first
        /// A-side trunk group and sets a one-line tooltip. Index 0 requires at least one A-side
        /// group, and for H.323 or SIP at least one matching signalling row.
        /// </summary>
        private Shape DrawCloudTrunk(TVTables.ConnectionRow connection, string visioTrunkName, double xPos, double yPos)
        {
            Shape connectionShape = DrawConnection(connection, visioTrunkName, xPos, yPos);
            // The first sub-shape carries the trunk line, and its colour follows utilisation.
            connectionShape.Shapes[1].ShapeLineColor = GetTrunkColour(connection);

            TVTables.TrunkGroupRow trunkGroupA = connection.GetTrunkGroupRowsByFK_Connection_TrunkGroupA()[0];

            string TrunkAccessCode = trunkGroupA.TAC;
            // Stays null for types other than H.323 and SIP; String.Replace with a null
            // replacement then deletes the [SignalingGroup] placeholder.
            string SignalingGroup = null;
            int memberCount = trunkGroupA.NumberOfMembers;

            if (connection.Type == "H.323")
            {
                SignalingGroup = trunkGroupA._GetH_323Rows()[0].SignalingGroup.ToString();
            }
            else if (connection.Type == "SIP")
            {
                SignalingGroup = trunkGroupA.GetSIPRows()[0].SignalingGroup.ToString();
            }

            // Sub-shape indexes run from 1 to Count inclusive; every sub-shape's text is checked
            // for each placeholder.
            for (int j = 1; j <= connectionShape.Shapes.Count; j++)
            {
                Galdevia.ProVision.Visio.Shape subShape = connectionShape.Shapes[j];

                if (subShape.Text.Contains("[TAC]"))
                {
                    subShape.Text = subShape.Text.Replace("[TAC]", TrunkAccessCode);
                }
                if (subShape.Text.Contains("[SignalingGroup]"))
                {
                    subShape.Text = subShape.Text.Replace("[SignalingGroup]", SignalingGroup);
                }
                if (subShape.Text.Contains("[NumberOfMembers]"))
                {
                    subShape.Text = subShape.Text.Replace("[NumberOfMembers]", memberCount.ToString());
                }
            }


            string screenTip = null;

            // An unmatched far end has no group number, so that format drops the trailing __TG
            // part; {4} is the member count in both formats.
            if (connection.TGB_SwitchName == "<unmatched>")
            {
                screenTip = string.Format("\"{0}__TG{1}_({4})__Sig_grp_{2}__DAC{3}<----{5}---->{6}\"", connection.TGA_SwitchName, connection.TGA_GroupNumber, SignalingGroup, TrunkAccessCode, memberCount, connection.Type, connection.TGB_SwitchName);
            }
            else
            {
                screenTip = string.Format("\"{0}__TG{1}_({4})__Sig_grp_{2}__DAC{3}<----{5}---->{6}__TG{7}\"", connection.TGA_SwitchName, connection.TGA_GroupNumber, SignalingGroup, TrunkAccessCode, memberCount, connection.Type, connection.TGB_SwitchName, connection.TGB_GroupNumber);
            }

            connectionShape.ScreenTip = screenTip;

            return connectionShape;
        }

        /// <summary>
        /// Builds a switch-to-switch trunk: it colours the trunk, fills the A- and B-side detail
        /// sub-shapes and builds a tooltip. The tooltip depends on whether the far end is
        /// unmatched, a PSTN cloud or another switch. The A side must have at least one trunk
        /// group; the B side may have none.
        /// </summary>
        private Shape DrawNetworkTrunk(TVTables.ConnectionRow connection, string visioTrunkName, double xPos, double yPos)
        {
            Shape connectionShape = DrawConnection(connection, visioTrunkName, xPos, yPos);
            connectionShape.Shapes[1].ShapeLineColor = GetTrunkColour(connection);

            TVTables.TrunkGroupRow[] trunkGroupAs = connection.GetTrunkGroupRowsByFK_Connection_TrunkGroupA();
            TVTables.TrunkGroupRow[] trunkGroupBs = connection.GetTrunkGroupRowsByFK_Connection_TrunkGroupB();

            TVTables.TrunkGroupRow trunkGroupA = trunkGroupAs[0];
            TVTables.TrunkGroupRow trunkGroupB = null;

            // The B side is optional; without a group its access code and signalling group stay
            // null and its member count stays −1.
            if (trunkGroupBs.Length != 0)
            {
                trunkGroupB = trunkGroupBs[0];
            }

            string TrunkAccessCodeA = trunkGroupA.TAC;
            string TrunkAccessCodeB = null;

            string SignalingGroupA = null;
            string SignalingGroupB = null;

            int memberCountA = trunkGroupA.NumberOfMembers;
            // −1 stands for a missing B-side group and is the value shown if B text is filled
            // without one.
            int memberCountB = -1;

            if (trunkGroupB != null)
            {
                TrunkAccessCodeB = trunkGroupB.TAC;

                memberCountB = trunkGroupB.NumberOfMembers;

                // The signalling group comes from the first row of the table matching the
                // connection type; other types leave it null.
                if (connection.Type == "ISDN")
                {
                    SignalingGroupB = trunkGroupB.GetISDNRows()[0].SignalingGroup.ToString();
                }
                else if (connection.Type == "ATM")
                {
                    SignalingGroupB = trunkGroupB.GetATMRows()[0].SignalingGroup.ToString();
                }
                else if (connection.Type == "H.323")
                {
                    SignalingGroupB = trunkGroupB._GetH_323Rows()[0].SignalingGroup.ToString();
                }
                else if (connection.Type == "SIP")
                {
                    SignalingGroupB = trunkGroupB.GetSIPRows()[0].SignalingGroup.ToString();
                }
            }


            if (connection.Type == "ISDN")
            {
                SignalingGroupA = trunkGroupA.GetISDNRows()[0].SignalingGroup.ToString();
            }
            else if (connection.Type == "ATM")
            {
                SignalingGroupA = trunkGroupA.GetATMRows()[0].SignalingGroup.ToString();
            }
            else if (connection.Type == "H.323")
            {
                SignalingGroupA = trunkGroupA._GetH_323Rows()[0].SignalingGroup.ToString();

                // H.323 and SIP trunks also get line pattern 4 on the line sub-shape, so they draw
                // differently from ISDN and ATM trunks.
                connectionShape.Shapes[1].ShapeLinePattern = "\"4\"";
            }
            else if (connection.Type == "SIP")
            {
                SignalingGroupA = trunkGroupA.GetSIPRows()[0].SignalingGroup.ToString();

                connectionShape.Shapes[1].ShapeLinePattern = "\"4\"";
            }

            // Only the sub-shapes named "Trunk Details A" and "Trunk Details B" are edited.
            for (int j = 1; j <= connectionShape.Shapes.Count; j++)
            {
                Galdevia.ProVision.Visio.Shape subShape = connectionShape.Shapes[j];

                if (subShape.Name == "Trunk Details A")
                {
                    subShape.Text = subShape.Text.Replace("[TAC]", TrunkAccessCodeA);

                    // With no signalling group, the whole "  Sig Grp [SignalingGroup]" phrase,
                    // leading spaces included, is removed instead of leaving an empty label.
                    if (SignalingGroupA == null)
                    {
                        subShape.Text = subShape.Text.Replace("  Sig Grp [SignalingGroup]", string.Empty);
                    }
                    else
                    {
                        subShape.Text = subShape.Text.Replace("[SignalingGroup]", SignalingGroupA);
                    }
                    subShape.Text = subShape.Text.Replace("[NumberOfMembers]", memberCountA.ToString());
                }
                else if (subShape.Name == "Trunk Details B")
                {

                    // An unmatched or PSTN far end has no B-side details, so that text is cleared.
                    if (connection.TGB_SwitchName == "<unmatched>" || connection.TGB_SwitchName == "<pstn>")
                    {
                        subShape.Text = string.Empty;
                    }
                    else
                    {
                        subShape.Text = subShape.Text.Replace("[TAC]", TrunkAccessCodeB);

                        if (SignalingGroupB == null)
                        {
                            subShape.Text = subShape.Text.Replace("  Sig Grp [SignalingGroup]", string.Empty);
                        }
                        else
                        {
                            subShape.Text = subShape.Text.Replace("[SignalingGroup]", SignalingGroupB);
                        }
                        subShape.Text = subShape.Text.Replace("[NumberOfMembers]", memberCountB.ToString());
                    }
                }
            }

            string screenTip = null;

            // Unmatched far ends show a fixed "Unmatched" label, PSTN far ends show the PSTN cloud
            // name, and otherwise the tooltip spans three lines with each side's group, signalling
            // group, access code and member count.
            if (connection.TGB_SwitchName == "<unmatched>")
            {
                screenTip = string.Format("\"{0}__TG{1}_({4})__Sig_grp_{2}__DAC{3}<----{5}---->Unmatched\"", connection.TGA_SwitchName, connection.TGA_GroupNumber, SignalingGroupA, TrunkAccessCodeA, memberCountA, connection.Type, connection.TGB_SwitchName);
            }
            else if (connection.TGB_SwitchName == "<pstn>")
            {
                screenTip = string.Format("\"{0}__TG{1}_({4})__Sig_grp_{2}__DAC{3}<----{5}---->{6}\"", connection.TGA_SwitchName, connection.TGA_GroupNumber, SignalingGroupA, TrunkAccessCodeA, memberCountA, connection.Type, connection.PSTNCloud);
            }
            else
            {
                screenTip = string.Format(
                        "\"{0}__TG{1}_({4})__Sig_grp_{2}__DAC{3}\n" +
                        "                        <----{5}---->\n" +
                        "{6}__TG{7}_({10})__Sig_grp_{8}__DAC{9}\""
                        , connection.TGA_SwitchName, connection.TGA_GroupNumber, SignalingGroupA, TrunkAccessCodeA, memberCountA,
                        connection.Type, connection.TGB_SwitchName, connection.TGB_GroupNumber, SignalingGroupB, TrunkAccessCodeB, memberCountB);
            }
            connectionShape.ScreenTip = screenTip;

            return connectionShape;
        }

        #endregion
    }
}
