/*
 * Describes a source system of the AS5300 connection type, identified by one domain name that is
 * stored in the registry alongside the base class settings. The domain name serves as both the
 * host name and the local host domain, and no domain alias is reported. ReadFromRegistry succeeds
 * only when that name is present, and the greeting folders and custom greeting count are plain
 * stored values.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    public class AS5300CommsImpl : SourceSystemIf
    {
        private string m_AS5300DomainName;
        /// <summary>
        /// A List containing the greeting files folders
        /// </summary>
        private List<string> m_Greeting;
        /// <summary>
        /// How many Custom Greetings are supported
        /// </summary>
        private int m_CustomGreetings;

        private const string REG_SYSTEM_TYPE_AS5300_Domain = "AS5300DomainName";
        public const string CONN_TYPE_AS5300 = "AS5300";

        public AS5300CommsImpl(string domainName)
        {
            m_AS5300DomainName = domainName;
        }

        /// <summary>
        /// Leaves the domain name null until ReadFromRegistry fills it.
        /// </summary>
        public AS5300CommsImpl()
            : base()
        { }

        public override void WriteToRegistry(RegistryKey regKey)
        {
            regKey.SetValue(REG_SYSTEM_TYPE_AS5300_Domain, m_AS5300DomainName, RegistryValueKind.String);

            base.WriteToRegistry(regKey);
        }

        public override bool ReadFromRegistry(RegistryKey regKey)
        {
            // A missing value reads as string.Empty, so a key without it returns false and skips
            // the base read entirely.
            m_AS5300DomainName = (string)regKey.GetValue(REG_SYSTEM_TYPE_AS5300_Domain, string.Empty);
            if (m_AS5300DomainName != string.Empty)
            {
                base.ReadFromRegistry(regKey);
                return true;
            }

            return false;
        }

        public override string HostName => m_AS5300DomainName;

        public override string DomainAlias => String.Empty;

        public override string ConnectionType => CONN_TYPE_AS5300;

        public override string LocalHostDomain => m_AS5300DomainName;

        public override List<String> Greetings
        {
            get { return this.m_Greeting; }
            set { this.m_Greeting = value; }
        }
        public override int CustomGreetings
        {
            get { return this.m_CustomGreetings; }
            set { this.m_CustomGreetings = value; }
        }

    }
}
