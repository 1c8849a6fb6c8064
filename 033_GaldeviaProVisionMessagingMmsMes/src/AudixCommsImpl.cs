/*
 * Describes an AUDIX source system, keyed by one host name that is saved to and restored from a
 * registry key together with the base class settings. HostName and LocalHostDomain both return
 * that name, DomainAlias is always empty, and the greeting list and custom greeting count are held
 * as given.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Galdevia.ProVision.Messaging.MmsMessaging
{
    public class AudixCommsImpl : SourceSystemIf
    {
        private string m_audixName;
        /// <summary>
        /// A List containing the greeting files folders
        /// </summary>
        private List<string> m_Greeting;
        /// <summary>
        /// How many Custom Greetings are supported
        /// </summary>
        private int m_CustomGreetings;

        private const string REG_SYSTEM_TYPE_AUDIX_HOST = "AudixHostName";
        public const string CONN_TYPE_AUDIX = "AUDIX";

        public AudixCommsImpl(string audixName)
        {
            m_audixName = audixName;
        }

        /// <summary>
        /// The host name stays null until ReadFromRegistry runs.
        /// </summary>
        public AudixCommsImpl()
            : base()
        { }

        public override void WriteToRegistry(RegistryKey regKey)
        {
            // The host name is written before the base class adds its own values to the same key.
            regKey.SetValue(REG_SYSTEM_TYPE_AUDIX_HOST, m_audixName, RegistryValueKind.String);  

            base.WriteToRegistry(regKey);
        }

        public override bool ReadFromRegistry(RegistryKey regKey)
        {
            // A missing AudixHostName and an empty one both read as string.Empty, so either makes
            // the method return false without calling the base read.
            m_audixName = (string)regKey.GetValue(REG_SYSTEM_TYPE_AUDIX_HOST, string.Empty);

            if (m_audixName != string.Empty)
            {
                base.ReadFromRegistry(regKey);
                return true;
            }

            return false;
        }

        public override string HostName => m_audixName;

        public override string DomainAlias => String.Empty;

        public override string ConnectionType => CONN_TYPE_AUDIX;

        public override string LocalHostDomain => m_audixName;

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
