using System;
using System.Data;
using System.Linq;
using Galdevia.ProVision.Common.CommonData;
using Galdevia.ProVision.Common.CommonDiagramData;

namespace Galdevia.ProVision.ASM_RPV.Data
{
    /// <summary>
    /// A Session Manager config's routing: its SIP entities, entity links, adaptations, dial
    /// patterns, routing policies and CM ranges (RPVTables). A link, routing policy or dial pattern
    /// naming an entity or policy the config lacks is logged as a warning.
    /// </summary>
    public class RPVDataset : BaseDiagramDataset
    {
        private readonly RPVTables mRPVTables = new RPVTables();

        public override BaseDiagramConfig Config
        {
            get { return RPVConfig.Instance; }
        }

        public override DataSet ExtendedTables
        {
            get { return mRPVTables; }
        }

        public RPVTables RPVTables
        {
            get { return mRPVTables; }
        }

        /// <summary>
        /// The config last loaded; its folder holds the additional data (SipEntityData.txt).
        /// </summary>
        public string ConfigPath
        {
            get { return mConfigPath; }
        }

        protected override void OnLoad()
        {
            mRPVTables.Clear();
            mRPVTables.Load(mConfigPath);

            var entities = mRPVTables.SipEntity.Select(e => e.Sip_Entity_Name).ToList();
            var policies = mRPVTables.SipRoutingPolicy.Select(p => p.Routing_Policy_Name).ToList();
            foreach (RPVTables.SipEntityLinkRow link in mRPVTables.SipEntityLink)
            {
                foreach (string entity in new string[] { link.Sip_Entity_1, link.Sip_Entity_2 }.Where(e => !entities.Contains(e)))
                {
                    Log(Severity.Warning, "Entity link {0} names the SIP entity {1}, which is not in the config", link["Name"], entity);
                }
            }
            foreach (RPVTables.SipRoutingPolicyRow policy in mRPVTables.SipRoutingPolicy.Where(p => !entities.Contains(p.Sip_Entity_as_Destination)))
            {
                Log(Severity.Warning, "Routing policy {0} routes to the SIP entity {1}, which is not in the config", policy.Routing_Policy_Name, policy.Sip_Entity_as_Destination);
            }
            foreach (RPVTables.SipDialPatternRow pattern in mRPVTables.SipDialPattern.Where(p => !policies.Contains(p.Routing_Policy_Name)))
            {
                Log(Severity.Warning, "Dial pattern {0} names the routing policy {1}, which is not in the config", pattern.Pattern, pattern.Routing_Policy_Name);
            }
        }
    }
}
