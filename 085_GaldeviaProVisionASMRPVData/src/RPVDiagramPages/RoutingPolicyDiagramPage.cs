using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData.Pages;
using Galdevia.ProVision.Visio;

namespace Galdevia.ProVision.ASM_RPV.Data.RPVDiagramPages
{
    /// <summary>
    /// A Session Manager config's routing on one page: a column per location with its SIP
    /// entities (each with the data entered for it in the config's SipEntityData.txt), the entity
    /// links between them, and below them a box per routing policy with its dial patterns, joined
    /// to the entity it routes to. With DrawSelectedSipEntities only the entities of the locations
    /// listed in SelectedLocations.txt are drawn, less those unticked in the additional data.
    /// </summary>
    class RoutingPolicyDiagramPage : BaseDiagramPage<RoutingPolicyDiagramPage>
    {
        private const string MASTER_LOCATION = "Location";
        private const string MASTER_SIP_ENTITY = "SIP Entity";
        private const string MASTER_SYSTEM_MANAGER = "System Manager";
        private const string MASTER_ROUTING_POLICY = "Routing Policy";
        private const string MASTER_ENTITY_LINK = "Entity Link";
        private const string MASTER_POLICY_LINK = "Policy Link";

        private const string ENTITY_DATA_FILE = "SipEntityData.txt";
        private const string LOCATION_FILE = "SelectedLocations.txt";
        private const string SYSTEM_MANAGER = "System Manager";

        /// <summary>
        /// The sections of SipEntityData.txt, a line of values per entity. Session Manager and CM
        /// Range lines start with the entity's name, the others with its Selected value (1, 0
        /// unticked, 2 outside the chosen locations) and then the name.
        /// </summary>
        private static readonly string[] SECTIONS = { "CM", "Gateway", "MM", "Other", "Session Manager", "SIP Trunk", "Voice Portal", "CM Range" };
        private static readonly string[] NAME_FIRST_SECTIONS = { "Session Manager", "CM Range" };

        private const double COLUMN_WIDTH = 3.0;
        private const double ROW_HEIGHT = 1.5;

        private readonly RPVDiagramDrawer mDrawer;
        private readonly Dictionary<string, List<string>> mEntityData = new Dictionary<string, List<string>>();
        private readonly List<string> mUnticked = new List<string>();
        private string[] mSystemManager;

        protected RoutingPolicyDiagramPage(RPVDiagramDrawer diagramDrawer)
            : base(diagramDrawer)
        {
            mDrawer = diagramDrawer;
        }

        protected override string PageName
        {
            get { return "Routing Policies"; }
        }

        protected override void OnDraw()
        {
            RPVTables tables = mDrawer.RPVDataset.RPVTables;
            ReadEntityData(Path.Combine(mDrawer.RPVDataset.ConfigPath, ENTITY_DATA_FILE));
            List<string> locations = null;
            string locationFile = Path.Combine(BaseConfig.PVProjectsPath, LOCATION_FILE);
            if (RPVConfig.Instance.DrawSelectedSipEntities && File.Exists(locationFile))
            {
                locations = File.ReadAllLines(locationFile).ToList();
            }

            // A column per location, its entities below it.
            var shapes = new Dictionary<string, Shape>();
            int column = 0;
            int rows = 0;
            foreach (var location in tables.SipEntity.Where(e => locations == null || (locations.Contains(LocationOf(e)) && !mUnticked.Contains(e.Sip_Entity_Name)))
                .GroupBy(LocationOf))
            {
                double x = column++ * COLUMN_WIDTH;
                mPage.Drop(GetMaster(MASTER_LOCATION), x, 0).Text = location.Key;
                int row = 0;
                foreach (RPVTables.SipEntityRow entity in location)
                {
                    Shape shape = mPage.Drop(GetMaster(MASTER_SIP_ENTITY), x, -(++row) * ROW_HEIGHT);
                    DisplayDataRow(shape, entity);
                    List<string> data;
                    if (mEntityData.TryGetValue(entity.Sip_Entity_Name, out data) && data.Count > 0)
                    {
                        shape.Text += "\n" + string.Join("\n", data);
                    }
                    shapes[entity.Sip_Entity_Name] = shape;
                }
                rows = Math.Max(rows, row);
            }

            if (mSystemManager != null && mSystemManager[0].Length > 0)
            {
                mPage.Drop(GetMaster(MASTER_SYSTEM_MANAGER), -COLUMN_WIDTH, 0).Text =
                    SYSTEM_MANAGER + "\n" + string.Join("\n", mSystemManager.Where(v => v.Length > 0));
            }

            foreach (RPVTables.SipEntityLinkRow link in tables.SipEntityLink.Where(l => shapes.ContainsKey(l.Sip_Entity_1) && shapes.ContainsKey(l.Sip_Entity_2)))
            {
                Connect(MASTER_ENTITY_LINK, link, shapes[link.Sip_Entity_1], shapes[link.Sip_Entity_2]);
            }

            // A row of routing policies below the entities, each joined to its destination.
            int policies = 0;
            foreach (RPVTables.SipRoutingPolicyRow policy in tables.SipRoutingPolicy.Where(p => shapes.ContainsKey(p.Sip_Entity_as_Destination)))
            {
                Shape box = mPage.Drop(GetMaster(MASTER_ROUTING_POLICY), policies++ * COLUMN_WIDTH, -(rows + 2) * ROW_HEIGHT);
                DisplayDataRow(box, policy);
                foreach (RPVTables.SipDialPatternRow pattern in tables.SipDialPattern.Where(p => p.Routing_Policy_Name == policy.Routing_Policy_Name))
                {
                    box.Text += string.Format("\n{0} ({1}-{2}) from {3}", pattern.Pattern, pattern.Min, pattern.Max, pattern.Originating_Location);
                }
                Connect(MASTER_POLICY_LINK, policy, box, shapes[policy.Sip_Entity_as_Destination]);
            }

            DrawPanel(GetMaster(MASTER_TOP_PANEL), Math.Max(column - 1, 0) * COLUMN_WIDTH / 2, ROW_HEIGHT);
        }

        private static string LocationOf(RPVTables.SipEntityRow entity)
        {
            return entity.Location.Length == 0 ? RPVTables.NO_LOCATION : entity.Location;
        }

        /// <summary>
        /// Drops a connector, fills its label from the row and glues its ends to the two shapes.
        /// </summary>
        private void Connect(string master, DataRow row, Shape from, Shape to)
        {
            Shape connector = mPage.Drop(GetMaster(master), 0, 0);
            DisplayDataRow(connector, row);
            connector.BeginX.GlueToPos(from, 0.5, 0.5);
            connector.EndX.GlueToPos(to, 0.5, 0.5);
            connector.SendToBack();
        }

        /// <summary>
        /// Reads the additional data EnterAdditionalDataForm saves: a "System Manager" line and its
        /// values (name, release, IP address), then each section's header and its lines of
        /// comma-separated values. An entity's values after its name are kept by name.
        /// </summary>
        private void ReadEntityData(string file)
        {
            if (!File.Exists(file))
            {
                return;
            }
            string section = null;
            string[] lines = File.ReadAllLines(file);
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i] == SYSTEM_MANAGER && section == null && i + 1 < lines.Length)
                {
                    mSystemManager = lines[++i].Split(',');
                }
                else if (SECTIONS.Contains(lines[i]))
                {
                    section = lines[i];
                }
                else if (section != null)
                {
                    string[] values = lines[i].Split(',');
                    int name = NAME_FIRST_SECTIONS.Contains(section) ? 0 : 1;
                    if (values.Length <= name || values[name].Length == 0)
                    {
                        continue;
                    }
                    if (name == 1 && values[0] == "0")
                    {
                        mUnticked.Add(values[name]);
                    }
                    List<string> data;
                    if (!mEntityData.TryGetValue(values[name], out data))
                    {
                        mEntityData[values[name]] = data = new List<string>();
                    }
                    data.AddRange(values.Skip(name + 1).Where(v => v.Length > 0));
                }
            }
        }
    }
}
